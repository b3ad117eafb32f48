using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    public class PastaAutenticadorMap : EntityTypeConfiguration<PastaAutenticador>
    {
        public PastaAutenticadorMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Descricao)
                .HasMaxLength(64);
            // A null CodigoPastaPai marks a top-level folder.
            this.Property(t => t.CodigoPastaPai)
                .IsOptional();
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("PASTAS_AUTENTICADOR", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.CodigoUsuarioAutenticador).HasColumnName("CODIGO_USUARIO_AUTENTICADOR");
            // This is a self-reference. A folder's Pastas are the rows whose CODIGO_PASTA_PAI
            // equals its Codigo, and PastaPai is the other side of that link.
            this.Property(t => t.CodigoPastaPai).HasColumnName("CODIGO_PASTA_PAI");

            // Relationships
            this.HasMany(t => t.Pastas)
                .WithOptional(t => t.PastaPai)
                .HasForeignKey(t => t.CodigoPastaPai);

            // Every folder belongs to exactly one UsuarioAutenticador.
            this.HasRequired(t => t.UsuarioAutenticador)
                .WithMany(t => t.PastasAutenticador)
                .HasForeignKey(d => d.CodigoUsuarioAutenticador);
        }
    }
}
