/*
 * Observer contract: followed topic names and the callback Run invokes.
 */
using System.Collections.Generic;

namespace InfraEstrutura.ActiveMQ
{
    public interface IMQObservable
    {
        void InstanceStatic();
        List<string> Topics { get; }
    }
}
