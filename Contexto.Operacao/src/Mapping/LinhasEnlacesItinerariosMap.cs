/*
 * Maps the LinhaEnlaceItinerario entity onto the LINHAS_ENLACES_ITINERARIOS table in the Firebird
 * schema with Entity Framework fluent configuration, all set up in the constructor. Each row
 * belongs to one LinhaEnlace through CodigoEnlace and may point to a Rotograma through
 * CodigoRotograma.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Operacao.Entidades;

namespace Contexto.Operacao.Mapping
{
	public class LinhasEnlacesItinerariosMap : EntityTypeConfiguration<LinhaEnlaceItinerario>
	{
		public LinhasEnlacesItinerariosMap()
		{
			// Primary Key
			this.HasKey(t => t.Codigo);

			// Properties
			this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

			// Table & Column Mappings
			this.ToTable("LINHAS_ENLACES_ITINERARIOS", "Firebird");
			this.Property(t => t.Codigo).HasColumnName("CODIGO");
			this.Property(t => t.CodigoEnlace).HasColumnName("CODIGOENLACE");
			this.Property(t => t.Latitude).HasColumnName("LATITUDE");
			this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
			this.Property(t => t.Distancia).HasColumnName("DISTANCIA");
			this.Property(t => t.DistanciaPercentual).HasColumnName("DISTANCIAPERCENTUAL");
			this.Property(t => t.Sequencia).HasColumnName("SEQUENCIA");
			this.Property(t => t.CodigoRotograma).HasColumnName("CODIGOROTOGRAMA");

			// Relationships
			this.HasRequired(t => t.LinhaEnlace)
				.WithMany(t => t.LinhasEnlacesItinerarios)
				.HasForeignKey(d => d.CodigoEnlace);
			// HasOptional makes CodigoRotograma a nullable foreign key, so a row with no Rotograma
			// is valid, unlike CodigoEnlace, which must reference an existing LinhaEnlace.
			this.HasOptional(t => t.Rotograma)
				.WithMany(t => t.LinhaEnlacesItinerarios)
				.HasForeignKey(d => d.CodigoRotograma);

		}
	}
}
