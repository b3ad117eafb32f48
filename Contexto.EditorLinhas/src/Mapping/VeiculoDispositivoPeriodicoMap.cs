namespace Contexto.EditorLinhas.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Contexto.EditorLinhas.Entidades;

    /// <summary>
    /// Ties each vehicle-device link to a periodic tracking record. Both links are required.
    /// </summary>
    public class VeiculoDispositivoPeriodicoMap : EntityTypeConfiguration<VeiculoDispositivoPeriodico>
    {
        public VeiculoDispositivoPeriodicoMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.ToTable("VEICULOSDISPOSITIVOS_PERIODICO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoVeiculoDispositivo).HasColumnName("CODIGOVEICULODISPOSITIVO");
            // CodigoUltimoPeriodico is the foreign key of the RastreamentoPeriodico relationship
            // below, so it cannot be null.
            this.Property(t => t.CodigoUltimoPeriodico).HasColumnName("CODIGOULTIMOPERIODICO");

            this.HasRequired(t => t.VeiculoDispositivo)
                .WithMany(t => t.VeiculoDispositivoPeriodico)
                .HasForeignKey(d => d.CodigoVeiculoDispositivo);

            this.HasRequired(t => t.RastreamentoPeriodico)
                .WithMany(t => t.VeiculoDispositivoPeriodico)
                .HasForeignKey(d => d.CodigoUltimoPeriodico);
        }
    }
}
