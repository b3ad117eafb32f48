using Contexto.EditorLinhas.Entidades;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Maps LinhaForma to VIEW_LINHAS_FORMAS, pairing a Linha with a Forma. Both links are
    /// required.
    /// </summary>
    public class LinhaFormaMap : EntityTypeConfiguration<LinhaForma>
    {
        public LinhaFormaMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.ToTable("VIEW_LINHAS_FORMAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoLinha).HasColumnName("CODIGO_LINHA");
            this.Property(t => t.CodigoForma).HasColumnName("CODIGO_FORMA");
            this.Property(t => t.CodigoGrupo).HasColumnName("CODIGO_GRUPO");

            // Both relationships feed collections named LinhasFormas, one on Linha and one on
            // Forma.
            this.HasRequired(t => t.Linha)
                .WithMany(t => t.LinhasFormas)
                .HasForeignKey(d => d.CodigoLinha);
            this.HasRequired(t => t.Forma)
                .WithMany(t => t.LinhasFormas)
                .HasForeignKey(d => d.CodigoForma);
        }
    }
}
