/*
 * Maps Veiculo to VEICULOS in the Firebird schema with a store-generated key, and ties each
 * vehicle to one TipoVeiculo through CodigoTipo; TipoVeiculo lists its vehicles in its Veiculos
 * collection.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.SetoresShape.Entidades;

namespace Contexto.SetoresShape.Mapping
{
    public class VeiculosMap : EntityTypeConfiguration<Veiculo>
    {
        public VeiculosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Properties
            this.Property(t => t.Identificador)
                .HasMaxLength(10);

            // CodigoTipo is the foreign key of the required Tipo relation below, so it is also
            // marked required here.
            this.Property(t => t.CodigoTipo)
                .IsRequired();

            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("VEICULOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            // Identificador is limited to 10 characters by the rule above; longer values fail
            // validation on save.
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.CodigoTipo).HasColumnName("CODIGOTIPO");
            // Placa and Descricao have no length or required rules here, so they take the model's
            // defaults.
            this.Property(t => t.Placa).HasColumnName("PLACA");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");

            // Relationships
            this.HasRequired(t => t.Tipo)
                .WithMany(t => t.Veiculos)
                .HasForeignKey(t => t.CodigoTipo);

        }
    }
}
