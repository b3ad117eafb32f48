/*
 * Tells Entity Framework how TemplateConfig entities map onto the TEMPLATE_CONFIG table in the
 * Firebird schema, with an identity key and a required link to a parent Template whose
 * TemplateConfig collection lists them.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Terminais.Entidades;

namespace Contexto.Terminais.Mapping
{
    public class TemplateConfigMap : EntityTypeConfiguration<TemplateConfig>
    {
        public TemplateConfigMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Identity means the database assigns CODIGO on insert and Entity Framework reads it
            // back after saving.
            this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("TEMPLATE_CONFIG", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CODIGO_TEMPLATE holds the Codigo of the parent Template set up as the required
            // relationship below.
            this.Property(t => t.CodigoTemplate).HasColumnName("CODIGO_TEMPLATE");
            this.Property(t => t.Customizado).HasColumnName("CUSTOMIZADO");

            // Relationships
            this.HasRequired(t => t.Template)
                .WithMany(t => t.TemplateConfig)
                .HasForeignKey(d => d.CodigoTemplate);
        }
    }
}
