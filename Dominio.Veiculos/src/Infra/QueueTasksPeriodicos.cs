/*
 * Runs queued actions on four background tasks, keeping at most one pending action per vehicle
 * code. Add stores the action in a dictionary keyed by CodigoVeiculo and enqueues that code only
 * when the key is new, so later adds for the same vehicle replace the stored action instead of
 * queuing again. Workers dequeue codes, take the entry out of the dictionary and run its Acao, and
 * sleep on an AutoResetEvent that Add sets.
 */
using Dominio.Veiculos.ObjetoValor;
using InfraEstrutura;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Dominio.Veiculos.Infra
{
    public class ExecuteAction
    {
        public Action<PeriodicoAtualizacao> Acao { get; set; }
        public PeriodicoAtualizacao PeriodicoAtualizacao { get; set; }
    }

    public class QueueTasksPeriodicos
    {
        /// <summary>
        /// Created lazily by Instance, whose Synchronized attribute serializes the null check and
        /// the creation.
        /// </summary>
        private static QueueTasksPeriodicos instance;
        public int QUANTIDADE_TASKS { get; set; }
        /// <summary>
        /// Latest pending action per vehicle code; the queue carries only the codes.
        /// </summary>
        private ConcurrentDictionary<int, ExecuteAction> lista;

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static QueueTasksPeriodicos Instance()
        {
            if (instance == null)
                instance = new QueueTasksPeriodicos();

            return instance;
        }

        private List<Task> _runneres = null;
        private ConcurrentQueue<int> Queue = null;
        /// <summary>
        /// Each Set releases one waiting worker; a Set with no waiter stays signaled until the next
        /// WaitOne.
        /// </summary>
        private AutoResetEvent _queueNotifier = new AutoResetEvent(false);

        public QueueTasksPeriodicos()
        {
            int quantidadeTasks = 4;

            // Set before init, which reads it as the number of worker tasks to start.
            QUANTIDADE_TASKS = quantidadeTasks;

            init();
        }

        public void Add(ExecuteAction action)
        {
            try
            {
                // Only the caller whose TryAdd succeeds enqueues the code. Others replace the stored
                // action, and start over if a worker removed the entry in the meantime.
                if (lista.TryAdd(action.PeriodicoAtualizacao.CodigoVeiculo, action))
                {
                    Queue.Enqueue(action.PeriodicoAtualizacao.CodigoVeiculo);
                    _queueNotifier.Set();

                    if (Queue.Count > 1000)
                        Logger.Info("Muitas Actions no QueueTasks [" + Queue.Count + "]");
                }
                else
                {
                    ExecuteAction atual;
                    if (!lista.TryGetValue(action.PeriodicoAtualizacao.CodigoVeiculo, out atual)
                        || !lista.TryUpdate(action.PeriodicoAtualizacao.CodigoVeiculo, action, atual))
                        Add(action);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        private void init()
        {
            Queue = new ConcurrentQueue<int>();
            _runneres = new List<Task>();
            lista = new ConcurrentDictionary<int, ExecuteAction>();

            for (int i = 0; i < QUANTIDADE_TASKS; i++)
            {
                Task task = new Task(metodoExecucao);
                _runneres.Add(task);
                task.Start();
            }
        }

        private void metodoExecucao()
        {
            while (true)
            {
                while (!Queue.IsEmpty)
                {
                    try
                    {
                        int result = 0;
                        // If another worker took the last code first, TryDequeue fails, result
                        // stays 0 and the check below skips it.
                        Queue.TryDequeue(out result);

                        if (result > 0 && lista.ContainsKey(result))
                        {
                            ExecuteAction action;
                            lista.TryRemove(result, out action);
                            action.Acao(action.PeriodicoAtualizacao);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e);
                    }
                }

                // Waits only after draining the queue; the worker checks the queue again once Add
                // signals.
                _queueNotifier.WaitOne();
            }
        }
    }
}
