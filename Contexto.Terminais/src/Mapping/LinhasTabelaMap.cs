/*
 * Maps LinhasTabela to the LINHAS_TABELAS table under the schema name Firebird and gives every
 * listed property an explicit column. No relationships are configured, so codes such as
 * CodigoLinha and CodigoOperacao are plain values to EF. LinhasTabelasVeiculoMap also stores a
 * CodigoLinhaTabela column without declaring a relationship to this entity.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Terminais.Entidades;
using System.Data.Entity.Infrastructure.Annotations;

namespace Contexto.Terminais.Mapping
{
    public class LinhasTabelaMap : EntityTypeConfiguration<LinhasTabela>
    {
        public LinhasTabelaMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);
            // The key is generated by the database, so EF omits CODIGO from inserts and fills
            // Codigo from the row it creates.
            Property(t => t.Codigo).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // Table & Column Mappings
            ToTable("LINHAS_TABELAS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");            
            Property(t => t.CodigoLinha).HasColumnName("CODIGO_LINHA");            
            Property(t => t.IdentificadorLinha).HasColumnName("IDENTIFICADOR_LINHA");            
            Property(t => t.DescricaoLinha).HasColumnName("DESCRICAO_LINHA");            
            Property(t => t.IdentificadorTabela).HasColumnName("IDENTIFICADOR_TABELA");            
            Property(t => t.IdentificadorJornada).HasColumnName("IDENTIFICADOR_JORNADA");            
            Property(t => t.DataExecucao).HasColumnName("DATA_EXECUCAO");            
            // From here on, several properties use column names that differ from the property
            // name: Ativacao maps to DATA_HORA_ATIVACAO. A LINQ filter on Ativacao is translated
            // to that column, so renaming the column means changing only this string.
            Property(t => t.Ativacao).HasColumnName("DATA_HORA_ATIVACAO");            
            Property(t => t.Viagens).HasColumnName("VIAGENS");            
            Property(t => t.TipoVeiculo).HasColumnName("TIPO_VEICULO");            
            Property(t => t.DataHoraInicio).HasColumnName("DATA_HORA_INICIO");            
            Property(t => t.CodigoLinha).HasColumnName("CODIGO_LINHA");            
            // CodigoOperacao is stored as a plain value, and EF loads no related object from it.
            Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");            
            Property(t => t.Carregado).HasColumnName("CARREGADO");            
            Property(t => t.StatusRemocao).HasColumnName("STATUS_REMOCAO");      
            Property(t => t.DataHoraFimRealizado).HasColumnName("DATA_HORA_FIM_REALIZADO");
            Property(t => t.DataHoraFimPrevisto).HasColumnName("DATA_HORA_FIM_PREVISTO");
            Property(t => t.TipoFimRealizado).HasColumnName("TIPO_FIM_REALIZADO");
            Property(t => t.Atualizado).HasColumnName("ATUALIZADO");
            // DataInsercao is read from and written to DATA_HORA_INSERCAO.
            Property(t => t.DataInsercao).HasColumnName("DATA_HORA_INSERCAO");
            // ViagensPrevistas maps to VIAGENS_PREVISTAS_REAL, while ViagensRealizadas maps to
            // VIAGENS_REALIZADAS; the two properties are not named after their columns.
            Property(t => t.ViagensPrevistas).HasColumnName("VIAGENS_PREVISTAS_REAL");
            Property(t => t.ViagensRealizadas).HasColumnName("VIAGENS_REALIZADAS");
            Property(t => t.Valido).HasColumnName("VALIDO");
            Property(t => t.Cancelado).HasColumnName("CANCELADO");
            Property(t => t.StatusIntegracao).HasColumnName("STATUS_INTEGRACAO");
        }
    }
}
