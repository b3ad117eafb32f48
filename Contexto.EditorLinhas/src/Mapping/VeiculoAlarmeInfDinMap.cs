using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    public class VeiculoAlarmeInfDinMap : EntityTypeConfiguration<VeiculoAlarmeInfDin>
    {
        public VeiculoAlarmeInfDinMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.ToTable("VEICULOS_ALARMES_INF_DIN", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoVeiculosAlarmes).HasColumnName("CODIGO_VEICULOS_ALARMES");
            this.Property(t => t.Informacao).HasColumnName("INFORMACAO");

            // Both navigations below share the foreign key CODIGO_VEICULOS_ALARMES. One value is
            // read as a key into either parent, and setting either navigation rewrites that shared
            // column.
            this.HasOptional(t => t.VeiculosAlarmes)
                .WithMany(t => t.VeiculosAlarmesInfDin)
                .HasForeignKey(d => d.CodigoVeiculosAlarmes);

            this.HasOptional(t => t.VeiculoAlarmeTelemetria)
                .WithMany(t => t.InformacoesDinamicas)
                .HasForeignKey(d => d.CodigoVeiculosAlarmes);
        }
    }
}
