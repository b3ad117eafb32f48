/*
 * Runs queued Action delegates on a fixed set of worker tasks, all shared through one lazily
 * created instance. Add puts work on a concurrent queue and signals an AutoResetEvent. Each worker
 * empties the queue and then waits on that event until the next Add. The worker count comes from
 * the QtdTasksQueue app setting, with a fallback value.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;

namespace InfraEstrutura
{
    public class QueueTasks
    {
        private static QueueTasks instance;

        public int QUANTIDADE_TASKS { get; set; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static QueueTasks Instance()
        {
            if (instance == null)
                instance = new QueueTasks();

            return instance;
        }

        /// <summary>
        /// Once an instance exists, qtdTask is ignored and that instance is returned.
        /// </summary>
        public static QueueTasks Instance(int qtdTask)
        {
            if (instance == null)
                instance = new QueueTasks(qtdTask);

            return instance;
        }

        private List<Task> _runneres = null;
        private ConcurrentQueue<Action> Queue = null;
        private AutoResetEvent _queueNotifier = new AutoResetEvent(false);

        private QueueTasks(int qtdTask)
        {
            int qtd = qtdTask;

            // The app setting takes precedence over qtdTask. If QtdTasksQueue is "8", eight
            // workers start whatever qtdTask is; qtdTask is used only when the setting is absent
            // or not an integer.
            if (!int.TryParse(ConfigurationManager.AppSettings["QtdTasksQueue"], out qtd))
            {
                Logger.Error(new Exception("Adicione a tag QtdTasksQueue no web.config "));
                // TryParse sets qtd to 0 when it fails, so the fallback has to be assigned again.
                qtd = qtdTask;
            }

            QUANTIDADE_TASKS = qtd;

            init();
        }


        private QueueTasks()
        {
            int qtd = 4;
            if (!int.TryParse(ConfigurationManager.AppSettings["QtdTasksQueue"], out qtd))
            {
                Logger.Info("Adicione a tag QtdTasksQueue no web.config ", TipoInfoLogger.Geral);
                qtd = 4;
            }

            QUANTIDADE_TASKS = qtd;

            init();
        }

        public void Add(Action acao)
        {
            Queue.Enqueue(acao);
            _queueNotifier.Set();

            // Logs on every Add while more than 1000 actions are pending.
            if (Queue.Count > 1000)
            {
                Logger.Info("Muitas Actions no QueueTasks [" + Queue.Count + "]", TipoInfoLogger.Geral);
            }
        }

        private void init()
        {
            Queue = new ConcurrentQueue<Action>();
            _runneres = new List<Task>();

            for (int i = 0; i < QUANTIDADE_TASKS; i++)
            {
                // Each worker loops forever and never completes.
                Task t = new Task(metodoExecucao);
                _runneres.Add(t);

                t.Start();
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
                        Action action = null;
                        // Another worker may take the last item between the IsEmpty check and this
                        // call, which leaves action null.
                        Queue.TryDequeue(out action);
                       
                       if (action != null)
                        action.Invoke();
                    }
                    catch (Exception ex)
                    {
                        // Catching here stops one failing action from ending the worker's loop.
                        Logger.Error(ex);
                    }
                }

                _queueNotifier.WaitOne();
            }
        }

    }
}
