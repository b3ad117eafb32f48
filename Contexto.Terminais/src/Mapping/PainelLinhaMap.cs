/*
 * Maps PainelLinha to the PAINEL_LINHA table under the schema name Firebird and links each row to
 * one Paineis row through CodigoPainel.
 */
using Contexto.Terminais.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Terminais.Mapping
{
    public class PainelLinhaMap : EntityTypeConfiguration<PainelLinha>
    {
        public PainelLinhaMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // Table & Column Mappings
            ToTable("PAINEL_LINHA", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoPainel).HasColumnName("CODIGO_PAINEL");
            // CodigoLinha is a plain column; no relationship to Linha is configured.
            Property(t => t.CodigoLinha).HasColumnName("CODIGO_LINHA");
            // Relationships
            HasRequired(t => t.Paineis)
                .WithMany(t => t.PainelLinha)
                .HasForeignKey(d => d.CodigoPainel);
        }
    }
}
