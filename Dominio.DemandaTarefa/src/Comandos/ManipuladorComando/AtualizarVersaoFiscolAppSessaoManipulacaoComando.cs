/*
 * Handles the command that stores the app version reported for an open FiscolApp session. The
 * session is looked up by its token through a specification, its VersaoApp is replaced, and it is
 * passed to the repository's Atualizar. A missing session does not throw; it returns a failure
 * response with a message instead.
 */
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades.FiscolApp;
using Dominio.DemandaTarefa.ComandosHandlers.Comandos;
using Dominio.DemandaTarefa.Especificacao;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using System.Linq;

namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class AtualizarVersaoFiscolAppSessaoManipulacaoComando : InfraEstrutura.Geral.CQRS.ManipuladorComandoGenerico<AtualizarVersaoFiscolAppSessaoComando, ContextoDemandaTarefa>
    {
        public AtualizarVersaoFiscolAppSessaoManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoDemandaTarefa> contexto)
            : base(contexto, InfraEstrutura.Geral.CQRS.Comando.RepositorioTipoComandoTransacao.Automatico)
        {

        }

        public override IRespostaComando ExecutarComando(AtualizarVersaoFiscolAppSessaoComando comando)
        {
            // If the specification matches more than one session, only the first one returned is
            // changed; no match gives null and takes the failure branch.
            var sessaoBd = Repositorio.CarregarPorEspecificacoes(DemandaTarefaEspecificacao.CarregarSessaoPorToken(comando.Token)).FirstOrDefault();

            if (sessaoBd != null)
            {
                sessaoBd.VersaoApp = comando.VersaoApp;
                Repositorio.Atualizar(sessaoBd);
                // Both responses carry a null Resposta, so callers only get the IsSucesso flag and
                // the message.
                return new RespostaComandoGenerico<FiscolAppSessao>()
                {
                    Resposta = null,
                    Mensagem = "Sessao registrada com sucesso",
                    IsSucesso = true
                };
            }
            else
            {
                return new RespostaComandoGenerico<FiscolAppSessao>()
                {
                    Resposta = null,
                    Mensagem = "Não existe sessão aberta para o usuário",
                    IsSucesso = false
                };
            }
        }
    }
}
