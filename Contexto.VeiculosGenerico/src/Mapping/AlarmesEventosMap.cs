/*
 * Maps the AlarmeEvento entity onto the ALARMES_EVENTOS table and ties each row to two parents.
 * Constraints are set first and column names afterwards. Both groups configure the same property
 * objects, so their order does not matter. Each row must point through CodigoEvento to a
 * DispositivosEventos parent and through CodigoAlarme to an ObjetoAlarme parent, and each parent
 * lists its rows in AlarmesEventos.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class AlarmesEventosMap : EntityTypeConfiguration<AlarmeEvento>
    {
        #region Metodos

        public AlarmesEventosMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Caps the user description at 3072 characters; a longer string does not fit the
            // mapped column size.
            Property(t => t.DescricaoUsuario).HasMaxLength(3072);

            // Variaveis incluídas a partir da V3 da tabela AlarmeEvento
            Property(t => t.AtivarTelemetria).IsRequired().IsFixedLength().HasMaxLength(1);
            // Like AtivarTelemetria above, these two flags are required one-character fixed-width
            // columns, so each needs a non-null value before saving.
            Property(t => t.NotificarRastGeral).IsRequired().IsFixedLength().HasMaxLength(1);
            Property(t => t.NotificarRastSetores).IsRequired().IsFixedLength().HasMaxLength(1);

            // Table & Column Mappings
            ToTable("ALARMES_EVENTOS", "Firebird");

            Property(t => t.Codigo)
                .HasColumnName("CODIGO");

            Property(t => t.CodigoAlarme)
                .HasColumnName("CODIGOALARME");

            Property(t => t.CodigoEvento)
                .HasColumnName("CODIGOEVENTO");

            Property(t => t.Alarme)
                .HasColumnName("ALARME");

            Property(t => t.Observacao)
                .HasColumnName("OBSERVACAO");

            Property(t => t.CodigoTipoUsuario)
                .HasColumnName("CODIGOTIPOUSUARIO");

            Property(t => t.DescricaoUsuario)
                .HasColumnName("DESCRICAO_USUARIO");

            Property(t => t.Alertar)
                .HasColumnName("ALERTAR");

            Property(t => t.Ringar)
                .HasColumnName("RINGAR");

            // Variaveis incluídas a partir da V3 da tabela AlarmeEvento
            Property(t => t.AtivarTelemetria).HasColumnName("ATIVAR_TELEMETRIA");
            Property(t => t.NotificarRastGeral).HasColumnName("NOTIFICAR_RAST_GERAL");
            Property(t => t.NotificarRastSetores).HasColumnName("NOTIFICAR_RAST_SETORES");

            // Relationships
            HasRequired(t => t.DispositivosEventos)
                .WithMany(t => t.AlarmesEventos)
                .HasForeignKey(d => d.CodigoEvento);
            // This is the second required parent: a row cannot be saved without a CodigoAlarme
            // that matches an existing alarm.
            HasRequired(t => t.ObjetoAlarme)
                .WithMany(t => t.AlarmesEventos)
                .HasForeignKey(d => d.CodigoAlarme);

        }

        #endregion

    }
}
