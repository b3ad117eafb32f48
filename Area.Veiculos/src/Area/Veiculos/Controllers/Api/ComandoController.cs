/*
 * Vehicle command endpoints. The video action is guarded by a configured token, and the filter
 * action forwards the user filter. The alarm actions call the vehicle service, then wrap the alarm
 * codes as AlarmeItemTratamento items and report them to the alarm treatment data service with an
 * empty text argument.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web.Http;
using Contexto.Veiculos.Entidades;
using Dominio.Comum.ObjetoValor;
using Dominio.Veiculos.Comandos;
using Dominio.Veiculos.Consultas;
using Dominio.Veiculos.Contratos.Dados;
using InfraEstrutura;

namespace Area.Veiculos.Controllers.Api
{
    /// <summary>
    /// Every action here bypasses authorization filters. Only ManterVideo checks a credential, its
    /// own token.
    /// </summary>
    [AllowAnonymous]
    public class ComandoController : ApiController
    {
        private readonly IVeiculosComandoServicoDados _servico;
        /// <summary>
        /// Both alarm actions test this for null and skip the treatment report when it is.
        /// </summary>
        private readonly Dominio.Comum.Contratos.Dados.ITratamentoAlarmesDados _tratamentoAlarmes;

        public ComandoController(IVeiculosComandoServicoDados servico,
            Dominio.Comum.Contratos.Dados.ITratamentoAlarmesDados tratamentoAlarmes)
        {
            _servico = servico;
            _tratamentoAlarmes = tratamentoAlarmes;
        }

        [HttpPost]
        [ActionName("ManterVideo")]
        public object ManterVideo(VeiculoAlarmeVideoComando model)
        {
            try
            {
                // The token is read from appSettings on each call. On a mismatch an error object
                // is returned and the service is not called.
                var token = ConfigurationManager.AppSettings["TokenFleetify"];

                if (model.Token != token)
                    return new { Erro = true, Mensagem = "Invalid Token" };
                
                _servico.ManterVideo(model);

                return new { Erro = false };
            }
            catch (Exception ex) 
            {
                Logger.Error(ex);    
                // Errors go back in the body with a normal response rather than an HTTP error
                // status. The exception detail is only logged.
                return new { Erro = true, Mensagem = "Exception" };
            }
        }

        [HttpPost]
        [ActionName("ManterFiltroUsuarioVeiculo")]
        public bool ManterFiltroUsuarioVeiculo(FiltroUsuarioVeiculoComando filtroComando)
        {
            return _servico.ManterFiltroUsuarioVeiculo(filtroComando);
        }

        [HttpPost]
        [ActionName("TratarAlarmesVeiculo")]
        public RespostaComando TratarAlarmesVeiculo(TratarAlarmeComando tratarAlarme)
        {
            // A null result means the action returns null and no treatment is reported.
            var alarmes =_servico.TratarAlarmeVeiculo(tratarAlarme);

            if (alarmes != null)
            {
                if (_tratamentoAlarmes != null)
                {
                    // Each code sent becomes one item with CodigoAlarmeTratado set, so codes [5,9]
                    // give two items. A null Codigos throws.
                    var tratamentoAlarmes = tratarAlarme.Codigos.Select(r => new AlarmeItemTratamento()
                    {
                        CodigoAlarmeTratado = r
                    }).ToList();

                    _tratamentoAlarmes.AoTratarAlarme(tratamentoAlarmes,
                        Dominio.Comum.Enumeradores.TiposTratamento.Tratar, string.Empty);
                }

                return new RespostaComando()
                {
                    Sucesso = true,
                    Objeto = alarmes
                };
            }

            return null;
        }

        [HttpPost]
        [ActionName("EditarAlarmesVeiculo")]
        public bool EditarAlarmesVeiculo(EditarAlarmeComando editarAlarme)
        {
            var alarmes = _servico.EditarAlarmeVeiculo(editarAlarme);

            if (_tratamentoAlarmes != null)
            {
                // Edited codes come first, then one item per new alarm returned. For example, code
                // [5] with new alarms 11 and 12 gives three items.
                var tratamentoAlarmes = editarAlarme.Codigos.Select(r => new AlarmeItemTratamento()
                {
                    CodigoAlarmeEditado = r
                }).ToList();

                if (alarmes != null && alarmes.Count() > 0)
                    tratamentoAlarmes.AddRange(alarmes.Select(r => new AlarmeItemTratamento()
                    {
                        CodigoAlarmeNovo = r.Codigo
                    }).ToList());

                // This report runs even when the edit returns null, and then carries only the
                // edited codes.
                _tratamentoAlarmes.AoTratarAlarme(tratamentoAlarmes, Dominio.Comum.Enumeradores.TiposTratamento.Editar,
                    string.Empty);
            }

            // True whenever the service returned a collection, even an empty one.
            return alarmes != null;
        }
    }
}
