using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Reads from a view. CodigoParametro is stored in CODIGO and DescricaoParametro in DESCRICAO.
    /// </summary>
    public class VeiculoAlarmeParametroMap : EntityTypeConfiguration<VeiculoAlarmeParametro>
    {
        public VeiculoAlarmeParametroMap()
        {
            this.HasKey(t => t.CodigoParametro);

            this.Property(t => t.CodigoParametro)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.ToTable("VIEW_VEICULOS_ALARMES_PARAM", "Firebird");
            this.Property(t => t.CodigoParametro).HasColumnName("CODIGO");
            this.Property(t => t.DescricaoParametro).HasColumnName("DESCRICAO");
            this.Property(t => t.CodigoAlarme).HasColumnName("CODIGO_ALARME");

            // Both navigations share CODIGO_ALARME as their foreign key, so one value serves as
            // the key into either alarm parent.
            this.HasOptional(t => t.VeiculoAlarmeTelemetria)
                .WithMany(t => t.Parametros)
                .HasForeignKey(d => d.CodigoAlarme);

            this.HasOptional(t => t.VeiculosAlarmes)
                .WithMany(t => t.Parametros)
                .HasForeignKey(d => d.CodigoAlarme);
        }
    }
}
