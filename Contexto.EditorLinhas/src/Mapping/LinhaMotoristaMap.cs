using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Maps LinhaMotorista to LINHAS_MOTORISTA, linked to a line table through CodigoLinhasTabela
    /// in the same shape as LinhaCobradorMap.
    /// </summary>
    public class LinhaMotoristaMap : EntityTypeConfiguration<LinhaMotorista>
    {
        public LinhaMotoristaMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // EF validation rejects a Matricula over 64 characters or a Descricao over 250.
            this.Property(t => t.Matricula)
                .HasMaxLength(64);

            this.Property(t => t.Descricao)
                .HasMaxLength(250);

            this.ToTable("LINHAS_MOTORISTA", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoLinhasTabela).HasColumnName("CODIGO_LINHAS_TABELAS");
            // Matricula is stored as IDENTIFICADOR_MOTORISTA.
            this.Property(t => t.Matricula).HasColumnName("IDENTIFICADOR_MOTORISTA");
            this.Property(t => t.Entrada).HasColumnName("ENTRADA_PREVISTA");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO_MOTORISTA");
            this.Property(t => t.Saida).HasColumnName("SAIDA_PREVISTA");

            // CodigoLinhasTabela is non-nullable.
            this.HasRequired(t => t.LinhaTabelaMotorista)
                .WithMany(t => t.LinhasMotoristas)
                .HasForeignKey(d => d.CodigoLinhasTabela);
        }
    }
}
