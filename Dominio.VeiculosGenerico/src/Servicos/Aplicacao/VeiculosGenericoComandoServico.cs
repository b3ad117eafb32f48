/*
 * Sends vehicle alarm and filter commands to a remote service through IClienteGenerico, and hands
 * alarm-lock requests to a VeiculosGenericoComandoServicoCache. Each command method builds a
 * command object, POSTs it to a "VeiculosGenerico/Comando/..." route and turns the reply into a
 * bool. When alarms are handled successfully, the alarms returned by the service are parsed and
 * passed to DBClientMQObservable for further processing. Real-time position requests go out
 * through a message-queue producer kept in a field, and Dispose releases that producer together
 * with the client and the cache helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.Comum.Entidades;
using Contexto.VeiculosGenerico.Entidades;
using Dominio.VeiculosGenerico.Contratos.Aplicacao;
using Dominio.VeiculosGenerico.Enumeradores;
using Dominio.VeiculosGenerico.Especificacao.Comandos;
using Dominio.VeiculosGenerico.Eventos;
using Dominio.VeiculosGenerico.ObjetoValor.Eventos;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using InfraEstrutura.Geral;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using TipoMQ = InfraEstrutura.ActiveMQ.TipoMQ;
 
namespace Dominio.VeiculosGenerico.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class VeiculosGenericoComandoServico : IVeiculosGenericoComandoServico
    {
        private readonly IClienteGenerico _client;
        private Produtor _produtor;
        private readonly ICache _cache;
        private readonly VeiculosGenericoComandoServicoCache _servicoCache;

        /// <summary>
        /// The cache helper is built over the same ICache instance, so locks taken through this
        /// class and through the helper share the same cache entries.
        /// </summary>
        public VeiculosGenericoComandoServico(IClienteGenerico client, ICache cache)
        {
            _client = client;
            _cache = cache;
            _servicoCache = new VeiculosGenericoComandoServicoCache(cache);
        }

        public bool ManterFiltroUsuarioVeiculo(string Veiculos, string tiposAlarmesTelemetria, string Dispositivos,
            string Operacoes, DateTime dataHora, int qtdDiasAnteriores, string statusAlarme, string operacoesCores,
            int zoomMarkers, int qtdMarkers, string zoomClicar, int QtdDeslize, int CodigoUsuario)
        {
            var comando = new FiltroUsuarioVeiculoComando(Veiculos, Dispositivos, tiposAlarmesTelemetria, Operacoes,
                dataHora, qtdDiasAnteriores, statusAlarme, operacoesCores, zoomMarkers, qtdMarkers, zoomClicar,
                QtdDeslize, CodigoUsuario);
            var result = _client.PostObject<object>("VeiculosGenerico/Comando/ManterFiltroUsuarioVeiculo", comando);
            // Convert.ToBoolean turns the untyped reply into a bool, so a null reply gives false
            // and a reply of true or "True" gives true.
            return Convert.ToBoolean(result);
        }
 
        public bool TratarAlarmeVeiculo(List<int> codigosAlarmes, string status, int? codigoJustificativa,
            string observacao, int codigoUsuario)
        {
            var comando = new TratarAlarmeComando(codigosAlarmes, status, codigoJustificativa, observacao,
                codigoUsuario);
            // The typed overload reads the reply as a RespostaComando, whose Objeto holds the
            // handled alarms.
            var objetoRetorno = _client.PostObject<RespostaComando, TratarAlarmeComando>(
                "VeiculosGenerico/Comando/TratarAlarmesVeiculo",
                comando);
            // Success needs both a reply and a non-null Objeto; otherwise nothing is published and
            // false is returned.
            var sucesso = objetoRetorno != null && objetoRetorno.Objeto != null;

            if (sucesso)
            {
                // Enviar mensagens para alarmes tratados                
                var alarmes = JsonConvert.DeserializeObject<IEnumerable<VeiculoAlarme>>(objetoRetorno.Objeto.ToString(),
                    new KeyValuePairConverter());
                DBClientMQObservable.Instance().ProcessarAlarmesTratados(alarmes.ToList());
            }
            return sucesso;
        }

        public bool EditarAlarmeVeiculo(List<int> codigosAlarmes, string status, int? codigoJustificativa,
                    string observacao, int codigoUsuario)
        {
            var comando = new EditarAlarmeComando(codigosAlarmes, status, codigoJustificativa, observacao,
                codigoUsuario);

            // Here the reply is cast straight to bool, so a null or non-bool reply throws instead
            // of giving false as in ManterFiltroUsuarioVeiculo.
            return (bool)_client.PostObject<object>("VeiculosGenerico/Comando/EditarAlarmesVeiculo", comando);
        }

        /// <summary>
        /// Alarm locks live only in the cache; no remote call is made for them.
        /// </summary>
        public bool TravarAlarmeVeiculo(int codigoAlarme)
        {
            return _servicoCache.TravarAlarmeVeiculo(codigoAlarme);
        }

        public bool RemoverTravaAlarmeVeiculo(int codigoAlarme)
        {
            return _servicoCache.RemoverTravaAlarmeVeiculo(codigoAlarme);
        }

        public bool TravarAlarmeVeiculoUsuario(string connectionId, List<int> codigosAlarmes)
        {
            return _servicoCache.TravarAlarmeVeiculoUsuario(connectionId, codigosAlarmes);
        }

        public bool RemoverTravaAlarmeVeiculoUsuario(string connectionId, List<int> codigosAlarmes)
        {
            return _servicoCache.RemoverTravaAlarmeVeiculoUsuario(connectionId, codigosAlarmes);
        }

        public bool RemoverTravaAlarmeVeiculoUsuario(string connectionId)
        {
            return _servicoCache.RemoverTravaAlarmeVeiculoUsuario(connectionId);
        }

        /// <summary>
        /// Any failure, including a reply that is not a bool, is written to Logger and swallowed,
        /// so callers never see an error and the result is discarded.
        /// </summary>
        public void LogarNotificacaoAlarme(int codigoVeiculo, int codigoAlarmeEvento, int codigoUsuario, DateTime dataHora)
        {
            try
            {
                var comando = new LogarNotificacaoAlarmeComando(codigoVeiculo, codigoAlarmeEvento,
                    codigoUsuario, dataHora);
                var result = (bool)_client.PostObject<object>("VeiculosGenerico/Comando/LogarNotificacaoAlarme", comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void AtualizaFiltroUsuarioVeiculo(FiltroUsuarioVeiculo filtro)
        {
            // Not offered by this service; callers always get NotSupportedException.
            throw new NotSupportedException();
        }

        public void Dispose()
        {
            _client.Dispose();
            _servicoCache.Dispose();
            // The producer is set to null after disposal so a second Dispose call skips it.
            if (_produtor != null)
            {
                _produtor.Dispose();
                _produtor = null;
            }
        }

        /// <summary>
        /// Enviar uma mensagem para que o componente de dispositivos mande o comando para os rastreadores solicitarem posição.
        /// </summary>
        /// <param name="codigoVeiculo"></param>
        /// <param name="acao"></param>
        /// <returns>Retorna verdadeiro se conseguiu enviar o comando com sucesso.</returns>
        public bool SetarComandoTempoReal(int codigoVeiculo, bool acao)
        {
            try
            {
                // The payload carries only the vehicle code and the on/off flag, sent as JSON from
                // ToJson(false).
                var comandoTempoReal = new TComandoTempoReal();
                comandoTempoReal.CodigoVeiculo = codigoVeiculo;
                comandoTempoReal.Status = acao;

                // A new producer is created on each call and replaces the field, after the
                // previous one is disposed.
                if (_produtor != null)
                    _produtor.Dispose();
                _produtor = Produtor.CreateInstance(TipoMQ.Telemetria);
                // The message is sent on the Telemetria queue type with the ComandosTempoReal
                // function.
                _produtor.SendMessageFuncao(comandoTempoReal.ToJson(false), FuncaoProdutor.ComandosTempoReal);

                // True means only that creating the producer and sending did not throw.
                return true;

            }
            catch (Exception ex)
            {
                // Any failure while creating the producer or sending is logged and reported as
                // false.
                Logger.Error(ex);
                return false;
            }
        }
    }
}
