/*
 * Maps the AlarmeEvento entity onto the ALARMES_EVENTOS table for Entity Framework 6. The
 * constructor sets the store-generated key, column lengths and required flags, binds each property
 * to an upper-case column name, and makes CodigoEvento a required link to a DispositivosEventos
 * row.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    public class AlarmesEventosMap : EntityTypeConfiguration<AlarmeEvento>
    {
        /// <summary>
        /// EF runs this once when it builds the model, and it only takes effect if the context
        /// registers it.
        /// </summary>
        public AlarmesEventosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // Caps the column at 3072 characters, and EF validation rejects longer values before
            // they are saved.
            this.Property(t => t.DescricaoUsuario)
                .HasMaxLength(3072);

            // This flag and the two notification flags below are non-null values of fixed length
            // 1, so EF rejects a null on save.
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
            // Without HasColumnName, EF would use the property name as the column name, so these
            // calls tie the model to the table's actual names.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoAlarme).HasColumnName("CODIGOALARME");
            // CodigoEvento also serves as the foreign key for the DispositivosEventos relationship
            // configured below.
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
        }
    }
}
