using Contexto.Veiculos.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Veiculos.Mapping
{
    /// <summary>
    /// Read-only view of general tracking alarms; keyed by CodigoAlarme so Entity Framework can
    /// track its rows.
    /// </summary>
    public class VeiculoAlarmeRastreamentoGeralMap : EntityTypeConfiguration<VeiculoAlarmeRastreamentoGeral>
    {
        public VeiculoAlarmeRastreamentoGeralMap()
        {
            HasKey(t => t.CodigoAlarme);
            // Keys come straight from the view, so nothing is generated on insert.
            Property(t => t.CodigoAlarme).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Table & Column Mappings
            ToTable("VIEW_VEICULOS_ALARMES_GERAL", "Firebird");
            Property(t => t.CodigoAlarme).HasColumnName("CODIGOALARME");
            Property(t => t.DataHoraAlarme).HasColumnName("DATAHORA_ALARME");
            Property(t => t.Status).HasColumnName("STATUS");
            Property(t => t.DescricaoAlarme).HasColumnName("DESCRICAO_ALARME");
            Property(t => t.CodigoVeiculo).HasColumnName("CODIGO_VEICULO");
            Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            // The view exposes CODIGO_OPERACOES, plural, unlike CODIGO_OPERACAO on the alarms
            // table.
            Property(t => t.CodigoOperacoes).HasColumnName("CODIGO_OPERACOES");
        }

    }
}
