/*
 * Maps Mensagem to CHATWEB_MENSAGEM and links each message to two parents, the Conversa it belongs
 * to and a TipoUsuario. Both links are required, so a message row is expected to carry valid
 * CODIGO_CONVERSA and CODIGO_TIPO_USUARIO values. Both parents list their messages in a Mensagens
 * collection.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.ChatWeb.Entidades;
using InfraEstrutura.Enumeradores;

namespace Contexto.ChatWeb.Mapping
{
    public class MensagemMap : EntityTypeConfiguration<Mensagem>
    {
        public MensagemMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            
            // Table & Column Mappings
            ToTable("CHATWEB_MENSAGEM", "Firebird");
            // No lengths or required flags are set on these columns, so Texto, Urgente and the
            // other properties keep Entity Framework's conventions.
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoConversa).HasColumnName("CODIGO_CONVERSA");
            Property(t => t.Texto).HasColumnName("TEXTO");
            Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            Property(t => t.CodigoTipoUsuario).HasColumnName("CODIGO_TIPO_USUARIO");
            Property(t => t.EnviadaPor).HasColumnName("ENVIADA_POR");
            Property(t => t.DataEnviada).HasColumnName("DATA_ENVIADA");
            Property(t => t.Urgente).HasColumnName("URGENTE");
            Property(t => t.TipoMensagem).HasColumnName("TIPO_MENSAGEM");
            Property(t => t.Desconsiderada).HasColumnName("DESCONSIDERADA");
            Property(t => t.ParaTodos).HasColumnName("PARATODOS");
            Property(t => t.Icone).HasColumnName("ICONE");

            // Relationships
            HasRequired(t => t.Conversa)
                .WithMany(t => t.Mensagens)
                .HasForeignKey(d => d.CodigoConversa);
            // Second required link, keyed by CodigoTipoUsuario; TipoUsuario.Mensagens is its
            // inverse and is separate from the Conversa.Mensagens collection above.
            HasRequired(t => t.TipoUsuario)
                .WithMany(t => t.Mensagens)
                .HasForeignKey(d => d.CodigoTipoUsuario);
        }
    }
}
