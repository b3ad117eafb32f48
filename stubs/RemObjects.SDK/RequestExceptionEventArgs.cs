// Stands in for RemObjects SDK's RequestExceptionEventArgs: the failure of a request, and whether the
// channel sends it again.
using System;

namespace RemObjects.SDK
{
    public class RequestExceptionEventArgs : EventArgs
    {
        public RequestExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }

        public bool Retry { get; set; }
    }
}
