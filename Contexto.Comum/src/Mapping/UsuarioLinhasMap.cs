/*
 * Maps UsuarioLinhas onto VIEW_USUARIO_LINHAS in schema Firebird, pairing a user with a line by
 * code and identifier, plus a binding code.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Comum.Entidades;

namespace Contexto.Comum.Mapping
{
	public class UsuarioLinhasMap : EntityTypeConfiguration<UsuarioLinhas>
	{

		public UsuarioLinhasMap()
		{
			// Codigo is the key Entity Framework tracks rows by; no generation option is set for
			// it here.
			this.HasKey(t => t.Codigo);

			// Table & Column Mappings
			this.ToTable("VIEW_USUARIO_LINHAS", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
			this.Property(t => t.CodigoLinha).HasColumnName("CODIGO_LINHA");
			this.Property(t => t.IdentificadorLinha).HasColumnName("IDENTIFICADOR_LINHA");
			this.Property(t => t.CodigoVinculacao).HasColumnName("CODIGO_VINCULACAO");

		}
	}

}
