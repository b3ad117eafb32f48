using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    public class EnlaceDesvioMap : EntityTypeConfiguration<EnlaceDesvio>
    {
        /// <summary>
        /// Codigo is an identity column, assigned by the database on insert.
        /// </summary>
        public EnlaceDesvioMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Apagado must be present and exactly one character.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("LINHAS_ENLACES_DESVIOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoEnlace).HasColumnName("CODIGO_ENLACE");
            this.Property(t => t.CodigoPontoInicial).HasColumnName("CODIGO_PONTO_INICIAL");
            this.Property(t => t.CodigoPontoFinal).HasColumnName("CODIGO_PONTO_FINAL");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");

            // Relationships
            this.HasMany(i => i.Pontos)
                .WithRequired(t => t.Desvio)
                .HasForeignKey(i => i.CodigoDesvio);

            // Each desvio must belong to a linha enlace through CodigoEnlace. Its Pontos in turn
            // require the desvio through CodigoDesvio, so a point cannot exist without one.
            this.HasRequired(t => t.LinhaEnlace)
                .WithMany(t => t.EnlacesDesvios)
                .HasForeignKey(d => d.CodigoEnlace);
        }
    }
}
