/*
 * Configures how Entity Framework maps the AlarmeEvento entity to the ALARMES_EVENTOS table in the
 * Firebird schema. The constructor sets an identity key, text size rules, column names and two
 * required links. The DispositivosEventos and ObjetoAlarme entities each list their rows through
 * an AlarmesEventos collection.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    public class AlarmeEventoMap : EntityTypeConfiguration<AlarmeEvento>
    {
        public AlarmeEventoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            //Propriedades
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // DescricaoUsuario is capped at 3072 characters and stays optional, since no
            // IsRequired is set.
            this.Property(t => t.DescricaoUsuario).HasMaxLength(3072);
            // The three flags are required single-character fixed-length columns, so a null or
            // longer value fails EF validation before saving.
            this.Property(t => t.AtivarTelemetria).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.NotificarRastGeral).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.NotificarRastSetores).IsRequired().IsFixedLength().HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("ALARMES_EVENTOS", "Firebird");
            // Property returns the same configuration as the earlier calls for that property, so
            // the size rules above and these column names both apply.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoAlarme).HasColumnName("CODIGOALARME");
            this.Property(t => t.CodigoEvento).HasColumnName("CODIGOEVENTO");
            this.Property(t => t.Alarme).HasColumnName("ALARME");
            this.Property(t => t.Observacao).HasColumnName("OBSERVACAO");
            this.Property(t => t.CodigoTipoUsuario).HasColumnName("CODIGOTIPOUSUARIO");
            this.Property(t => t.DescricaoUsuario).HasColumnName("DESCRICAO_USUARIO");
            this.Property(t => t.Alertar).HasColumnName("ALERTAR");
            this.Property(t => t.AtivarTelemetria).HasColumnName("ATIVAR_TELEMETRIA");
            this.Property(t => t.NotificarRastGeral).HasColumnName("NOTIFICAR_RAST_GERAL");
            this.Property(t => t.NotificarRastSetores).HasColumnName("NOTIFICAR_RAST_SETORES");

            // Relationships
            this.HasRequired(t => t.DispositivosEventos)
                .WithMany(t => t.AlarmesEventos)
                .HasForeignKey(d => d.CodigoEvento);

            // Both links are required, so CodigoEvento and CodigoAlarme are non-nullable foreign
            // keys and each row must point at an existing DispositivosEventos row and an existing
            // ObjetoAlarme row.
            this.HasRequired(t => t.ObjetoAlarme)
                .WithMany(t => t.AlarmesEventos)
                .HasForeignKey(d => d.CodigoAlarme);
        }
    }
}
