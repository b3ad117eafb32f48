/*
 * Maps VeiculoAlarmeInfDin rows in VEICULOS_ALARMES_INF_DIN to two optional parent navigations
 * that share one foreign key column.
 */
using Contexto.Operacao.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class VeiculosAlarmesInfDinMap : EntityTypeConfiguration<VeiculoAlarmeInfDin>
    {
        public VeiculosAlarmesInfDinMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            this.ToTable("VEICULOS_ALARMES_INF_DIN", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoVeiculosAlarmes).HasColumnName("CODIGO_VEICULOS_ALARMES");
            this.Property(t => t.Informacao).HasColumnName("INFORMACAO");

            // Both optional relationships use CodigoVeiculosAlarmes as their foreign key. One
            // CODIGO_VEICULOS_ALARMES value therefore links a row to both VeiculosAlarmes and
            // VeiculoAlarmeTelemetria, and changing that property moves the row under both parents
            // at once.
            this.HasOptional(t => t.VeiculosAlarmes)
                .WithMany(t => t.VeiculosAlarmesInfDin).HasForeignKey(d => d.CodigoVeiculosAlarmes);
            this.HasOptional(t => t.VeiculoAlarmeTelemetria)
                .WithMany(t => t.InformacoesDinamicas).HasForeignKey(d => d.CodigoVeiculosAlarmes);
        }
    }
}
