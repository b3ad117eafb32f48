/*
 * Maps the EmpresaConfiguracao entity onto the EMPRESAS_CONFIGURACOES table in the Firebird schema
 * for Entity Framework 6. It declares only the key and the column names, with no relationships.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    public class EmpresaConfiguracaoMap : EntityTypeConfiguration<EmpresaConfiguracao>
    {
        public EmpresaConfiguracaoMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Table & Column Mappings
            ToTable("EMPRESAS_CONFIGURACOES", "Firebird");
            // No lengths or required flags are set here, so EF conventions decide those from the
            // property types.
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            Property(t => t.TipoContestacaoSetor).HasColumnName("TIPO_CONTESTACAO_SETOR");
            Property(t => t.PermiteRecontestar).HasColumnName("PERMITE_RECONTESTAR");
            Property(t => t.ContestacaoTempoReal).HasColumnName("CONTESTACAO_TEMPO_REAL");
            Property(t => t.ExibePercentual).HasColumnName("EXIBE_PERCENTUAL");
            // The property HorarioEncerramento is stored in the column HORA_ENCERRAMENTO.
            Property(t => t.HorarioEncerramento).HasColumnName("HORA_ENCERRAMENTO");
            Property(t => t.QueimaPlanejamento).HasColumnName("QUEIMA_PLANEJAMENTO");
        }
    }
}
