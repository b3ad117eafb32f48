using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Folders form a tree through CODIGO_PASTA_PAI, and each folder belongs to one
    /// UsuarioAutenticador.
    /// </summary>
    public class PastaAutenticadorMap : EntityTypeConfiguration<PastaAutenticador>
    {
        public PastaAutenticadorMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Descricao)
                .HasMaxLength(64);
            // A null CODIGO_PASTA_PAI marks a root folder.
            this.Property(t => t.CodigoPastaPai)
                .IsOptional();
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.ToTable("PASTAS_AUTENTICADOR", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.CodigoUsuarioAutenticador).HasColumnName("CODIGO_USUARIO_AUTENTICADOR");
            this.Property(t => t.CodigoPastaPai).HasColumnName("CODIGO_PASTA_PAI");

            // Configured from the parent side: Pastas holds the children and PastaPai the parent,
            // both over the same CodigoPastaPai.
            this.HasMany(t => t.Pastas)
                .WithOptional(t => t.PastaPai)
                .HasForeignKey(t => t.CodigoPastaPai);

            // Required: a folder cannot be saved without CODIGO_USUARIO_AUTENTICADOR.
            this.HasRequired(t => t.UsuarioAutenticador)
                .WithMany(t => t.PastasAutenticador)
                .HasForeignKey(d => d.CodigoUsuarioAutenticador);
        }
    }
}
