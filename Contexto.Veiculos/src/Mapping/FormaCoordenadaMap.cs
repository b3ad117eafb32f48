using Contexto.Veiculos.Entidades;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Veiculos.Mapping
{
    /// <summary>
    /// Maps one point of a shape outline to FORMAS_COORDENADAS; each point must belong to an
    /// existing Forma.
    /// </summary>
    public class FormaCoordenadaMap : EntityTypeConfiguration<FormaCoordenada>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public FormaCoordenadaMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // The database generates CODIGO on insert, so a point's key is not set in code.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("FORMAS_COORDENADAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoForma).HasColumnName("CODIGOFORMA");
            this.Property(t => t.Latitude).HasColumnName("LATITUDE");
            this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
            // SEQUENCIA is stored as given; points come back in this order only when a query sorts
            // by it.
            this.Property(t => t.Sequencia).HasColumnName("SEQUENCIA");

            // Relationships
            this.HasRequired(t => t.Forma)
                .WithMany(t => t.Coordenadas)
                .HasForeignKey(d => d.CodigoForma);
        }
    }
}
