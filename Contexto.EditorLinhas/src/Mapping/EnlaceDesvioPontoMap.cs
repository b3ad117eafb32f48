using System.Data.Entity.ModelConfiguration;
using Contexto.EditorLinhas.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Maps EnlaceDesvioPonto to LINHAS_ENL_DESV_PONTOS. Its required desvio relationship is
    /// configured in EnlaceDesvioMap.
    /// </summary>
    public class EnlaceDesvioPontoMap : EntityTypeConfiguration<EnlaceDesvioPonto>
    {
        public EnlaceDesvioPontoMap()
        {
            HasKey(t => t.Codigo);

            // Codigo is an identity column: EF leaves it out of the insert and reads the generated
            // value back after saving.
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.ToTable("LINHAS_ENL_DESV_PONTOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoDesvio).HasColumnName("CODIGO_DESVIO");
            this.Property(t => t.Latitude).HasColumnName("LATITUDE");
            this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
            this.Property(t => t.Distancia).HasColumnName("DISTANCIA");
            this.Property(t => t.DistanciaPercentual).HasColumnName("DISTANCIA_PERCENTUAL");
            this.Property(t => t.Sequencia).HasColumnName("SEQUENCIA");
            this.Property(t => t.CodigoRotograma).HasColumnName("CODIGO_ROTOGRAMA");

            // This link is optional, so a null CodigoRotograma leaves the point without a
            // rotograma.
            this.HasOptional(t => t.Rotograma)
                .WithMany(t => t.PontosDesvios)
                .HasForeignKey(d => d.CodigoRotograma);
        }
    }
}
