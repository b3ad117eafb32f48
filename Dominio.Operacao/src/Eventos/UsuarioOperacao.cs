using Dominio.Comum.Contratos.Aplicacao;
using Dominio.Geral.Especificacoes;
using Dominio.Operacao.Especificacao;
using Dominio.Operacao.Contratos.Aplicacao;
using Dominio.Operacao.Contratos.Eventos;
using Dominio.Comum.Enumeradores;
using Dominio.Operacao.Enumeradores;
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.ObjetoValor.Modelos;
using InfraEstrutura;
using InfraEstrutura.SignalR;
using Dalnolia.Infra.RabbitMQMessage;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Dominio.Operacao.ObjetoValor.Eventos;
using Contexto.Comum.Entidades;
using Contexto.Operacao.Entidades;
using FiltroUsuario = Contexto.Comum.Entidades.FiltroUsuario;

namespace Dominio.Operacao.Eventos
{
    /// <summary>
    ///Tem por finalidade manipular os dados do FCV e enviar ao para sua view associada
    /// </summary>
    public class UsuarioOperacao : UsuarioSignalR, IRalriLioListener, IDisposable
    {
        #region Members
        /// <summary>
        /// The filter is left null until it is assigned, and each handler checks SemFiltro and the
        /// specs.
        /// </summary>
        private FiltroUsuario filtro = null;
        /// <summary>
        /// Define o codigo do IOperacaoConsultaServico.
        /// </summary>
        public readonly IOperacaoConsultaServico _servico;
        /// <summary>
        /// Define o codigo do IComumConsultaServico.
        /// </summary>
        public readonly IComumConsultaServico _comumSevico;
        /// <summary>
        /// Define o codigo do IOperacaoCache.
        /// </summary>
        public readonly IOperacaoCache _servicoCache;

        /// <summary>
        /// Um obejeto que é utilizado para garnatir o lock do código
        /// </summary>
        private static readonly object mutex = new object();
        /// <summary>
        /// Um obejeto que é utilizado para garnatir o lock do código de código com atraso
        /// </summary>
        private static readonly object blockComAtraso = new object();
        /// <summary>
        /// Um obejeto que é utilizado para garnatir o lock do código de código n xecutado
        /// </summary>
        private static readonly object blockNaoExecutada = new object();
        /// <summary>
        /// Um obejeto que é utilizado para garnatir o lock do código de código não iniciadas
        /// </summary>
        private static readonly object blockNaoIniciada = new object();
        /// <summary>
		/// Define o objeto FCV que vamos perdir alterações a todo momento.
		/// </summary>
		protected List<int> CodigosFcv;
        /// <summary>
        /// Lista de código para manter o controle de FCVS que estão atrasadas
        /// </summary>
        protected List<int> CodigosFcvAtrasadas;
        /// <summary>
        /// Define o tipo de objeto que irá enviar para o SignalR.
        /// </summary>
        public Type TipoObjetoEnvio { get; set; }
        /// <summary>
        /// Nova instancia do filtro usuario apra aplicar as novas especificacoes de validacao
        /// .
        /// </summary>
        public FiltroUsuario Filtro
        {
            // The setter rebuilds both filter specs each time a non-null filter is assigned. A
            // null filter sets SemFiltro but leaves the old specs in place.
            get { return filtro; }
            set
            {
                if (value != null)
                {
                    // A non-null filter clears SemFiltro, even if the constructor had set it.
                    SemFiltro = false;
                    specAlarme = OperacaoEspecificacao.VerificarAlarmePorStatusETIpo(value);
                    specFcv = OperacaoEspecificacao.VerificarFcvPorVeiculoStatusLinhaTabelaTerminal(value);
                }
                else
                    SemFiltro = true;

                filtro = value;
            }
        }
        /// <summary>
        /// Nova instancia do SemFiltro apra aplicar as novas especificacoes de validacao
        /// .
        /// </summary>
        public bool SemFiltro { get; set; }
        /// <summary>
        /// Especificacao para saber as condiçoes basicas de aceitabilidades para saber se a fcv
        /// satisfaz as condiçoes do filtro para ser enviado ao UI
        /// </summary>
        public IEspecificacao<FcvOP> specAlarme = null;
        /// <summary>
        /// Especificacao para saber as condiçoes basicas de aceitabilidades para saber se a fcv
        /// satisfaz as condiçoes do filtro para ser enviado ao UI
        /// </summary>
        public IEspecificacao<FcvOP> specFcv = null;
        /// <summary>
        /// Especificacao para saber se o usuario tem a permissão para ver os FCVS
        /// </summary>
        public IEspecificacao<FcvOP> specPermissao = null;
        /// <summary>
        /// Especificacao para saber se o usuario tem a permissão para ver os FCVS da linha
        /// </summary>
        public IEspecificacao<FcvOP> specPermissaoLinha = null;
        /// <summary>
        /// Variavel para verificar se o app gera indicadores de fcv
        /// </summary>
        private readonly bool HabilitarIndicadoresOperacao = false;

