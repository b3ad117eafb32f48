using Contexto.EditorLinhas.Entidades;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Maps FormaCoordenada to FORMAS_COORDENADAS. Each coordinate belongs to one Forma.
    /// </summary>
    public class FormaCoordenadaMap : EntityTypeConfiguration<FormaCoordenada>
    {
        public FormaCoordenadaMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.ToTable("FORMAS_COORDENADAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // This column is CODIGOFORMA, with no underscore, unlike CODIGO_FORMA in
            // VIEW_LINHAS_FORMAS.
            this.Property(t => t.CodigoForma).HasColumnName("CODIGOFORMA");
            this.Property(t => t.Latitude).HasColumnName("LATITUDE");
            this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
            this.Property(t => t.Sequencia).HasColumnName("SEQUENCIA");

            // CodigoForma is non-nullable, and Forma.Coordenadas holds the same rows.
            this.HasRequired(t => t.Forma)
                .WithMany(t => t.Coordenadas)
                .HasForeignKey(d => d.CodigoForma);
        }
    }
}
