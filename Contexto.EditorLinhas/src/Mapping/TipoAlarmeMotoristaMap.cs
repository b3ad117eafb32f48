using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    public class TipoAlarmeMotoristaMap : EntityTypeConfiguration<TipoAlarmeMotorista>
    {
        public TipoAlarmeMotoristaMap()
        {
            // The key is CodigoAlarmeEvento and no generated option is set, so EF's convention
            // decides. If it is a single integer key, that convention treats it as
            // database-generated.
            this.HasKey(t => t.CodigoAlarmeEvento);

            this.ToTable("TIPOS_ALARMES_MOTORISTAS", "Firebird");
            this.Property(t => t.CodigoAlarmeEvento).HasColumnName("CODIGO_ALARME_EVENTO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.PermitirConvocacao).HasColumnName("PERMITIR_CONVOCACAO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            this.Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
        }
    }
}
