using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    /// <summary>
    /// Maps vehicle alarm parameters to VIEW_VEICULOS_ALARMES_PARAM. CODIGO is generated by the
    /// database, so a value set before saving is not kept.
    /// </summary>
    public class VeiculoAlarmeParametroMap : EntityTypeConfiguration<VeiculoAlarmeParametro>
    {
        public VeiculoAlarmeParametroMap()
        {
            // Primary Key
            this.HasKey(t => t.CodigoParametro);

            // Properties
            this.Property(t => t.CodigoParametro)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("VIEW_VEICULOS_ALARMES_PARAM", "Firebird");
            this.Property(t => t.CodigoParametro).HasColumnName("CODIGO");
            this.Property(t => t.DescricaoParametro).HasColumnName("DESCRICAO");
            this.Property(t => t.CodigoAlarme).HasColumnName("CODIGO_ALARME");

            // Relationships
            this.HasOptional(t => t.VeiculoAlarmeTelemetria)
                .WithMany(t => t.Parametros)
                .HasForeignKey(d => d.CodigoAlarme);

            // CodigoAlarme is also the foreign key for VeiculoAlarmeTelemetria above. One column
            // value therefore decides both optional navigations.
            this.HasOptional(t => t.VeiculosAlarmes)
                .WithMany(t => t.Parametros)
                .HasForeignKey(d => d.CodigoAlarme);
        }
    }
}
