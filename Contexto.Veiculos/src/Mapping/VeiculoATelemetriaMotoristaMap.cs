using Contexto.Veiculos.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Veiculos.Mapping
{
    /// <summary>
    /// Maps the driver-telemetry alarms view; CodigoAlarme is the key Entity Framework uses to tell
    /// rows apart.
    /// </summary>
    public class VeiculoATelemetriaMotoristaMap : EntityTypeConfiguration<VeiculoATelemetriaMotorista>
    {
        public VeiculoATelemetriaMotoristaMap()
        {
            HasKey(t => t.CodigoAlarme);
            // Marked as generated, unlike the general tracking view, which sets None for its key.
            Property(t => t.CodigoAlarme).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            ToTable("VIEW_VA_TELEMETRIA_MOTORISTAS", "Firebird");
            Property(t => t.CodigoAlarme).HasColumnName("CODIGOALARME");
            Property(t => t.Status).HasColumnName("STATUS");
            Property(t => t.DataHoraAlarme).HasColumnName("DATAHORA_ALARME");
            Property(t => t.CodigoVeiculo).HasColumnName("CODIGO_VEICULO");
            Property(t => t.DescricaoAlarme).HasColumnName("DESCRICAO_ALARME");
            // Property IdentificadorTipo reads the IDENTIFICADOR column.
            Property(t => t.IdentificadorTipo).HasColumnName("IDENTIFICADOR");
            Property(t => t.Motorista).HasColumnName("MOTORISTA");
            Property(t => t.CodigoOperacoes).HasColumnName("CODIGO_OPERACOES");
        }
    }
}
