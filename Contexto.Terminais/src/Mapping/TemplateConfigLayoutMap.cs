/*
 * Maps TemplateConfigLayout to table TEMPLATE_CONFIG_LAYOUT in schema Firebird. Each row must
 * belong to one TemplateConfig through CodigoTemplateConfig and appears in its Layout collection.
 * The columns fall into Cabecalho, Grid and Rodape groups, and each is tied to an explicit column
 * name.
 */
using Contexto.Terminais.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
namespace Contexto.Terminais.Mapping
{
    public class TemplateConfigLayoutMap : EntityTypeConfiguration<TemplateConfigLayout>
    {
        public TemplateConfigLayoutMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Identity means the database fills CODIGO on insert and Entity Framework reads it
            // back, so a value set before saving is not written.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("TEMPLATE_CONFIG_LAYOUT", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoTemplateConfig).HasColumnName("CODIGO_TEMPLATE_CONFIG");
            // Only the explicit HasColumnName strings decide the column names, so renaming a
            // property leaves the SQL unchanged as long as the string stays.
            this.Property(t => t.CabecalhoBackground).HasColumnName("CABECALHO_BACKGROUND");
            this.Property(t => t.CabecalhoCorFonte).HasColumnName("CABECALHO_COR_FONTE");
            this.Property(t => t.CabecalhoCorNumPagina).HasColumnName("CABECALHO_COR_NUM_PAGINA");
            this.Property(t => t.CabecalhoTituloPainelRelogio).HasColumnName("CABECALHO_TITULO_PAINEL_RELOGIO");
            this.Property(t => t.CabecalhoPaginador).HasColumnName("CABECALHO_PAGINADOR");
            // The string GRID_BACKGOUND_COLUNAS is used exactly as written and must stay identical
            // to the column in the table, whatever the property is called.
            this.Property(t => t.GridBackgroundColunas).HasColumnName("GRID_BACKGOUND_COLUNAS");
            this.Property(t => t.GridCorTituloColunas).HasColumnName("GRID_COR_TITULO_COLUNAS");
            this.Property(t => t.GridCorFontePrincipal).HasColumnName("GRID_COR_FONTE_PRINCIPAL");
            this.Property(t => t.GridCorFonteSecundaria).HasColumnName("GRID_COR_FONTE_SECUNDARIA");
            // GridCorLinha1 and GridCorLinha2 map to GRID_COR_LINHA_1 and GRID_COR_LINHA_2.
            this.Property(t => t.GridCorLinha1).HasColumnName("GRID_COR_LINHA_1");
            this.Property(t => t.GridCorLinha2).HasColumnName("GRID_COR_LINHA_2");
            this.Property(t => t.GridLinhas).HasColumnName("GRID_LINHAS");
            this.Property(t => t.GridTituloColuna).HasColumnName("GRID_TITULO_COLUNA");
            // The Rodape columns carry no type, length or required settings, so those follow
            // Entity Framework conventions for the property types.
            this.Property(t => t.RodapeBackground).HasColumnName("RODAPE_BACKGROUND");
            this.Property(t => t.RodapeCorFontePrincipal).HasColumnName("RODAPE_COR_FONTE_PRINCIPAL");
            this.Property(t => t.RodapeCorFonteSecundaria).HasColumnName("RODAPE_COR_FONTE_SECUNDARIA");
            this.Property(t => t.RodapeLinhaPlataforma).HasColumnName("RODAPE_LINHA_PLATAFORMA");
            this.Property(t => t.RodapeHorario).HasColumnName("RODAPE_HORARIO");

            // Relationships
            this.HasRequired(t => t.TemplateConfig)
                .WithMany(t => t.Layout)
                .HasForeignKey(d => d.CodigoTemplateConfig);

        }
    }
}
