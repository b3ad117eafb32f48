using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Maps EnlaceDesvio to LINHAS_ENLACES_DESVIOS in schema Firebird. Renaming a column means
    /// changing its name here too.
    /// </summary>
    public class EnlaceDesvioMap : EntityTypeConfiguration<EnlaceDesvio>
    {
        public EnlaceDesvioMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Apagado is a required one-character flag, so EF validation rejects a null or longer
            // value before saving.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.ToTable("LINHAS_ENLACES_DESVIOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoEnlace).HasColumnName("CODIGO_ENLACE");
            this.Property(t => t.CodigoPontoInicial).HasColumnName("CODIGO_PONTO_INICIAL");
            this.Property(t => t.CodigoPontoFinal).HasColumnName("CODIGO_PONTO_FINAL");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.IndexInicial).HasColumnName("INDEX_INICIAL");
            this.Property(t => t.IndexFinal).HasColumnName("INDEX_FINAL");

            // EnlaceDesvioPonto's link to its desvio is configured only here, and every ponto must
            // carry a CodigoDesvio.
            this.HasMany(i => i.Pontos)
                .WithRequired(t => t.Desvio)
                .HasForeignKey(i => i.CodigoDesvio);

            this.HasRequired(t => t.LinhaEnlace)
                .WithMany(t => t.EnlacesDesvios)
                .HasForeignKey(d => d.CodigoEnlace);
        }
    }
}
