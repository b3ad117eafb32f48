// Stand-in for SharpRaven's SentryEvent (package SharpRaven, a Sentry client; Sentry cannot be
// reached here): the exception to report and the tags that go with it.
using System;
using System.Collections.Generic;

namespace SharpRaven.Data
{
    public class SentryEvent
    {
        public SentryEvent(Exception exception)
        {
            Exception = exception;
            Tags = new Dictionary<string, string>();
        }

        public Exception Exception { get; private set; }

        public IDictionary<string, string> Tags { get; set; }
    }
}
