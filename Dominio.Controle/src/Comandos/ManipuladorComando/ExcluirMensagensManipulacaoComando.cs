/*
 * Handles a quick-message deletion command the same way alerts are deleted. It loads the
 * AssistenteOpMensagens row by code, sets Apagado to TiposLogicos.Sim, saves it with Atualizar and
 * publishes the owning company's code. It uses the AssistenteOpAlertasMsg queue and the same
 * AlertaMsgAtualizaOV payload as the alert handlers. A deleted message and a changed alert
 * therefore produce identical messages.
 */
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.CQRS;
using Dominio.Controle.ObjetoValor;
using Contexto.Controle.Entidades;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.ActiveMQ;
using InfraEstrutura.Enumeradores;
using Contexto.Controle.Enum;

namespace Dominio.Controle.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class ExcluirMensagensManipulacaoComando : ManipuladorComandoGenerico<ExcluirMensagensComando, Contexto.Controle.DB.ContextoControle>
    {
        public ExcluirMensagensManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<Contexto.Controle.DB.ContextoControle> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.Sim)
        {   }

        public override IRespostaComando ExecutarComando(ExcluirMensagensComando comando)
        {
            var mensagem = this.Repositorio.CarregarPorCodigo<AssistenteOpMensagens>(comando.Codigo);

            // The producer is created before the lookup so both branches can dispose it; only the
            // found branch sends anything.
            var enviarMsg = Produtor.CreateInstance(TipoMQ.AssistenteOpAlertasMsg);

            if (mensagem != null)
            {
                mensagem.Apagado = TiposLogicos.Sim;

                this.Repositorio.Atualizar(mensagem);

                // Only CodigoEmpresa is sent; the message's own code is not part of the payload.
                var msg = new AlertaMsgAtualizaOV() { CodigoEmpresa = mensagem.CodigoEmpresa };

                enviarMsg.SendMessage(msg.ToJson());
                enviarMsg.Dispose();

                return new RespostaComandoGenerico<AssistenteOpMensagens>()
                {
                    IsSucesso = true,
                    Resposta = mensagem,
                    Mensagem = "Mensagem rápida excluída com sucesso"
                };
            }
            else
            {
                enviarMsg.Dispose();

                return new RespostaComandoGenerico<AssistenteOpMensagens>()
                {
                    IsSucesso = false,
                    Resposta = mensagem,
                    Mensagem = "Mensagem rápida não encontrada!"
                };
            }

            
        }
    }
}
