/*
 * Maps UsuarioGrupoControle onto USUARIOS_GRUPOSCONTROLE in schema Firebird, pairing a user code
 * with a control group code under a database-generated Codigo. No navigation relationships are
 * configured here, so the pair is held only as plain codes.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Comum.Entidades;


namespace Contexto.Comum.Mapping
{
	public class UsuarioGrupoControleMap : EntityTypeConfiguration<UsuarioGrupoControle>
	{

		public UsuarioGrupoControleMap()
		{
			this.HasKey(t => t.Codigo);

			// Properties
			this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

			// Table & Column Mappings
			this.ToTable("USUARIOS_GRUPOSCONTROLE", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			this.Property(t => t.CodigoUsuario).HasColumnName("CODIGOUSUARIO");
			this.Property(t => t.CodigoGrupoControle).HasColumnName("CODIGOGRUPOCONTROLE");

		}
	}

}
