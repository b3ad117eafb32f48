using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Motoristas.Entidades;

namespace Contexto.Motoristas.Mapping
{
    public class LogConvocacaoMap : EntityTypeConfiguration<LogConvocacao>
    {
        /// <summary>
        /// The summons relationship is optional, so CodigoConvocacao must be a nullable type and a
        /// log row may reference no summons. The inverse collection is
        /// ConvocacaoMotorista.ListaLog.
        /// </summary>
        public LogConvocacaoMap()
        {
            // Chave Primária
            this.HasKey(t => t.Codigo);
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Mapeamento
            this.ToTable("LOGS_CONVOCACOES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoConvocacao).HasColumnName("CODIGO_CONVOCACAO");
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            this.Property(t => t.Data).HasColumnName("DATA");
            this.Property(t => t.TipoAtividadeOperador).HasColumnName("TIPO_ATIVIDADE_OPERADOR");
            // Log is stored in DESCRICAO_LOG, not in a LOG column.
            this.Property(t => t.Log).HasColumnName("DESCRICAO_LOG");

            // Relacionamentos
            this.HasOptional(t => t.Convocacao)
                .WithMany(t => t.ListaLog)
                .HasForeignKey(d => d.CodigoConvocacao);
        }
    }
}
