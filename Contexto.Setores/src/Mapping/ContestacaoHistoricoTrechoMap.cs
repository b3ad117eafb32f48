/*
 * Maps ContestacaoHistoricoTrecho onto CONTESTACAO_HIST_TRECHO. Each row links one
 * ContestacaoHistorico to one ContestacaoTrecho, and both links are required. Both parents list
 * the rows in a ContestacaoHistoricoTrecho collection.
 */
using Contexto.Setores.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class ContestacaoHistoricoTrechoMap : EntityTypeConfiguration<ContestacaoHistoricoTrecho>
    {
        public ContestacaoHistoricoTrechoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Table & Column Mappings
            this.ToTable("CONTESTACAO_HIST_TRECHO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoHistorico).HasColumnName("CODIGO_HISTORICO");
            // The property is CodigoTrecho but the column is CODIGO_CONT_TRECHO, and it is the
            // foreign key to ContestacaoTrecho.
            this.Property(t => t.CodigoTrecho).HasColumnName("CODIGO_CONT_TRECHO");
            this.Property(t => t.Observacao).HasColumnName("OBSERVACAO");
            this.Property(t => t.Justificativa).HasColumnName("JUSTIFICATIVA");

            // Relationships
            this.HasRequired(t => t.ContestacaoHistorico)
                .WithMany(t => t.ContestacaoHistoricoTrecho)
                .HasForeignKey(d => d.CodigoHistorico);
            // This is the second required parent, so each row needs both a history entry and a
            // trecho.
            this.HasRequired(t => t.ContestacaoTrecho)
                .WithMany(t => t.ContestacaoHistoricoTrecho)
                .HasForeignKey(d => d.CodigoTrecho);
        }
    }
}
