using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Veiculos.Entidades;

namespace Contexto.Veiculos.Mapping
{
    public class TipoVeiculoMap : EntityTypeConfiguration<TipoVeiculo>
    {
        public TipoVeiculoMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Descricao is limited to 64 characters but stays optional.
            Property(t => t.Descricao).HasMaxLength(64);
            Property(t => t.CodigoEmpresa).IsRequired();
            // Apagado is a required one-character flag, as in the other maps.
            Property(t => t.Apagado).IsRequired().IsFixedLength().HasMaxLength(1);
            // Icone is required with up to 80 characters, while IconeDeslocamento and IconeParado
            // get no length or required rule here.
            Property(t => t.Icone).IsRequired().HasMaxLength(80);

            ToTable("TIPOS_VEICULOS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            Property(t => t.Icone).HasColumnName("ICONE");
            Property(t => t.IconeDeslocamento).HasColumnName("ICONE_DESLOCAMENTO");
            Property(t => t.IconeParado).HasColumnName("ICONE_PARADO");
            Property(t => t.Categoria).HasColumnName("CATEGORIA");
        }
    }
}
