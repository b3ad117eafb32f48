using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class VeiculosAlarmesInfDinMap : EntityTypeConfiguration<VeiculoAlarmeInfDin>
    {
        public VeiculosAlarmesInfDinMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("VEICULOS_ALARMES_INF_DIN", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoVeiculosAlarmes).HasColumnName("CODIGO_VEICULOS_ALARMES");
            Property(t => t.Informacao).HasColumnName("INFORMACAO");

            // One foreign key links the row both to the alarm and to its telemetry view.
            HasOptional(t => t.VeiculosAlarmes)
                .WithMany(t => t.VeiculosAlarmesInfDin)
                .HasForeignKey(d => d.CodigoVeiculosAlarmes);
            // Optional: a null CodigoVeiculosAlarmes detaches the row from both the alarm and the
            // telemetry view. Setting either navigation writes the same column.
            HasOptional(t => t.VeiculoAlarmeTelemetria)
                .WithMany(t => t.InformacoesDinamicas)
                .HasForeignKey(d => d.CodigoVeiculosAlarmes);
        }
    }
}
