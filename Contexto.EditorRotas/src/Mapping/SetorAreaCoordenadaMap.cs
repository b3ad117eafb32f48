/*
 * Maps SetorAreaCoordenada onto table SETORES_AREAS_COORDENADAS in schema Firebird, one latitude
 * and longitude point per row, each attached to a SetorArea.
 */
using System.Data.Entity.ModelConfiguration;

namespace Contexto.EditorRotas.Mapping
{
	public class SetorAreaCoordenadaMap: EntityTypeConfiguration<Entidades.SetorAreaCoordenada>
	{
		public SetorAreaCoordenadaMap()
		{
			// Primary Key
			this.HasKey(t => t.Codigo);	
			this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
			// Table & Column Mappings
			this.ToTable("SETORES_AREAS_COORDENADAS", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			// CodigoArea is also the foreign key of the required relationship below: every
			// coordinate needs a SetorArea, and SetorArea.Coordenadas is the reverse collection.
			this.Property(t => t.CodigoArea).HasColumnName("CODIGOAREA");
			this.Property(t => t.Latitude).HasColumnName("LATITUDE");
			this.Property(t => t.Longitude).HasColumnName("LONGITUDE");

			// Relationships
			this.HasRequired(t => t.SetorArea)
				.WithMany(t => t.Coordenadas)
				.HasForeignKey(d => d.CodigoArea);

		}
	}

}
