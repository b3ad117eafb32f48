/*
 * Maps the LinhaMotorista entity onto the LINHAS_MOTORISTA table. It gives the entity an identity
 * key, two length limits and a required parent LinhaTabelaMotorista reached through
 * CodigoLinhasTabela.
 */
using Contexto.Operacao.Entidades;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Operacao.Mapping
{
    public class LinhasMotoristasMap : EntityTypeConfiguration<LinhaMotorista>
    {
        public LinhasMotoristasMap()
        {
            #region Identificacoes
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            #endregion

            #region Características
            this.Property(t => t.Matricula)
             .HasMaxLength(64);

            this.Property(t => t.Descricao)
              .HasMaxLength(250);
            #endregion            
            
            #region Tabela & Relacionamentos
            this.ToTable("LINHAS_MOTORISTA", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoLinhasTabela).HasColumnName("CODIGO_LINHAS_TABELAS");
            // Several property names differ from their columns (Matricula is
            // IDENTIFICADOR_MOTORISTA, Entrada is ENTRADA_PREVISTA), so LINQ queries use the
            // property names and EF translates them to these columns.
            this.Property(t => t.Matricula).HasColumnName("IDENTIFICADOR_MOTORISTA");
            this.Property(t => t.Entrada).HasColumnName("ENTRADA_PREVISTA");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO_MOTORISTA");
            this.Property(t => t.Saida).HasColumnName("SAIDA_PREVISTA");
            #endregion
            // Required relationship: every row must reference a LinhaTabelaMotorista, and each row
            // shows up in that parent's LinhasMotoristas collection.
            this.HasRequired(t => t.LinhaTabelaMotorista)
            .WithMany(t => t.LinhasMotoristas)
                .HasForeignKey(d => d.CodigoLinhasTabela);
        }
    }
}
