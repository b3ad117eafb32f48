using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    /// <summary>
    /// Maps the driver telemetry alarms view VIEW_VA_TELEMETRIA_MOTORISTAS.
    /// </summary>
    public class VeiculosATelemetriaMotoristasMap : EntityTypeConfiguration<VeiculoATelemetriaMotorista>
    {
        public VeiculosATelemetriaMotoristasMap()
        {
            // Primary Key
            this.HasKey(t => t.CodigoAlarme);

            // Properties
            this.Property(t => t.CodigoAlarme).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("VIEW_VA_TELEMETRIA_MOTORISTAS", "Firebird");
            // CodigoAlarme is the entity key. If the view returns two rows with the same value, EF
            // materialises both as one object.
            this.Property(t => t.CodigoAlarme).HasColumnName("CODIGOALARME");
            this.Property(t => t.Status).HasColumnName("STATUS");
            this.Property(t => t.DataHoraAlarme).HasColumnName("DATAHORA_ALARME");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGO_VEICULO");
            this.Property(t => t.DescricaoAlarme).HasColumnName("DESCRICAO_ALARME");
            // IdentificadorTipo reads the IDENTIFICADOR column; the property name does not match
            // the column.
            this.Property(t => t.IdentificadorTipo).HasColumnName("IDENTIFICADOR");
            this.Property(t => t.Motorista).HasColumnName("MOTORISTA");
            this.Property(t => t.CodigoOperacoes).HasColumnName("CODIGO_OPERACOES");
        }
    }
}
