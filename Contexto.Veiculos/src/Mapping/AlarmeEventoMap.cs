/*
 * Entity Framework configuration that maps AlarmeEvento onto table ALARMES_EVENTOS in the Firebird
 * schema. It sets the key, column names and length limits, and requires two foreign-key links.
 * Every call adds to the same configuration object, so the order of the calls does not matter and
 * one property can be configured in more than one place.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Veiculos.Entidades;

namespace Contexto.Veiculos.Mapping
{
    public class AlarmeEventoMap : EntityTypeConfiguration<AlarmeEvento>
    {
        public AlarmeEventoMap()
        {
            HasKey(t => t.Codigo);
            // With Identity, Entity Framework leaves Codigo out of inserts and reads back the
            // value the database assigns.
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Caps DescricaoUsuario at 3072 characters; a longer string does not fit the column.
            Property(t => t.DescricaoUsuario).HasMaxLength(3072);
            // IsFixedLength with length 1 makes each of these three flags a single fixed-width
            // character column, and IsRequired stops a null flag from being saved.
            Property(t => t.AtivarTelemetria).IsRequired().IsFixedLength().HasMaxLength(1);
            Property(t => t.NotificarRastGeral).IsRequired().IsFixedLength().HasMaxLength(1);
            Property(t => t.NotificarRastSetores).IsRequired().IsFixedLength().HasMaxLength(1);
            
            ToTable("ALARMES_EVENTOS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoAlarme).HasColumnName("CODIGOALARME");
            Property(t => t.CodigoEvento).HasColumnName("CODIGOEVENTO");
            Property(t => t.Alarme).HasColumnName("ALARME");
            Property(t => t.Observacao).HasColumnName("OBSERVACAO");
            Property(t => t.CodigoTipoUsuario).HasColumnName("CODIGOTIPOUSUARIO");
            Property(t => t.DescricaoUsuario).HasColumnName("DESCRICAO_USUARIO");
            Property(t => t.Alertar).HasColumnName("ALERTAR");
            Property(t => t.AtivarTelemetria).HasColumnName("ATIVAR_TELEMETRIA");
            Property(t => t.NotificarRastGeral).HasColumnName("NOTIFICAR_RAST_GERAL");
            Property(t => t.NotificarRastSetores).HasColumnName("NOTIFICAR_RAST_SETORES");

            // Both links are required, so CodigoEvento and CodigoAlarme are non-nullable keys that
            // must match an existing DispositivosEventos row and ObjetoAlarme row, and each parent
            // exposes the rows as AlarmesEventos.
            HasRequired(t => t.DispositivosEventos)
                .WithMany(t => t.AlarmesEventos)
                .HasForeignKey(d => d.CodigoEvento);
            HasRequired(t => t.ObjetoAlarme)
                .WithMany(t => t.AlarmesEventos)
                .HasForeignKey(d => d.CodigoAlarme);
        }
    }
}
