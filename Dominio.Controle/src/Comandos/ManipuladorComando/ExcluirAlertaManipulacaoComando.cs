/*
 * Handles an alert deletion command. It loads the alert by its code, sets its Apagado flag and
 * saves it with Atualizar, so the row is kept rather than removed. After a successful flag it
 * publishes a JSON message with the alert's CodigoEmpresa on the AssistenteOpAlertasMsg queue. It
 * then returns a generic response holding the entity. When no alert matches, it returns a failure
 * response whose Resposta is null.
 */
using System;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.CQRS;
using Dominio.Controle.ObjetoValor;
using Contexto.Controle.Entidades;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.ActiveMQ;
using InfraEstrutura.Enumeradores;

namespace Dominio.Controle.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class ExcluirAlertaManipulacaoComando : ManipuladorComandoGenerico<ExcluirAlertaComando, Contexto.Controle.DB.ContextoControle>
    {
        public ExcluirAlertaManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<Contexto.Controle.DB.ContextoControle> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.Sim)
        {   }

        public override IRespostaComando ExecutarComando(ExcluirAlertaComando comando)
        {
            var alerta = this.Repositorio.CarregarPorCodigo<AssistenteOpAlertas>(comando.Codigo);

            // The producer is created before the null check, so each of the two branches has to
            // dispose it itself.
            var enviarMsg = Produtor.CreateInstance(TipoMQ.AssistenteOpAlertasMsg);

            if (alerta != null)
            {
                alerta.Apagado = Contexto.Controle.Enum.TiposLogicos.Sim;

                this.Repositorio.Atualizar(alerta);

                var msg = new AlertaMsgAtualizaOV() { CodigoEmpresa = alerta.CodigoEmpresa };

                // The payload names only the company, not the deleted alert, so the receiving side
                // learns which company's alerts changed, not which one.
                enviarMsg.SendMessage(msg.ToJson());
                enviarMsg.Dispose();

                return new RespostaComandoGenerico<AssistenteOpAlertas>()
                {
                    IsSucesso = true,
                    Resposta = alerta,
                    Mensagem = "Alerta excluído com sucesso"
                };
            }
            else
            {
                // The not-found branch sends nothing but still disposes the producer it opened
                // above.
                enviarMsg.Dispose();

                return new RespostaComandoGenerico<AssistenteOpAlertas>()
                {
                    IsSucesso = false,
                    Resposta = alerta,
                    Mensagem = "Alerta não encontrada!"
                };
            }

            
        }
    }
}
