/*
 * Maps the EventoLoginSumarizado entity to table EVENTO_LOGIN_SUMARIZADO with a database-generated
 * Codigo key; only column names are set, so lengths and nullability of every property come from
 * conventions and the entity's types.
 */
using InfraEstrutura.Geral;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Comum.Mapping
{
	public class EventoLoginSumarizadoMap : EntityTypeConfiguration<Entidades.EventoLoginSumarizado>
	{
		public EventoLoginSumarizadoMap()
		{
			// Primary Key
			this.HasKey(t => t.Codigo);

			// Properties
			this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

			// Table & Column Mappings
			this.ToTable("EVENTO_LOGIN_SUMARIZADO", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			// CodigoUsuario and NomeUsuario are both plain columns on the row; this map configures
			// no relationship to a user entity.
			this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
			this.Property(t => t.NomeUsuario).HasColumnName("NOME_USUARIO");
			this.Property(t => t.Url).HasColumnName("URL");
			this.Property(t => t.DataEvento).HasColumnName("DATA_EVENTO");
			this.Property(t => t.Login).HasColumnName("LOGIN");
			this.Property(t => t.Logout).HasColumnName("LOGOUT");
			this.Property(t => t.Sumarizado).HasColumnName("SUMARIZADO");
		}
	}
}
