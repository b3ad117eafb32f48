/*
 * Maps ChatGrupoSessaoMotorista onto CHAT_GRUPO_SESSAO_MOTORISTA in the Firebird schema. Each row
 * joins one ChatGrupo to one ChatSessaoMotoristas and has its own generated key. Both sides list
 * the rows as ChatGrupoSessaoMotoristas.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Veiculos.Entidades;

namespace Contexto.Veiculos.Mapping
{
    public class ChatGrupoSessaoMotoristaMap : EntityTypeConfiguration<ChatGrupoSessaoMotorista>
    {
        public ChatGrupoSessaoMotoristaMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            
            ToTable("CHAT_GRUPO_SESSAO_MOTORISTA", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoSessaoMotorista).HasColumnName("CODIGO_SESSAO_MOTORISTA");
            Property(t => t.CodigoChatGrupo).HasColumnName("CODIGO_CHAT_GRUPO");
            // Both foreign keys are required. Only the separate Codigo key is unique, so nothing
            // here stops the same group and session pair from appearing twice.
            HasRequired(t => t.ChatGrupos)
                .WithMany(t => t.ChatGrupoSessaoMotoristas)
                .HasForeignKey(d => d.CodigoChatGrupo);
            HasRequired(t => t.ChatSessaoMotoristas)
                .WithMany(t => t.ChatGrupoSessaoMotoristas)
                .HasForeignKey(d => d.CodigoSessaoMotorista);
        }
    }
}
