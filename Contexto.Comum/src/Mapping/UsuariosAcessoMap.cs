/*
 * Maps UsuarioAcesso onto USUARIOS_ACESSO in schema Firebird, keyed by a database-generated
 * Codigo. Each row holds a user's login and logout timestamps, a Minerado value and the login
 * event origin.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Comum.Entidades;


namespace Contexto.Comum.Mapping
{
	public class UsuariosAcessoMap : EntityTypeConfiguration<UsuarioAcesso>
	{

		public UsuariosAcessoMap()
		{
			this.HasKey(t => t.Codigo);

			// Properties
			this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

			// Table & Column Mappings
			this.ToTable("USUARIOS_ACESSO", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
			this.Property(t => t.DataHoraLogin).HasColumnName("DATAHORA_LOGIN");
			// No required rule is set for the logout column, so its nullability follows the
			// property's CLR type.
			this.Property(t => t.DataHoraLogout).HasColumnName("DATAHORA_LOGOUT");
			this.Property(t => t.Minerado).HasColumnName("MINERADO");
			this.Property(t => t.OrigemEventoLogin).HasColumnName("ORIGEM_EVENTO_LOGIN");

		}
	}
}
