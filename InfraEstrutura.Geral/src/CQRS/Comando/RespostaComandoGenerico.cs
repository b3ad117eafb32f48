/*
 * Typed command response carrying a payload, a message and a success flag. It starts unsuccessful
 * until a handler sets IsSucesso.
 */
using System.Web;
using System.Data.Entity.Validation;

namespace InfraEstrutura.Geral.CQRS.Comando
{
    public class RespostaComandoGenerico<TObjeto> : IRespostaComando where TObjeto : class
    {
        #region Atributos Propriedades
        public TObjeto Resposta { get; set; }
        #endregion
        public bool IsSucesso { get; set; }
        public string Mensagem { get; set; }
        public RespostaComandoGenerico()
        {
            this.IsSucesso = false;
        }
        
    }
}
