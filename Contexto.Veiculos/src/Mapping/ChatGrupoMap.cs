/*
 * Maps ChatGrupo onto CHAT_GRUPO in the Firebird schema, with a generated key and column renames.
 * The group's message and session links are configured from the other side, in
 * ChatGrupoMensagemMap and ChatGrupoSessaoMotoristaMap.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Veiculos.Entidades;

namespace Contexto.Veiculos.Mapping
{
    public class ChatGrupoMap : EntityTypeConfiguration<ChatGrupo>
    {
        public ChatGrupoMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            
            ToTable("CHAT_GRUPO", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.Titulo).HasColumnName("TITULO");
            Property(t => t.DataInicio).HasColumnName("DATA_INICIO");
            Property(t => t.DataFim).HasColumnName("DATA_FIM");
            // The two counters use shortened column names, QUANTIDADE_MSG and QUANTIDADE_ALERTA,
            // that do not match the property names.
            Property(t => t.QuantidadeMensagens).HasColumnName("QUANTIDADE_MSG");
            Property(t => t.QuantidadeAlertas).HasColumnName("QUANTIDADE_ALERTA");
            Property(t => t.Lido).HasColumnName("LIDO");
            Property(t => t.Alarme).HasColumnName("ALARME");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
        }
    }
}
