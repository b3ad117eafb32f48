using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Veiculos.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Veiculos.Mapping
{
    /// <summary>
    /// Maps route points of a link to LINHAS_ENLACES_ITINERARIOS; each point must belong to a link
    /// and may reference a route chart.
    /// </summary>
    public class LinhaEnlaceItinerarioMap : EntityTypeConfiguration<LinhaEnlaceItinerario>
    {
        public LinhaEnlaceItinerarioMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // The "Firebird" schema name is part of the table identity, so every mapping here must
            // keep it to reach the same tables.
            ToTable("LINHAS_ENLACES_ITINERARIOS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoEnlace).HasColumnName("CODIGOENLACE");
            Property(t => t.Latitude).HasColumnName("LATITUDE");
            Property(t => t.Longitude).HasColumnName("LONGITUDE");
            Property(t => t.Distancia).HasColumnName("DISTANCIA");
            Property(t => t.DistanciaPercentual).HasColumnName("DISTANCIAPERCENTUAL");
            Property(t => t.Sequencia).HasColumnName("SEQUENCIA");
            Property(t => t.CodigoRotograma).HasColumnName("CODIGOROTOGRAMA");

            // Relationships
            HasRequired(t => t.LinhaEnlace)
                .WithMany(t => t.LinhasEnlacesItinerarios)
                .HasForeignKey(d => d.CodigoEnlace);
            // Optional relation: a null CodigoRotograma is allowed and leaves Rotograma empty
            // instead of failing the insert.
            HasOptional(t => t.Rotograma)
                .WithMany(t => t.LinhaEnlacesItinerarios)
                .HasForeignKey(d => d.CodigoRotograma);
        }
    }
}
