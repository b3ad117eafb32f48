using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Veiculos.Entidades;

namespace Contexto.Veiculos.Mapping
{
    /// <summary>
    /// This maps UsuarioUrl to the USUARIOS_URL table.
    /// </summary>
    public class UsuarioUrlMap : EntityTypeConfiguration<UsuarioUrl>
    {
        public UsuarioUrlMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // GUID allows up to 3072 characters, so it is not limited to the length of a standard
            // GUID string.
            this.Property(t => t.GUID)
                .HasMaxLength(3072);

            // Table & Column Mappings
            this.ToTable("USUARIOS_URL", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // The Usuario relationship below is optional, so CodigoUsuario may be null and a URL
            // row can exist without a user.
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
