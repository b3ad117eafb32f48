using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class VeiculoDispositivoPeriodicoMap : EntityTypeConfiguration<VeiculoDispositivoPeriodico>
    {
        public VeiculoDispositivoPeriodicoMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("VEICULOSDISPOSITIVOS_PERIODICO", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoVeiculoDispositivo).HasColumnName("CODIGOVEICULODISPOSITIVO");
            Property(t => t.CodigoUltimoPeriodico).HasColumnName("CODIGOULTIMOPERIODICO");

            // Both relationships are required, so a row cannot be saved without an existing
            // VeiculoDispositivo and RastreamentoPeriodico.
            HasRequired(t => t.VeiculoDispositivo)
                .WithMany(t => t.VeiculoDispositivoPeriodico)
                .HasForeignKey(d => d.CodigoVeiculoDispositivo);
            // The foreign key to RastreamentoPeriodico is CodigoUltimoPeriodico, not a property
            // named after that entity.
            HasRequired(t => t.RastreamentoPeriodico)
                .WithMany(t => t.VeiculoDispositivoPeriodico)
                .HasForeignKey(d => d.CodigoUltimoPeriodico);
        }
    }
}
