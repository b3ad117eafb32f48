/*
 * Maps TipoAlarmeMotorista onto the TIPOS_ALARMES_MOTORISTAS table in the Firebird schema, giving
 * only the key and the column names.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    public class TipoAlarmeMotoristaMap : EntityTypeConfiguration<TipoAlarmeMotorista>
    {
        public TipoAlarmeMotoristaMap()
        {
            // The key has to be named here because CodigoAlarmeEvento does not match Entity
            // Framework's Id or type-name-plus-Id key convention. No generation option is set, so
            // conventions decide whether the database assigns it.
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
