/*
 * Query criteria passed to IMessageBus.GetMessageHeaders, serialized as a data contract, with
 * helpers that build field-by-field copies of one filter or of a sequence of them.
 */
using System;
using System.Runtime.Serialization;

namespace Quanotra.Messaging
{
    [DataContract]
    public class MessageFilter
    {
        [DataMember]
        public Guid ReferenceMessage
        {
            get;
            set;
        }

        [DataMember]
        public Guid ReferenceSource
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
        [DataMember]
        public string ChannelPattern
        {
            get;
            set;
        }

        [DataMember]
        public long StartingSerialId
        {
            get;
            set;
        }

        /// <summary>
        /// Every field is a Guid, long or string, so the new instance shares no mutable state with
        /// filter; a null filter throws NullReferenceException.
        /// </summary>
        public static MessageFilter GetCopy(MessageFilter filter)
        {
            return new MessageFilter()
                   {
                       ReferenceMessage = filter.ReferenceMessage,
                       ReferenceSource  = filter.ReferenceSource,
                       Source           = filter.Source,
                       ChannelPattern   = filter.ChannelPattern,
                       StartingSerialId = filter.StartingSerialId
                   };
        }

        /// <summary>
        /// Keeps enumeration order; an empty sequence yields an empty array, and a null element
        /// throws in the single-filter overload.
        /// </summary>
        public static MessageFilter[] GetCopy(System.Collections.Generic.IEnumerable<MessageFilter> filters)
        {
            var ret = new System.Collections.Generic.List<MessageFilter>();
            foreach (var filter in filters)
            {
                ret.Add(GetCopy(filter));
            }
            return ret.ToArray();
        }
    }
}
