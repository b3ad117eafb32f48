/*
 * Keeps one shared task that refreshes the demand/task cache on a timer. Two factory overloads
 * create it under a static lock, and the first call fixes which services it holds; later calls
 * return that same object whatever they are passed. Construction reads the recycle interval from
 * app settings and configures the timer. Each run refreshes the cache through whichever service is
 * present. With the data services it also rebuilds user hashes and saves collaborator names per
 * company.
 */
using Dominio.DemandaTarefa.Comandos;
using Dominio.DemandaTarefa.Contratos.Aplicacao;
using Dominio.DemandaTarefa.Contratos.Dados;
using InfraEstrutura;
using InfraEstrutura.Tasks;
using System;
using System.Configuration;

namespace Dominio.DemandaTarefa.Tasks
{
    public class TaskRecycleCacheDemandaTarefa : RastreamentoTask
    {
        private readonly IDemandaTarefaConsultaServico _demandaTarefa;
        private readonly IDemandaTarefaConsultaServicoDados _demandaTarefaDados;
        private readonly IDemandaTarefaComandoServicoDados _comandoDados;

        private static readonly object _lock = new object();
        /// <summary>
        /// Stays null until a CreateInstance overload runs, so Instance() returns null before then.
        /// </summary>
        private static TaskRecycleCacheDemandaTarefa instance = null;

        public static TaskRecycleCacheDemandaTarefa Instance()
        {
            return instance;
        }

        /// <summary>
        /// With only the query service, run refreshes the cache and skips the hash and
        /// collaborator-name steps, which need the data services.
        /// </summary>
        public static TaskRecycleCacheDemandaTarefa CreateInstance(IDemandaTarefaConsultaServico demandaTarefa)
        {
            lock (_lock)
            {
                if (instance == null)
                    instance = new TaskRecycleCacheDemandaTarefa(demandaTarefa);
                return instance;
            }
        }

        public static TaskRecycleCacheDemandaTarefa CreateInstance(IDemandaTarefaConsultaServicoDados demandaTarefaDados, IDemandaTarefaComandoServicoDados comandoDados)
        {
            lock (_lock)
            {
                if (instance == null)
                    instance = new TaskRecycleCacheDemandaTarefa(demandaTarefaDados, comandoDados);
                return instance;
            }
        }

        private TaskRecycleCacheDemandaTarefa(IDemandaTarefaConsultaServico demandaTarefa)
        {
            this._demandaTarefa = demandaTarefa;
            Init();
        }

        private TaskRecycleCacheDemandaTarefa(IDemandaTarefaConsultaServicoDados demandaTarefaDados, IDemandaTarefaComandoServicoDados comandoDados)
        {
            this._demandaTarefaDados = demandaTarefaDados;
            this._comandoDados = comandoDados;
            Init();
        }

        private void Init()
        {
            // A setting of 15 gives 60000 * 15 = 900000 ms between runs.
            var tempoMinutosReciclagem = TempoMinutosReciclagemCache();
            // Define o wait time em 30s e o intervalo do sleep em TempoMinutosReciclagemCache
            ConfigurarTimer(30000, 60000 * tempoMinutosReciclagem);
        }

        private int TempoMinutosReciclagemCache()
        {
            try
            {
                // A missing key makes ToString throw, so the catch returns 60 minutes.
                var value = ConfigurationManager.AppSettings["TempoMinutosReciclagemCacheDemandaTarefa"].ToString();
                int tempo;
                int.TryParse(value, out tempo);
                return tempo;
            }
            catch (Exception exe)
            {
                Logger.Error(exe);
                return 60;
            }
        }

        public override void run(object stateInfo)
        {
            try
            {
                // Each overload fills only its own fields, so just one of these branches can ever
                // run for a given instance.
                if (_demandaTarefa != null)
                {
                    _demandaTarefa.AtualizarCacheDemandaTarefa();
                }
                else if (_demandaTarefaDados != null)
                {
                    _demandaTarefaDados.AtualizarCacheDemandaTarefa();

                    // Alterou dados, vamos refazer o hash dos usuários
                    var lstHash = _demandaTarefaDados.RefazerHashsUsuariosPorDadosDeApoio();
                    // A command is queued only when at least one user hash changed.
                    if (lstHash.Count > 0) _comandoDados.AdicionarAlteracoesDadosDeApoio(new AlteracaoDadoApoioFiscalComando(lstHash));
                }

                // Salva os nomes dos colaboradores de cada empresa
                if (_comandoDados != null && _demandaTarefaDados != null)
                {
                    var empresas = _demandaTarefaDados.CarregarEmpresas();
                    // Each company gets its own save command holding that company's cached
                    // collaborators.
                    foreach (var empresa in empresas)
                    {
                        var colaboradores = _demandaTarefaDados.CarregarColaboradorEmCache(empresa.Codigo);
                        _comandoDados.SalvarNomeColaborador(new SalvarNomeColaboradorComando(colaboradores));
                    }
                }

            }
            catch (Exception exe)
            {
                // Any failure ends the rest of this run, and the exception is logged instead of
                // leaving run.
                Logger.Error(exe);
            }
        }
    }
}
