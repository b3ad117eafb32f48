using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    /// <summary>
    /// Maps the dynamic information of vehicle alarms to VEICULOS_ALARMES_INF_DIN. The same
    /// CODIGO_VEICULOS_ALARMES links the row to the alarm and to its telemetry view.
    /// </summary>
    public class VeiculosAlarmesInfDinMap : EntityTypeConfiguration<VeiculoAlarmeInfDin>
    {
        public VeiculosAlarmesInfDinMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("VEICULOS_ALARMES_INF_DIN", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoVeiculosAlarmes).HasColumnName("CODIGO_VEICULOS_ALARMES");
            this.Property(t => t.Informacao).HasColumnName("INFORMACAO");

            // Relationships
            this.HasOptional(t => t.VeiculosAlarmes)
                .WithMany(t => t.VeiculosAlarmesInfDin)
                .HasForeignKey(d => d.CodigoVeiculosAlarmes);
            this.HasOptional(t => t.VeiculoAlarmeTelemetria)
                .WithMany(t => t.InformacoesDinamicas)
                .HasForeignKey(d => d.CodigoVeiculosAlarmes);
        }
    }
}
