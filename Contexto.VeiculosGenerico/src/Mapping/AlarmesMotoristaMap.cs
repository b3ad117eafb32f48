/*
 * Maps the AlarmesMotorista entity onto the source named VIEW_ALARMES_MOTORISTA, binding five
 * properties to columns. CodigoAlarme serves as the key and is marked as database-generated, so
 * the context treats rows with the same CodigoAlarme as one entity.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class AlarmesMotoristaMap : EntityTypeConfiguration<AlarmesMotorista>
    {
        #region Metodos

        public AlarmesMotoristaMap()
        {
            // Primary Key
            HasKey(t => t.CodigoAlarme);
            Property(t => t.CodigoAlarme).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            ToTable("VIEW_ALARMES_MOTORISTA", "Firebird");

            // The key column is named CODIGO_ALARME here, not CODIGO as in the other maps.
            Property(t => t.CodigoAlarme)
                .HasColumnName("CODIGO_ALARME");

            Property(t => t.CodigoLinha)
                .HasColumnName("CODIGO_LINHA");

            Property(t => t.DescricaoMotorista)
                .HasColumnName("DESCRICAO_MOTORISTA");

            Property(t => t.IdentificadorMotorista)
                .HasColumnName("IDENTIFICADOR_MOTORISTA");

            Property(t => t.CodigoEmpresa)
                .HasColumnName("CODIGO_EMPRESA");
        }

        #endregion

    }
}
