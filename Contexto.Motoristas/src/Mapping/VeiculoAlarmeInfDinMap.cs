using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Motoristas.Entidades;

namespace Contexto.Motoristas.Mapping
{
    public class VeiculoAlarmeInfDinMap : EntityTypeConfiguration<VeiculoAlarmeInfDin>
    {
        public VeiculoAlarmeInfDinMap()
        {
            // Chave Primária
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Mapeamento
            this.ToTable("VEICULOS_ALARMES_INF_DIN", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // Optional foreign key that VeiculoAlarmeMap and VeiculoATelemetriaMotoristaMap both
            // point their collections at; a null leaves the row unattached.
            this.Property(t => t.CodigoVeiculosAlarmes).HasColumnName("CODIGO_VEICULOS_ALARMES");
            this.Property(t => t.Informacao).HasColumnName("INFORMACAO");
        }
    }
}
