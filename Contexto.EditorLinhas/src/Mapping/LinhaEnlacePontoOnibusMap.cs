using Contexto.EditorLinhas.Entidades;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Maps LinhaEnlacePontoOnibus to LINHAS_ENLACES_PONTOS_ONIBUS. Each row belongs to one
    /// LinhaEnlace.
    /// </summary>
    public class LinhaEnlacePontoOnibusMap : EntityTypeConfiguration<LinhaEnlacePontoOnibus>
    {
        public LinhaEnlacePontoOnibusMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.ToTable("LINHAS_ENLACES_PONTOS_ONIBUS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoEnlace).HasColumnName("CODIGOENLACE");
            this.Property(t => t.CodigoGrupoEntidade).HasColumnName("CODIGOGRUPOENTIDADE");
            this.Property(t => t.Sequencia).HasColumnName("SEQUENCIA");
            // DISTANCIA_PERCENTUAL keeps its underscore here, while the itinerary table uses
            // DISTANCIAPERCENTUAL.
            this.Property(t => t.Distancia).HasColumnName("DISTANCIA");
            this.Property(t => t.DistanciaPercentual).HasColumnName("DISTANCIA_PERCENTUAL");

            // CodigoEnlace is non-nullable, and LinhaEnlace.LinhasEnlacesPontosOnibus lists the
            // same rows.
            this.HasRequired(t => t.LinhaEnlace)
                .WithMany(t => t.LinhasEnlacesPontosOnibus)
                .HasForeignKey(d => d.CodigoEnlace);
        }
    }
}
