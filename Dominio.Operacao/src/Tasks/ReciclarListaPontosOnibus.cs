/*
 * Refreshes the FCV cache's in-memory bus-stop load from the query service every ten minutes.
 * CreateInstance builds the single task with its service and cache and hands the timer setup to
 * the base class. Instance returns that task, or null before CreateInstance has run.
 */
using System;
using System.Linq;
using Dominio.Operacao.Contratos.Dados;
using InfraEstrutura;
using InfraEstrutura.Tasks;

namespace Dominio.Operacao.Tasks
{
    public class ReciclarListaPontosOnibus : RastreamentoTask
    {
        /// <summary>
        /// Set once; later CreateInstance calls ignore their arguments and return this task.
        /// </summary>
        private static ReciclarListaPontosOnibus instance = null;
        private static readonly object _lock = new object();

        private readonly IOperacaoConsultaServicoDados _servico;
        private readonly IOperacaoRalriLioCache m_Cache;

        public int Interval { get; set; }

        public static ReciclarListaPontosOnibus Instance()
        {
            return instance;
        }

        public static ReciclarListaPontosOnibus CreateInstance(IOperacaoConsultaServicoDados servico,  IOperacaoRalriLioCache cache)
        {
            lock (_lock)
                if (instance == null) instance = new ReciclarListaPontosOnibus(servico, cache);
                
            return instance;
        }

        private ReciclarListaPontosOnibus( IOperacaoConsultaServicoDados  servico, IOperacaoRalriLioCache cache)
        {
            _servico = servico;
            m_Cache = cache;
            Init();
        }

        private void Init()
        {
            // Ten minutes is 600,000 ms; it is passed to ConfigurarTimer together with 0.
            Interval = (int) new TimeSpan(0, 10, 0).TotalMilliseconds;
            ConfigurarTimer(0, Interval);
        }

        public override void run(Object stateInfo)
        {
            try
            {
                var retorno = _servico.CarregarPontosOnibusPorTerminais();
                // A null or empty result keeps the previous load, and exceptions are logged so the
                // next tick still runs.
                if (retorno != null && retorno.Any())
                    m_Cache.AdicionarCargaPontosOnibus(retorno.ToList());
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
