using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class LogarNotificacaoAlarmeMap : EntityTypeConfiguration<LogarNotificacaoAlarme>
    {
        public LogarNotificacaoAlarmeMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("LOG_NOTIFICACAO_ALARME", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // Rows pair an alarm code with a user code and a time. No relationships are
            // configured, so neither code is loaded as an entity.
            Property(t => t.CodigoAlarme).HasColumnName("CODIGO_ALARME");
            Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            Property(t => t.DataLogNotificacao).HasColumnName("DATA_LOG_NOTIFICACAO");
        }
    }
}
