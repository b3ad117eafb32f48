/*
 * Maps EventoLogin onto table EVENTO_LOGIN in schema Firebird for Entity Framework. Codigo is a
 * key the database assigns on insert, and each property is bound to its upper-case column name.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Comum.Entidades;


namespace Contexto.Comum.Mapping
{
	public class EventoLoginMap : EntityTypeConfiguration<EventoLogin>
	{

		public EventoLoginMap()
		{
			this.HasKey(t => t.Codigo);

			// Properties
			this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

			// Table & Column Mappings
			this.ToTable("EVENTO_LOGIN", "Firebird");
			// Codigo is configured twice; both calls reach the same property setting, so identity
			// generation and the column name combine.
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
			this.Property(t => t.Url).HasColumnName("URL");
			this.Property(t => t.DataEvento).HasColumnName("DATA_EVENTO");
			this.Property(t => t.Sumarizado).HasColumnName("SUMARIZADO");
		}
	}

}
