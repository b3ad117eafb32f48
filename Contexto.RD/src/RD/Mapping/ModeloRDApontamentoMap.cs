using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.RD.Entidades;

namespace Contexto.RD.Mapping
{
    /// <summary>
    /// Maps the entries of an RD template to MODELOS_RD_APONTAMENTOS. An entry without CODIGO_PAI
    /// is a function; the others are fields of the function in CODIGO_PAI.
    /// </summary>
    public class ModeloRDApontamentoMap : EntityTypeConfiguration<ModeloRDApontamento>
    {
        public ModeloRDApontamentoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(t => t.Posicao)
                .IsRequired()
                .HasMaxLength(64);
            this.Property(t => t.PosicaoValorValido)
                .HasMaxLength(64);

            // Table & Column Mappings
            this.ToTable("MODELOS_RD_APONTAMENTOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoModeloRD).HasColumnName("CODIGO_MODELO_RD");
            this.Property(t => t.CodigoPai).HasColumnName("CODIGO_PAI");
            this.Property(t => t.Posicao).HasColumnName("POSICAO");
            this.Property(t => t.PosicaoValorValido).HasColumnName("POSICAO_VALOR_VALIDO");

            // Relationships
            this.HasRequired(t => t.ModeloRD)
                .WithMany(t => t.Apontamentos)
                .HasForeignKey(d => d.CodigoModeloRD);
            this.HasOptional(t => t.ApontamentoPai)
                .WithMany(t => t.ApontamentosFilhos)
                .HasForeignKey(d => d.CodigoPai);
        }
    }
}
