/*
 * Configures how Entity Framework 6 reads and writes periodic tracking reports in schema Firebird.
 * CODIGO comes from the database and PARADO is a single fixed-width character. Each scalar
 * property gets its column by name, and every report must belong to a device whose
 * RastreamentoPeriodico collection lists it.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.SetoresShape.Entidades;

namespace Contexto.SetoresShape.Mapping
{
    /// <summary>
    /// Maps RastreamentoPeriodico onto RASTREAMENTO_PERIODICO; the odometer is split into
    /// HODOMETRO (Hodometro1) and HODOMETRO_SOBRA (Hodometro2).
    /// </summary>
    public class RastreamentoPeriodicoMap : EntityTypeConfiguration<RastreamentoPeriodico>
    {
        public RastreamentoPeriodicoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            // With Identity, inserts leave CODIGO to the database and read the new value back into
            // Codigo after saving.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Properties
            this.Property(t => t.Parado)
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("RASTREAMENTO_PERIODICO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CODIGODISPOSITIVO is also the foreign key of the required Dispositivo link below.
            this.Property(t => t.CodigoDispositivo).HasColumnName("CODIGODISPOSITIVO");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            this.Property(t => t.DataHora).HasColumnName("DATAHORA");
            this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
            this.Property(t => t.Latitude).HasColumnName("LATITUDE");
            this.Property(t => t.Velocidade).HasColumnName("VELOCIDADE");
            this.Property(t => t.Parado).HasColumnName("PARADO");
            // Hodometro1 and Hodometro2 bind to two separate columns, and nothing here joins them
            // into one value.
            this.Property(t => t.Hodometro1).HasColumnName("HODOMETRO");
            this.Property(t => t.Hodometro2).HasColumnName("HODOMETRO_SOBRA");
            this.Property(t => t.Horimetro).HasColumnName("HORIMETRO");

            // Relationships
            this.HasRequired(t => t.Dispositivo)
                .WithMany(t => t.RastreamentoPeriodico)
                .HasForeignKey(d => d.CodigoDispositivo);
        }
    }
}
