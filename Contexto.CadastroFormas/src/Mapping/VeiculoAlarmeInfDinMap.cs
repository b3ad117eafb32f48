using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    public class VeiculoAlarmeInfDinMap : EntityTypeConfiguration<VeiculoAlarmeInfDin>
    {
        public VeiculoAlarmeInfDinMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("VEICULOS_ALARMES_INF_DIN", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoVeiculosAlarmes is the only foreign key column in this map and serves both
            // relationships below.
            this.Property(t => t.CodigoVeiculosAlarmes).HasColumnName("CODIGO_VEICULOS_ALARMES");
            this.Property(t => t.Informacao).HasColumnName("INFORMACAO");

            // Relationships
            this.HasOptional(t => t.VeiculosAlarmes)
                .WithMany(t => t.VeiculosAlarmesInfDin)
                .HasForeignKey(d => d.CodigoVeiculosAlarmes);

            // Both optional links use CodigoVeiculosAlarmes. One value ties the row to a
            // VeiculosAlarmes and to a VeiculoAlarmeTelemetria with that same key, and null ties
            // it to neither.
            this.HasOptional(t => t.VeiculoAlarmeTelemetria)
                .WithMany(t => t.InformacoesDinamicas)
                .HasForeignKey(d => d.CodigoVeiculosAlarmes);
        }
    }
}
