/*
 * Keeps vehicle data held by the query service in step with message-queue events. The constructor
 * first primes the periodic grid, the alarm summaries and the latest alarm dates, and then
 * registers with the DBClientMQObservable singleton. After that, each handler turns incoming
 * periodic, status, alarm and real-time command records into calls on the service. The alarm
 * handlers build OperacaoVeiculoAlarmeResumo entries whose Critico and Som values are looked up
 * from the alarm event code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InfraEstrutura;
using InfraEstrutura.Geral;
using Dominio.VeiculosGenerico.Especificacao.Eventos;
using Dominio.VeiculosGenerico.ObjetoValor.Eventos;
using Dominio.VeiculosGenerico.Contratos.Aplicacao;
using Contexto.VeiculosGenerico.Entidades;
using Dominio.VeiculosGenerico.ObjetoValor;
using Dominio.VeiculosGenerico.Helpers;

namespace Dominio.VeiculosGenerico.Eventos
{
    public class DBClientMQCacheObserver : IDBClientListener
    {
        readonly ICache _cache;

        readonly IVeiculosGenericoConsultaServico _servico;

        /// <summary>
        /// Only way to build an instance, because the constructor is private; the instance is
        /// registered as a listener as soon as it is built.
        /// </summary>
        public static DBClientMQCacheObserver CreateInstance(ICache cache, IVeiculosGenericoConsultaServico servico)
        {
            return new DBClientMQCacheObserver(cache, servico);
        }

        private DBClientMQCacheObserver(ICache cache, IVeiculosGenericoConsultaServico servico)
        {
            _cache = cache;
            _servico = servico;

            // Loading runs before registration, so this instance receives no events until the
            // initial load has finished or failed.
            this.LoadInicialCacheVeiculosPeriodicosStatusAlarmes();

            DBClientMQObservable.Instance().RegistrarListener(this);
        }

        void LoadInicialCacheVeiculosPeriodicosStatusAlarmes()
        {
            // Any exception is logged and swallowed, so construction still completes and the
            // listener is still registered even if the initial load fails.
            try
            {
                _servico.CarregarVeiculosPeriodicosGrid();

                var alarmes = _servico.CarregarVeiculosAlarmesResumo();

                if (alarmes != null)
                {
                    Logger.Info("retornou alarmes: LoadInicialCacheVeiculosPeriodicosStatusAlarmes ;" + alarmes.Count(), TipoInfoLogger.Info);
                    // Groups alarms by vehicle and keeps the highest CodigoAlarme of each group;
                    // vehicle 7 with alarms 10 and 12 plus vehicle 9 with alarm 5 gives [12, 5], a
                    // list of alarm codes rather than vehicle codes.
                    var ultimosAlarmesPorVeiculo = alarmes.GroupBy(al => al.CodigoVeiculo).Select(va => va.Max(c => c.CodigoAlarme)).ToList();

                    _servico.CarregarUltimasDatasAlarmesVeiculos(ultimosAlarmesPorVeiculo);

                }
                else
                    Logger.Info("nao retornou alarmes: LoadInicialCacheVeiculosPeriodicosStatusAlarmes", TipoInfoLogger.Info);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void AoAtualizarPeriodicos(IList<TPontoPeriodico> periodicos)
        {
            // A null list is treated as no updates.
            if (periodicos != null)
            {
                foreach (var periodico in periodicos)
                {
                    _servico.AtualizarVeiculoOrigemEventoPeriodico(periodico);
                }
            }
        }

        public void AoAtualizarAlarmes(IList<TNovoAlarme> alarmes)
        {
            foreach (var alarme in alarmes)
            {
                // Entries with no new alarms are skipped, so neither the summaries nor the
                // last-alarm date change for them.
                if (alarme.ListaDeAlarmesNovos.Any())
                {
                    var veiculosAlarmeResumo = alarme.ListaDeAlarmesNovos
                         .Select(v => new OperacaoVeiculoAlarmeResumo
                         {
                             Codigo = 0,
                             CodigoAlarme = v.Codigo,
                             CodigoAlarmeEvento = v.CodigoAlarmeEvento,
                             CodigoOperacao = v.CodigoOperacao,
                             CodigoVeiculo = v.CodigoVeiculo,
                             Critico = HelperAlarmeEvento.GetCritico(v.CodigoAlarmeEvento),
                             IdentificadorDispositivoEvento = v.Identificador,
                             Som = HelperAlarmeEvento.GetSom(v.CodigoAlarmeEvento),
                         })
                         .ToList();

                    _servico.AdicionarVeiculoAlarmeResumo(veiculosAlarmeResumo);
                    // Picks the newest alarm by DataHora; with equal times the first one in list
                    // order wins, since the ordering is stable. The date is stored under the
                    // parent entry's CodigoVeiculo, not each alarm's own vehicle code.
                    var alarmeMaxData = alarme.ListaDeAlarmesNovos.OrderByDescending(x => x.DataHora.Ticks).FirstOrDefault();
                    if (alarmeMaxData != null) _servico.AtualizarDataUltimoAlarmeVeiculo(alarme.CodigoVeiculo, alarmeMaxData.DataHora);

                }


            }
        }

        public void AoAtualizarStatus(IList<TStatusVeiculo> status)
        {
            foreach (var statu in status)
            {
                _servico.AtualizarVeiculoOrigemEventoStatus(statu);
            }
        }

        public void AoTratarAlarme(IList<Contexto.VeiculosGenerico.Entidades.VeiculoAlarme> alarmes)
        {
            // Updates the alarms first, then removes summaries built with the same mapping as
            // AoAtualizarAlarmes, except that the identifier comes from
            // IdentificadorDispositivoEvento.
            _servico.AtualizarAlarmeVeiculo(alarmes);

            var veiculosAlarmeResumo = alarmes
                    .Select(v => new OperacaoVeiculoAlarmeResumo
                    {
                        Codigo = 0,
                        CodigoAlarme = v.Codigo,
                        CodigoAlarmeEvento = v.CodigoAlarmeEvento,
                        CodigoOperacao = v.CodigoOperacao,
                        CodigoVeiculo = v.CodigoVeiculo,
                        Critico = HelperAlarmeEvento.GetCritico(v.CodigoAlarmeEvento),
                        IdentificadorDispositivoEvento = v.IdentificadorDispositivoEvento,
                        Som = HelperAlarmeEvento.GetSom(v.CodigoAlarmeEvento),
                    })
                    .ToList();

            _servico.RemoverVeiculosAlarmeResumo(veiculosAlarmeResumo);
        }

        /// <summary>
        /// Does nothing, so popup removals leave the service state unchanged.
        /// </summary>
        public void AoRemoverPopup(PopUpVeiculo popup)
        {
        }

        public void AoAtualizarStatusComandosTempoReal(TStatusComandoTempoReal statusComandosTempoReal)
        {
            // The whole status object is handed to the service as is, with no per-item loop.
            _servico.SetarAtualizacaoStatusComandosTempoReal(statusComandosTempoReal);
        }

        /// <summary>
        /// Does nothing, so maintenance notifications leave the service state unchanged.
        /// </summary>
        public void AoReceberNotificacaoManutencao(VeiculoEventoManutencao veiculo)
        {
        }
    }
}
