/*
 * Maps AlarmesMotorista onto VIEW_ALARMES_MOTORISTA in the Firebird schema. CodigoAlarme is the
 * key, and four more properties are renamed to their underscored column names.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Veiculos.Entidades;

namespace Contexto.Veiculos.Mapping
{
    public class AlarmesMotoristaMap : EntityTypeConfiguration<AlarmesMotorista>
    {
        public AlarmesMotoristaMap()
        {
            // CodigoAlarme alone identifies a row, so rows that share a CODIGO_ALARME resolve to
            // the same tracked entity. Its value comes from the database and is not sent on
            // insert.
            HasKey(t => t.CodigoAlarme);
            Property(t => t.CodigoAlarme).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("VIEW_ALARMES_MOTORISTA", "Firebird");

            Property(t => t.CodigoAlarme).HasColumnName("CODIGO_ALARME");
            Property(t => t.CodigoLinha).HasColumnName("CODIGO_LINHA");
            Property(t => t.DescricaoMotorista).HasColumnName("DESCRICAO_MOTORISTA");
            Property(t => t.IdentificadorMotorista).HasColumnName("IDENTIFICADOR_MOTORISTA");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
        }
    }
}
