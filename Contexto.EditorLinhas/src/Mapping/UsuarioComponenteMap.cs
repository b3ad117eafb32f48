using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    public class UsuarioComponenteMap : EntityTypeConfiguration<UsuarioComponente>
    {
        public UsuarioComponenteMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.ToTable("USUARIOS_COMPONENTES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            // The property keeps the spelling CoditoTipoAcesso, while the column is
            // CODIGO_TIPO_ACESSO. Queries use the property name.
            this.Property(t => t.CoditoTipoAcesso).HasColumnName("CODIGO_TIPO_ACESSO");
            // The property name differs from its column, CODIGO_COMPONENTE.
            this.Property(t => t.CodigoComponenteControllerAction).HasColumnName("CODIGO_COMPONENTE");

            this.HasOptional(t => t.TipoAcesso)
                .WithMany(t => t.UsuariosComponentes)
                .HasForeignKey(d => d.CoditoTipoAcesso);

            // WithMany() has no collection, so a row reaches its user but Usuario holds no list of
            // its components.
            this.HasOptional(t => t.Usuario)
                .WithMany()
                .HasForeignKey(d => d.CodigoUsuario);
        }
    }
}
