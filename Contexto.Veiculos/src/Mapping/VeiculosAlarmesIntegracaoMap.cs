using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Veiculos.Entidades;

namespace Contexto.Veiculos.Mapping
{
    public class VeiculosAlarmesIntegracaoMap : EntityTypeConfiguration<VeiculosAlarmesIntegracao>
    {
        public VeiculosAlarmesIntegracaoMap()
        {
            HasKey(t => t.Codigo);
            // Rows are inserted by plain SQL without a code, so the database assigns it.
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("VEICULOS_ALARMES_INTEGRACAO", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // These columns have no underscores (CODIGOVEICULO, DATAHORA), unlike the
            // CODIGO_VEICULO style used by other alarm tables.
            Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            Property(t => t.DataHora).HasColumnName("DATAHORA");
            // Url has no length limit set here.
            Property(t => t.Url).HasColumnName("URL");
        }
    }
}
