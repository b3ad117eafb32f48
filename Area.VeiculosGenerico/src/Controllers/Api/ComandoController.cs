/*
 * Web API controller that receives vehicle alarm commands by POST and hands each one to the
 * vehicle command service. Handling and editing alarms also notify the alarm-handling
 * collaborator, when one was injected, with one item per alarm code and a TiposTratamento value
 * that marks the kind of operation. Filter maintenance and notification logging just return the
 * service's boolean.
 */
namespace Area.VeiculosGenerico.Controllers.Api
{
    #region Referências

    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;
    using Dominio.VeiculosGenerico.Contratos.Dados;
    using Dominio.VeiculosGenerico.Especificacao.Comandos;
    using InfraEstrutura;
    using Dominio.Comum.Contratos.Dados;
    using Dominio.Comum.ObjetoValor;
    using Dominio.Comum.Enumeradores;

    #endregion

    /// <summary>
    /// Controle cmd model
    /// </summary>
    public class ComandoController : ApiController
    {
        #region Variáveis

        /// <summary>
        /// Serviços de comando da área dos veículos genérico
        /// </summary>
        private readonly IVeiculosGenericoComandoServicoDados _servico;

        /// <summary>
        /// Optional collaborator: every use checks it for null first, so the actions still work
        /// without it.
        /// </summary>
        private readonly ITratamentoAlarmesDados _tratamentoAlarmes;
        #endregion

        #region Construtores

        /// <summary>
        /// Comando controller
        /// </summary>
        /// <param name="servico">Serviço</param>
        public ComandoController(IVeiculosGenericoComandoServicoDados servico, ITratamentoAlarmesDados tratamentoAlarmes)
        {
            _servico = servico;
            _tratamentoAlarmes = tratamentoAlarmes;
        }

        #endregion

        #region Alarmes

        /// <summary>
        /// Tratar alarmes do veículo
        /// </summary>
        /// <param name="tratarAlarme">Tratar alarme</param>
        /// <returns>Retorno com a busca dos dados</returns>        
        [HttpPost]
        [ActionName("TratarAlarmesVeiculo")]
        public RespostaComando TratarAlarmesVeiculo(TratarAlarmeComando tratarAlarme)
        {

            // A null result makes the action return null. Any other collection, even an empty one,
            // is wrapped in the response.
            IEnumerable<Contexto.VeiculosGenerico.Entidades.VeiculoAlarme> alarmes = _servico.TratarAlarmeVeiculo(tratarAlarme);

            if (alarmes != null)
            {
                if (_tratamentoAlarmes != null)
                {
                    // Items come from the request's codes, not from the returned alarms. For
                    // example, codes 5 and 7 give two items with CodigoAlarmeTratado 5 and 7.
                    List<AlarmeItemTratamento> itensTratamento = tratarAlarme.Codigos.Select(r => new AlarmeItemTratamento { CodigoAlarmeTratado = r }).ToList();
                    _tratamentoAlarmes.AoTratarAlarme(itensTratamento, TiposTratamento.TratarAlarme, string.Empty);
                }
                return new RespostaComando
                {
                    Objeto = alarmes
                };
            }

            return null;
        }

        [HttpPost]
        [ActionName("ManterFiltroUsuarioVeiculo")]
        public bool ManterFiltroUsuarioVeiculo(FiltroUsuarioVeiculoComando filtroComando)
        {
            // Passes the command straight to the service and returns its result.
            return _servico.ManterFiltroUsuarioVeiculo(filtroComando);
        }

        #endregion

        [HttpPost]
        [ActionName("EditarAlarmesVeiculo")]
        public bool EditarAlarmesVeiculo(EditarAlarmeComando editarAlarme)
        {
            // The service returns the alarms it inserted while editing.
            IEnumerable<Contexto.VeiculosGenerico.Entidades.VeiculoAlarme> alarmesInseridosParaEdicao = _servico.EditarAlarmeVeiculo(editarAlarme);

            if (_tratamentoAlarmes != null)
            {
                // Edited codes come first, and new alarm codes are appended after them. For
                // example, code 3 plus one inserted alarm with Codigo 9 gives an edited item 3
                // followed by a new item 9.
                List<AlarmeItemTratamento> itensTratamento = editarAlarme.Codigos.Select(r => new AlarmeItemTratamento { CodigoAlarmeEditado = r }).ToList();

                if (alarmesInseridosParaEdicao != null && alarmesInseridosParaEdicao.Count() > 0)
                    itensTratamento.AddRange(alarmesInseridosParaEdicao.Select(r => new AlarmeItemTratamento { CodigoAlarmeNovo = r.Codigo }).ToList());

                _tratamentoAlarmes.AoTratarAlarme(itensTratamento, TiposTratamento.TratarEditarAlarme, string.Empty);
            }

            // The notification above runs whatever the service returned. The action reports true
            // for any non-null collection, even an empty one.
            return null != alarmesInseridosParaEdicao;
        }

        [HttpPost]
        [ActionName("LogarNotificacaoAlarme")]
        public bool LogarNotificacaoAlarme(LogarNotificacaoAlarmeComando notificacaoAlarmeComando)
        {
            // Forwards the command to the service and returns its boolean.
            return _servico.LogarNotificacaoAlarme(notificacaoAlarmeComando);
        }
    }
}
