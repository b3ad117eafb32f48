/*
 * Maps VeiculoAlarmeParametro onto VIEW_VEICULOS_ALARMES_PARAM in the Firebird schema, keyed by
 * CodigoParametro, and ties each parameter through CodigoAlarme to its alarms.
 */
using Contexto.VeiculosGenerico.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class VeiculosAlarmesParametrosMap : EntityTypeConfiguration<VeiculoAlarmeParametro>
    {
        public VeiculosAlarmesParametrosMap()
        {
            HasKey(t => t.CodigoParametro);
            Property(t => t.CodigoParametro).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            ToTable("VIEW_VEICULOS_ALARMES_PARAM", "Firebird");
            Property(t => t.CodigoParametro).HasColumnName("CODIGO");
            Property(t => t.DescricaoParametro).HasColumnName("DESCRICAO");
            Property(t => t.CodigoAlarme).HasColumnName("CODIGO_ALARME");

            // Both optional links use the same CodigoAlarme column, so one value points at the
            // telemetry alarm and the vehicle alarm with that code, and each lists the row in its
            // Parametros.
            HasOptional(t => t.VeiculoAlarmeTelemetria).WithMany(t => t.Parametros).HasForeignKey(t => t.CodigoAlarme);
            HasOptional(t => t.VeiculosAlarmes).WithMany(t => t.Parametros).HasForeignKey(t => t.CodigoAlarme);
        }
    }
}
