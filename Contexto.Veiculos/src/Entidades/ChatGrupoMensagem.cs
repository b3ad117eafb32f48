using System;
using Contexto.Veiculos.Enumeradores;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// One message of a chat group, sent by the operator or by the driver's session.
    /// </summary>
    [Serializable]
    public class ChatGrupoMensagem
    {
        public int Codigo { get; set; }
        public int CodigoGrupo { get; set; }
        public int CodigoChatSessaoMotorista { get; set; }
        public string Descricao { get; set; }
        public string Enviada { get; set; }
        public string Recebida { get; set; }
        public int? CodigoMensagemPai { get; set; }
        public int? TipoMensagem { get; set; }
        public DateTime? DataCriacao { get; set; }
        public DateTime? DataRecebida { get; set; }
        public DateTime? DataRespondida { get; set; }
        public int? Sequencia { get; set; }
        public int? CodigoOperador { get; set; }
        public int? Prioridade { get; set; }
        /// <summary>
        /// The reply chosen on the tablet; Default when none was chosen.
        /// </summary>
        public InfosChatMensanges Info { get; set; }
        public int CodigoEmpresa { get; set; }

        public virtual ChatGrupo ChatGrupos { get; set; }
        public virtual ChatSessaoMotorista ChatSessaoMotoristas { get; set; }
    }
}
