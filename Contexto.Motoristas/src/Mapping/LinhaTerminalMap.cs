using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Motoristas.Entidades;

namespace Contexto.Motoristas.Mapping
{
    public class LinhaTerminalMap : EntityTypeConfiguration<LinhaTerminal>
    {
        /// <summary>
        /// Maps LinhaTerminal onto LINHAS_TERMINAIS. No relationship is configured, so CodigoLinha
        /// and CodigoLinhasTabelas are plain columns with no navigation.
        /// </summary>
        public LinhaTerminalMap()
        {
            // Chave Primária
            this.HasKey(t => t.Codigo);
            // Identity: EF leaves the key out of the insert and reads the generated value back.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Mapeamento
            this.ToTable("LINHAS_TERMINAIS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.ChegadaPrevista).HasColumnName("HORA_PREVISTA_CHEGADA");
            this.Property(t => t.ChegadaRealizada).HasColumnName("HORA_REALIZADA_CHEGADA");
            this.Property(t => t.SaidaPrevista).HasColumnName("HORA_PREVISTA_SAIDA");
            this.Property(t => t.SaidaRealizada).HasColumnName("HORA_REALIZADA_SAIDA");
            this.Property(t => t.DescricaoTerminal).HasColumnName("DESCRICAO_TERMINAL");
            this.Property(t => t.CodigoLinhasTabelas).HasColumnName("CODIGO_LINHAS_TABELAS");
            this.Property(t => t.CodigoLinha).HasColumnName("CODIGO_LINHA");
        }
    }
}
