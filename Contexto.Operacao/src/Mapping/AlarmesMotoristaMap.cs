/*
 * Maps the AlarmesMotorista read model onto the database view VIEW_ALARMES_MOTORISTA in the
 * "Firebird" schema. CodigoAlarme is the key, and the other columns are mapped by name only.
 */
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class AlarmesMotoristaMap : EntityTypeConfiguration<AlarmesMotorista>
    {
        public AlarmesMotoristaMap()
        {
            // Primary Key
            this.HasKey(t => t.CodigoAlarme);

            // Identity Column Mapping
            this.Property(t => t.CodigoAlarme)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("VIEW_ALARMES_MOTORISTA", "Firebird");
            // EF identifies each entity by CodigoAlarme. If two rows in the view share a
            // CODIGO_ALARME, a tracking query returns the same instance for both.
            this.Property(t => t.CodigoAlarme).HasColumnName("CODIGO_ALARME");
            this.Property(t => t.CodigoLinha).HasColumnName("CODIGO_LINHA");
            this.Property(t => t.DescricaoMotorista).HasColumnName("DESCRICAO_MOTORISTA");
            this.Property(t => t.IdentificadorMotorista).HasColumnName("IDENTIFICADOR_MOTORISTA");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
        }
    }
}
