/*
 * Maps Permissao onto PERMISSOES in schema Firebird with a database-generated Codigo. It ties each
 * permission to exactly one Perfil through CodigoPerfil, so a Perfil lists its permissions in
 * Permissoes.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Comum.Entidades;


namespace Contexto.Comum.Mapping
{
	public class PermissaoMap : EntityTypeConfiguration<Permissao>
	{

		public PermissaoMap()
		{
			this.HasKey(t => t.Codigo);

			// Properties
			this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

			// Table & Column Mappings
			this.ToTable("PERMISSOES", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			this.Property(t => t.CodigoTipoUsuario).HasColumnName("CODIGOTIPOUSUARIO");
			// CodigoPerfil is also the foreign key of the relationship below, which uses the
			// column name set here.
			this.Property(t => t.CodigoPerfil).HasColumnName("CODIGOPERFIL");

			// Relationships
			this.HasRequired(t => t.Perfil)
				.WithMany(t => t.Permissoes)
				.HasForeignKey(t => t.CodigoPerfil);

		}
	}

}
