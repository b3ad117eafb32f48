/*
 * Fills in missing addresses on demand and task entries and on their photos by reverse-geocoding
 * stored coordinates in the background. CreateInstance builds one shared instance, and its
 * constructor calls Init, which reads the batch size and interval from app settings and configures
 * the timer. On each tick, run handles four record kinds in turn: demand entries, demand photos,
 * task entries and task photos. For each kind it loads a batch that lacks an address, looks up and
 * writes an address for each record, and then marks the whole batch as processed. The InExecution
 * flag stops one tick from overlapping a run that is still in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InfraEstrutura.Tasks;
using System.Configuration;
using Dominio.DemandaTarefa.Contratos.Rest;
using Dominio.Comum.Contratos.Dados;
using Contexto.DemandaTarefa.Entidades;
using InfraEstrutura;
using InfraEstrutura.MetodosExtencao;

namespace Area.DemandaTarefa.Tasks
{
    /// <summary>
    /// Background job that fills in missing addresses on demand and task records and their photos,
    /// one batch of each kind per timer tick.
    /// </summary>
    public class BuscarReverseGeocodeDemandaTarefaTask : RastreamentoTask
    {
        /// <summary>
        /// Guards only the creation of the single instance inside CreateInstance; it is not used by
        /// run.
        /// </summary>
        private readonly static object _lock = new object();
        /// <summary>
        /// Set once by CreateInstance and returned as it stands by Instance.
        /// </summary>
        private static BuscarReverseGeocodeDemandaTarefaTask instance;

        /// <summary>
        /// Loads the batches that lack an address, writes each looked-up address and marks batches
        /// as processed.
        /// </summary>
        private readonly IDemandaTarefaServicoRest _servico;
        /// <summary>
        /// Used only by BuscarEndereco for the coordinate-to-address lookup.
        /// </summary>
        private readonly IComumConsultaServicoDados _servicoComum;
        /// <summary>
        /// Set to true at the start of run and reset at its end, so a tick that fires mid-run does
        /// nothing.
        /// </summary>
        private bool InExecution { get; set; } = false;
        private BuscarReverseGeocodeDemandaTarefaTask(IDemandaTarefaServicoRest servico, IComumConsultaServicoDados servicoComum)
        {
            _servico = servico;
            _servicoComum = servicoComum;
            // Because Init runs here, the timer is configured while CreateInstance still holds the
            // lock, before the instance is returned.
            Init();
        }

        /// <summary>
        /// Set once in Init and passed to all four loaders, so one tick handles up to four times
        /// this many records; with the default of 50, that is up to 200.
        /// </summary>
        private int QuantidadeItens { get; set; }

        /// <summary>
        /// The first call creates the single instance under the lock; later calls return it and
        /// ignore their arguments.
        /// </summary>
        public static BuscarReverseGeocodeDemandaTarefaTask CreateInstance(IDemandaTarefaServicoRest servico,
                                                                           IComumConsultaServicoDados servicoComum)
        {
            lock (_lock)
            {
                if (instance == null)
                    instance = new BuscarReverseGeocodeDemandaTarefaTask(servico, servicoComum);
                return instance;
            }
        }

        private void Init()
        {
            try
            {
                // A missing key gives null here, and TryParse then leaves 0, which the fallback
                // below replaces.
                string quantidadeItens = ConfigurationManager.AppSettings["QuantidadeItensGeocodeDemandasTarefas"]?.ToString();
                int qtItens;
                // The bool result is ignored because a failed parse leaves qtItens at 0, which the
                // next check already covers.
                int.TryParse(quantidadeItens, out qtItens);
                // A missing, non-numeric, zero or negative setting falls back to a batch size of
                // 50.
                QuantidadeItens = qtItens > 0 ? qtItens : 50;

                string tempoExec = ConfigurationManager.AppSettings["TempoMinutosGeocodeDemandasTarefas"]?.ToString();
                int tempoEmMinutos;
                int.TryParse(tempoExec, out tempoEmMinutos);

                // Same fallback for the interval, 30 minutes, used as both the first delay and the
                // period; for example 30 becomes 1,800,000 ms.
                tempoEmMinutos = tempoEmMinutos > 0 ? tempoEmMinutos : 30;
                ConfigurarTimer((int)TimeSpan.FromMinutes(tempoEmMinutos).TotalMilliseconds,
                    (int)TimeSpan.FromMinutes(tempoEmMinutos).TotalMilliseconds);
            }
            catch (Exception e)
            {
                // A failure here is only logged, so construction still completes and
                // CreateInstance returns the instance.
                Logger.Error(e);
            }
        }

        private List<DemandaApontamento> BuscarDemandaApontamentosParaAtualizacao()
        {
            // The service call returns demand entries that have no address, capped at the batch
            // size.
            return _servico.CarregarApontamentosDemandasSemEndereco(QuantidadeItens);
        }

        private List<DemandaApontamentoFoto> BuscarDemandaApontamentosFotosParaAtualizacao()
        {
            return _servico.CarregarApontamentosDemandasFotosSemEndereco(QuantidadeItens);
        }

        private bool AtualizarDemandaApontamentosComEndereco(List<DemandaApontamento> demandas)
        {
            if (demandas.HasItems())
            {
                // Each record gets its own lookup and its own update, one after the other, so a
                // batch of 50 makes 50 lookups and 50 writes; demand entries also pass their
                // demand code.
                demandas.ForEach(i =>
                {
                    var endereco = BuscarEndereco(i.Latitude, i.Longitude);
                    _servico.AtualizarEnderecoDemandaApontamento(i.Codigo, i.CodigoDemanda, endereco);
                });
            }
            // This always returns true, so the caller's marking step runs whenever no exception
            // escapes.
            return true;
        }

        /// <summary>
        /// All codes of the batch go to the service in one call, and only after every update in the
        /// batch has finished.
        /// </summary>
        private void MarcarEnderecoDemandaApontamentoComoProspectado(List<DemandaApontamento> demandas)
        {
            if (demandas.HasItems())
                _servico.MarcarEnderecoDemandaApontamentoComoProspectado(demandas.Select(c => c.Codigo).ToList());
        }

        private bool AtualizarDemandaApontamentosFotosComEndereco(List<DemandaApontamentoFoto> demandas)
        {
            if (demandas.HasItems())
            {
                // Photo records are updated by their own code only, without a parent demand code.
                demandas.ForEach(i =>
                {
                    var endereco = BuscarEndereco(i.Latitude, i.Longitude);
                    _servico.AtualizarEnderecoDemandaApontamentoFoto(i.Codigo, endereco);
                });
            }
            return true;
        }

        private void MarcarEnderecoDemandaApontamentoFotoComoProspectado(List<DemandaApontamentoFoto> demandas)
        {
            if (demandas.HasItems())
                _servico.MarcarEnderecoDemandaApontamentoFotoComoProspectado(demandas.Select(c => c.Codigo).ToList());
        }

        private List<TarefaApontamento> BuscarTarefaApontamentosParaAtualizacao()
        {
            // Same pattern for task entries, with the same batch-size cap.
            return _servico.CarregarApontamentosTarefasSemEndereco(QuantidadeItens);
        }

        private List<TarefaApontamentoFoto> BuscarTarefaApontamentosFotosParaAtualizacao()
        {
            return _servico.CarregarApontamentosTarefasFotosSemEndereco(QuantidadeItens);
        }

        private bool AtualizarTarefaApontamentosComEndereco(List<TarefaApontamento> tarefas)
        {
            if (tarefas.HasItems())
            {
                // Each task entry is updated by its code alone; the first exception stops the loop
                // and leaves the remaining entries unchanged.
                tarefas.ForEach(i =>
                {
                    var endereco = BuscarEndereco(i.Latitude, i.Longitude);
                    _servico.AtualizarEnderecoTarefaApontamento(i.Codigo, endereco);
                });
            }
            return true;
        }

        /// <summary>
        /// Marks every task entry code from the batch in a single service call.
        /// </summary>
        private void MarcarEnderecoTarefaApontamentoComoProspectado(List<TarefaApontamento> demandas)
        {
            if (demandas.HasItems())
                _servico.MarcarEnderecoTarefaApontamentoComoProspectado(demandas.Select(c => c.Codigo).ToList());
        }

        private bool AtualizarTarefaApontamentosFotosComEndereco(List<TarefaApontamentoFoto> tarefas)
        {
            if (tarefas.HasItems())
            {
                // A missing coordinate does not skip a photo, because BuscarEndereco then returns
                // the fallback text, which is still written.
                tarefas.ForEach(i =>
                {
                    var endereco = BuscarEndereco(i.Latitude, i.Longitude);
                    _servico.AtualizarEnderecoTarefaApontamentoFoto(i.Codigo, endereco);
                });
            }
            return true;
        }

        private void MarcarEnderecoTarefaApontamentoFotoComoProspectado(List<TarefaApontamentoFoto> demandas)
        {
            if (demandas.HasItems())
                _servico.MarcarEnderecoTarefaApontamentoFotoComoProspectado(demandas.Select(c => c.Codigo).ToList());
        }

        /// <summary>
        /// Coordinates arrive as integers scaled by a million; for example, a latitude of -23550520
        /// is passed as -23.55052. If either value is null, no lookup happens and the fallback text
        /// is returned.
        /// </summary>
        private string BuscarEndereco(int? lat, int? lng)
        {
            var endereco = string.Empty;
            if (lat.HasValue && lng.HasValue)
                endereco = _servicoComum.ConsultaRevGeo(lat.Value / 1e6,
                                                        lng.Value / 1e6)?.ToString();

            // A null or empty lookup result is stored as the fixed "not found" text, so the record
            // is not fetched again as having no address.
            return !string.IsNullOrEmpty(endereco) ? endereco : "Endereço não encontrado.";
        }

        /// <summary>
        /// Returns null until CreateInstance has run.
        /// </summary>
        public static BuscarReverseGeocodeDemandaTarefaTask Instance()
        {
            return instance;
        }

        /// <summary>
        /// Runs four independent blocks in a fixed order, each with its own try/catch, so a failure
        /// in one kind of record never stops the kinds after it.
        /// </summary>
        public override void run(object stateInfo)
        {
            // Skips a tick while the previous run is still going; the flag is neither locked nor
            // volatile.
            if (!InExecution)
            {
                InExecution = true;
                try
                {
                    // An empty or null batch skips both the update and the marking steps.
                    var apontamentosDemanda = BuscarDemandaApontamentosParaAtualizacao();
                    if (apontamentosDemanda.HasItems())
                    {
                        // The marking step comes after the updates, so if an update throws
                        // partway, none of the batch is marked.
                        if (AtualizarDemandaApontamentosComEndereco(apontamentosDemanda))
                            MarcarEnderecoDemandaApontamentoComoProspectado(apontamentosDemanda);
                    }
                }
                catch (Exception e)
                {
                    // Two entries are logged for each failure: a message naming the record kind,
                    // then the exception itself.
                    Logger.Info("Erro ao buscar endereço no apontamento de demandas.", TipoInfoLogger.Erro);
                    Logger.Error(e);
                }

                try
                {
                    // This block runs even if the demand-entry block above threw, because that
                    // block's exception was caught and logged.
                    var apontamentosFoto = BuscarDemandaApontamentosFotosParaAtualizacao();
                    if (apontamentosFoto.HasItems())
                    {
                        if (AtualizarDemandaApontamentosFotosComEndereco(apontamentosFoto))
                            MarcarEnderecoDemandaApontamentoFotoComoProspectado(apontamentosFoto);
                    }
                }
                catch (Exception e)
                {
                    Logger.Info("Erro ao buscar endereço nas fotos de apontamentos de demandas.", TipoInfoLogger.Erro);
                    Logger.Error(e);

                }
                try
                {
                    // Task entries follow the same load, update and mark steps as demand entries.
                    var apontamentosTarefa = BuscarTarefaApontamentosParaAtualizacao();
                    if (apontamentosTarefa.HasItems())
                    {
                        if (AtualizarTarefaApontamentosComEndereco(apontamentosTarefa))
                            MarcarEnderecoTarefaApontamentoComoProspectado(apontamentosTarefa);
                    }
                }
                catch (Exception e)
                {
                    Logger.Info("Erro ao buscar endereço no apontamento de tarefas.", TipoInfoLogger.Erro);
                    Logger.Error(e);
                }

                try
                {
                    // This is the last batch; the flag reset that follows waits until this batch
                    // finishes or its error is logged.
                    var apontamentosTarefaFoto = BuscarTarefaApontamentosFotosParaAtualizacao();
                    if (apontamentosTarefaFoto.HasItems())
                    {
                        if (AtualizarTarefaApontamentosFotosComEndereco(apontamentosTarefaFoto))
                            MarcarEnderecoTarefaApontamentoFotoComoProspectado(apontamentosTarefaFoto);
                    }
                }
                catch (Exception e)
                {
                    Logger.Info("Erro ao buscar endereço nas fotos de apontamentos de tarefas.", TipoInfoLogger.Erro);
                    Logger.Error(e);
                }

                // Reached on every path, because each batch catches its own exceptions.
                InExecution = false;
            }
        }
    }
}
