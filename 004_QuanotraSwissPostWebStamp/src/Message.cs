/*
 * Maps service messages to Message objects field by field; both Order and Information use it for
 * their message lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quanotra.SwissPost.WebStamp
{
    public class Message
    {
        public string MessageType { get; set; }

        public int QueueId { get; set; }

        public int QueueWait { get; set; }

        public string SystemMessageText { get; set; }

        public int SystemMessageCode { get; set; }

        public string CustomerMessage { get; set; }

        public string Url { get; set; }

        public DateTime ConfirmUntil { get; set; }

        public static IEnumerable<Message> FromServiceMessages(SwissPostWebStamp.wsws_message[] messages)
        {
            // The service field system_message becomes SystemMessageText, and the other fields
            // keep their meaning under new names. The sequence is lazy, and a null array throws
            // ArgumentNullException.
            return messages.Select(m => new Message
            {
                MessageType = m.message_type,
                QueueId = m.queue_id,
                QueueWait = m.queue_wait,
                SystemMessageText = m.system_message,
                SystemMessageCode = m.system_message_code,
                CustomerMessage = m.customer_message,
                Url = m.url,
                ConfirmUntil = m.confirm_until
            });
        }
    }
}
