/*
 * WCF service contract for the bus: clients send full messages or headers alone, query headers
 * with filters, fetch a message's data stream or delete the message by Guid, and read connection
 * settings as strings.
 */
using System;
using System.IO;
using System.ServiceModel;

namespace Quanotra.Messaging
{
    [ServiceContract]
    public interface IMessageBus
    {
        [OperationContract]
        void SendMessage(Message message);
        [OperationContract]
        void SendHeader(MessageHeader messageHeader);
        [OperationContract]
        MessageHeader[] GetMessageHeaders(MessageFilter[] filters);
        [OperationContract]
        Stream GetMessageData(Guid messageId);
        [OperationContract]
        void Delete(Guid messageId);
        [OperationContract]
        string[] GetBusConnectionSettings();
    }
}
