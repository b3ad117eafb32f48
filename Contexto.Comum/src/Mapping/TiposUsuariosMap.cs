/*
 * Maps TipoUsuario onto TIPOS_USUARIOS in schema Firebird, with a database-generated Codigo key, a
 * description, an access level in NIVEL_ACESSO and a required one-character Apagado.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Comum.Entidades;


namespace Contexto.Comum.Mapping
{
	public class TiposUsuariosMap : EntityTypeConfiguration<TipoUsuario>
	{

		public TiposUsuariosMap()
		{
			this.HasKey(t => t.Codigo);

			// Properties
			this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

			// A null or multi-character Apagado fails Entity Framework validation on save.
			this.Property(t => t.Apagado)
				.IsRequired()
				.IsFixedLength()
				.HasMaxLength(1);

			// Table & Column Mappings
			this.ToTable("TIPOS_USUARIOS", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
			this.Property(t => t.Apagado).HasColumnName("APAGADO");
			this.Property(t => t.NivelAcesso).HasColumnName("NIVEL_ACESSO");

		}
	}

}
