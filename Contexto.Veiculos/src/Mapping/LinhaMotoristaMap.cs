using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Veiculos.Entidades;

namespace Contexto.Veiculos.Mapping
{
    /// <summary>
    /// Maps drivers scheduled on a line timetable, stored in LINHAS_MOTORISTA.
    /// </summary>
    public class LinhaMotoristaMap : EntityTypeConfiguration<LinhaMotorista>
    {
        public LinhaMotoristaMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.Property(t => t.Matricula)
                .HasMaxLength(64);

            this.Property(t => t.Descricao)
                .HasMaxLength(250);

            // Table & Column Mappings
            this.ToTable("LINHAS_MOTORISTA", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoLinhasTabela).HasColumnName("CODIGO_LINHAS_TABELAS");
            // Matricula is stored in IDENTIFICADOR_MOTORISTA and limited to 64 characters above;
            // the property and column names do not match.
            this.Property(t => t.Matricula).HasColumnName("IDENTIFICADOR_MOTORISTA");
            this.Property(t => t.Entrada).HasColumnName("ENTRADA_PREVISTA");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO_MOTORISTA");
            this.Property(t => t.Saida).HasColumnName("SAIDA_PREVISTA");

            // Relationships
            this.HasRequired(t => t.LinhaTabelaMotorista)
                .WithMany(t => t.LinhasMotoristas)
                .HasForeignKey(d => d.CodigoLinhasTabela);
        }
    }
}
