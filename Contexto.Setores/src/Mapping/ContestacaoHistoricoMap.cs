/*
 * Maps ContestacaoHistorico onto CONTESTACAO_HISTORICO. Each history entry has two required
 * parents: the Contestacao it belongs to, through CodigoContestacao, and the Usuario who recorded
 * it, through CodigoUsuario. Both parents expose the entries as a ContestacaoHistorico collection.
 */
using Contexto.Setores.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class ContestacaoHistoricoMap : EntityTypeConfiguration<ContestacaoHistorico>
    {
        public ContestacaoHistoricoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Table & Column Mappings
            this.ToTable("CONTESTACAO_HISTORICO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoContestacao).HasColumnName("CODIGO_CONTESTACAO");
            this.Property(t => t.DataCadastro).HasColumnName("DATA_CADASTRO");
            this.Property(t => t.Observacao).HasColumnName("OBSERVACAO");
            // Responsavel and Operador are plain columns. No relationship is configured for them
            // here.
            this.Property(t => t.Responsavel).HasColumnName("RESPONSAVEL");
            this.Property(t => t.Operador).HasColumnName("OPERADOR");
            // CodigoUsuario is the foreign key for the Usuario relationship below.
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            this.Property(t => t.Justificativa).HasColumnName("JUSTIFICATIVA");

            // Relationships
            this.HasRequired(t => t.Contestacao)
                .WithMany(t => t.ContestacaoHistorico)
                .HasForeignKey(d => d.CodigoContestacao);
            // Because this relationship is required, a history entry cannot be saved without a
            // user.
            this.HasRequired(t => t.Usuario)
                .WithMany(t => t.ContestacaoHistorico)
                .HasForeignKey(d => d.CodigoUsuario);

        }
    }
}
