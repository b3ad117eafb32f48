/*
 * Maps LinhaForma onto VIEW_LINHAS_FORMAS in the Firebird schema, linking one Linha and one Forma
 * through CodigoLinha and CodigoForma. Each row must reference both and appears in
 * Linha.LinhasFormas and Forma.LinhasFormas.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Operacao.Entidades;

namespace Contexto.Operacao.Mapping
{
    public class LinhasFormasMap : EntityTypeConfiguration<LinhaForma>
    {
        public LinhasFormasMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("VIEW_LINHAS_FORMAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoLinha).HasColumnName("CODIGO_LINHA");
            this.Property(t => t.CodigoForma).HasColumnName("CODIGO_FORMA");
            this.Property(t => t.CodigoGrupo).HasColumnName("CODIGO_GRUPO");

            // Relationships
            this.HasRequired(t => t.Linha)
                .WithMany(t => t.LinhasFormas)
                .HasForeignKey(d => d.CodigoLinha);
            // Both relationships are required, so CodigoLinha and CodigoForma are non-nullable
            // foreign keys; CodigoGrupo stays a plain column with no relationship.
            this.HasRequired(t => t.Forma)
                .WithMany(t => t.LinhasFormas)
                .HasForeignKey(d => d.CodigoForma);

        }
    }
}
