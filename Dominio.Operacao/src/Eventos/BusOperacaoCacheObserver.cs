/*
 * Keeps an operational FCV cache in step with bus events. A single observer is built through
 * CreateInstance, which preloads every FCV and its vehicle-line data from the query service into
 * IOperacaoCache. It then registers itself with BusMQObservable so that later events reach the
 * Ao... handlers. Each handler writes a pushed FCV, position, removal list, alarm status or
 * bus-stop update into the cache, either by storing whole FCVs with AdicionarFCV or by editing an
 * FCV fetched with CarregarFCVPorCodigo. The bulk, single-FCV, position and removal handlers catch
 * and log their exceptions.
 */
using Contexto.Operacao.Entidades;
using Dominio.Comum.Contratos.Aplicacao;
using Dominio.Operacao.Contratos.Aplicacao;
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.ObjetoValor.Eventos;
using InfraEstrutura;
using InfraEstrutura.Geral;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.Operacao.Eventos
{
    public class BusOperacaoCacheObserver : IRalriLioListener, IDisposable
    {
        private static BusOperacaoCacheObserver instance = null;
        private static readonly object _lock = new object();
        private readonly ICache _cache;
        private readonly IOperacaoConsultaServico _servico;
        private readonly IOperacaoCache _servicoCache;
        private readonly IComumConsultaServico _servicoComumConsulta;

        /// <summary>
        /// Returns the field as it stands, so any call made before CreateInstance gets null.
        /// </summary>
        public static BusOperacaoCacheObserver Instance()
        {
            return instance;
        }

        /// <summary>
        /// The lock prevents a second instance: the first call builds the observer from its
        /// arguments, and every later call returns that same object and ignores the arguments it is
        /// given. The constructor, including the full FCV preload, runs while the lock is held.
        /// </summary>
        public static BusOperacaoCacheObserver CreateInstance(ICache cache, IComumConsultaServico comumSevico, IOperacaoConsultaServico servico, IOperacaoCache servicoCache)
        {
            // Lock to make sure that only one instance will be created
            lock (_lock)
            {
                if (instance == null)
                    instance = new BusOperacaoCacheObserver(cache, comumSevico, servico, servicoCache);

                return instance;
            }
        }

        private BusOperacaoCacheObserver(ICache cache, IComumConsultaServico comumSevico, IOperacaoConsultaServico servico, IOperacaoCache servicoCache)
        {
            _cache = cache;
            _servicoComumConsulta = comumSevico;
            _servicoCache = servicoCache;
            _servico = servico;
            Init();
        }

        private void Init()
        {
            // A null or empty result leaves the cache unfilled, but the listener is still
            // registered below.
            List<FcvOP> fcvs = _servico.CarregarTodasFCVs()?.ToList();
            if (fcvs != null && fcvs.Count > 0)
            {
                // Vehicle lines are loaded once from the whole list, and then each FCV is added on
                // its own.
                _servicoCache.CarregarVeiculoLinhas(fcvs);
                foreach (FcvOP fcv in fcvs)
                {
                    _servicoCache.AdicionarFCV(fcv);
                }
            }

            // Registration comes last, so this object is handed to the bus only after the preload
            // has finished.
            BusMQObservable.Instance().RegistrarListener(this);
        }

        public void AoConectar()
        {
        }

        public void AoDesconectar()
        {
        }

        public void AoRecarregarFcvs(List<FcvOP> fcvs)
        {
            try
            {
                // ForAll runs AdicionarFCV on several threads in no fixed order. A failure
                // surfaces as an AggregateException caught below, possibly after some FCVs were
                // already added and before the vehicle lines are reloaded. A null list throws here
                // and is only logged.
                fcvs.AsParallel().ForAll(fcv => _servicoCache.AdicionarFCV(fcv));
                _servicoCache.CarregarVeiculoLinhas(fcvs);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void AoAtualizarFcv(FcvOP fcv)
        {
            try
            {
                if (fcv != null)
                {
                    _servicoCache.AdicionarFCV(fcv);
                    // Only this FCV's vehicle lines are rebuilt, not those of the whole set as in
                    // AoRecarregarFcvs.
                    _servicoCache.CarregarVeiculoLinhasPorFCV(fcv);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void AoAtualizarPosicao(PosicaoAtualizacao posicao)
        {
            try
            {
                if (posicao != null)
                {
                    _servicoCache.AtualizarPosicao(posicao);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void AoReceberNovasFcvs(List<FcvOP> fcvs)
        {
            try
            {
                // This only adds FCVs; unlike AoRecarregarFcvs, it does not reload vehicle-line
                // data for them.
                fcvs.AsParallel().ForAll(fcv => _servicoCache.AdicionarFCV(fcv));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void AoRecarregarAlarmes(List<FcvOP> fcvs)
        {
            try
            {
                fcvs.AsParallel().ForAll(fcv => _servicoCache.AdicionarFCV(fcv));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void AoRecarregarAlarmesSaidaNaoRealizada(List<FcvOP> fcvs)
        {
            try
            {
                fcvs.AsParallel().ForAll(fcv => _servicoCache.AdicionarFCV(fcv));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void AoRemoverFcvs(List<int> listaFcvs)
        {
            try
            {
                // A null list fails on Count and is logged, and an empty list is skipped. Removal
                // is by FCV code and runs in parallel.
                if (listaFcvs.Count > 0)
                {
                    listaFcvs.AsParallel().ForAll(fcv => _servicoCache.RemoverFCV(fcv));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void Dispose()
        {
        }

        public void AoAtualizarFcvPorAlarme(ResumoFcvOP resumofcv)
        {
            FcvOP fcv = _servicoCache.CarregarFCVPorCodigo(resumofcv.Codigo);
            if (fcv != null)
            {
                // The alarm is matched by Codigo; if several alarms share it, only the first one
                // is updated.
                VeiculoAlarme veiculoAlarme = fcv.VeiculosAlarmes.Where(va => va.Codigo == resumofcv.CodigoVeiculoAlarme).FirstOrDefault();
                if (veiculoAlarme != null)
                {
                    veiculoAlarme.Status = resumofcv.Status;
                    // Removing and re-adding the same object moves it to the end of
                    // VeiculosAlarmes. The FCV is written back to the cache only when Remove
                    // reports success.
                    if (fcv.VeiculosAlarmes.Remove(veiculoAlarme))
                    {
                        fcv.VeiculosAlarmes.Add(veiculoAlarme);
                        _servicoCache.AdicionarFCV(fcv);
                    }
                }
            }
        }

        public void AoAtualizarFcvPorAlarmeEstornado(int codigoFcv, int codigoAlarme, string status)
        {
            FcvOP fcv = _servicoCache.CarregarFCVPorCodigo(codigoFcv);
            if (fcv != null)
            {
                VeiculoAlarme veiculoAlarme = fcv.VeiculosAlarmes.Where(va => va.Codigo == codigoAlarme).FirstOrDefault();
                if (veiculoAlarme != null)
                {
                    // The flow matches AoAtualizarFcvPorAlarme, except that the FCV and alarm
                    // codes arrive as separate arguments and the Estornado field is also set.
                    veiculoAlarme.Status = status;
                    veiculoAlarme.Estornado = "T";
                    if (fcv.VeiculosAlarmes.Remove(veiculoAlarme))
                    {
                        fcv.VeiculosAlarmes.Add(veiculoAlarme);
                        _servicoCache.AdicionarFCV(fcv);
                    }
                }
            }
        }

        public void AoAtualizarPontoOnibus(PontoOnibusTR pontoOnibus)
        {
            // The FCV is looked up by the stop's CodigoLinhaTabela, and the returned FcvOP object
            // is edited in place; nothing is passed back through AdicionarFCV.
            FcvOP fcv = _servicoCache.CarregarFCVPorCodigo(pontoOnibus.CodigoLinhaTabela);
            if (fcv != null && fcv.EnlaceAtual != null)
            {
                if (fcv.EnlaceAtual.PontosOnibus != null && fcv.EnlaceAtual.PontosOnibus.Count > 0)
                {
                    // Example: if an incoming stop with Codigo 5 is already in the list, that
                    // entry keeps its other fields and gets only the two realised times; an
                    // incoming stop with Codigo 9 that is not in the list is appended whole.
                    PontoOnibusTR pontoEvento = fcv.EnlaceAtual.PontosOnibus.FirstOrDefault(p => p.Codigo == pontoOnibus.Codigo);
                    if (pontoEvento != null)
                    {
                        pontoEvento.DataHoraRealizadaParada = pontoOnibus.DataHoraRealizadaParada;
                        pontoEvento.DataHoraRealizadaPassagem = pontoOnibus.DataHoraRealizadaPassagem;
                    }
                    else
                    {
                        fcv.EnlaceAtual.PontosOnibus.Add(pontoOnibus);
                    }
                }
                else
                {
                    // Both a null list and an empty list reach this branch, but only a null list
                    // needs a new one.
                    if (fcv.EnlaceAtual.PontosOnibus == null)
                        fcv.EnlaceAtual.PontosOnibus = new List<PontoOnibusTR>();
                    fcv.EnlaceAtual.PontosOnibus.Add(pontoOnibus);
                }
            }
        }
    }
}
