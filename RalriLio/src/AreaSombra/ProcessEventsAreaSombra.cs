/*
 * Applies AreaSombra messages from a RabbitMQ subscription to the matching FcvOP through
 * BridgeAtualizador. The constructor registers the handler on the AREASOMBRA queue, and each
 * message is read into an AreaSombraDTO. The handler then loads its FcvOP and pushes a position
 * update. If the message's link differs from the vehicle's current link, the handler first moves
 * the vehicle onto a new current/next link pair and records that change, then pushes the position.
 */
using Aplicacao.Geral.Componente.Utils;
using RalriLio.AreaSombra.dto;
using RalriLio.Processo;
using Contexto.Operacao.Entidades;
using Dominio.Operacao.ObjetoValor;
using InfraEstrutura.ActiveMQ;
using Dalnolia.Infra.RabbitMQ;
using Dalnolia.Infra.RabbitMQ.interfaces;
using RabbitMQ.Client;
using System.Linq;

namespace RalriLio.AreaSombra
{
    public class ProcessEventsAreaSombra
    {
        BridgeAtualizador bridge;
        IModel subsAreaSombra;

        public ProcessEventsAreaSombra(BridgeAtualizador bridge, IConnectionRabbitMQ connection)
        {
            this.bridge = bridge;
            // The bridge is assigned before subscribing, so a message delivered right after
            // registration already finds it set.
            this.subsAreaSombra = connection.Subscribe(TipoMQ.AREASOMBRA.Descricao(), HandlerMessageAreaSombra);
        }

        private void HandlerMessageAreaSombra(MessageRabbitMQ obj)
        {
            AreaSombraDTO evt = obj.GetConteudo<AreaSombraDTO>();

            // The FcvOP is loaded by its single code with flag true; a null or empty result leaves
            // fcv null and the message is ignored.
            FcvOP fcv = this.bridge.CarregarFCVs(new System.Collections.Generic.List<int>() { evt.CodigoFCV }, true)?.FirstOrDefault();

            if (fcv != null)
            {
                // When the link matches, only the position changes; the vehicle's links are left
                // as they are.
                if (fcv.CodigoEnlaceVigente == evt.CodigoEnlace)
                {
                    fcv.DentroTerminal = false;
                    bridge.AtualizaPosicaoFcv(new Dominio.Operacao.ObjetoValor.Eventos.PosicaoAtualizacao()
                    {
                        CodigoFCV = fcv.Codigo,
                        DataHora = evt.DataHora,
                        Latitude = evt.Latitude,
                        Longitude = evt.Longitude,
                        DistanciaPercentual = evt.DistanciaPercentual,
                        DistanciaPercentualBus = evt.DistanciaPercentual,
                        PrevisaoChegada = evt.DataHoraUltimoPontoComDiferenca
                    }, fcv);
                }
                else
                {
                    // Terminals are chosen by code: with CodigoEnlace 7, terminal 6 becomes the
                    // current link and terminal 7 the next one. Since CodigoEnlaceVigente then
                    // becomes 6, not 7, a later message with the same link takes this branch
                    // again.
                    LinhaTerminalOP terminalMenor = fcv.TerminaisTR.FirstOrDefault(x => x.Codigo == evt.CodigoEnlace - 1);
                    LinhaTerminalOP terminalMaior = fcv.TerminaisTR.FirstOrDefault(x => x.Codigo == evt.CodigoEnlace);

                    // Both lookups must find a terminal; otherwise the message is dropped without changes.
                    if (terminalMenor == null || terminalMaior == null)
                        return;

                    fcv.CodigoEnlaceVigente = terminalMenor.Codigo;
                    fcv.CodigoProximoTerminal = terminalMaior.Codigo;
                    fcv.EnlaceAtual = terminalMenor;
                    // Both links get "F" for early and late arrival, and are marked Sombra; the
                    // current link's realized arrival and departure take its planned values.
                    fcv.EnlaceAtual.ChegadaAdiantada = "F";
                    fcv.EnlaceAtual.ChegadaAtrasada = "F";
                    fcv.EnlaceAtual.Sombra = true;
                    fcv.EnlaceAtual.ChegadaRealizada = terminalMenor.ChegadaPrevista;
                    fcv.EnlaceAtual.SaidaRealizada = terminalMenor.SaidaPrevista;
                    fcv.EnlaceAtual.ChegadaPrevista = terminalMenor.ChegadaPrevista;

                    fcv.ProximoEnlace = terminalMaior;

                    fcv.ProximoEnlace.ChegadaAdiantada = "F";
                    fcv.ProximoEnlace.ChegadaAtrasada = "F";
                    fcv.ProximoEnlace.Sombra = true;
                    fcv.ProximoEnlace.ChegadaPrevista = terminalMaior.ChegadaPrevista;

                    fcv.DentroTerminal = false;
                    // A fresh copy is loaded with flag false and cloned so AtualizaEnlaceFcv
                    // receives both the changed fcv and a separate earlier state.
                    var fcvAntigo = bridge.CarregarFCVs(new System.Collections.Generic.List<int>() { evt.CodigoFCV }, false)?.FirstOrDefault().Clone();

                    bridge.AtualizaEnlaceFcv(fcv, fcvAntigo);

                    // The position is pushed after the link update, so it is applied to the
                    // vehicle with its new links.
                    this.bridge.AtualizaPosicaoFcv(new Dominio.Operacao.ObjetoValor.Eventos.PosicaoAtualizacao()
                    {
                        CodigoFCV = fcv.Codigo,
                        DataHora = evt.DataHora,
                        Latitude = evt.Latitude,
                        Longitude = evt.Longitude,
                        DistanciaPercentual = evt.DistanciaPercentual,
                        DistanciaPercentualBus = evt.DistanciaPercentual,
                        PrevisaoChegada = evt.DataHoraUltimoPontoComDiferenca
                    }, fcv);
                }
            }
        }
    }
}
