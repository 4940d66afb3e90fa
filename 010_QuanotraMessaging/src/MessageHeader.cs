/*
 * Metadata for one bus message, sent alone via SendHeader or inside Message and returned by
 * GetMessageHeaders; only Value is checked when set.
 */
using System;
using System.Runtime.Serialization;

namespace Quanotra.Messaging
{
    [DataContract]
    public class MessageHeader
    {
        [DataMember]
        public MessageIdentity Identity
        {
            get;
            set;
        }

        [DataMember]
        public MessageIdentity[] References
        {
            get;
            set;
        }

        [DataMember]
        public DateTime TimeStamp
        {
            get;
            set;
        }

        [DataMember]
        public DateTime Expiration
        {
            get;
            set;
        }

        [DataMember]
        public string Channel
        {
            get;
            set;
        }

        [DataMember]
        public bool ContainsData
        {
            get;
            set;
        }

        [DataMember]
        public long SerialId
        {
            get;
            set;
        }

        /// <summary>
        /// In the setter the implicit parameter value shadows this field, so the assignment must
        /// use this.value.
        /// </summary>
        private string value;
        [DataMember]
        public string Value
        {
            get { return value; }
            // 0x2800 is 10240 characters; longer strings throw ArgumentException and keep the old
            // value, while null is accepted.
            set { if (value != null && value.Length > 0x2800) { throw new ArgumentException("Value too long"); } this.value = value; }
        }
    }
}
