using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    /// <summary>
    /// Links a vehicle to an operation by plain codes. No relationship is configured, so EF does
    /// not check either code.
    /// </summary>
    public class VeiculoOperacaoRealizadaMap : EntityTypeConfiguration<VeiculoOperacaoRealizada>
    {
        public VeiculoOperacaoRealizadaMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("VEICULOS_OPERACOES_REALIZADAS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoVeiculo).HasColumnName("CODIGO_VEICULO");
            Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
        }
    }
}
