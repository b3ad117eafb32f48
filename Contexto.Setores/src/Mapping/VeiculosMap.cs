/*
 * Configures Entity Framework 6 for vehicles in VEICULOS of schema Firebird. The database
 * generates CODIGO, and Identificador and Apagado get length rules that are checked on save. Each
 * vehicle must point through CODIGOTIPO at a vehicle type, whose Veiculos collection lists it.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    /// <summary>
    /// Maps the vehicles to VEICULOS, each one of a required vehicle type.
    /// </summary>
    public class VeiculosMap : EntityTypeConfiguration<Veiculo>
    {
        public VeiculosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Identifiers over 10 characters fail validation when saving.
            this.Property(t => t.Identificador)
                .HasMaxLength(10);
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
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            // CODIGOTIPO also serves as the foreign key of the Tipo relationship configured below,
            // so the type loaded for a vehicle is the one with this code.
            this.Property(t => t.CodigoTipo).HasColumnName("CODIGOTIPO");
            this.Property(t => t.Placa).HasColumnName("PLACA");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");

            // Relationships
            this.HasRequired(t => t.Tipo)
                .WithMany(t => t.Veiculos)
                .HasForeignKey(t => t.CodigoTipo);
        }
    }
}