        #endregion

        #region constructor

        /// <param name="tipoViewModel">tipo tipo do objeto a ser utilizado CartaoFcvViewModel ou a CartoFcvExtendidoViewModel</param>
        public UsuarioOperacao(
            int codigoUsuario,
            ISignalRController signalController,
            string connectionId,
            bool semFiltro,
            IOperacaoConsultaServico servico,
            Type tipoViewModel,
            IComumConsultaServico comumSevico,
            IOperacaoCache servicoCache,
            List<int> operacoesPermitidas,
            List<int> linhasPermitidas) : base(signalController, connectionId, codigoUsuario)
        {
            // Permission specs are built once here from the lists given. Later changes to
            // OperacoesPermitidas or LinhasPermitidas do not rebuild them.
            SemFiltro = semFiltro;
            TipoObjetoEnvio = tipoViewModel;
            _servico = servico;
            _comumSevico = comumSevico;
            _servicoCache = servicoCache;
            OperacoesPermitidas = operacoesPermitidas;
            LinhasPermitidas = linhasPermitidas;
            specPermissao = OperacaoEspecificacao.VerificaFcvPorPermissao(OperacoesPermitidas);
            specPermissaoLinha = OperacaoEspecificacao.VerificaFcvPorPermissaoLinhas(LinhasPermitidas);
            Logger.Info(string.Format("Registros de linhas origens [{0}]", LinhasPermitidas.Count));
            // The list is created before Init registers the listener, so bus callbacks find it
            // ready.
            CodigosFcv = new List<int>();
            // Registration happens while the constructor is still running. Events that arrive
            // before the indicator flag and NivelAcesso are set are handled with their default
            // values.
            Init();
            // A missing or unparsable setting leaves the indicator flag false.
            bool.TryParse(ConfigurationManager.AppSettings["HabilitarIndicadoresOperacao"], out HabilitarIndicadoresOperacao);
            NivelAcesso = _comumSevico.GetNivelAcesso(codigoUsuario);
        }

        /// <summary>
        /// Inicializa os parametros setados no controle de broadcasting
        /// </summary>
        private void Init()
        {
            BusMQObservable.Instance().RegistrarListener(this);
        }
        #endregion

        #region Methods

        /// <summary>
        /// remove o listern quando o usuario for desconectado
        /// </summary>
        public override void UsuarioDesconectado()
        {
            // The listener is removed from the bus on disconnect. Work already queued still runs
            // and sends to this ConnectionID.
            BusMQObservable.Instance().RemoverListener(this);
        }

        public void AoConectar()
        {
        }

        public void AoDesconectar()
        {
        }
        /// <summary>
        /// Ao recarregar fcv's processa as novas fcvs recarregadas
        /// </summary>
        /// <param name="lista"></param>
        public void AoRecarregarFcvs(List<FcvOP> lista)
        {

            // Bus callbacks only enqueue work, so the bus thread returns at once. The queued
            // lambda keeps a reference to the list it received.
            QueueTasks.Instance().Add(new Action(() => RecarregarFcvs(lista)));
        }

        /// <summary>
        /// Ao atualizar um fcv
        /// </summary>
        /// <param name="fcv"></param>
        public void AoAtualizarFcv(FcvOP fcv)
        {
            QueueTasks.Instance().Add(new Action(() => AtualizarFcv(fcv)));
        }

        /// <summary>
        /// Ao atualizar a posicao da fcv
        /// </summary>
        /// <param name="pa"></param>
        public void AoAtualizarPosicao(PosicaoAtualizacao pa)
        {
            // Position updates run on the calling thread, not through QueueTasks. Other handlers
            // are queued, so a position may reach the screen ahead of an earlier queued card
            // update.
            AtualizarPosicaoFcv(pa);
        }
        /// <summary>
        /// Ao receber novas fcvs emitidas
        /// </summary>
        /// <param name="lista"></param>
        public void AoReceberNovasFcvs(List<FcvOP> lista)
        {
            QueueTasks.Instance().Add(new Action(() => AdicionarNovasFcvs(lista)));
        }

        /// <summary>
        /// Ao recarrega os alarmes da fcv
        /// </summary>
        /// <param name="lista"></param>
        public void AoRecarregarAlarmes(List<FcvOP> lista)
        {
            QueueTasks.Instance().Add(new Action(() => RecarregarAlarmes(lista)));
        }
        /// <summary>
        /// Ao recarregar alarmes saida nao realizada emite um alerta de alarme de saida
        /// </summary>
        /// <param name="lista">lista de fcv com alarmes no tempo de saida</param>
        public void AoRecarregarAlarmesSaidaNaoRealizada(List<FcvOP> lista)
        {
            QueueTasks.Instance().Add(new Action(() => RecarregarAlarmesSaidaNaoRealizada(lista)));
        }

