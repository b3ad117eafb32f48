/*
 * Maps the LogConvocacao entity onto the LOGS_CONVOCACOES table in the Firebird schema with an
 * identity key and explicit column names. Two required relationships make every log row point to
 * both a Usuario and a Convocacao, and each of those lists its entries in a ListaLog collection.
 */
using Contexto.CadastroFormas.Entidades;
using System.Data.Entity.Infrastructure.Annotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.CadastroFormas.Mapping
{
    public class LogConvocacaoMap : EntityTypeConfiguration<LogConvocacao>
    {
        public LogConvocacaoMap()
        {

            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            ToTable("LOGS_CONVOCACOES", "Firebird");
            
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoConvocacao).HasColumnName("CODIGO_CONVOCACAO");
            Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            Property(t => t.Data).HasColumnName("DATA");
            Property(t => t.TipoAtividadeOperador).HasColumnName("TIPO_ATIVIDADE_OPERADOR");
            // The Log property is stored in DESCRICAO_LOG, not in a column named after the
            // property.
            Property(t => t.Log).HasColumnName("DESCRICAO_LOG");

            // Relationships
            HasRequired(t => t.Usuario)
                .WithMany(t => t.ListaLog)
                .HasForeignKey(d => d.CodigoUsuario);

            // Like CodigoUsuario above, CodigoConvocacao becomes a non-nullable foreign key. Each
            // key targets a different entity even though both inverse collections are named
            // ListaLog.
            HasRequired(t => t.Convocacao)
                .WithMany(t => t.ListaLog)
                .HasForeignKey(d => d.CodigoConvocacao);
        }
    }
}
