using Contexto.EditorLinhas.Entidades;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Maps LinhaCobrador to LINHAS_COBRADORES, linked to a line table through CodigoLinhasTabela.
    /// </summary>
    public class LinhaCobradorMap : EntityTypeConfiguration<LinhaCobrador>
    {
        public LinhaCobradorMap()
        {
            HasKey(t => t.Codigo);

            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(t => t.Matricula).HasMaxLength(64);
            Property(t => t.Descricao).HasMaxLength(250);

            this.ToTable("LINHAS_COBRADORES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoLinhasTabela).HasColumnName("CODIGO_LINHAS_TABELAS");
            // Property and column names differ here. Matricula is IDENTIFICADOR_COBRADOR, and
            // Entrada and Saida are the PREVISTA columns.
            this.Property(t => t.Matricula).HasColumnName("IDENTIFICADOR_COBRADOR");
            this.Property(t => t.Entrada).HasColumnName("ENTRADA_PREVISTA");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO_COBRADOR");
            this.Property(t => t.Saida).HasColumnName("SAIDA_PREVISTA");

            // CodigoLinhasTabela is non-nullable.
            this.HasRequired(t => t.LinhaTabelaCobrador)
                .WithMany(t => t.LinhasCobradores)
                .HasForeignKey(d => d.CodigoLinhasTabela);
        }
    }
}
