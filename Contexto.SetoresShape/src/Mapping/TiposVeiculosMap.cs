/*
 * Maps TipoVeiculo to TIPOS_VEICULOS in the Firebird schema, with a store-generated key, a length
 * limit on Descricao, a required fixed-width Apagado and uppercase column names including three
 * icon columns. Vehicles point to these rows through the relation set in VeiculosMap.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.SetoresShape.Entidades;

namespace Contexto.SetoresShape.Mapping
{
    public class TiposVeiculosMap : EntityTypeConfiguration<TipoVeiculo>
    {
        public TiposVeiculosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            // Identity leaves Codigo for the database to assign on insert.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Descriptions longer than 64 characters fail validation when saved.
            this.Property(t => t.Descricao).HasMaxLength(64);
            // Marks the company code as required in the model.
            this.Property(t => t.CodigoEmpresa).IsRequired();
            // Apagado is required and stored as a fixed-width column of length one.
            this.Property(t => t.Apagado).IsRequired().IsFixedLength().HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("TIPOS_VEICULOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.Icone).HasColumnName("ICONE");
            this.Property(t => t.IconeDeslocamento).HasColumnName("ICONE_DESLOCAMENTO");
            this.Property(t => t.IconeParado).HasColumnName("ICONE_PARADO");
            this.Property(t => t.Categoria).HasColumnName("CATEGORIA");
            this.Property(t => t.IgnorarTempoParado).HasColumnName("IGNORAR_TEMPO_PARADO");
        }
    }
}
