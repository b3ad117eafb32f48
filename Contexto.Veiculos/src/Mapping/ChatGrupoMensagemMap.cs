/*
 * Maps ChatGrupoMensagem onto CHAT_GRUPO_MENSAGEM in the Firebird schema. Each message belongs to
 * one ChatGrupo and one ChatSessaoMotoristas through required foreign keys. Both parents list
 * their messages as ChatGrupoMensagens.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Veiculos.Entidades;

namespace Contexto.Veiculos.Mapping
{
    public class ChatGrupoMensagemMap : EntityTypeConfiguration<ChatGrupoMensagem>
    {
        public ChatGrupoMensagemMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            
            ToTable("CHAT_GRUPO_MENSAGEM", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // Several properties differ from their columns: CodigoGrupo is stored in
            // CODIGO_CHAT_GRUPO, CodigoChatSessaoMotorista in CODIGO_SESSAO_MOTORISTA and
            // Descricao in MENSAGEM.
            Property(t => t.CodigoGrupo).HasColumnName("CODIGO_CHAT_GRUPO");
            Property(t => t.CodigoChatSessaoMotorista).HasColumnName("CODIGO_SESSAO_MOTORISTA");
            Property(t => t.Descricao).HasColumnName("MENSAGEM");
            Property(t => t.Enviada).HasColumnName("ENVIADA");
            Property(t => t.Recebida).HasColumnName("RECEBIDA");
            Property(t => t.CodigoMensagemPai).HasColumnName("CODIGO_MENSAGEM_PAI");
            Property(t => t.TipoMensagem).HasColumnName("TIPO_MENSAGEM");
            Property(t => t.DataCriacao).HasColumnName("DATA_CRIACAO");
            Property(t => t.DataRecebida).HasColumnName("DATA_RECEBIDA");
            Property(t => t.DataRespondida).HasColumnName("DATA_RESPONDIDA");
            Property(t => t.Sequencia).HasColumnName("SEQUENCIA");
            Property(t => t.CodigoOperador).HasColumnName("CODIGO_OPERADOR");
            Property(t => t.Prioridade).HasColumnName("PRIORIDADE");
            Property(t => t.Info).HasColumnName("INFO");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            // Both links are required, so CodigoGrupo and CodigoChatSessaoMotorista are
            // non-nullable and must each match an existing parent row before a message can be
            // saved.
            HasRequired(t => t.ChatGrupos)
                .WithMany(t => t.ChatGrupoMensagens)
                .HasForeignKey(d => d.CodigoGrupo);
            HasRequired(t => t.ChatSessaoMotoristas)
                .WithMany(t => t.ChatGrupoMensagens)
                .HasForeignKey(d => d.CodigoChatSessaoMotorista);
        }
    }
}
