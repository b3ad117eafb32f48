/*
 * Forwards bus events about a single FCV, identified by CodigoFcv, to one SignalR connection. The
 * constructor registers the instance with the BusMQObservable singleton, and UsuarioDesconectado
 * unregisters it. Most Ao* callbacks hand their work to the QueueTasks singleton. Each handler
 * drops events for other FCV codes and wraps what is left in an anonymous object with iITipoEvento
 * and mValor, sent through _signalController to ConnectionID. Errors inside the handlers are
 * passed to Logger.Error. The delay handler also changes the shared CacheDosIndicadores before
 * reporting its count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dominio.Comum.Contratos.Aplicacao;
using Dominio.Operacao.Contratos.Aplicacao;
using Dominio.Comum.Enumeradores;
using Dominio.Operacao.Enumeradores;
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.ObjetoValor.Eventos;
using Dominio.Operacao.ObjetoValor.Modelos;
using Dominio.Operacao.ObjetoValor.RabbitMQ;
using Dominio.Operacao.Servicos.Aplicacao;
using InfraEstrutura;
using InfraEstrutura.SignalR;

namespace Dominio.Operacao.Eventos
{
    /// <summary>
    /// Per-connection bus listener. The UsuarioSignalR base supplies _signalController,
    /// ConnectionID and CodigoUsuario from the constructor arguments, and UsuarioDesconectado is
    /// its hook for detaching.
    /// </summary>
    public class UsuarioOperacaoDetalhes : UsuarioSignalR, IRalriLioListener, IDisposable
    {
        /// <summary>
        /// Used only by the alarm-reload fallback, to load counters for CodigoFcv and CodigoUsuario
        /// when the event carries no matching FCV.
        /// </summary>
        public readonly IOperacaoConsultaServico _servico;

        public readonly IComumConsultaServico _comumSevico;
        /// <summary>
        /// Type built by Activator.CreateInstance with the FcvOP as its only constructor argument
        /// and then cast to IFcvViewModel. It needs a matching constructor and that interface;
        /// otherwise the handler throws and the error is logged.
        /// </summary>
        public Type TipoObjetoEnvio { get; set; }

        /// <summary>
        /// Filter key: every handler compares incoming codes against this value and ignores any
        /// event that does not match.
        /// </summary>
        public int CodigoFcv { get; set; }

        public UsuarioOperacaoDetalhes(int codigoUsuario, ISignalRController signalController,
                                  string connectionId, bool semFiltro,
                                  IOperacaoConsultaServico servico,
                                  Type tipoViewModel, IComumConsultaServico comumSevico, int codigoFcv)
            : base(signalController, connectionId, codigoUsuario) {
            TipoObjetoEnvio = tipoViewModel;
            _servico = servico;
            _comumSevico = comumSevico;
            CodigoFcv = codigoFcv;
            // Registration comes last so that TipoObjetoEnvio, the services and CodigoFcv are
            // already set when the first bus event can arrive.
            Init();
        }

        private void Init() {
            BusMQObservable.Instance().RegistrarListener(this);
        }

        public override void UsuarioDesconectado() {
            BusMQObservable.Instance().RemoverListener(this);
        }

        public void AoConectar() { }
        public void AoDesconectar() { }

        public void AoRecarregarFcvs(List<FcvOP> listaFcvs) {
            // The lambda captures the list reference, so its contents are read when the queued
            // task runs, not when the event arrives.
            InfraEstrutura.QueueTasks.Instance().Add(() => recarregarFcvs(listaFcvs));
        }

        public void AoAtualizarFcv(FcvOP fcv) {
             InfraEstrutura.QueueTasks.Instance().Add(()=>atualizarFcv(fcv));
             
        }

        public void AoGerenciarFcvComAtraso(FcvOP fcv){
             InfraEstrutura.QueueTasks.Instance().Add(()=>gerenciarAtrasados(fcv));
        }

        /// <summary>
        /// Unlike the other bus callbacks, position updates are not queued: they are filtered and
        /// sent on the calling thread.
        /// </summary>
        public void AoAtualizarPosicao(PosicaoAtualizacao pa) {
            atualizarPosicaoFcv(pa);
        }

        public void AoReceberNovasFcvs(List<FcvOP> listaFcvs) {
             InfraEstrutura.QueueTasks.Instance().Add(()=>adicionarNovasFcvs(listaFcvs));
          
        }

        public void AoRecarregarAlarmes(List<FcvOP> listaFcvs) {
            InfraEstrutura.QueueTasks.Instance().Add(() => recarregarAlarmes(listaFcvs));
        }

        public void AoRecarregarAlarmesSaidaNaoRealizada(List<FcvOP> listaFcvs) {
            InfraEstrutura.QueueTasks.Instance().Add(() => recarregarAlarmesSaidaNaoRealizada(listaFcvs));
        }

        public void AoRemoverFcvs(List<int> listaFcvs) {
             InfraEstrutura.QueueTasks.Instance().Add(()=>removerFcvs(listaFcvs));
        }

        public void Dispose() {

        }

        #region private

        /// <summary>
        /// Sends FcvRemover with the removed code when this connection's FCV is in the list.
        /// Because of the break, duplicates give one message: CodigoFcv 7 with list [3, 7, 7] sends
        /// one message with mValor 7. A null list throws on Count, and the error is logged.
        /// </summary>
        private void removerFcvs(List<int> listaFcvs) {
          try
            {
             
                if (listaFcvs.Count > 0)
                {
                    foreach (var i in listaFcvs)
                    {

                        if (CodigoFcv == i)
                        {
                            var mensagem = new {
                                                iITipoEvento = TipoEventoOperacao.FcvRemover ,
                                                mValor = i
                            };
                            _signalController?.SendMessage(mensagem, ConnectionID);
                            break;
                        }
                    }
                }
            }
            catch (Exception error)
            {
                Logger.Error(error);

            }
        }
        
        /// <summary>
        /// New FCVs reuse the AtualizarFCV event, so the client gets the same view model as on an
        /// update. A null element throws on fcv.Codigo, which ends the loop; the error is logged.
        /// </summary>
        private void adicionarNovasFcvs(List<FcvOP> listaFcvs)
        {
          
            try
            {
                foreach (var fcv in listaFcvs)
                {
                    if (CodigoFcv == fcv.Codigo)
                    {
                        var model = (IFcvViewModel)Activator.CreateInstance(TipoObjetoEnvio, fcv);
                        var mensagem = new
                        {
                            iITipoEvento = TipoEventoOperacao.AtualizarFCV,
                            mValor = model
                        };
                        _signalController?.SendMessage(mensagem, ConnectionID);
                        break;
                    }
                }
            }
            catch (Exception error)
            {
                Logger.Error(error);

            }
        }

        /// <summary>
        /// Sends alarm counters, pending, valid and invalid, for this FCV. A non-null element with
        /// the matching code supplies them directly. A null element met before any match triggers a
        /// lookup through _servico instead. The loop breaks after the first message, so at most one
        /// is sent.
        /// </summary>
        private void recarregarAlarmes(List<FcvOP> listaFcvs) {
            try {
                if (listaFcvs.Count > 0) {
                    foreach (var fcv in listaFcvs) {
                        if (fcv != null) {
                            if (CodigoFcv == fcv.Codigo) {
                                var valor = new {
                                    codigo = fcv.Codigo,
                                    qtdPendentes = fcv.QtdAlarmesPendentes,
                                    qtdValidos = fcv.QtdAlarmesValidos,
                                    qtdInvalidos = fcv.QtdAlarmesInvalidos
                                };
                                var mensagem = new {
                                                    iITipoEvento = TipoEventoOperacao.RecarregarAlarme ,
                                                    mValor = valor
                                };
                                _signalController?.SendMessage(mensagem, ConnectionID);
                                break;
                            }
                        } else {
                            // The null-element fallback applies only if no non-null element in the
                            // whole list has this code. For CodigoFcv 5, [null, fcv5] skips the
                            // null and sends fcv5's counts. [fcv2, null] loads the counters from
                            // the service.
                            if (!listaFcvs.Any(f => f != null && f.Codigo == CodigoFcv)) {
                                var contador = _servico.CarregarContadorPorFCV(CodigoFcv, CodigoUsuario);
                                // In the fallback, contador.CodigoLinhaTabela is sent as the code
                                // instead of an FcvOP code.
                                var valor = new {
                                    codigo = contador.CodigoLinhaTabela,
                                    qtdPendentes = contador.QtdAlarmesPendentes,
                                    qtdValidos = contador.QtdAlarmesValidos,
                                    qtdInvalidos = contador.QtdAlarmesInvalidos
                                };
                                var mensagem = new {
                                                    iITipoEvento = InfraEstrutura.TipoEventoOperacao.RecarregarAlarme,
                                                    mValor = valor
                                };
                                _signalController?.SendMessage(mensagem, ConnectionID);
                                break;
                            }
                        }

                    }

                }
            } catch (Exception error) {
                Logger.Error(error);

            }
        }
        /// <summary>
        /// Looks for a recent pending alarm of the SaidaNaoRealizada rule on any FCV with
        /// ComAlarmes set. The FCV code is checked only after an alarm is found. A message is sent
        /// only if a terminal in TerminaisTR has the alarm's CodigoRegistroTerminal, because the
        /// planned departure is taken from it.
        /// </summary>
        public void recarregarAlarmesSaidaNaoRealizada(List<FcvOP> listaFcvs) {
            try {
                if (listaFcvs.Count > 0) {
                    foreach (var fcv in listaFcvs) {
                        if (fcv != null) {
                            if (fcv.ComAlarmes) {

                                // Ten-minute window on local time: at 14:30 the cutoff is 14:20,
                                // so an alarm stamped 14:19 is ignored.
                                var dataAtual = DateTime.Now.AddMinutes(-10);
                                // Status "P" is the only status accepted. FirstOrDefault takes the
                                // first qualifying alarm in list order, not the newest.
                                var alarme = fcv?.VeiculosAlarmes?.FirstOrDefault(f => f.RegraOrigem == (int)TiposAlarme.SaidaNaoRealizada && f.Status == "P" && f.DataHoraAlarme >= dataAtual);
                                if (alarme != null) {
                                    if (CodigoFcv == fcv.Codigo) {
                                        var terminal = fcv?.TerminaisTR?.FirstOrDefault(x => x.Codigo == alarme.CodigoRegistroTerminal);
                                        if (terminal != null) {
                                            var valor = new {
                                                codigo = fcv.Codigo,
                                                veiculo = fcv.Veiculo.IdentificadorVeiculo,
                                                codigoAlarme = alarme.Codigo,
                                                dataHoraAlarme = alarme.DataHoraAlarme,
                                                descricaoLinha = fcv.DescricaoLinha,
                                                saidaPrevista = terminal.SaidaPrevista,
                                                identificadorLinha = fcv.IdentificadorLinha,
                                                identificadorTabela = fcv.IdentificadorTabela,
                                                identificadorJornada = fcv.IdentificadorJornada
                                            };
                                            var mensagem = new {
                                                                iITipoEvento = TipoEventoOperacao.ExibirAlarmeSaidaNaoRealizada ,
                                                                mValor = valor
                                            };
                                            // Any exception while building or sending this
                                            // message, including one on a null controller or
                                            // vehicle, is caught and logged below.
                                            _signalController.SendMessage(mensagem, ConnectionID);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            } catch (Exception error) {
                Logger.Error(error);

            }
        }

        /// <summary>
        /// The PosicaoAtualizacao object is forwarded unchanged as mValor. A null position or a
        /// different CodigoFCV sends nothing.
        /// </summary>
        private void atualizarPosicaoFcv(PosicaoAtualizacao posicao) {
            try {
                if (posicao != null) {
                    if (CodigoFcv == posicao.CodigoFCV) {
                        var mensagem = new {
                                            iITipoEvento = TipoEventoOperacao.AtualizarPosicao ,
                                            mValor = posicao
                        };
                        _signalController?.SendMessage(mensagem, ConnectionID);
                    }

                }
            }
            catch (Exception error)
            {
                Logger.Error(error);

            }
            
        }

        private void atualizarFcv(FcvOP fcv)
        {
            try
            {
                // A single guard covers both a null event and an event for another FCV, so the
                // view model is only built for this connection's own FCV.
                if (fcv == null || CodigoFcv != fcv.Codigo)
                {
                    return;

                }
                var model = (IFcvViewModel) Activator.CreateInstance(TipoObjetoEnvio, fcv);
                var mensagem = new {
                                    iITipoEvento = TipoEventoOperacao.AtualizarFCV ,
                                    mValor = model
                };
                _signalController?.SendMessage(mensagem, ConnectionID);
            }
            catch (Exception error)
            {
                Logger.Error(error);
            }

        }

        /// <summary>
        /// Keeps the shared delay cache in step for this FCV. The code is added when the FCV is
        /// Ativa, its PosicaoAtual has InconformidadeChegada and its state is the late-arrival
        /// forecast; otherwise it is removed. The client then receives the value BuscarQdtComAtraso
        /// returns from the shared cache, not only this FCV's state.
        /// </summary>
        private void gerenciarAtrasados(FcvOP fcv)
        {
             try
            {
                
                if (fcv == null || CodigoFcv != fcv.Codigo)
                    return;
               
                // The && chain short-circuits, so PosicaoAtual is read only for FCVs whose Status
                // is Ativa.
                if (fcv.Status == StatusFCV.Ativa && fcv.PosicaoAtual.InconformidadeChegada && fcv.EstadoAtiva == EstadosFCVAtiva.InconformidadePrevisaoChegadaAtrasada)
                    CacheDosIndicadores.Instance.AddComAtraso(fcv.Codigo);
                else
                    CacheDosIndicadores.Instance.RemoveComAtraso(fcv.Codigo);
                
                var valor = CacheDosIndicadores.Instance.BuscarQdtComAtraso();
               
                
                var mensagem = new {
                                    iITipoEvento = TipoEventoOperacao.RecarregarComAtraso ,
                                    mValor = valor
                };
                  _signalController?.SendMessage(mensagem, ConnectionID);
            }
            catch (Exception error)
            {
                Logger.Error(error);
            }
        }

        /// <summary>
        /// Full reload: a null or empty list sends nothing. Otherwise the first element with this
        /// code is sent as an AtualizarFCV view model, and later duplicates are ignored.
        /// </summary>
        private void recarregarFcvs(List<FcvOP> fcvs) {
            try {
                if (fcvs != null) {
                    if (fcvs.Count > 0) {
                        foreach (var element in fcvs) {
                            if (CodigoFcv == element.Codigo) {
                                var model = (IFcvViewModel)Activator.CreateInstance(TipoObjetoEnvio, element);
                                var mensagem = new {
                                                    iITipoEvento = TipoEventoOperacao.AtualizarFCV,
                                                    mValor = model
                                };
                                _signalController?.SendMessage(mensagem, ConnectionID);
                                break;
                            }
                        }
                    }
                }
            } catch (Exception error) {
                Logger.Error(error);

            }
        }
        #endregion

        /// <summary>
        /// Runs on the calling thread rather than through QueueTasks. It forwards a ResumoFcvOP for
        /// this FCV as an AtualizarFCVPorAlarme event, and any failure while building or sending
        /// the model is logged.
        /// </summary>
        public void AoAtualizarFcvPorAlarme(ResumoFcvOP fcv) {
            try {
                if (fcv != null) {
                    if (fcv.Codigo == this.CodigoFcv) {
                        var model = (IResumoFcvViewModel)Activator.CreateInstance(typeof(IResumoFcvViewModel), fcv);
                        var mensagem = new {
                                            iITipoEvento = TipoEventoOperacao.AtualizarFCVPorAlarme,
                                            mValor = model
                        };
                        _signalController?.SendMessage(mensagem, ConnectionID);
                    }
                }
            } catch (Exception error) {
                Logger.Error(error);
            }
        }
        /// <summary>
        /// Reversed-alarm events produce no message for this connection.
        /// </summary>
        public void AoAtualizarFcvPorAlarmeEstornado(int codigoFcv, int codigoAlarme, string status) {
        }

        /// <summary>
        /// Matches the stop's CodigoLinhaTabela against CodigoFcv and sends the ToJson string as
        /// mValor. There is no try/catch here, so an exception, including one on a null argument,
        /// goes back to the caller.
        /// </summary>
        public void AoAtualizarPontoOnibus(PontoOnibusTR pontoOnibus) {
            if (CodigoFcv != pontoOnibus.CodigoLinhaTabela)
                return;
            var mensagem = new {
                                iITipoEvento = TipoEventoOperacao.RecarregarPontoOnibus,
                                mValor = pontoOnibus.ToJson()
            };
            _signalController?.SendMessage(mensagem, ConnectionID);
        }
    }
}
