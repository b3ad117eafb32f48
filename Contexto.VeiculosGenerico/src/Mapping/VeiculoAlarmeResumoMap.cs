using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    /// <summary>
    /// Columns here use underscores (CODIGO_VEICULO), unlike SETORES_REALIZADOS (CODIGOVEICULO).
    /// Adjust the names when copying mappings between them.
    /// </summary>
    public class VeiculoAlarmeResumoMap : EntityTypeConfiguration<VeiculoAlarmeResumo>
    {
        public VeiculoAlarmeResumoMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("VEICULOS_ALARMES_RESUMO", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoVeiculo).HasColumnName("CODIGO_VEICULO");
            Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            Property(t => t.Status).HasColumnName("STATUS");
            Property(t => t.TotalRastreamentoGeral).HasColumnName("TOTAL_RASTREAMENTO_GERAL");
        }
    }
}
