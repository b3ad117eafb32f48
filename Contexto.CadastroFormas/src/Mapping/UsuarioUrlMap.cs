using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    public class UsuarioUrlMap : EntityTypeConfiguration<UsuarioUrl>
    {
        public UsuarioUrlMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // GUID allows up to 3072 characters and is not fixed-length.
            this.Property(t => t.GUID)
                .HasMaxLength(3072);

            // Table & Column Mappings
            this.ToTable("USUARIOS_URL", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // The Usuario link is optional, so a null CodigoUsuario leaves the URL without a user.
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGOUSUARIO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.GUID).HasColumnName("GUID");

            // Relationships
            this.HasOptional(t => t.Usuario)
                .WithMany(t => t.UsuariosUrl)
                .HasForeignKey(d => d.CodigoUsuario);
        }
    }
}
