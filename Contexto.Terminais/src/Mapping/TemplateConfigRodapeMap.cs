/*
 * Maps TemplateConfigRodape entities to TEMPLATE_CONFIG_RODAPE in the Firebird schema, each row
 * belonging to one TemplateConfig and listed in its Rodape collection. The columns form two
 * groups: settings for a section of upcoming departures, suffixed SAIDAS_PREV, and settings for a
 * section of custom messages with three message and image slots, suffixed MENS_CUSTO. Many column
 * names are abbreviated and do not follow the property names word for word, so a property or
 * column can only be renamed in step with this mapping.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Terminais.Entidades;

namespace Contexto.Terminais.Mapping
{
    public class TemplateConfigRodapeMap : EntityTypeConfiguration<TemplateConfigRodape>
    {
        public TemplateConfigRodapeMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
				.HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("TEMPLATE_CONFIG_RODAPE", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoTemplateConfig).HasColumnName("CODIGO_TEMPLATE_CONFIG");
            this.Property(t => t.ExibirSaidasPrevistas).HasColumnName("EXIBIR_SAIDAS_PREV");
            this.Property(t => t.TituloSecaoSaidasPrevistas).HasColumnName("TITULO_SECAO_SAIDAS_PREV");
            // Column names here are shortened, as with INTER and PREV, so the database name cannot
            // be derived from the property name by convention; this explicit mapping is the only
            // link between them.
            this.Property(t => t.TempoSaidasIntervaloSaidasPrevistas).HasColumnName("TEMPO_SAIDAS_INTER_SAIDAS_PREV");
            this.Property(t => t.TempoPaginacaoSaidasPrevistas).HasColumnName("TEMPO_PAGINACAO_SAIDAS_PREV");
            this.Property(t => t.ExibirLinhaSaidasPrevistas).HasColumnName("EXIBIR_LINHAS_SAIDAS_PREV");
            this.Property(t => t.ExibirHorarioSaidasPrevistas).HasColumnName("EXIBIR_HORARIO_SAIDAS_PREV");
            this.Property(t => t.ExibirIconeVeiculoSaidasPrevistas).HasColumnName("EXIBIR_ICONE_VEICU_SAIDAS_PREV");
            // Unlike its neighbours this column name omits SAIDAS, so it cannot be guessed from
            // the pattern the other departure columns follow.
            this.Property(t => t.ExibirIdentificadorVeiculoSaidasPrevistas).HasColumnName("EXIBIR_IDENTI_VEICULO_PREV");
            this.Property(t => t.ExibirPlataformaSaidasPrevistas).HasColumnName("EXIBIR_PLATAFORMA_SAIDAS_PREV");
            this.Property(t => t.ExibirMensagensCustomizaveis).HasColumnName("EXIBIR_MENS_CUSTO");
            this.Property(t => t.TituloSecaoMensagensCustomizaveis).HasColumnName("TITULO_SECAO_MENS_CUSTO");
            this.Property(t => t.TempoMensagensCustomizaveis).HasColumnName("TEMPO_MENS_CUSTO");
            this.Property(t => t.MensagemUmMensagensCustomizaveis).HasColumnName("MENSAGEM_1_MENS_CUSTO");
            this.Property(t => t.MensagemDoisMensagensCustomizaveis).HasColumnName("MENSAGEM_2_MENS_CUSTO");
            this.Property(t => t.MensagemTresMensagensCustomizaveis).HasColumnName("MENSAGEM_3_MENS_CUSTO");
            // Each of the three image slots pairs an image column with a NOME_IMAGEM column
            // holding its name, numbered 1 to 3 in step with the three message columns above.
            this.Property(t => t.ImagemUmMensagensCustomizaveis).HasColumnName("IMAGEM_1_MENS_CUSTO");
            this.Property(t => t.NomeImagemUmMensagensCustomizaveis).HasColumnName("NOME_IMAGEM_1_MENS_CUSTO");
            this.Property(t => t.ImagemDoisMensagensCustomizaveis).HasColumnName("IMAGEM_2_MENS_CUSTO");
            this.Property(t => t.NomeImagemDoisMensagensCustomizaveis).HasColumnName("NOME_IMAGEM_2_MENS_CUSTO");
            this.Property(t => t.ImagemTresMensagensCustomizaveis).HasColumnName("IMAGEM_3_MENS_CUSTO");
            this.Property(t => t.NomeImagemTresMensagensCustomizaveis).HasColumnName("NOME_IMAGEM_3_MENS_CUSTO");

            // Relationships
            this.HasRequired(t => t.TemplateConfig)
                .WithMany(t => t.Rodape)
                .HasForeignKey(d => d.CodigoTemplateConfig);

        }
    }
}
