using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    /// <summary>
    /// Maps Permissao, which pairs a Perfil with a user type code.
    /// </summary>
    public class PermissaoMap : EntityTypeConfiguration<Permissao>
    {
        public PermissaoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Both codes are required. Only CodigoPerfil has a navigation, to Perfil, and
            // CodigoTipoUsuario stays a plain value here.
            this.Property(t => t.CodigoTipoUsuario)
                .IsRequired();
            this.Property(t => t.CodigoPerfil)
                .IsRequired();

            // Table & Column Mappings
            this.ToTable("PERMISSOES","Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoPerfil).HasColumnName("CODIGOPERFIL");
            this.Property(t => t.CodigoTipoUsuario).HasColumnName("CODIGOTIPOUSUARIO");

            // Relationships
            this.HasRequired(t => t.Perfil)
                .WithMany(t => t.Permissoes)
                .HasForeignKey(d => d.CodigoPerfil);
        }
    }
}
