/*
 * Reads topic consumer counts from an XML file on a timer and, for each topic with no consumers,
 * calls InstanceStatic on every registered observer following it, then stops tracking that
 * observer. The constructor starts the timer, whose Elapsed handler calls Run. Observers are added
 * through RegisterMqObservable, pruned by Run and cleared by Dispose.
 */
using System;
using System.Configuration;
using System.Timers;
using System.Xml;
using System.Linq;
using System.Collections.Generic;

namespace InfraEstrutura.ActiveMQ
{
    public class FactoryInstancesMQ : IDisposable
    {
        /// <summary>
        /// Static, so Run calls from the timer thread and from other callers run one at a time.
        /// </summary>
        private static object _lock = new object();
        private static FactoryInstancesMQ instance;
        private Timer timer;

        private List<IMQObservable> mQObservables = new List<IMQObservable>();

        public FactoryInstancesMQ()
        {
            var timerString = Convert.ToInt32(ConfigurationManager.AppSettings["TempoVerificacaoHandlerMq"]);
            timer = new Timer(TimeSpan.FromMinutes(timerString).TotalMilliseconds);
            timer.Elapsed += Timer_Elapsed;
            timer.Start();
        }

        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Run();
        }

        public static FactoryInstancesMQ Instance()
        {
            var instance = FactoryInstancesMQ.instance ?? new FactoryInstancesMQ();
            FactoryInstancesMQ.instance = instance;
            return instance;
        }

        public void Run()
        {
            try
            {
                lock (_lock)
                {
                    List<IMQObservable> mQObservablesRemover = new List<IMQObservable>();

                    // GetTopics is lazy, so the file is read only when the query below enumerates
                    // it, still inside this try.
                    var topics = GetTopics();

                    if (topics == null)
                        return;

                    // Example: topic A with 0 consumers and topic B with 2; an observer following
                    // A is re-instanced and dropped, while one following only B stays.
                    topics.Where(x => x.consumer == 0)
                      .SelectMany(x => mQObservables.Where(y => y != null && y.Topics.Any(z => z.Equals(x.name))))
                      .ToList()
                      .ForEach(mq =>
                      {
                          mQObservablesRemover.Add(mq);
                          mq.InstanceStatic();
                      });

                    // Removal runs after ToList has finished the query, so mQObservables is not
                    // changed while it is enumerated. An observer matching two empty topics is
                    // called twice, and its second Remove does nothing.
                    mQObservablesRemover.ForEach(mq =>
                    {
                        mQObservables.Remove(mq);
                    });

                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void RegisterMqObservable(IMQObservable mQObservable)
        {
            // After Dispose the list is null, so registrations are dropped.
            mQObservables?.Add(mQObservable);
        }

        IEnumerable<TopicsMq> GetTopics()
        {
            var path = ConfigurationManager.AppSettings["XmlTopicsMq"];
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);
            var nodes = doc.DocumentElement.SelectNodes("/topics/topic");
            foreach (XmlNode node in nodes)
            {
                var name = node.Attributes["name"].Value;
                // The count comes from the consumerCount attribute of each topic's first child
                // node.
                var consumer = Convert.ToInt32(node.FirstChild.Attributes["consumerCount"].Value);
                yield return new TopicsMq()
                {
                    name = name,
                    consumer = consumer
                };
            }
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
            mQObservables.Clear();
            mQObservables = null;
        }
    }
}
