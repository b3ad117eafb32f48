/*
 * Maps LinhaForma onto the Firebird-schema object VIEW_LINHAS_FORMAS and declares each row as
 * linking one Linha to one Forma. Both sides get a LinhasFormas collection from it.
 */
using Contexto.CadastroFormas.Entidades;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.CadastroFormas.Mapping
{
    public class LinhaFormaMap : EntityTypeConfiguration<LinhaForma>
    {
        public LinhaFormaMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("VIEW_LINHAS_FORMAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoLinha).HasColumnName("CODIGO_LINHA");
            this.Property(t => t.CodigoForma).HasColumnName("CODIGO_FORMA");
            // CodigoGrupo is a plain column; unlike CodigoLinha and CodigoForma, it backs no
            // relationship.
            this.Property(t => t.CodigoGrupo).HasColumnName("CODIGO_GRUPO");

            // Relationships
            this.HasRequired(t => t.Linha)
                .WithMany(t => t.LinhasFormas)
                .HasForeignKey(d => d.CodigoLinha);
            // Both links are required, so a row needs CodigoLinha and CodigoForma to be non-null
            // and to match existing Linha and Forma keys.
            this.HasRequired(t => t.Forma)
                .WithMany(t => t.LinhasFormas)
                .HasForeignKey(d => d.CodigoForma);

        }
    }
}
