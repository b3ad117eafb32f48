/*
 * Maps SetorArea onto table SETORES_AREAS in schema Firebird; each area belongs to one Setor and,
 * through SetorAreaCoordenadaMap, owns its list of coordinates.
 */
using System.Data.Entity.ModelConfiguration;

namespace Contexto.EditorRotas.Mapping
{
	public class SetorAreaMap: EntityTypeConfiguration<Entidades.SetorArea>
	{
		public SetorAreaMap()
		{
			// Primary Key
			this.HasKey(t => t.Codigo);	
			this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
			// Table & Column Mappings
			this.ToTable("SETORES_AREAS", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			// CodigoSetor is the foreign key of the required relationship set below, with
			// Setor.Areas as the reverse collection.
			this.Property(t => t.CodigoSetor).HasColumnName("CODIGOSETOR");
			this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            // These Latitude and Longitude columns belong to the area row itself, separate from
            // the points in SETORES_AREAS_COORDENADAS.
            this.Property(t => t.Latitude).HasColumnName("LATITUDE");
            this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
			this.Property(t => t.Minerado).HasColumnName("MINERADO");

			// Relationships
			this.HasRequired(t => t.Setor)
				.WithMany(t => t.Areas)
				.HasForeignKey(d => d.CodigoSetor);

		}
	}

}
