/*
 * Maps PastaAutenticador onto PASTAS_AUTENTICADOR in the Firebird schema. It defines two
 * relationships: a self-referencing parent/child folder tree through CODIGO_PASTA_PAI, and a
 * required link from each folder to its UsuarioAutenticador through CODIGO_USUARIO_AUTENTICADOR.
 */
using Contexto.Comum.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Comum.Mapping
{
    public class PastaAutenticadorMap : EntityTypeConfiguration<PastaAutenticador>
    {
        public PastaAutenticadorMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Descricao)
                .HasMaxLength(64);

            // A null CodigoPastaPai marks a top-level folder, and the optional parent relationship
            // below relies on this property being nullable.
            this.Property(t => t.CodigoPastaPai)
                .IsOptional();

// Table & Column Mappings
            this.ToTable("PASTAS_AUTENTICADOR", "Firebird");
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.CodigoUsuarioAutenticador).HasColumnName("CODIGO_USUARIO_AUTENTICADOR");
            this.Property(t => t.CodigoPastaPai).HasColumnName("CODIGO_PASTA_PAI");

            // Relationships
            this.HasMany(t => t.Pastas)
                .WithOptional(t => t.PastaPai)
                .HasForeignKey(t => t.CodigoPastaPai);
            // HasRequired makes the user foreign key non-nullable, so saving a folder needs a
            // CodigoUsuarioAutenticador that matches an existing user.
            this.HasRequired(t => t.UsuarioAutenticador)
                .WithMany(t => t.PastasAutenticador)
                .HasForeignKey(d => d.CodigoUsuarioAutenticador);
        }
    }
}
