/*
 * Maps VEICULOSDISPOSITIVOS_PERIODICO in the Firebird schema, a table whose rows join one
 * vehicle-device link to one periodic tracking row, both relations required, with a
 * store-generated key.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.SetoresShape.Entidades;

namespace Contexto.SetoresShape.Mapping
{
    public class VeiculoDispositivoPeriodicoMap : EntityTypeConfiguration<VeiculoDispositivoPeriodico>
    {
        public VeiculoDispositivoPeriodicoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("VEICULOSDISPOSITIVOS_PERIODICO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoVeiculoDispositivo).HasColumnName("CODIGOVEICULODISPOSITIVO");
            // CodigoUltimoPeriodico is the foreign key to RastreamentoPeriodico, as the relation
            // below sets.
            this.Property(t => t.CodigoUltimoPeriodico).HasColumnName("CODIGOULTIMOPERIODICO");

            // Relationships
            this.HasRequired(t => t.VeiculoDispositivo)
                .WithMany(t => t.VeiculoDispositivoPeriodico)
                .HasForeignKey(d => d.CodigoVeiculoDispositivo);

            // RastreamentoPeriodico lists these rows in its VeiculoDispositivoPeriodico
            // collection, so one tracking row may be referenced by many rows here.
            this.HasRequired(t => t.RastreamentoPeriodico)
                .WithMany(t => t.VeiculoDispositivoPeriodico)
                .HasForeignKey(d => d.CodigoUltimoPeriodico);

        }
    }
}
