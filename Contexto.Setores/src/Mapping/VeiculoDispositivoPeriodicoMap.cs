using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    /// <summary>
    /// Maps the last periodic record of each vehicle device to VEICULOSDISPOSITIVOS_PERIODICO.
    /// </summary>
    public class VeiculoDispositivoPeriodicoMap : EntityTypeConfiguration<VeiculoDispositivoPeriodico>
    {
        public VeiculoDispositivoPeriodicoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("VEICULOSDISPOSITIVOS_PERIODICO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // Each row joins one vehicle device to one periodic record; both links below are
            // required.
            this.Property(t => t.CodigoVeiculoDispositivo).HasColumnName("CODIGOVEICULODISPOSITIVO");
            this.Property(t => t.CodigoUltimoPeriodico).HasColumnName("CODIGOULTIMOPERIODICO");

            // Relationships
            this.HasRequired(t => t.VeiculoDispositivo)
                .WithMany(t => t.VeiculoDispositivoPeriodico)
                .HasForeignKey(d => d.CodigoVeiculoDispositivo);
            // WithMany() without an argument leaves RastreamentoPeriodico with no collection back
            // to these rows, so they are reached from the vehicle device side or by query.
            this.HasRequired(t => t.RastreamentoPeriodico)
                .WithMany()
                .HasForeignKey(d => d.CodigoUltimoPeriodico);
        }
    }
}
