/*
 * Entity Framework configuration mapping LinhaItinerario onto table LINHAS_ITINERARIOS, with
 * Codigo as key and Apagado as a required one-character column.
 */
using Contexto.EditorLinhas.Entidades;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.EditorLinhas.Mapping
{
    public class LinhaItinerarioMap : EntityTypeConfiguration<LinhaItinerario>
    {
        public LinhaItinerarioMap()
        {
            this.HasKey(t => t.Codigo);

            // With generation switched off, each new entity must have its Codigo assigned in code
            // before saving.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Null Apagado fails validation on save; longer values exceed the one-character limit.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // The second argument is the schema name.
            this.ToTable("LINHAS_ITINERARIOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoLinha).HasColumnName("CODIGOLINHA");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.VigenciaDe).HasColumnName("VIGENCIA_DE");
            this.Property(t => t.VigenciaAte).HasColumnName("VIGENCIA_ATE");
        }
    }
}
