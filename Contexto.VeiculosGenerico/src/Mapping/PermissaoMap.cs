/*
 * Maps Permissao to the PERMISSOES table, with an identity key and two required codes. It links
 * each row to one Perfil through CodigoPerfil, and Perfil.Permissoes is the inverse collection.
 * The class is internal, so it can only be registered from within this assembly.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    internal class PermissaoMap : EntityTypeConfiguration<Permissao>
    {
        public PermissaoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // CodigoTipoUsuario is required but has no relationship configured. It is a plain
            // value with no foreign key in the model.
            this.Property(t => t.CodigoTipoUsuario)
                .IsRequired();

            this.Property(t => t.CodigoPerfil)
                .IsRequired();

            // Table & Column Mappings
            this.ToTable("PERMISSOES","Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoPerfil doubles as the foreign key for the required Perfil link below. A
            // Permissao cannot be saved without an existing Perfil.
            this.Property(t => t.CodigoPerfil).HasColumnName("CODIGOPERFIL");
            this.Property(t => t.CodigoTipoUsuario).HasColumnName("CODIGOTIPOUSUARIO");

            // Relationships
            this.HasRequired(t => t.Perfil)
                .WithMany(t => t.Permissoes)
                .HasForeignKey(d => d.CodigoPerfil);
        }
    }
}
