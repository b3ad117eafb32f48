using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    public class UsuarioUrlMap : EntityTypeConfiguration<UsuarioUrl>
    {
        public UsuarioUrlMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // GUID allows up to 3072 characters, far more than the 36-character text of a standard
            // GUID.
            this.Property(t => t.GUID)
                .HasMaxLength(3072);

            this.ToTable("USUARIOS_URL", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGOUSUARIO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.GUID).HasColumnName("GUID");

            // CODIGOUSUARIO may be null because the user link is optional.
            this.HasOptional(t => t.Usuario)
                .WithMany(t => t.UsuariosUrl)
                .HasForeignKey(d => d.CodigoUsuario);
        }
    }
}
