/*
 * Holds one topic's name and consumer count as read by GetTopics.
 */
using System;

namespace InfraEstrutura.ActiveMQ
{
    public class TopicsMq
    {
        public String name { get; set; }
        public int consumer { get; set; }
    }
}
