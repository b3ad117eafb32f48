using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Read from VIEW_LINHAS_TERMINAIS_FORMAS. EF tracks entities by key, so CODIGO must be unique
    /// across the view's rows, or rows sharing it collapse into one object.
    /// </summary>
    public class LinhaTerminalFormaMap : EntityTypeConfiguration<LinhaTerminalForma>
    {
        public LinhaTerminalFormaMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.ToTable("VIEW_LINHAS_TERMINAIS_FORMAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoTerminal).HasColumnName("CODIGO_TERMINAL");
            this.Property(t => t.CodigoForma).HasColumnName("CODIGO_FORMA");

            this.HasRequired(t => t.Forma)
                .WithMany(t => t.LinhasTerminaisFormas)
                .HasForeignKey(d => d.CodigoForma);

            // CODIGO_TERMINAL is the foreign key to LinhaTerminal, not to a separate terminal
            // entity.
            this.HasRequired(t => t.LinhaTerminal)
                .WithMany(t => t.LinhasTerminaisFormas)
                .HasForeignKey(d => d.CodigoTerminal);
        }
    }
}
