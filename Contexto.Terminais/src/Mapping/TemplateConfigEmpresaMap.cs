/*
 * Maps TemplateConfigEmpresa to table TEMPLATE_CONFIG_EMPRESA in schema Firebird. Each row must
 * belong to one TemplateConfig through CodigoTemplateConfig and appears in its Empresa collection.
 */
using Contexto.Terminais.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
namespace Contexto.Terminais.Mapping
{
    public class TemplateConfigEmpresaMap : EntityTypeConfiguration<TemplateConfigEmpresa>
    {
        public TemplateConfigEmpresaMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Identity lets the database generate CODIGO on insert, and Entity Framework reads the
            // value back after saving.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("TEMPLATE_CONFIG_EMPRESA", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoTemplateConfig).HasColumnName("CODIGO_TEMPLATE_CONFIG");
            // LOGOTIPO and NOME_ARQUIVO are mapped with no type or length settings, so their store
            // types follow Entity Framework conventions for the entity's property types.
            this.Property(t => t.Logotipo).HasColumnName("LOGOTIPO");
            this.Property(t => t.NomeArquivo).HasColumnName("NOME_ARQUIVO");

            // Relationships
            this.HasRequired(t => t.TemplateConfig)
                .WithMany(t => t.Empresa)
                .HasForeignKey(d => d.CodigoTemplateConfig);

        }
    }
}
