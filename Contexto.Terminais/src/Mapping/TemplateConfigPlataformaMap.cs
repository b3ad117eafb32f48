/*
 * Maps TemplateConfigPlataforma entities to TEMPLATE_CONFIG_PLATAFORMA in the Firebird schema,
 * where each row belongs to one TemplateConfig through CodigoTemplateConfig and appears in that
 * parent's Plataforma collection, carrying background and font colour columns.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Terminais.Entidades;

namespace Contexto.Terminais.Mapping
{
    public class TemplateConfigPlataformaMap : EntityTypeConfiguration<TemplateConfigPlataforma>
    {
        public TemplateConfigPlataformaMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("TEMPLATE_CONFIG_PLATAFORMA", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoTemplateConfig).HasColumnName("CODIGO_TEMPLATE_CONFIG");
            // CodigoPlatafoma is mapped only as a plain column; no navigation property or foreign
            // key relationship is configured for it here.
            this.Property(t => t.CodigoPlatafoma).HasColumnName("CODIGO_PLATAFOMA");
            this.Property(t => t.CorFundo).HasColumnName("COR_FUNDO");
            this.Property(t => t.CorFonte).HasColumnName("COR_FONTE");

            // Relationships
            this.HasRequired(t => t.TemplateConfig)
                .WithMany(t => t.Plataforma)
                .HasForeignKey(d => d.CodigoTemplateConfig);

        }
    }
}
