/*
 * Sends user and company map settings to a remote command API and sends real-time vehicle commands
 * over a message queue. Each Salvar* method builds a command object from its arguments and posts
 * it through the shared IClienteGenerico to a fixed relative route, returning the generic command
 * response unchanged. SetarComandoTempoReal goes through a Produtor instead, and FinalizaTempoReal
 * reports the end of real-time mode to the DBClientMQObservable singleton. Dispose releases both
 * the client and the last producer.
 */
using System;
using System.Collections.Generic;
using Dominio.SetoresShape.Comandos;
using Dominio.SetoresShape.Contratos.Aplicacao;
using Dominio.SetoresShape.Enumeradores;
using Dominio.SetoresShape.Eventos;
using Dominio.SetoresShape.ObjetoValor;
using Dominio.SetoresShape.ObjetoValor.Eventos;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using Contexto.SetoresShape.Entidades;
using InfraEstrutura.ActiveMQ;

namespace Dominio.SetoresShape.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class SetoresShapeComandoServico : ISetoresShapeComandoServico
    {
        private readonly IClienteGenerico _client;
        /// <summary>
        /// Holds the producer from the latest SetarComandoTempoReal call, so it stays open between
        /// calls until it is replaced or Dispose runs.
        /// </summary>
        private Produtor _produtor;
        /// <summary>
        /// Used only by FinalizaTempoReal, so concurrent finalizations on the same instance run one
        /// at a time.
        /// </summary>
        private object _sync = new object();

        public SetoresShapeComandoServico(IClienteGenerico client)
        {
            _client = client;
        }

        public RespostaComandoGenerico<UsuarioConfiguracao> SalvarConfiguracoesVeiculosMarkers(ConfiguracaoMarker config, int codigoUsuario, int codigoEmpresa)
        {
            // Only Agrupamento and Deslize are read from config; no other member of
            // ConfiguracaoMarker reaches the command.
            var cmd = new ConfiguracoesMarkersComando(config.Agrupamento, config.Deslize, codigoUsuario, codigoEmpresa);
            return _client.PostObject<RespostaComandoGenerico<UsuarioConfiguracao>, ConfiguracoesMarkersComando>(@"SetoresShape/Comando/SalvarConfiguracoesVeiculosMarkers", cmd);
        }

        public RespostaComandoGenerico<UsuarioConfiguracao> SalvarFerramenasVisiveis(bool ferramentaLocalizacao, int codigoEmpresa)
        {
            // The flag is sent as a one-character string, "T" for true and "F" for false.
            string lVisivel = (ferramentaLocalizacao == true) ? "T" : "F";
            var lCmd = new FerramenasVisiveisComando(lVisivel, codigoEmpresa);
            return _client.PostObject<RespostaComandoGenerico<UsuarioConfiguracao>, FerramenasVisiveisComando>(@"SetoresShape/Comando/SalvarFerramenasVisiveis", lCmd);
        }

        public RespostaComandoGenerico<UsuarioConfiguracao> SalvarTempoVeiculoParado(string tempoParadoApartir, string tempoParadaAcima,
                                                                                     int codigoEmpresa)
        {
            // Both times must have the form "H:M"; for example "01:30" splits into "01" and "30"
            // and becomes the minimum DateTime plus 1 hour 30 minutes, so only the time of day is
            // meaningful. Hours of 24 or more roll into the next day. Input without ':' makes
            // index [1] throw, and parts that are not digits make int.Parse throw; neither is
            // caught here.
            var horaPa= tempoParadoApartir.Split(':');
            var horaPda = tempoParadaAcima.Split(':');

            var tempoVeipa = default(DateTime).AddHours(int.Parse(horaPa[0])).AddMinutes(int.Parse(horaPa[1]));
            var tempoVeipda = default(DateTime).AddHours(int.Parse(horaPda[0])).AddMinutes(int.Parse(horaPda[1]));

            var cmd = new TempoVeiculoParadoComando(tempoVeipa, tempoVeipda, codigoEmpresa);
            return _client.PostObject<RespostaComandoGenerico<UsuarioConfiguracao>, TempoVeiculoParadoComando>(@"SetoresShape/Comando/SalvarTempoVeiculoParado", cmd);
        }

        public RespostaComandoGenerico<UsuarioConfiguracao> SalvarUltimasPosicoesVisiveis(int posicaoVisivelDe, int posicaoVisivelAte, int codigoEmpresa)
        {
            // The two unit arguments are always Metros, whatever the caller wants.
            var cmd = new UltimasPosicoesVisiveisComando(posicaoVisivelDe, posicaoVisivelAte, codigoEmpresa, Contexto.SetoresShape.Enumerador.TipoMetragem.Metros, Contexto.SetoresShape.Enumerador.TipoMetragem.Metros);
            return _client.PostObject<RespostaComandoGenerico<UsuarioConfiguracao>, UltimasPosicoesVisiveisComando>(@"SetoresShape/Comando/SalvarUltimasPosicoesVisiveis", cmd);
        }

        public RespostaComandoGenerico<TipoVeiculo> SalvarTiposVeiculosConfiguracaoUsuario(IEnumerable<TiposVeiculosConfiguracaoUsuario> tiposVeiculos)
        {
            var cmd = new TiposVeiculosConfiguracaoUsuarioComando(tiposVeiculos);
            return _client.PostObject<RespostaComandoGenerico<TipoVeiculo>, TiposVeiculosConfiguracaoUsuarioComando>(@"SetoresShape/Comando/SalvarTiposVeiculosConfiguracaoUsuario", cmd);
        }

        /// <summary>
        /// Returns true once the JSON message is handed to the producer, which does not show that
        /// the vehicle acted on it. Returns false after logging if any step throws, including
        /// creating the producer.
        /// </summary>
        public bool SetarComandoTempoReal(int codigoVeiculo, bool acao)
        {
            try
            {
                var cmdEvent = new Dominio.SetoresShape.ObjetoValor.Eventos.TComandoTempoReal();
                cmdEvent.CodigoVeiculo = codigoVeiculo;
                cmdEvent.Status = acao;

                // Each call creates a new producer and overwrites the field, after the previous
                // one is disposed.
                if (_produtor != null)
                    _produtor.Dispose();
                _produtor = Produtor.CreateInstance(TipoMQ.DBClientComandosTempoReal);
                _produtor.SendMessageFuncao(cmdEvent.ToJson(), FuncaoProdutor.ComandosTempoReal);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// stateInfo must box an int vehicle code. Any other type makes the cast throw, and that
        /// exception is caught and logged, so no notification is sent.
        /// </summary>
        public void FinalizaTempoReal(object stateInfo)
        {
            try
            {
                lock (_sync)
                {
                    {
                        // The notification carries the fixed values "X" and "TTR" for every
                        // vehicle; only CodigoVeiculo varies.
                        var fStatusTempoReal = new TStatusComandoTempoReal
                        {
                            CodigoVeiculo = (int)stateInfo,
                            Status = "X",
                            RespostaComando = "TTR",
                        };

                        DBClientMQObservable.Instance().FinalizacaoTempoReal(fStatusTempoReal);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// The producer field is set to null after disposal, so a second Dispose call skips it. The
        /// client is readonly and is not cleared, so it is disposed again on each call.
        /// </summary>
        public void Dispose()
        {
            if (_client != null)
                _client.Dispose();

            if (_produtor != null)
            {
                _produtor.Dispose();
                _produtor = null;
            }
        }
    }
}
