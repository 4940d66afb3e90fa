/*
 * Client for the message bus, reached over a named pipe on the local machine, using streamed
 * transfer and a 128 MB (128 × 1024 × 1024 bytes) receive limit. Send fills in the missing parts
 * of a header before passing the message over the pipe, either as the header alone or with its
 * data. The service also keeps this machine's source identity in a file and hands out the
 * connection settings for the remote bus.
 */
using Quanotra.Messaging;
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Collections.Generic;
using System.Xml;

namespace Quanotra.Messaging
{
	public sealed class LocalMessageBusService : GenericClient<IMessageBus>
	{
		/// <summary>
		/// Gets the maximum size of the message.
		/// </summary>
		/// <value>The maximum size of the message.</value>
		public static readonly long MaxMessageSize = 128L * 1024L * 1024L;


		public LocalMessageBusService()
		{
			this.Address	= new Uri ("net.pipe://localhost/Quanotra.Messaging/LocalMessageBus");
			this.Binding	= new NetNamedPipeBinding ()
			{
				MaxReceivedMessageSize	= LocalMessageBusService.MaxMessageSize,
				TransferMode			= TransferMode.Streamed,
				ReaderQuotas			= XmlDictionaryReaderQuotas.Max,
			};
		}


		public Guid GetSourceIdentity()
		{
			// Guid.Empty means the identity is not loaded yet; after the first call the value is
			// cached for this instance. A missing or unreadable file, or one whose first line is
			// blank, gets a new Guid, which is written back in the 32-digit "N" format. Otherwise
			// the trimmed first line is parsed, and a malformed line throws FormatException.
			if (this.sourceIdentity == Guid.Empty)
			{
				var path = Path.Combine (Store.Directories.CommonAppData, "source-identity.ini");
				var lines = Store.ReadFileLines (path);

				if ((lines == null) ||
					(lines.Length == 0) ||
					(string.IsNullOrEmpty (lines[0].Trim ())))
				{
					this.sourceIdentity = Guid.NewGuid ();

					lines = new string[]  { this.sourceIdentity.ToString ("N") };

					File.WriteAllLines (path, lines);
				}
				else
				{
					this.sourceIdentity = new Guid (lines[0].Trim ());
				}
			}

			return this.sourceIdentity;
		}

		/// <summary>
		/// Sends the specified message.
		/// </summary>
		/// <param name="message">The message.</param>
		public void Send(Message message)
		{
			if (message.Header == null)
			{
				throw new ArgumentNullException ("No header for message");
			}
			
			if (message.Header.Identity == null)
			{
				message.Header.Identity = new MessageIdentity ();
			}
			
			if (message.Header.Identity.Message == Guid.Empty)
			{
				message.Header.Identity.Message = Guid.NewGuid ();
			}
			
			// The source identity is always overwritten, even if the caller set one.
			message.Header.Identity.Source = this.GetSourceIdentity ();
			
			// A timestamp of zero ticks counts as unset and becomes the current UTC time. A local
			// or unspecified timestamp that is set gets converted to UTC.
			if (message.Header.TimeStamp.Ticks == 0)
			{
				message.Header.TimeStamp = DateTime.Now.ToUniversalTime ();
			}
			else if (message.Header.TimeStamp.Kind != DateTimeKind.Utc)
			{
				message.Header.TimeStamp = message.Header.TimeStamp.ToUniversalTime ();
			}
			
			// An expiration of zero ticks is left as is, meaning the message does not expire.
			if (message.Header.Expiration.Ticks > 0)
			{
				if (message.Header.Expiration.Kind != DateTimeKind.Utc)
				{
					message.Header.Expiration = message.Header.Expiration.ToUniversalTime ();
				}
			}

			message.Header.ContainsData = (message.DataStream != null);

			if (message.DataStream == null)
			{
				this.Execute (x => x.SendHeader (message.Header));
			}
			else
			{
				this.Execute (x => x.SendMessage (message));
			}
		}

		internal void FillSettings(Dictionary<string, string> settings)
		{
			var data = null as string[];

			// The result is captured by the lambda because Execute returns nothing. The three
			// entries filled in below are the keys that RemoteMessageBusService's constructor
			// reads.
			this.Execute (x => data = x.GetBusConnectionSettings ());

			settings["Bus.Address"] = data[0];
			settings["Bus.CredUser"] = data[1];
			settings["Bus.CredPassword"] = data[2];
		}
	
		private Guid	sourceIdentity;
	}
}
