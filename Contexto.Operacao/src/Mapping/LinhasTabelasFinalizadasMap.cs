/*
 * Maps the LinhaTabelaFinalizada entity onto VIEW_LINHAS_TABELAS_FINALIZADAS, naming the column
 * for each property and declaring Codigo as its key. Only the key and the column names are set
 * here, with no lengths or relationships, so each property's type and nullability come from its
 * CLR type.
 */
using Contexto.Operacao.Entidades;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Operacao.Mapping
{
    public class LinhasTabelasFinalizadasMap : EntityTypeConfiguration<LinhaTabelaFinalizada>
    {
        public LinhasTabelasFinalizadasMap()
        {
            #region Identificacoes
            // EF tracks loaded entities by this key, so rows of the view must have distinct CODIGO
            // values to be read as separate objects.
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            #endregion

            #region Tabela & Relacionamentos
            // The view is mapped by name exactly as a table would be, so EF builds its queries
            // against it the same way.
            this.ToTable("VIEW_LINHAS_TABELAS_FINALIZADAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoGrupoEntidade).HasColumnName("CODIGO_GRUPO_ENTIDADE");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGO_VEICULO");
            this.Property(t => t.DataExecucao).HasColumnName("DATA_EXECUCAO");
            this.Property(t => t.IdentificadorLinha).HasColumnName("IDENTIFICADOR_LINHA");
            this.Property(t => t.IdentificadorTabela).HasColumnName("IDENTIFICADOR_TABELA");
            this.Property(t => t.RegraOrigem).HasColumnName("REGRA_ORIGEM");
            this.Property(t => t.Status).HasColumnName("STATUS");
            this.Property(t => t.IdentificadorMotorista).HasColumnName("IDENTIFICADOR_MOTORISTA");
            this.Property(t => t.Cancelado).HasColumnName("CANCELADO");
            this.Property(t => t.ViagensPrevistas).HasColumnName("VIAGENS_PREVISTAS");
            this.Property(t => t.ViagensRealizadas).HasColumnName("VIAGENS_REALIZADAS");
            // Status and StatusInt are two separate properties read from two separate columns,
            // STATUS and STATUS_INT.
            this.Property(t => t.StatusInt).HasColumnName("STATUS_INT");
            this.Property(t => t.CodigoLinha).HasColumnName("CODIGO_LINHA");
            this.Property(t => t.TerminalLinhaIdentificador).HasColumnName("TERMINAL_LINHA_IDENTFICADOR");
            this.Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            #endregion
        }
    }
}
