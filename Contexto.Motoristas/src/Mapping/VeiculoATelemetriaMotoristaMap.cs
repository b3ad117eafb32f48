using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Motoristas.Entidades;

namespace Contexto.Motoristas.Mapping
{
    public class VeiculoATelemetriaMotoristaMap : EntityTypeConfiguration<VeiculoATelemetriaMotorista>
    {
        /// <summary>
        /// Maps a view. The key comes from the view's rows, so EF is told never to generate it.
        /// </summary>
        public VeiculoATelemetriaMotoristaMap()
        {
            // Chave Primária
            this.HasKey(t => t.CodigoAlarme);
            this.Property(t => t.CodigoAlarme)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Mapeamento
            this.ToTable("VIEW_VA_TELEMETRIA_MOTORISTAS", "Firebird");
            // The column name has no underscore, unlike CODIGO_ALARME in the parameter view.
            this.Property(t => t.CodigoAlarme).HasColumnName("CODIGOALARME");
            this.Property(t => t.Status).HasColumnName("STATUS");
            this.Property(t => t.DataHoraAlarme).HasColumnName("DATAHORA_ALARME");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGO_VEICULO");
            this.Property(t => t.Motorista).HasColumnName("MOTORISTA");

            // Relacionamentos: as mesmas informações dinâmicas e parâmetros do alarme
            this.HasMany(t => t.InformacoesDinamicas)
                .WithOptional()
                .HasForeignKey(d => d.CodigoVeiculosAlarmes);

            // The parameter's CodigoAlarme is the same key VeiculoAlarmeMap uses. One parameter
            // row therefore attaches to both an alarme and a telemetry row with equal codes.
            this.HasMany(t => t.Parametros)
                .WithOptional()
                .HasForeignKey(d => d.CodigoAlarme);
        }
    }
}
