using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.DemandaTarefa.Entidades;

namespace Contexto.DemandaTarefa.Mapping
{
    /// <summary>
    /// Maps the points of a shape to FORMAS_COORDENADAS; SEQUENCIA orders them within each
    /// AGRUPAMENTO.
    /// </summary>
    public class FormasCoordenadasMap : EntityTypeConfiguration<FormaCoordenada>
    {
        /// <summary>
        /// Each coordinate row must belong to an existing Forma, because the relationship below is
        /// required through CODIGOFORMA.
        /// </summary>
        public FormasCoordenadasMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            // The database assigns CODIGO on insert, so any value set on a new point is not saved.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("FORMAS_COORDENADAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoForma).HasColumnName("CODIGOFORMA");
            this.Property(t => t.Latitude).HasColumnName("LATITUDE");
            this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
            // This mapping declares no uniqueness for SEQUENCIA within an AGRUPAMENTO. Ordering
            // depends on the stored values.
            this.Property(t => t.Sequencia).HasColumnName("SEQUENCIA");
            this.Property(t => t.Agrupamento).HasColumnName("AGRUPAMENTO");

            // Relationships
            this.HasRequired(t => t.Forma)
                .WithMany(t => t.Coordenadas)
                .HasForeignKey(d => d.CodigoForma);
        }
    }
}
