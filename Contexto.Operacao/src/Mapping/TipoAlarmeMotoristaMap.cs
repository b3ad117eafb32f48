/*
 * Maps TipoAlarmeMotorista to TIPOS_ALARMES_MOTORISTAS in the Firebird schema, keyed by
 * CODIGO_ALARME_EVENTO, with plain columns and no relationships.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Operacao.Entidades;

namespace Contexto.Operacao.Mapping
{
    public class TipoAlarmeMotoristaMap : EntityTypeConfiguration<TipoAlarmeMotorista>
    {
        public TipoAlarmeMotoristaMap()
        {
            // Primary Key
            this.HasKey(t => t.CodigoAlarmeEvento);

            // Table & Column Mappings
            this.ToTable("TIPOS_ALARMES_MOTORISTAS", "Firebird");
            // No generated option is set for the key, and no required or length facets are set for
            // PERMITIR_CONVOCACAO or APAGADO. The column shapes therefore come from the entity's
            // property types and EF conventions.
            this.Property(t => t.CodigoAlarmeEvento).HasColumnName("CODIGO_ALARME_EVENTO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.PermitirConvocacao).HasColumnName("PERMITIR_CONVOCACAO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            this.Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
        }
    }
}
