using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Maps LinhaEnlaceItinerario to LINHAS_ENLACES_ITINERARIOS. The column names here run together
    /// without underscores, e.g. DISTANCIAPERCENTUAL.
    /// </summary>
    public class LinhaEnlaceItinerarioMap : EntityTypeConfiguration<LinhaEnlaceItinerario>
    {
        public LinhaEnlaceItinerarioMap()
        {
            HasKey(t => t.Codigo);

            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            ToTable("LINHAS_ENLACES_ITINERARIOS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoEnlace).HasColumnName("CODIGOENLACE");
            Property(t => t.Latitude).HasColumnName("LATITUDE");
            Property(t => t.Longitude).HasColumnName("LONGITUDE");
            Property(t => t.Distancia).HasColumnName("DISTANCIA");
            Property(t => t.DistanciaPercentual).HasColumnName("DISTANCIAPERCENTUAL");
            Property(t => t.Sequencia).HasColumnName("SEQUENCIA");
            Property(t => t.CodigoRotograma).HasColumnName("CODIGOROTOGRAMA");

            // Every itinerary point needs a CodigoEnlace, and LinhaEnlace.LinhasEnlacesItinerarios
            // holds the same rows.
            HasRequired(t => t.LinhaEnlace)
                .WithMany(t => t.LinhasEnlacesItinerarios)
                .HasForeignKey(d => d.CodigoEnlace);
            // The rotograma link is optional, so CodigoRotograma is nullable, and null means no
            // rotograma.
            HasOptional(t => t.Rotograma)
                .WithMany(t => t.LinhaEnlacesItinerarios)
                .HasForeignKey(d => d.CodigoRotograma);
        }
    }
}
