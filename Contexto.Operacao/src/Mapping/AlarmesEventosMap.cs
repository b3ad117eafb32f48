/*
 * Maps AlarmeEvento to the ALARMES_EVENTOS table in the "Firebird" schema. Its key is an identity
 * column that the database fills. Each row is tied through three required foreign keys to a
 * DispositivosEventos, a TipoUsuario and an ObjetoAlarme. Each of those entities exposes the rows
 * back through its own AlarmesEventos collection.
 */
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class AlarmesEventosMap : EntityTypeConfiguration<AlarmeEvento>
    {
        public AlarmesEventosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // DescricaoUsuario has a 3072-character limit but is not marked required, so it may be
            // null.
            this.Property(t => t.DescricaoUsuario)
                .HasMaxLength(3072);

            this.Property(t => t.AtivarTelemetria)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.NotificarRastGeral)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.NotificarRastSetores)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("ALARMES_EVENTOS", "Firebird");
            // Because Codigo is an Identity column, EF leaves it out of the INSERT and reads the
            // generated value back into the entity afterwards.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoAlarme).HasColumnName("CODIGOALARME");
            this.Property(t => t.CodigoEvento).HasColumnName("CODIGOEVENTO");
            // Alarme, Observacao and Alertar only get column names. Their nullability and length
            // come from EF conventions for their property types.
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

            // A required relationship makes CodigoTipoUsuario a non-nullable foreign key. Every
            // AlarmeEvento must point at a TipoUsuario.
            this.HasRequired(t => t.TipoUsuario)
                .WithMany(t => t.AlarmesEventos)
                .HasForeignKey(d => d.CodigoTipoUsuario);

            // CodigoAlarme is the required foreign key to ObjetoAlarme. CodigoAlarme is also
            // mapped to its own column above, so the scalar value and the navigation describe the
            // same link.
            this.HasRequired(t => t.ObjetoAlarme)
                .WithMany(t => t.AlarmesEventos)
                .HasForeignKey(d => d.CodigoAlarme);
        }
    }
}
