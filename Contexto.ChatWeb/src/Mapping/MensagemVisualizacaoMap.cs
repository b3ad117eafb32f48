/*
 * Maps MensagemVisualizacao to CHATWEB_MSG_VISUALIZACAO, recording for a message an identifier, a
 * user type and the receive and view dates. Each row must point to one Mensagem and one
 * TipoUsuario. The two relationships expose these rows as Mensagem.Visualizacoes and
 * TipoUsuario.MensagensVisualizacoes.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.ChatWeb.Entidades;

namespace Contexto.ChatWeb.Mapping
{
    public class MensagemVisualizacaoMap : EntityTypeConfiguration<MensagemVisualizacao>
    {
        public MensagemVisualizacaoMap()
        {    
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            
            // Table & Column Mappings
            ToTable("CHATWEB_MSG_VISUALIZACAO", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoMensagem).HasColumnName("CODIGO_MENSAGEM");
            Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            Property(t => t.CodigoTipoUsuario).HasColumnName("CODIGO_TIPO_USUARIO");
            Property(t => t.DataRecebimento).HasColumnName("DATA_RECEBIMENTO");
            Property(t => t.DataVisualizacao).HasColumnName("DATA_VISUALIZACAO");

            // Relationships
            HasRequired(t => t.Mensagem)
                .WithMany(t => t.Visualizacoes)
                .HasForeignKey(d => d.CodigoMensagem);
            // CodigoTipoUsuario is the foreign key here as in MensagemMap, but this side fills
            // TipoUsuario.MensagensVisualizacoes instead of its Mensagens collection.
            HasRequired(t => t.TipoUsuario)
                .WithMany(t => t.MensagensVisualizacoes)
                .HasForeignKey(d => d.CodigoTipoUsuario);
        }
    }
}
