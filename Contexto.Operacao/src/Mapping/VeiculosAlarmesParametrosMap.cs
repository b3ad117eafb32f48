/*
 * Maps VeiculoAlarmeParametro to the VIEW_VEICULOS_ALARMES_PARAM view in the Firebird schema, with
 * CODIGO as the key. The single CODIGO_ALARME column is the foreign key for two optional
 * navigations. As a result, one parameter row can appear in the Parametros collection of both
 * principals that share that code.
 */
#region .

using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Operacao.Entidades;

#endregion

namespace Contexto.Operacao.Mapping
{
    public class VeiculosAlarmesParametrosMap : EntityTypeConfiguration<VeiculoAlarmeParametro>
    {
        #region .

        public VeiculosAlarmesParametrosMap()
        {
            HasKey(t => t.CodigoParametro);

            Property(t => t.CodigoParametro).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("VIEW_VEICULOS_ALARMES_PARAM", "Firebird");
            Property(t => t.CodigoParametro).HasColumnName("CODIGO");
            Property(t => t.DescricaoParametro).HasColumnName("DESCRICAO");
            Property(t => t.CodigoAlarme).HasColumnName("CODIGO_ALARME");

            // Both links are optional, so CodigoAlarme can be null, and the parameter then belongs
            // to neither collection.
            HasOptional(t => t.VeiculoAlarmeTelemetria)
                .WithMany(t => t.Parametros)
                .HasForeignKey(d => d.CodigoAlarme);

            HasOptional(t => t.VeiculosAlarmes)
                .WithMany(t => t.Parametros)
                .HasForeignKey(d => d.CodigoAlarme);
        }

        #endregion
    }
}
