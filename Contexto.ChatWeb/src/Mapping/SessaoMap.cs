/*
 * Maps Sessao onto table OP_ASSIST_SESSAO under schema "Firebird". No relationships are configured
 * here, so the driver, vehicle and company codes are plain columns rather than navigations.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.ChatWeb.Entidades;

namespace Contexto.ChatWeb.Mapping
{
    public class SessaoMap : EntityTypeConfiguration<Sessao>
    {
        public SessaoMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            
            // Table & Column Mappings
            ToTable("OP_ASSIST_SESSAO", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.DataInicio).HasColumnName("DATA_INICIO");
            // No required or length rules are set, so whether DataFim and the other columns accept
            // null follows the property types by convention.
            Property(t => t.DataFim).HasColumnName("DATA_FIM");
            Property(t => t.MatriculaMotorista).HasColumnName("MATRICULA_MOTORISTA");
            Property(t => t.CodigoVeiculo).HasColumnName("CODIGO_VEICULO");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            Property(t => t.MotoristaInvalido).HasColumnName("MOTORISTA_INVALIDO");
        }
    }
}
