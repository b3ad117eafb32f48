using System.Threading;

namespace InfraEstrutura.Geral
{
    /// <summary>
    /// Wraps Monitor on this instance. Callers must hold lock on the object before Wait, Notify or
    /// NotifyAll, or Monitor throws SynchronizationLockException.
    /// </summary>
    public class SyncObject
    {
        /// <summary>
        /// Waits on the monitor.
        /// </summary>
        public void Wait()
        {
            System.Threading.Monitor.Wait(this);
        }

        /// <summary>
        /// Waits on the monitor.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        public void Wait(int timeout)
        {
            System.Threading.Monitor.Wait(this, timeout);
        }

        /// <summary>
        /// Notifies a thread in the waiting queue of a change in
        /// the locked object's state.
        /// </summary>
        public void Notify()
        {
            System.Threading.Monitor.Pulse(this);
        }

        /// <summary>
        /// Notifies all waiting threads of a change in the object's state.
        /// </summary>
        public void NotifyAll()
        {
            System.Threading.Monitor.PulseAll(this);
        } 
    }
}
