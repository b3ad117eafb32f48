using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Links a LinhaTabela to a Veiculo, with start and end columns. The key is its own identity
    /// rather than the pair, so this mapping allows several rows for the same table and vehicle.
    /// </summary>
    public class LinhaTabelaVeiculoMap : EntityTypeConfiguration<LinhaTabelaVeiculo>
    {
        public LinhaTabelaVeiculoMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.ToTable("LINHAS_TABELAS_VEICULOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoLinhaTabela).HasColumnName("CODIGO_LINHA_TABELA");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGO_VEICULO");
            this.Property(t => t.DataHoraFim).HasColumnName("DATA_HORA_FIM");
            this.Property(t => t.DataHoraInicio).HasColumnName("DATA_HORA_INICIO");
            this.Property(t => t.IdentificadorVeiculo).HasColumnName("IDENTIFICADOR_VEICULO");

            // Both relationships are required, so a row cannot be saved without both
            // CODIGO_LINHA_TABELA and CODIGO_VEICULO.
            this.HasRequired(t => t.LinhaTabela)
                .WithMany(t => t.LinhasTabelasVeiculos)
                .HasForeignKey(d => d.CodigoLinhaTabela);

            this.HasRequired(t => t.Veiculo)
                .WithMany(t => t.LinhasTabelasVeiculos)
                .HasForeignKey(d => d.CodigoVeiculo);
        }
    }
}
