/*
 * Handles a RevGeoComando by building a successful RespostaComandoGenerico<string> with an empty
 * Resposta and a fixed message. The method does not read the command's coordinates or Endereco.
 */
using Contexto.Comum.DB;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;

namespace Dominio.Comum.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class RevGeoManipuladorComando : ManipuladorComandoGenerico<RevGeoComando, ContextoComum>
    {
        /// <summary>
        /// Passes the context to the generic base with RepositorioTipoComandoTransacao.Nao and
        /// Serializable isolation.
        /// </summary>
        public RevGeoManipuladorComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoComum> contexto) : base(contexto, RepositorioTipoComandoTransacao.Nao, System.Transactions.IsolationLevel.Serializable)
        {

        }

        public override IRespostaComando ExecutarComando(RevGeoComando comando)
        {
            // IsSucesso is set to true on this path.
            return new RespostaComandoGenerico<string>
            {
                IsSucesso = true,
                Resposta = string.Empty,
                Mensagem = "Aplicação excluída com sucesso"
            };
        }
    }
}
