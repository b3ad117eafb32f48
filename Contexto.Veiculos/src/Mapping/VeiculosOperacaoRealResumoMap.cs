using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Veiculos.Entidades;

namespace Contexto.Veiculos.Mapping
{
    public class VeiculosOperacaoRealResumoMap : EntityTypeConfiguration<VeiculosOperacaoRealResumo>
    {
        public VeiculosOperacaoRealResumoMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("VEICULOS_OPERACAO_REAL_RESUMO", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoVeiculo).HasColumnName("CODIGO_VEICULO");
            // CodigoOperacaoRealizada is a plain code. No relationship is configured, so no
            // related operation is loaded with the row.
            Property(t => t.CodigoOperacaoRealizada).HasColumnName("CODIGO_OPERACAO_REALIZADA");
        }
    }
}
