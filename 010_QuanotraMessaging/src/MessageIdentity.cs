/*
 * Pair of Guids naming a message and its source; MessageHeader uses it for its identity and
 * references.
 */
using System;
using System.Runtime.Serialization;

namespace Quanotra.Messaging
{
    [DataContract]
    public class MessageIdentity
    {
        [DataMember]
        public Guid Message
        {
            get;
            set;
        }

        [DataMember]
        public Guid Source
        {
            get;
            set;
        }
    }
}
