/*
 * Maps TipoVeiculo, through the differently named TiposVeiculosMap, to table TIPOS_VEICULOS, with
 * length and required rules on Descricao, CodigoEmpresa, Apagado and Icone.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.ChatWeb.Entidades;

namespace Contexto.ChatWeb.Mapping
{
    public class TiposVeiculosMap : EntityTypeConfiguration<TipoVeiculo>
    {
        public TiposVeiculosMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Descricao is capped at 64 characters but may be null; Icone is required and capped
            // at 80, while IconeDeslocamento, IconeParado and Categoria get no limits here.
            Property(t => t.Descricao).HasMaxLength(64);
            Property(t => t.CodigoEmpresa).IsRequired();
            Property(t => t.Apagado).IsRequired().IsFixedLength().HasMaxLength(1);
            Property(t => t.Icone).IsRequired().HasMaxLength(80);
            
            // Table & Column Mappings
            ToTable("TIPOS_VEICULOS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            // This column is CODIGOEMPRESA with no underscore, unlike CODIGO_EMPRESA in
            // ConversaMap and SessaoMap.
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            Property(t => t.Icone).HasColumnName("ICONE");
            Property(t => t.IconeDeslocamento).HasColumnName("ICONE_DESLOCAMENTO");
            Property(t => t.IconeParado).HasColumnName("ICONE_PARADO");
            Property(t => t.Categoria).HasColumnName("CATEGORIA");
        }
    }
}
