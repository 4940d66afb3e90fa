using Quanotra.Messaging;
using System;
using System.Net.Security;
using System.ServiceModel;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;

namespace Quanotra.Messaging
{
	public sealed class RemoteMessageBusService : GenericClient<IMessageBus>
	{
		/// <summary>
		/// 128 MiB (128 × 1024 × 1024 = 134217728 bytes) is the largest reply this client accepts.
		/// </summary>
		public static readonly long MaxMessageSize = 128L * 1024L * 1024L;


		public RemoteMessageBusService(Dictionary<string, string> settings)
		{
			var busAddress = settings["Bus.Address"];
			var credUser = settings["Bus.CredUser"];
			var credPassword = settings["Bus.CredPassword"];
			
			// Uses Windows transport security with encryption and signing, and the credentials
			// supplied in the settings.
			var binding = new NetTcpBinding (SecurityMode.Transport, false);
			binding.MaxReceivedMessageSize = RemoteMessageBusService.MaxMessageSize;
			binding.TransferMode = TransferMode.Streamed;
			binding.ReaderQuotas = XmlDictionaryReaderQuotas.Max;
			binding.Security.Transport.ClientCredentialType = TcpClientCredentialType.Windows;
			binding.Security.Transport.ProtectionLevel = ProtectionLevel.EncryptAndSign;
			// Streamed transfers of up to 128 MiB can take a long time, so sends and receives may
			// take up to 30 minutes.
			binding.SendTimeout = new TimeSpan (0, 30, 0);
			binding.ReceiveTimeout = new TimeSpan (0, 30, 0);

			this.ClientCredential = new NetworkCredential (credUser, credPassword);
			this.Address = new Uri (busAddress);
			this.Binding = binding;
		}


		/// <summary>
		/// Sends the specified message.
		/// </summary>
		/// <param name="message">The message.</param>
		public void Send(Message message)
		{
			if (message.DataStream == null)
			{
				this.Execute (x => x.SendHeader (message.Header));
			}
			else
			{
				this.Execute (x => x.SendMessage (message));
			}
		}

		/// <summary>
		/// Gets the message headers matching the specified filters.
		/// </summary>
		/// <param name="filters">The filters.</param>
		/// <returns></returns>
		public IEnumerable<MessageHeader> GetMessageHeaders(params MessageFilter[] filters)
		{
			IEnumerable<MessageFilter> sequence = filters;
			return this.GetMessageHeaders (sequence);
		}


		/// <summary>
		/// Gets the message headers matching the specified filters.
		/// </summary>
		/// <param name="filters">The filters.</param>
		/// <returns></returns>
		public IEnumerable<MessageHeader> GetMessageHeaders(IEnumerable<MessageFilter> filters)
		{
			// Pages through the results. Each round asks again for ids above the highest id seen
			// so far and stops when the server returns null or an empty array.
			var headers  = null as MessageHeader[];
			
			// Works on a copy so that moving StartingSerialId forward does not change the caller's
			// filters.
			var copy     = MessageFilter.GetCopy (filters);
			var serialId = 0L;

			while (true)
			{
				this.Execute (x => headers = x.GetMessageHeaders (copy));

				if ((headers == null) ||
					(headers.Length == 0))
				{
					yield break;
				}

				foreach (var item in headers)
				{
					if (item.SerialId > serialId)
					{
						serialId = item.SerialId;
					}

					yield return item;
				}

				foreach (var filter in copy)
				{
					// If a page holds no id above the current serialId, the same request repeats
					// forever.
					filter.StartingSerialId = serialId + 1;
				}
			}
		}


		/// <summary>
		/// Gets the message data matching the specified message header.
		/// </summary>
		/// <param name="messageHeader">The message header.</param>
		/// <returns></returns>
		public byte[] GetMessageData(MessageHeader messageHeader)
		{
			var stream = null as Stream;
			var target = new MemoryStream ();

			// The stream is read inside Execute, as the channel is closed as soon as Execute
			// returns.
			this.Execute (x =>
			{
				stream = x.GetMessageData (messageHeader.Identity.Message);

				if (stream != null)
				{
					try
					{
						Store.CopyStream (stream, target);
					}
					finally
					{
						stream.Dispose ();
					}
				}
			});

			if (stream != null)
			{
				// The whole message is loaded into memory, up to the 128 MiB limit.
				return target.ToArray ();
			}
			else
			{
				return null;
			}
		}
	}
}
