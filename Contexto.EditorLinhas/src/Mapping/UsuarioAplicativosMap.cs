using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Links an authenticator user to an application, with an optional folder. It also keeps the
    /// favorite and home-screen choices.
    /// </summary>
    public class UsuarioAplicativosMap : EntityTypeConfiguration<UsuarioAplicativos>
    {
        public UsuarioAplicativosMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // FAVORITO may not be null and holds at most one character.
            this.Property(t => t.Favorito)
                .IsRequired()
                .HasMaxLength(1);

            this.ToTable("USUARIO_APLICATIVOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            this.Property(t => t.CodigoAplicativo).HasColumnName("CODIGO_APLICATIVO");
            this.Property(t => t.CodigoPastaAutenticador).HasColumnName("CODIGO_PASTA_AUTENTICADOR");
            this.Property(t => t.Favorito).HasColumnName("FAVORITO");
            this.Property(t => t.VisivelHome).HasColumnName("VISIVEL_HOME");

            this.HasRequired(t => t.UsuarioAutenticador)
                .WithMany(t => t.UsuarioAplicativos)
                .HasForeignKey(d => d.CodigoUsuario);

            this.HasRequired(t => t.AplicativoDalnolia)
                .WithMany(t => t.UsuarioAplicativos)
                .HasForeignKey(d => d.CodigoAplicativo);

            // CODIGO_PASTA_AUTENTICADOR may be null because the folder is optional. The user and
            // application links are required.
            this.HasOptional(t => t.PastaAutenticador)
                .WithMany(t => t.UsuarioAplicativos)
                .HasForeignKey(d => d.CodigoPastaAutenticador);
        }
    }
}
