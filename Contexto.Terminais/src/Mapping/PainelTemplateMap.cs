/*
 * Maps PainelTemplate to table PAINEL_TEMPLATE in schema Firebird. Each row links one Paineis to
 * one TemplateConfig for a given CodigoTurno, and both sides list these rows in their
 * PainelTemplate collections.
 */
using Contexto.Terminais.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Terminais.Mapping
{
    public class PainelTemplateMap : EntityTypeConfiguration<PainelTemplate>
    {
        public PainelTemplateMap()
        {
            // Primary Key
            this.HasKey(t => new { t.CodigoPainel, t.CodigoTemplateConfig, t.CodigoTurno });

            // Table & Column Mappings
            this.ToTable("PAINEL_TEMPLATE", "Firebird");
            // The composite key is CodigoPainel, CodigoTemplateConfig, CodigoTurno, in that order,
            // and DbSet.Find expects key values in this same order.
            this.Property(t => t.CodigoPainel).HasColumnName("CODIGO_PAINEL");
            this.Property(t => t.CodigoTemplateConfig).HasColumnName("CODIGO_TEMPLATE_CONFIG");
            this.Property(t => t.CodigoTurno).HasColumnName("CODIGO_TURNO");

            // Relationships
            this.HasRequired(t => t.TemplateConfig)
                .WithMany(t => t.PainelTemplate)
                .HasForeignKey(d => d.CodigoTemplateConfig);

            // Both foreign keys are also part of the key, so a panel and template config pair can
            // appear again only with a different CodigoTurno.
            this.HasRequired(t => t.Paineis)
                .WithMany(t => t.PainelTemplate)
                .HasForeignKey(d => d.CodigoPainel);
        }
    }
}
