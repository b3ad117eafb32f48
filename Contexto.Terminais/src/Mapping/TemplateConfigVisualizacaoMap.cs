/*
 * Maps TemplateConfigVisualizacao entities to TEMPLATE_CONFIG_VISUALIZACAO in the Firebird schema,
 * with one TemplateConfig owning many of them through CodigoTemplateConfig and its Visualizacao
 * collection; the columns hold a page title, display switches, a paging time and
 * CONSIDERAR_ENLACES.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Terminais.Entidades;

namespace Contexto.Terminais.Mapping
{
    public class TemplateConfigVisualizacaoMap : EntityTypeConfiguration<TemplateConfigVisualizacao>
    {
        public TemplateConfigVisualizacaoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("TEMPLATE_CONFIG_VISUALIZACAO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoTemplateConfig).HasColumnName("CODIGO_TEMPLATE_CONFIG");
            this.Property(t => t.TituloPagina).HasColumnName("TITULO_PAGINA");
            this.Property(t => t.ExibirChegadaPrevisao).HasColumnName("EXIBIR_CHEGADA_PREVISAO");
            this.Property(t => t.ExibirTempoReal).HasColumnName("EXIBIR_TEMPO_REAL");
            // IconeTempoReal is stored in EXIBIR_ICONE_TEMPO_REAL, so the column carries an EXIBIR
            // prefix the property lacks; search by the column name when tracing it in SQL.
            this.Property(t => t.IconeTempoReal).HasColumnName("EXIBIR_ICONE_TEMPO_REAL");
            this.Property(t => t.ExibeDataPrevisao).HasColumnName("EXIBE_DATA_PREVISAO");
            this.Property(t => t.TempoPaginacao).HasColumnName("TEMPO_PAGINACAO");
            this.Property(t => t.ConsiderarEnlaces).HasColumnName("CONSIDERAR_ENLACES");

            // Relationships
            this.HasRequired(t => t.TemplateConfig)
                .WithMany(t => t.Visualizacao)
                .HasForeignKey(d => d.CodigoTemplateConfig);

        }
    }
}
