/*
 * Runs position-update callbacks on four background workers, keeping at most one pending action
 * per CodigoFCV. Add stores the action in a dictionary keyed by that code and enqueues the code
 * only when no entry is pending; later Adds for the same code just replace the stored action. So
 * bursts of updates for one trip run once, with the newest position. Workers take a code off the
 * queue, remove its action and invoke it, then wait on an AutoResetEvent when the queue is empty.
 */
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.ObjetoValor.Eventos;
using InfraEstrutura;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Dominio.Operacao.Infra
{
    public class QueueTaskAtualizacao
    {
        private static QueueTaskAtualizacao instance;
        public int QUANTIDADE_TASKS { get; set; }


        /// <summary>
        /// The attribute makes concurrent first calls wait on a lock, so they get the same
        /// instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static QueueTaskAtualizacao Instance()
        {
            if (instance == null)
                instance = new QueueTaskAtualizacao();

            return instance;
        }




        List<Task> _runneres = null;
        ConcurrentQueue<int> Queue = null;
        private AutoResetEvent _queueNotifier = new AutoResetEvent(false);
        ConcurrentDictionary<int, ExecuteAction> lista = null;
        public QueueTaskAtualizacao()
        {
            int quantidade = 4;
            this.QUANTIDADE_TASKS = quantidade;
            init();
        }

        public void Add(ExecuteAction action)
        {
            ExecuteAction atual;
            // A pending entry means its code is already in the queue, so only the stored action is
            // swapped; TryUpdate also fails if another Add replaced the entry in between.
            if (this.lista.TryGetValue(action.PosicaoAtualizacao.CodigoFCV, out atual))
            {
                //adiciona o mais atualizado; se um worker já tirou a viagem, ela entra de novo na fila
                if (!lista.TryUpdate(action.PosicaoAtualizacao.CodigoFCV, action, atual))
                    Add(action);
            }
            else
            {
                // The action goes into the dictionary before the code is queued, so a worker that
                // dequeues the code can find it.
                this.lista.TryAdd(action.PosicaoAtualizacao.CodigoFCV, action);
                this.Queue.Enqueue(action.PosicaoAtualizacao.CodigoFCV);
                this._queueNotifier.Set();

                // A long queue is only logged; nothing is dropped.
                if (this.Queue.Count > 1000)
                {
                    Logger.Info("Muitas Actions no QueueTasks [" + this.Queue.Count + "]", InfraEstrutura.TipoInfoLogger.Memoria);
                }
            }
        }

        private void init()
        {
            Queue = new ConcurrentQueue<int>();
            this._runneres = new List<Task>();
            lista = new ConcurrentDictionary<int, ExecuteAction>();

            for (int i = 0; i < this.QUANTIDADE_TASKS; i++)
            {
                // Each task runs an endless loop, so these workers live for the life of the
                // instance.
                Task task = new Task(metodoExecucao);
                this._runneres.Add(task);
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

                        int CodigoFcv;
                        // When another worker takes the last code first, TryDequeue fails and
                        // leaves CodigoFcv at 0, which the check skips; codes of zero or less
                        // never run.
                        this.Queue.TryDequeue(out CodigoFcv);
                        if (CodigoFcv > 0 && lista.ContainsKey(CodigoFcv)) {
                            ExecuteAction itemExecucaao;
                            // Removing before invoking lets an Add during the callback create a
                            // fresh entry, so the trip runs again with the newer position.
                            lista.TryRemove(CodigoFcv,out itemExecucaao);

                            itemExecucaao.Action.Invoke(itemExecucaao.PosicaoAtualizacao);
                        }


                    }
                    catch (Exception ex)
                    {
                        // A failing callback is logged and the worker keeps draining.
                        Logger.Error(ex);
                    }
                }
                // One Set wakes one waiting worker; others stay blocked until later Adds.
                this._queueNotifier.WaitOne();
            }
        }
    }
}
