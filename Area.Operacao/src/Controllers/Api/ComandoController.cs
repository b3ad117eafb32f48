/*
 * Exposes HTTP POST actions of an ASP.NET Web API controller that pass operation commands to
 * injected service interfaces. The commands cover alarm handling and editing, terminal timing, FCV
 * finishing and approval, user filters, vehicle swaps and exclusion list items. Most actions
 * forward the command to the operation service and return its bool or response unchanged. The
 * alarm actions add a second step: they build AlarmeItemTratamento items from the command codes
 * and notify the alarm-handling dependency, skipping that step when it is null. Vehicle swaps go
 * to the fleet service, and exclusion list actions go to the exclusion list service, whose
 * RespostaComando is mapped into a RespostaComandoGL.
 */
using Contexto.Operacao.Entidades;
using Dominio.Comum.Contratos.Dados;
using Dominio.Comum.Enumeradores;
using Dominio.Comum.ObjetoValor;
using Dominio.GestaoFrota.Contratos.Dados;
using Dominio.GestaoFrota.ObjetoValor;
using Dominio.ListaExclusao.Contratos.Dados;
using Dominio.ListaExclusao.Especificacao.Comandos;
using Dominio.ListaExclusao.Especificacao.Comandos.Resposta;
using Dominio.Operacao.Contratos.Dados;
using Dominio.Operacao.Especificacao.Comandos;
using Dominio.Operacao.ObjetoValor;
using InfraEstrutura;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace Area.Operacao.Controllers.Api
{
    /// <summary>
    /// Each public method is exposed as a POST action under the name given in its ActionName
    /// attribute.
    /// </summary>
    public class ComandoController : ApiController
    {

        private readonly IOperacaoComandoServicoDados _servico;
        /// <summary>
        /// This dependency may be null: every alarm action tests it before notifying, so saving or
        /// editing still runs and only the notification is skipped.
        /// </summary>
        private readonly ITratamentoAlarmesDados _tratamentoAlarmes;
        private readonly IGestaoFrotaComandoServicoDados _gestaoFrotaComandoServico;
        private readonly IListaExclusaoComandoServicoDados _listaExclusaoComandoServico;

        /// <summary>
        /// All four services arrive through constructor injection and are only read afterwards;
        /// none is checked for null here, and only _tratamentoAlarmes is tested before use.
        /// </summary>
        public ComandoController(IOperacaoComandoServicoDados servico, ITratamentoAlarmesDados tratamentoAlarmes, IGestaoFrotaComandoServicoDados gestaoFrotaComandoServico, IListaExclusaoComandoServicoDados listaExclusaoComandoServico)
        {
            _servico = servico;
            _tratamentoAlarmes = tratamentoAlarmes;
            _gestaoFrotaComandoServico = gestaoFrotaComandoServico;
            _listaExclusaoComandoServico = listaExclusaoComandoServico;
        }


        [HttpPost]
        [ActionName("TratarAlarmes")]
        public bool TratarAlarmes(TratarAlarmeComando tratarAlarme)
        {
            VeiculoAlarme alarmeSalvo;
            // A null result means the service did not save the alarm; the action then returns
            // false and sends no notification.
            alarmeSalvo = _servico.TratarAlarme(tratarAlarme);

            if (alarmeSalvo != null)
            {
                if (_tratamentoAlarmes != null)
                {
                    // Only CodigoAlarmeTratado is set, and it is taken from the incoming command
                    // rather than from the saved alarm.
                    AlarmeItemTratamento _alarme = new AlarmeItemTratamento
                    {
                        CodigoAlarmeTratado = tratarAlarme.Codigo
                    };

                    // The notification follows the save, so it is sent only for alarms the service
                    // accepted.
                    _tratamentoAlarmes.AoTratarAlarmeOperacao(_alarme, TiposTratamento.TratarAlarme);
                }

                return true;
            }
            else
                return false;
        }


        [HttpPost]
        [ActionName("TratarAlarmeComboio")]
        public bool TratarAlarmeComboio(TratarAlarmesComboioComando tratarAlarmeComboio)
        {
            VeiculoAlarme alarmeSalvo;
            // Follows the same flow as TratarAlarmes but uses the service's convoy handling.
            alarmeSalvo = _servico.TratarAlarmeComboio(tratarAlarmeComboio);

            if (alarmeSalvo != null)
            {
                if (_tratamentoAlarmes != null)
                {
                    AlarmeItemTratamento _alarme = new AlarmeItemTratamento
                    {
                        CodigoAlarmeTratado = tratarAlarmeComboio.Codigo
                    };

                    // Uses the same TratarAlarme type and single-item notification as
                    // TratarAlarmes.
                    _tratamentoAlarmes.AoTratarAlarmeOperacao(_alarme, TiposTratamento.TratarAlarme);
                }

                return true;
            }
            else
                return false;
        }

        [HttpPost]
        [ActionName("AlterarTerminaisQuebraPlanejamento")]
        public bool AlterarTerminaisQuebraPlanejamento(System.Collections.Generic.List<TerminalQuebraPlanejamentoComando> alterarHorarioTerminais)
        {
            // Pass-through: the bool from the service is the response.
            return _servico.AlterarTerminaisQuebraPlanejamento(alterarHorarioTerminais);
        }

        [HttpPost]
        [ActionName("AlterarTerminaisAdiantadoAtrasado")]
        public bool AlterarTerminaisAdiantadoAtrasado(TerminalAdiantadoOuAtrasadoComando comando)
        {
            return _servico.AlterarTerminaisAdiantadoAtrasado(comando);
        }

        [HttpPost]
        [ActionName("IncluirBI")]
        public bool IncluirBI(IncluirBIComando incluir)
        {
            bool alterou = false;
            // The initial false is overwritten at once by the service result.
            alterou = _servico.IncluirBI(incluir);

            return alterou;
        }

        [HttpPost]
        [ActionName("EditarAlarmes")]
        public bool EditarAlarmes(EditarAlarmeComando editarAlarme)
        {
            VeiculosAlarmesEditadosDE alarmesEditados;

            // A null result marks a failed edit; anything else counts as success.
            alarmesEditados = _servico.EditarAlarme(editarAlarme);

            if (alarmesEditados != null)
            {
                if (_tratamentoAlarmes != null)
                {

                    // Edits fill CodigoAlarmeEditado instead of CodigoAlarmeTratado, and the
                    // notification below uses TratarListaNegra rather than TratarAlarme.
                    AlarmeItemTratamento _alarme = new AlarmeItemTratamento
                    {
                        CodigoAlarmeEditado = editarAlarme.Codigo
                    };

                    _tratamentoAlarmes.AoTratarAlarmeOperacao(_alarme, TiposTratamento.TratarListaNegra);
                }

                return true;
            }
            else
                return false;
        }

        [HttpPost]
        [ActionName("SalvarEstruturaOriginalTerminais")]
        public bool SalvarEstruturaOriginalTerminais(System.Collections.Generic.List<CorrecaoTerminalComando> comandos)
        {
            return _servico.SalvarEstruturaOriginalTerminais(comandos);
        }

        [HttpPost]
        [ActionName("ReverterEstruturaOriginalTerminais")]
        public bool ReverterEstruturaOriginalTerminais(System.Collections.Generic.List<ReverterCorrecaoTerminalComando> correcao)
        {
            return _servico.ReverterEstruturaOriginalTerminais(correcao);
        }

        [HttpPost]
        [ActionName("EditarAlarmeComboio")]
        public bool EditarAlarmeComboio(EditarAlarmeComboioComando editarAlarmeCmboio)
        {
            VeiculoAlarme alarmeEditado;

            // Convoy variant of EditarAlarmes, with the same null check and notification type.
            alarmeEditado = _servico.EditarAlarmeComboio(editarAlarmeCmboio);

            if (alarmeEditado != null)
            {
                if (_tratamentoAlarmes != null)
                {
                    AlarmeItemTratamento _alarme = new AlarmeItemTratamento
                    {
                        CodigoAlarmeEditado = editarAlarmeCmboio.Codigo
                    };

                    _tratamentoAlarmes.AoTratarAlarmeOperacao(_alarme, TiposTratamento.TratarListaNegra);
                }

                return true;
            }
            else
                return false;
        }

        #region [ Tratamento de alarmes em grupo ]

        [HttpPost]
        [ActionName("TratarGrupoAlarmes")]
        public bool TratarGrupoAlarmes(System.Collections.Generic.List<TratarAlarmeComando> tratarAlarme)
        {
            System.Collections.Generic.List<VeiculoAlarme> cagadasSalvas;
            // Null means failure; an empty list still counts as success and still triggers the
            // notification.
            cagadasSalvas = _servico.TratarGrupoAlarmes(tratarAlarme);

            if (cagadasSalvas != null)
            {
                if (_tratamentoAlarmes != null)
                {
                    // Builds one item per command in the request, regardless of how many alarms
                    // the service returned.
                    var itensTratamento = tratarAlarme.Select(r => new AlarmeItemTratamento() { CodigoAlarmeTratado = r.Codigo }).ToList();
                    // Group actions call the list-based AoTratarAlarme with an empty string as
                    // third argument, instead of the single-item AoTratarAlarmeOperacao.
                    _tratamentoAlarmes.AoTratarAlarme(itensTratamento, TiposTratamento.TratarAlarme, string.Empty);
                }

                return true;
            }
            else
                return false;
        }


        [HttpPost]
        [ActionName("EditarGrupoAlarmes")]
        public bool EditarGrupoAlarmes(System.Collections.Generic.List<EditarAlarmeComando> editarAlarme)
        {
            System.Collections.Generic.List<VeiculosAlarmesEditadosDE> alarmesEditados;

            alarmesEditados = _servico.EditarGrupoAlarmes(editarAlarme);

            // Here the notification does not depend on the service result, so it is also sent when
            // the service returns null.
            if (_tratamentoAlarmes != null)
            {

                // Example: two commands and one returned edit give three items. Two carry
                // CodigoAlarmeEditado from the request and one carries CodigoAlarmeNovo from the
                // returned AlarmeEditado.
                var itensTratamento = editarAlarme.Select(r => new AlarmeItemTratamento() { CodigoAlarmeEditado = r.Codigo }).ToList();
                // When the service returns null or an empty list, only the request-based items are
                // sent.
                if (alarmesEditados != null && alarmesEditados.Count() > 0)
                    itensTratamento.AddRange(alarmesEditados.Select(r => new AlarmeItemTratamento() { CodigoAlarmeNovo = r.AlarmeEditado.Codigo }).ToList());

                _tratamentoAlarmes.AoTratarAlarme(itensTratamento, TiposTratamento.TratarListaNegra, string.Empty);
            }

            // Only null reports failure; an empty list is treated as success.
            return alarmesEditados != null;
        }


        [HttpPost]
        [ActionName("AlterarTerminaisAdiantadoAtrasadoGrupoAlarmes")]
        public bool AlterarTerminaisAdiantadoAtrasadoGrupoAlarmes(System.Collections.Generic.List<TerminalAdiantadoOuAtrasadoComando> comandos)
        {
            // Group variant of AlterarTerminaisAdiantadoAtrasado, returned as is.
            return _servico.AlterarTerminaisAdiantadoAtrasadoGrupoAlarmes(comandos);
        }

        #endregion

        [HttpPost]
        [ActionName("FinalizarFCV")]
        public bool FinalizarFCV(FinalizarFCVComando comando)
        {
            LinhaTabela linhaTabela;

            // The returned LinhaTabela is reduced to a bool: any non-null row means success.
            linhaTabela = _servico.FinalizarFCV(comando);

            return linhaTabela != null;
        }


        [HttpPost]
        [ActionName("AprovarFCV")]
        public bool AprovarFCV(AprovarFCVComando comando)
        {
            // Pass-through of the service's bool.
            return _servico.AprovarFCV(comando);
        }


        [HttpPost]
        [ActionName("ManterFiltroUsuario")]
        public HttpResponseMessage ManterFiltroUsuario(FiltroUsuarioComando filtroComando)
        {
            bool resultado = _servico.ManterFiltroUsuario(filtroComando);
            // Unlike the other bool actions, this one wraps the result in an explicit response
            // with status 200, so the status is OK whether the service returned true or false.
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, resultado);
        }


        [HttpPost]
        [ActionName("TrocarVeiculoPorLinhaTabela")]
        public RespostaComandoTrocaVeiculo TrocarVeiculoPorLinhaTabela(LinhaTabelaAlterarVeiculoComando comando)
        {
            // Vehicle swaps go to the fleet service, and its response type is returned unchanged.
            return _gestaoFrotaComandoServico.TrocarVeiculoPorLinhaTabela(comando);
        }

        [HttpPost]
        [ActionName("ValidaTrocaDeVeiculo")]
        public RespostaValidacaoTrocaVeiculo ValidaTrocaDeVeiculo(LinhaTabelaAlterarVeiculoComando comando)
        {
            // Validation is a separate call from the swap itself, on the same command type.
            return _gestaoFrotaComandoServico.ValidaTrocaDeVeiculo(comando);
        }

        [HttpPost]
        [ActionName("ExcluirListaExclusao")]
        public RespostaComandoGL ExcluirListaExclusao(ExcluirItemListaExclusaoComando comando)
        {
            RespostaComando respostall;

            // Deletion is handled by the exclusion list service, not by the operation service.
            respostall = _listaExclusaoComandoServico.ExcluirItem(comando);

            RespostaComandoGL resposta;

            // Sucesso is inverted into Erro and the messages are copied as they are; Lista is left
            // unset for deletions.
            resposta = new RespostaComandoGL()
            {
                MensagemErro = respostall.MensagemErro,
                Erro = !respostall.Sucesso,
                MensagemSucesso = respostall.MensagemSucesso
            };

            return resposta;
        }

        [HttpPost]
        [ActionName("SalvarListaExclusao")]
        public RespostaComandoGL SalvarListaExclusao(SalvarListaExclusaoComando comando)
        {
            RespostaComando respostall;

            respostall = _listaExclusaoComandoServico.SalvarListaExclusao(comando);

            RespostaComandoGL resposta;

            // Objeto is cast with as, so Lista is null unless the response carries a List of
            // ProjetoEnlaceExclusao.
            resposta = new RespostaComandoGL()
            {
                Lista = respostall.Objeto as System.Collections.Generic.List<ProjetoEnlaceExclusao>,
                MensagemErro = respostall.MensagemErro,
                Erro = !respostall.Sucesso,
                MensagemSucesso = respostall.MensagemSucesso
            };

            return resposta;
        }

        /// <summary>
        /// Returns the service's RespostaComando directly, without mapping it to RespostaComandoGL.
        /// </summary>
        [HttpPost]
        [ActionName("SalvarFormaReferencia")]
        public RespostaComando SalvarFormaReferencia(SalvarFormaReferenciaComando comando)
            => _servico.SalvarFormaReferencia(comando);

        /// <summary>
        /// Also returns the operation service's RespostaComando unchanged.
        /// </summary>
        [HttpPost]
        [ActionName("SalvarEdicaoFCV")]
        public RespostaComando SalvarEdicaoFCV(SalvarEdicaoFCVComando comando)
            => _servico.SalvarEdicaoFCV(comando);
    }
}
