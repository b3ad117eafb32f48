// Stand-in for PushSharp's Google Cloud Messaging notification (package PushSharp, which cannot reach
// GCM here): the devices, the collapse key and the JSON data of one push.
using System.Collections.Generic;

namespace PushSharp.Core
{
    public class GcmNotification : INotification
    {
        public GcmNotification(IEnumerable<string> registrationIds, string collapseKey, string jsonData)
        {
            RegistrationIds = new List<string>(registrationIds);
            CollapseKey = collapseKey;
            JsonData = jsonData;
        }

        public IList<string> RegistrationIds { get; private set; }

        public string CollapseKey { get; private set; }

        public string JsonData { get; private set; }
    }
}
