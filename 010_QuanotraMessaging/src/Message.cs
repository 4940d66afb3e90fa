/*
 * WCF message contract that sends a MessageHeader as a SOAP header and the payload as a single
 * Stream body.
 */
using System.IO;

using System.ServiceModel;

namespace Quanotra.Messaging
{
    [MessageContract]
    public class Message
    {
        [MessageHeaderAttribute]
        public MessageHeader Header
        {
            get;
            set;
        }

        [MessageBodyMember]
        public Stream DataStream
        {
            get;
            set;
        }
    }
}
