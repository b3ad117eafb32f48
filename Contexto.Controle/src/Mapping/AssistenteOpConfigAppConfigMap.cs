/*
 * Maps AssistenteOpConfigAppConfig onto OP_ASSIST_CONFIG_APP_CONFIG; each row holds one
 * ValorConfig and belongs to an AssistenteOpConfigAplicacao row through CodigoOpAssistApp.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Controle.Entidades;

namespace Contexto.Controle.Mapping
{
    public class AssistenteOpConfigAppConfigMap : EntityTypeConfiguration<AssistenteOpConfigAppConfig>
    {
        public AssistenteOpConfigAppConfigMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("OP_ASSIST_CONFIG_APP_CONFIG", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // The column is spelled CONFG, not CONFIG, and must match the table as written; a
            // wrong name only shows up as a query error at runtime.
            this.Property(t => t.CodigoGrupoConfigApp).HasColumnName("CODIGO_GRUPO_CONFG_APP");
            this.Property(t => t.CodigoOpAssistApp).HasColumnName("CODIGO_OP_ASSIST_APP");
            this.Property(t => t.ValorConfig).HasColumnName("VALOR_CONFIG");

            // Relationships
            this.HasRequired(t => t.ConfigAplicacao)
                .WithMany(t => t.ConfigAppConfig)
                .HasForeignKey(d => d.CodigoOpAssistApp);

        }
    }
}
