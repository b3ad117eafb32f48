using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Motoristas.Entidades;

namespace Contexto.Motoristas.Mapping
{
    public class VeiculoAlarmeParametroMap : EntityTypeConfiguration<VeiculoAlarmeParametro>
    {
        public VeiculoAlarmeParametroMap()
        {
            // Chave Primária
            this.HasKey(t => t.CodigoParametro);
            // Identity here means EF never writes this key on insert and reads it back instead,
            // even though the source is a view.
            this.Property(t => t.CodigoParametro)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Mapeamento
            this.ToTable("VIEW_VEICULOS_ALARMES_PARAM", "Firebird");
            this.Property(t => t.CodigoParametro).HasColumnName("CODIGO");
            this.Property(t => t.DescricaoParametro).HasColumnName("DESCRICAO");
            this.Property(t => t.CodigoAlarme).HasColumnName("CODIGO_ALARME");
        }
    }
}
