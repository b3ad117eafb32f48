/*
 * Configures, through the Entity Framework 6 fluent API, how AlarmeEvento is stored in the
 * ALARMES_EVENTOS table of the Firebird schema. The constructor does all the work: it sets the
 * key, column sizes and nullability first, then the table and column names. EF reads it when the
 * model is built.
 */
using Contexto.Motoristas.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Motoristas.Mapping
{
    public class AlarmesEventosMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<AlarmeEvento>
    {
        public AlarmesEventosMap()
        {
            // Chave Primária
            this.HasKey(t => t.Codigo);
            // Identity means the database generates Codigo on insert, so EF does not send it and
            // reads the new value back after saving.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            //// Propriedades
            this.Property(t => t.DescricaoUsuario)
                .HasMaxLength(3072);

            // Required and fixed at one character: each of these three flags is a single-character
            // column, and EF validation rejects a null value before saving.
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

            // Mapeamento
            this.ToTable("ALARMES_EVENTOS", "Firebird");
            // Column names differ from the property names, so each one is mapped explicitly; a
            // property left out here falls back to EF's naming convention.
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
        }
    }
}