        public void AoAtualizarFcvPorAlarme(ResumoFcvOP fcv)
        {
            QueueTasks.Instance().Add(new Action(() => AtualizarFcvPorAlarme(fcv)));
        }
       
        /// <summary>
        /// thread executada para remover os FCVS do carregamento do usuario.
        /// </summary>
        /// <param name="listaFcvs"></param>
        public void AoRemoverFcvs(List<int> listaFcvs)
        {
            QueueTasks.Instance().Add(new Action(() => RemoverFcvs(listaFcvs)));
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Thread processada para remover fcvs do UI.
        /// </summary>
        /// <param name="listaFcvs"></param>
        private void RemoverFcvs(List<int> listaFcvs)
        {
            // With SemFiltro set, every queued handler returns at once and the screen gets no live
            // updates.
            if (SemFiltro) return;
            try
            {
                if (listaFcvs.Count > 0)
                {
                    foreach (int fcv in listaFcvs)
                    {
                        // no caso de estar finalizada
                        if (Contains(fcv))
                        {
                            var tupleDados = new TupleDados<TipoEventoOperacao, int>(TipoEventoOperacao.AtualizarFCVFinalizada, fcv);
                            _signalController.SendMessage(tupleDados, ConnectionID);
                            RemoverCodigo(fcv);
                        }
                        RemoverComAtrasos(fcv);
                        RemoverNaoExecutadas(fcv);
                        RemoverNaoIniciadas(fcv);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Thread processada para carregar novas fcvs ao UI.
        /// </summary>
        /// <param name="fcvs"></param>
        private void AdicionarNovasFcvs(List<FcvOP> fcvs)
        {
            if (SemFiltro) return;
            try
            {
                if (fcvs.Count > 0)
                {
                    foreach (var f in fcvs)
                    {
                        // Visibility runs first, so a trip that has just started matching is sent
                        // by it. The check below then sends the card again.
                        var fcv = VerificarAcesso(f);
                        VerificarVisibilidadeFcv(fcv);
                        //Atualiza somente se estiver contendo na lista
                        if (Contains(f.Codigo))
                        {
                            var viewmodel = (IFcvViewModel)Activator.CreateInstance(TipoObjetoEnvio, fcv);
                            var tupleDados = new TupleDados<TipoEventoOperacao, IFcvViewModel>(TipoEventoOperacao.AtualizarVeiculosComAlarmes, viewmodel);
                            _signalController.SendMessage(tupleDados, ConnectionID);
                        }
                        // Counters use the raw trip f. VerificarAcesso changed that same object,
                        // so it already has the filtered alarms.
                        GerenciarIndicadores(f);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Thread processada para recarregar o resumo da fcv
        /// </summary>
        /// <param name="listaFcvs"></param>
        private void RecarregarAlarmes(List<FcvOP> listaFcvs)
        {
            if (SemFiltro) return;
            try
            {
                if (listaFcvs.Count > 0)
                {
                    foreach (var item in listaFcvs)
                    {
                        // The per-access-level counts are set on the incoming trip before the
                        // access filter runs. The summary uses the trip's total counts.
                        item.QtdAlarmesInvalidosNAcesso = item.QtdAlarmesInvalidosNivelAcesso(NivelAcesso);
                        item.QtdAlarmesPendentesNAcesso = item.QtdAlarmesPendentesNivelAcesso(NivelAcesso);
                        item.QtdAlarmesValidosNAcesso = item.QtdAlarmesValidosNivelAcesso(NivelAcesso);
                        var fcvVerificada = VerificarAcesso(item);
                        VerificarVisibilidadeFcv(fcvVerificada);
                        if (item != null)
                        {
                            //Atualiza somente se estiver contendo na lista
                            if (Contains(item.Codigo))
                            {
                                var resumo = new ResumoFcvOP(fcvVerificada.Codigo, fcvVerificada.QtdAlarmesPendentes, fcvVerificada.QtdAlarmesValidos, fcvVerificada.QtdAlarmesInvalidos);
                                var dados = new TupleDados<TipoEventoOperacao, ResumoFcvOP>(TipoEventoOperacao.AtualizarResumoFCV, resumo);
                                _signalController.SendMessage(dados, ConnectionID);
                            }
                        }                        
                        else
                        {
                            //Atualiza somente se estiver contendo na lista
                            if (Contains(item.Codigo))
                            {
                                // The count is loaded from the service, keyed by this user's code.
                                var fcv = _servico.CarregarContadorPorFCV(item.Codigo, CodigoUsuario);
                                var resumo = new ResumoFcvOP(fcv.CodigoLinhaTabela, fcv.QtdAlarmesPendentes, fcv.QtdAlarmesValidos, fcv.QtdAlarmesInvalidos);
                                var dados = new TupleDados<TipoEventoOperacao, ResumoFcvOP>(TipoEventoOperacao.AtualizarResumoFCV, resumo);
                                _signalController.SendMessage(dados, ConnectionID);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Para emite alertar de alarme de saida
        /// </summary>
        /// <param name="listaFcvs"></param>
        private void RecarregarAlarmesSaidaNaoRealizada(List<FcvOP> listaFcvs)
        {
            if (SemFiltro) return;
            try
            {
                if (listaFcvs.Count > 0)
                {
                    foreach (var fcv in listaFcvs)
                    {
                        if (fcv != null)
                        {
                            if (fcv.ComAlarmes)
                            {
                                // Only alarms raised from ten minutes before now onward qualify.
                                // At 14:30, an alarm from 14:20 matches and one from 14:19 does
                                // not. Each reload re-sends the alert for as long as the alarm
                                // stays in that window.
                                var dataAtual = DateTime.Now.AddMinutes(-10d);
                                // The first alarm with rule origin 26, status "P" and inside the
                                // window is used. No alert is sent when the trip has no such
                                // alarm, or when the alarm's terminal is not among the trip's
                                // TerminaisTR.
                                var alarme = fcv?.VeiculosAlarmes?
                                    .FirstOrDefault(f =>
                                        f.RegraOrigem == (int)TiposAlarme.SaidaNaoRealizada &&
                                        f.Status == "P" &&
                                        f.DataHoraAlarme >= dataAtual);

                                if (alarme != null)
                                {
                                    //Atualiza somente se estiver contendo na lista
                                    if (Contains(fcv.Codigo))
                                    {
                                        // The terminal is matched by the alarm's
                                        // CodigoRegistroTerminal so the alert can carry that
                                        // terminal's planned departure time.
                                        var terminalSaida = fcv?.TerminaisTR?.FirstOrDefault(x => x.Codigo == alarme.CodigoRegistroTerminal);
                                        if (terminalSaida != null)
                                        {

                                            var alerta = new AlertaFcvAlarmeAtrasadoOP(
                                                fcv.Codigo,
                                                fcv.Veiculo.IdentificadorVeiculo,
                                                alarme.Codigo,
                                                alarme.DataHoraAlarme,
                                                fcv.DescricaoLinha,
                                                terminalSaida.SaidaPrevista,
                                                fcv.IdentificadorLinha, 
                                                fcv.IdentificadorTabela,
                                                fcv.IdentificadorJornada);
                                            var dados = new TupleDados<TipoEventoOperacao, AlertaFcvAlarmeAtrasadoOP>(TipoEventoOperacao.AlarmeSaidaThreeMinutos, alerta);
                                            _signalController.SendMessage(dados, ConnectionID);
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
        /// <summary>
        /// Processo de atualiza de posicao de um FCV.
        /// </summary>
        /// <param name="posicao"></param>
        private void AtualizarPosicaoFcv(PosicaoAtualizacao posicao)
        {
            if (SemFiltro) return;
            try
            {
                // This may add the trip to the screen, loading it from the cache, before the
                // position is sent. A trip that starts matching on a position event therefore gets
                // its card first.
                VerificarVisibilidadeFcvPosicao(posicao);
                //Atualiza somente se estiver contendo na lista
                if (posicao != null && Contains(posicao.CodigoFCV))
                {
                    var dados = new TupleDados<TipoEventoOperacao, PosicaoAtualizacao>(TipoEventoOperacao.AtualizarPosicaoFCV, posicao);
                    _signalController.SendMessage(dados, ConnectionID);
                }
                // With indicators on, the full trip is reloaded for every position update so the
                // counters follow the new position. This costs one service call per position
                // event.
                if (HabilitarIndicadoresOperacao)
                {
                    // Without indicators, a null posicao returns above. With indicators on, it
                    // throws here and is logged.
                    var fcv = _servico.CarregarFCVTempoReal(Convert.ToInt32(posicao.CodigoFCV));
                    if (fcv != null)
                        GerenciarIndicadores(fcv);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Thread processada para processar as novas posiçoes das Fcvs despachadas ao UI.
        /// </summary>
        /// <param name="fcv"></param>
        private void AtualizarFcv(FcvOP fcv)
        {
            if (SemFiltro) return;
            try
            {
                if (fcv != null)
                {
                    var fcvVerificada = VerificarAcesso(fcv);
                    VerificarVisibilidadeFcv(fcvVerificada);
                    // Indicators are updated before the on-screen check, so counts change even for
                    // trips not shown.
                    GerenciarIndicadores(fcv);
                    //Atualiza somente se estiver contendo na lista
                    if (!Contains(fcv.Codigo)) return;
                    var viewmodel = (IFcvViewModel)Activator.CreateInstance(TipoObjetoEnvio, fcvVerificada);
                    var dados = new TupleDados<TipoEventoOperacao, IFcvViewModel>(TipoEventoOperacao.AtualizarVeiculosComAlarmes, viewmodel);
                    _signalController.SendMessage(dados, ConnectionID);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
        /// <summary>
        /// Thread processada para carregar novas fcvs ao UI.
        /// </summary>
        /// <param name="fcvs"></param>
        private void RecarregarFcvs(List<FcvOP> fcvs)
        {
            if (SemFiltro) return;
            try
            {
                if (fcvs != null && fcvs.Count > 0)
                {
                    foreach (var f in fcvs)
                    {
                        var fcv = VerificarAcesso(f);
                        VerificarVisibilidadeFcv(fcv);
                        //Atualiza somente se estiver contendo na lista
                        if (Contains(f.Codigo))
                        {                            
                            var viewmodel = (IFcvViewModel)Activator.CreateInstance(TipoObjetoEnvio, fcv);
                            var tupleDados = new TupleDados<TipoEventoOperacao, IFcvViewModel>(TipoEventoOperacao.AtualizarVeiculosComAlarmes, viewmodel);
                            _signalController.SendMessage(tupleDados, ConnectionID);
                        }
                        GerenciarIndicadores(f);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Thread processada para carregar atualizar o Resumo de Alarmes
        /// </summary>
        /// <param name="fcv"></param>
        private void AtualizarFcvPorAlarme(ResumoFcvOP fcv)
        {
            if (SemFiltro) return;
            try
            {
                if (fcv != null)
                {
                    // The trip is reloaded from the cache, because the event carries only a
                    // summary.
                    var fcvObj = VerificarAcesso(_servicoCache.CarregarFCVPorCodigo(fcv.Codigo));
                    if (fcvObj != null)
                        VerificarVisibilidadeFcv(fcvObj);
                    //Atualiza somente se estiver contendo na lista
                    if (!Contains(fcv.Codigo)) return;
                    if (fcvObj != null)
                    {
                        // The summary's counts are replaced with counts for this user's access
                        // level. When the cache has no such trip, the incoming counts are kept.
                        fcv.qtdAlarmesValidos = fcvObj.QtdAlarmesValidosNivelAcesso(NivelAcesso);
                        fcv.qtdAlarmesPendentes = fcvObj.QtdAlarmesPendentesNivelAcesso(NivelAcesso);
                        fcv.qtdAlarmesInvalidos = fcvObj.QtdAlarmesInvalidosNivelAcesso(NivelAcesso);
                    }
                    var viewmodel = (IResumoFcvViewModel)Activator.CreateInstance(typeof(IResumoFcvViewModel), fcv);
                    var tupleDados = new TupleDados<TipoEventoOperacao, IResumoFcvViewModel>(TipoEventoOperacao.AtualizarResumoAlarmes, viewmodel);
                    _signalController.SendMessage(tupleDados, ConnectionID);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// This seeds CodigosFcv with the trips already loaded on the screen. Codes are appended
        /// without a duplicate check, and limparListaAtual is not read. Indicator updates run while
        /// the mutex is held.
        /// </summary>
        public void FcvProcessadas(IEnumerable<FcvOP> Fcvs, bool limparListaAtual = true)
        {
            if (Fcvs != null && Fcvs.Any())
            {                
                // The shared mutex guards CodigosFcv. Contains, RemoverCodigo and the adds in the
                // visibility checks take the same lock.
                lock (mutex)
                {
                    Fcvs.ToList().ForEach(fcv =>
                    {
                        if (fcv != null)
                        {
                            CodigosFcv.Add(fcv.Codigo);
                            fcv.QtdAlarmesInvalidosNAcesso = fcv.QtdAlarmesInvalidosNivelAcesso(NivelAcesso);
                            fcv.QtdAlarmesPendentesNAcesso = fcv.QtdAlarmesPendentesNivelAcesso(NivelAcesso);
                            fcv.QtdAlarmesValidosNAcesso = fcv.QtdAlarmesValidosNivelAcesso(NivelAcesso);
                            GerenciarIndicadores(fcv);
                        }

                    });
                }
            }
        }

        /// <summary>
        /// Gerencia os atrasados
        /// </summary>
        /// <param name="fcv"></param>
        private void GerenciarAtrasados(FcvOP fcv)
        {
            lock (blockComAtraso)
            {
                try
                {
                    if (fcv != null)
                    {
                        var fcvObj = VerificarAcesso(fcv);
                        //apenas administador pode enxergar FCVs não permitidas
                        if (VerificarVisibilidadeFcvIndicadores(fcvObj))
                        {
                            // A trip counts as late only while it is active, in the late-arrival
                            // state and its current position flags an arrival nonconformity. Any
                            // other state removes it, so the counter can go down.
                            if (fcv.Status == StatusFCV.Ativa
                                && fcv.EstadoAtiva == EstadosFCVAtiva.InconformidadePrevisaoChegadaAtrasada
                                && fcv.PosicaoAtual.InconformidadeChegada)
                                Servicos.Aplicacao.CacheDosIndicadores.Instance.AddComAtraso(fcv.Codigo);
                            else
                                Servicos.Aplicacao.CacheDosIndicadores.Instance.RemoveComAtraso(fcv.Codigo);

                            // The total comes from the shared CacheDosIndicadores singleton, not
                            // from this user alone. The lock is static, so all users update this
                            // counter one at a time.
                            var resultado = Servicos.Aplicacao.CacheDosIndicadores.Instance.BuscarQdtComAtraso();
                            var tupleDados = new TupleDados<TipoEventoOperacao, int>(TipoEventoOperacao.AtualizarFCVComAtraso, resultado);
                            _signalController?.SendMessage(tupleDados, ConnectionID);
                        }
                        else
                            RemoverComAtrasos(fcv.Codigo);

                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            }
        }
        /// <summary>
        /// Gerencia as não executadas
        /// </summary>
        /// <param name="fcv"></param>
        private void GerenciarNaoExecutadas(FcvOP fcv)
        {
            lock (blockNaoExecutada)
            {
                try
                {
                    if (fcv != null)
                    {
                        var fcvObj = VerificarAcesso(fcv);
                        //apenas administador pode enxergar FCVs não permitidas
                        if (VerificarVisibilidadeFcvIndicadores(fcvObj))
                        {
                            // The shared set gains or loses the code by the trip's own flag.
                            // Adding the same code twice is left to the cache.
                            if (fcv.InconformidadeNaoExecutada)
                                Servicos.Aplicacao.CacheDosIndicadores.Instance.AddNaoExecutadas(fcv.Codigo);
                            else
                                Servicos.Aplicacao.CacheDosIndicadores.Instance.RemoveNaoExecutadas(fcv.Codigo);
                            var resultado = Servicos.Aplicacao.CacheDosIndicadores.Instance.BuscarQdtNaoExecutadas();
                            var tupleDados = new TupleDados<TipoEventoOperacao, int>(TipoEventoOperacao.AtualizarFCVNaoExecutadas, resultado);
                            _signalController?.SendMessage(tupleDados, ConnectionID);
                        }
                        else
                            RemoverNaoExecutadas(fcv.Codigo);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            }
        }
        /// <summary>
        /// Gerencia as não iniciadas
        /// </summary>
        /// <param name="fcv"></param>
        private void GerenciarNaoIniciadas(FcvOP fcv)
        {
            lock (blockNaoIniciada)
            {
                try
                {
                    if (fcv != null)
                    {
                        var fcvObj = VerificarAcesso(fcv);
                        //apenas administador pode enxergar FCVs não permitidas
                        if (VerificarVisibilidadeFcvIndicadores(fcvObj))
                        {
                            // Same rule for not-started trips, under their own static lock.
                            if (fcv.InconformidadeNaoIniciada)
                                Servicos.Aplicacao.CacheDosIndicadores.Instance.AddNaoIniciadas(fcv.Codigo);
                            else
                                Servicos.Aplicacao.CacheDosIndicadores.Instance.RemoveNaoIniciadas(fcv.Codigo);
                            var resultado = Servicos.Aplicacao.CacheDosIndicadores.Instance.BuscarQdtNaoIniciadas();
                            var tupleDados = new TupleDados<TipoEventoOperacao, int>(TipoEventoOperacao.AtualizarFCVNaoIniciadas, resultado);
                            _signalController?.SendMessage(tupleDados, ConnectionID);
                        }
                        else
                            RemoverNaoIniciadas(fcv.Codigo);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            }
        }
        /// <summary>
        /// Roteia para gerenciar os indicadores
        /// </summary>
        /// <param name="fcv"></param>
        private void GerenciarIndicadores(FcvOP fcv)
        {
            // The config flag gates all three counters. When it is off, no indicator work or
            // message happens.
            if (HabilitarIndicadoresOperacao)
            {
                // Each counter has its own lock, so the three updates never block one another.
                GerenciarAtrasados(fcv);
                GerenciarNaoExecutadas(fcv);
                GerenciarNaoIniciadas(fcv);
            }
        }

        /// <summary>
        /// Validador para não dar erro de chave duplicada no envio.
        /// </summary>
        /// <param name="codigo"></param>
        /// <returns></returns>        
        private bool Contains(int codigo)
        {
            // This is the only check for whether a trip is on the user's screen. Every send gated
            // by it depends on CodigosFcv being accurate.
            lock (mutex)
            {
                return CodigosFcv.Contains(codigo);
            }
        }

        /// <summary>
        /// Remove um codigo de FCV da lista
        /// </summary>
        /// <param name="codigo"></param>
        private bool RemoverCodigo(int codigo)
        {
            lock (mutex)
            {
                return CodigosFcv.Remove(codigo);
            }
        }

        /// <summary>
        /// The counter is cleared and the new total is sent even if the code was never counted.
        /// </summary>
        private void RemoverComAtrasos(int codigo)
        {
            lock (blockComAtraso)
            {
                Servicos.Aplicacao.CacheDosIndicadores.Instance.RemoveComAtraso(codigo);
                var resultado = Servicos.Aplicacao.CacheDosIndicadores.Instance.BuscarQdtComAtraso();
                var tupleDados = new TupleDados<TipoEventoOperacao, int>(TipoEventoOperacao.AtualizarFCVComAtraso, resultado);
                _signalController?.SendMessage(tupleDados, ConnectionID);
            }
        }

        private void RemoverNaoExecutadas(int codigo)
        {
            lock (blockNaoExecutada)
            {
                Servicos.Aplicacao.CacheDosIndicadores.Instance.RemoveNaoExecutadas(codigo);
                var resultado = Servicos.Aplicacao.CacheDosIndicadores.Instance.BuscarQdtNaoExecutadas();
                var tupleDados = new TupleDados<TipoEventoOperacao, int>(TipoEventoOperacao.AtualizarFCVNaoExecutadas, resultado);
                _signalController?.SendMessage(tupleDados, ConnectionID);
            }
        }

        private void RemoverNaoIniciadas(int codigo)
        {
            lock (blockNaoIniciada)
            {
                Servicos.Aplicacao.CacheDosIndicadores.Instance.RemoveNaoIniciadas(codigo);
                var resultado = Servicos.Aplicacao.CacheDosIndicadores.Instance.BuscarQdtNaoIniciadas();
                var tupleDados = new TupleDados<TipoEventoOperacao, int>(TipoEventoOperacao.AtualizarFCVNaoIniciadas, resultado);
                _signalController?.SendMessage(tupleDados, ConnectionID);
            }
        }

        private void VerificarVisibilidadeFcv(FcvOP fcv)
        {
            // Specs exist only after a non-null Filtro has been assigned. Until then, visibility
            // changes nothing and the screen keeps whatever CodigosFcv already holds.
            if (specFcv == null || specAlarme == null) return;
            try
            {
                // The screen's set of trip codes decides the branch. An unseen trip is added only
                // when all four specs pass, and a seen trip is only checked for removal. That lets
                // one call handle both entry and exit.
                if (!Contains(fcv.Codigo))
                {
                    //A FCV não existe no monitor, mas ela precisa entrar para monitoração,(ela atendeu o filtro)
                    if (specFcv.Satisfazer(fcv) == true && specAlarme.Satisfazer(fcv) == true && specPermissao.Satisfazer(fcv) && specPermissaoLinha.Satisfazer(fcv))
                    {
                        // The card is sent before the code is added under the mutex. Until it is
                        // added, Contains stays false for this trip, so a concurrent task can
                        // still treat it as new.
                        var viewmodel = (IFcvViewModel)Activator.CreateInstance(TipoObjetoEnvio, fcv);
                        var tupleDados = new TupleDados<TipoEventoOperacao, IFcvViewModel>(TipoEventoOperacao.AtualizarVeiculosComAlarmes, viewmodel);
                        _signalController.SendMessage(tupleDados, ConnectionID);
                        lock (mutex)
                        {
                            CodigosFcv.Add(fcv.Codigo);
                        }
                    }
                }
                else
                {
                    // A trip already on screen is dropped when it fails the filter or alarm spec,
                    // or when it is not finalized and fails an operation or line permission. A
                    // finalized trip is kept despite failing permissions, so the screen can still
                    // show it closing. Removal sends AtualizarFCVFinalizada before the code leaves
                    // CodigosFcv.
                    if ((specFcv.Satisfazer(fcv) != true || specAlarme.Satisfazer(fcv) != true)
                        ||(fcv != null && fcv.Status != StatusFCV.Finalizada && (!specPermissao.Satisfazer(fcv) || !specPermissaoLinha.Satisfazer(fcv))))
                    {
                        var tupleDados = new TupleDados<TipoEventoOperacao, int>(TipoEventoOperacao.AtualizarFCVFinalizada, fcv.Codigo);
                        _signalController.SendMessage(tupleDados, ConnectionID);
                        lock (mutex)
                        {
                            CodigosFcv.Remove(fcv.Codigo);
                        }

                    }
                }

                // não envia atualizações de FCVS com esse código de status
                if (Filtro.StatusFcv == "1" && fcv.Status == StatusFCV.Finalizada)
                {
                    lock (mutex)
                    {
                        CodigosFcv.Remove(fcv.Codigo);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
        private bool VerificarVisibilidadeFcvIndicadores(FcvOP fcv)
        {
            // Indicators stay off until a filter is set, because the specs are created only by the
            // Filtro setter.
            if (specFcv == null || specAlarme == null) return false;
            try
            {
                // Indicators use only permissions and the finalized-status rule, not the screen
                // filter. Counters therefore include permitted trips that are not shown as cards.
                var retorno = specPermissao.Satisfazer(fcv) && specPermissaoLinha.Satisfazer(fcv);
                // não envia atualizações de FCVS com esse código de status
                if (Filtro.StatusFcv == "1" && fcv.Status == StatusFCV.Finalizada)
                    retorno = false;
                return retorno;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }

        private void VerificarVisibilidadeFcvPosicao(PosicaoAtualizacao posicao)
        {
            try
            {
                if (!Contains(posicao.CodigoFCV))
                {
                    var fcv = _servicoCache.CarregarFCVPorCodigo(posicao.CodigoFCV);
                    // Nothing is added before a filter exists or when the cache has no such trip.
                    // A trip already on screen is never removed from here.
                    if (fcv == null || specFcv == null || specAlarme == null) return;
                    if (specFcv.Satisfazer(fcv) == true && specAlarme.Satisfazer(fcv) == true && specPermissao.Satisfazer(fcv) && specPermissaoLinha.Satisfazer(fcv))
                    {
                        var viewmodel = (IFcvViewModel)Activator.CreateInstance(TipoObjetoEnvio, fcv);
                        var tupleDados = new TupleDados<TipoEventoOperacao, IFcvViewModel>(TipoEventoOperacao.AtualizarVeiculosComAlarmes, viewmodel);
                        _signalController.SendMessage(tupleDados, ConnectionID);
                        lock (mutex)
                        {
                            CodigosFcv.Add(fcv.Codigo);
                        }
                    }
                    // não envia atualizações de FCVS com esse código de status
                    if (Filtro.StatusFcv == "1" && fcv.Status == StatusFCV.Finalizada)
                        RemoverCodigo(fcv.Codigo);
                }

            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        public void AoAtualizarFcvPorAlarmeEstornado(int codigoFcv, int codigoAlarme, string status)
        {
        }

        /// <summary>
        /// verifica o acesso do alarme
        /// </summary>
        /// <param name="fcv">objet</param>
        /// <returns></returns>
        private FcvOP VerificarAcesso(FcvOP fcv)
        {
            if (fcv == null) return null;
            // Per-access-level alarm counts are stored on the trip before any view model is built
            // from it, so the card shows only counts this user's NivelAcesso allows.
            fcv.QtdAlarmesInvalidosNAcesso = fcv.QtdAlarmesInvalidosNivelAcesso(NivelAcesso);
            fcv.QtdAlarmesPendentesNAcesso = fcv.QtdAlarmesPendentesNivelAcesso(NivelAcesso);
            fcv.QtdAlarmesValidosNAcesso = fcv.QtdAlarmesValidosNivelAcesso(NivelAcesso);
            // Alarms are filtered only when the user has operation restrictions and the trip has
            // alarms. An alarm with no occurrence terminal, or with operation code 0 or null, is
            // always kept. Only alarms tied to an operation outside OperacoesPermitidas are
            // dropped. The list on the passed object itself is replaced, and the counters above
            // are computed before this filter.
            if (OperacoesPermitidas != null && OperacoesPermitidas.Count > 0 && fcv.VeiculosAlarmes != null && fcv.VeiculosAlarmes.Count > 0)
                fcv.VeiculosAlarmes = fcv.VeiculosAlarmes.Where(va => va.TerminalOcorrencia?.CodigoOperacao != null && va.TerminalOcorrencia.CodigoOperacao != 0 ? OperacoesPermitidas.Contains(va.TerminalOcorrencia.CodigoOperacao.Value) : true).ToList();

            return fcv;
        }

        #endregion
        /// <summary>
        /// Define o codigo da operacao permitida
        /// </summary>
        public List<int> OperacoesPermitidas { get; set; }
        /// <summary>
        /// Define o codigo da linha permitida
        /// </summary>
        public List<int> LinhasPermitidas { get; set; }


        /// <summary>
        /// Atualiza os pontos de publico quando os ônibus chegam na origem ou no destino da linha.
        /// </summary>
        /// <param name="pontoOnibus">MDFe da jornada finalizada incluindo CodigoLinhaTabela, que nesse caso é o código da linha da jornada finalizada.</param>
        public void AoAtualizarPontoOnibus(PontoOnibusTR pontoOnibus)
        {
            //Atualiza somente se estiver contendo na lista
            if (!Contains(pontoOnibus.CodigoLinhaTabela))
                return;
            // The payload is the stop's JSON, sent as a string.
            var dados = new TupleDados<TipoEventoOperacao, String>(TipoEventoOperacao.AtualizarPontoOnibus, pontoOnibus.ToJson());
            _signalController.SendMessage(dados, ConnectionID);
        }
    }
}
