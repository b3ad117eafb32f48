using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Veiculos.Entidades;

namespace Contexto.Veiculos.Mapping
{
    public class UsuarioComponenteMap : EntityTypeConfiguration<UsuarioComponente>
    {
        public UsuarioComponenteMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("USUARIOS_COMPONENTES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            // The property is spelled CoditoTipoAcesso, and the foreign key below uses that exact
            // name too.
            this.Property(t => t.CoditoTipoAcesso).HasColumnName("CODIGO_TIPO_ACESSO");
            // CodigoComponenteControllerAction reads the shorter CODIGO_COMPONENTE column.
            this.Property(t => t.CodigoComponenteControllerAction).HasColumnName("CODIGO_COMPONENTE");

            // Relationships
            this.HasOptional(t => t.TipoAcesso)
                .WithMany(t => t.UsuariosComponentes)
                .HasForeignKey(d => d.CoditoTipoAcesso);

            // Both relationships are optional, so a row may exist without a user or an access
            // type.
            this.HasOptional(t => t.Usuario)
                .WithMany(t => t.UsuariosComponentes)
                .HasForeignKey(d => d.CodigoUsuario);
        }
    }
}
