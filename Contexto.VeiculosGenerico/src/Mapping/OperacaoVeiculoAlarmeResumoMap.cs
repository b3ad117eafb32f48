using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class OperacaoVeiculoAlarmeResumoMap : EntityTypeConfiguration<OperacaoVeiculoAlarmeResumo>
    {
        public OperacaoVeiculoAlarmeResumoMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // This is the same table as the Contexto.Veiculos mapping, so keep both in step when
            // OP_VEICULOS_ALARMES_RESUMO changes.
            ToTable("OP_VEICULOS_ALARMES_RESUMO", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoAlarme).HasColumnName("CODIGO_ALARME");
            Property(t => t.CodigoAlarmeEvento).HasColumnName("CODIGO_ALARME_EVENTO");
            Property(t => t.CodigoVeiculo).HasColumnName("CODIGO_VEICULO");
            Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            // IDENTIFICADOR_DE is the column behind IdentificadorDispositivoEvento, so rename
            // neither side alone.
            Property(t => t.IdentificadorDispositivoEvento).HasColumnName("IDENTIFICADOR_DE");
            Property(t => t.Critico).HasColumnName("CRITICO");
        }
    }
}
