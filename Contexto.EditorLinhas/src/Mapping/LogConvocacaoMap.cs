using Contexto.EditorLinhas.Entidades;
using System.Data.Entity.Infrastructure.Annotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Each log row ties a Convocacao to a Usuario, with a date, an activity type and text.
    /// </summary>
    public class LogConvocacaoMap : EntityTypeConfiguration<LogConvocacao>
    {
        public LogConvocacaoMap()
        {
            HasKey(t => t.Codigo);

            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("LOGS_CONVOCACOES", "Firebird");
            
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoConvocacao).HasColumnName("CODIGO_CONVOCACAO");
            Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            Property(t => t.Data).HasColumnName("DATA");
            Property(t => t.TipoAtividadeOperador).HasColumnName("TIPO_ATIVIDADE_OPERADOR");
            // Log maps to DESCRICAO_LOG, not to a LOG column.
            Property(t => t.Log).HasColumnName("DESCRICAO_LOG");

            // Both relationships are required, so an entry cannot be saved without an existing
            // user and convocation.
            HasRequired(t => t.Usuario)
                .WithMany(t => t.ListaLog)
                .HasForeignKey(d => d.CodigoUsuario);

            HasRequired(t => t.Convocacao)
                .WithMany(t => t.ListaLog)
                .HasForeignKey(d => d.CodigoConvocacao);
        }
    }
}
