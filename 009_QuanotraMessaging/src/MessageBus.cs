using System;
using System.Threading;
using System.Globalization;
using System.Collections.Generic;

namespace Quanotra.Messaging
{
	/// <summary>
	/// The <c>MessageBus</c> is used to send and receive messages.
	/// </summary>
	public sealed class MessageBus : System.IDisposable
	{
		/// <summary>
		/// Builds the local client first because the remote server's address and credentials come
		/// from the local bus service; construction fails if that service cannot be reached.
		/// </summary>
		public MessageBus()
		{
			var settings = new Dictionary<string, string> ();
			this.pollPeriod = 60 * 1000;

			this.localBus  = new LocalMessageBusService ();
			this.localBus.FillSettings (settings);
			
			this.remoteBus = new RemoteMessageBusService (settings);

			// The first poll runs ten seconds after construction, then every PollPeriod
			// milliseconds (60000 by default).
			this.timer = new Timer (this.HandleTimerTick, null, 10000, this.PollPeriod);
			// The timer is created before this list exists, so a tick that fires very early would
			// lock on a null field.
			this.subscriptions = new List<MessageSubscription> ();
		}


		private static string GetNumber(int value)
		{
			return string.Format (System.Globalization.CultureInfo.InvariantCulture, "{0}", value * value);
		}


		/// <summary>
		/// Setting a new period restarts polling with a 100 ms delay; setting the same value leaves
		/// the timer untouched.
		/// </summary>
		public int PollPeriod
		{
			get
			{
				return this.pollPeriod;
			}
			set
			{
				if (this.pollPeriod != value)
				{
					lock (this.subscriptions)
					{
						this.pollPeriod = value;
						this.timer.Change (100, this.pollPeriod);
					}
				}
			}
		}

		public System.Action<MessageHeader> MessageCallback { get; set; }

		/// <summary>
		/// Creates a new message.
		/// </summary>
		/// <returns></returns>
		public Message CreateMessage()
		{
			var message = new Message ();

			message.Header = new MessageHeader()
			{
				Identity	= new MessageIdentity()
				{
					Message	= System.Guid.NewGuid (),
					Source	= this.localBus.GetSourceIdentity (),
				},
			};

			return message;
		}

		/// <summary>
		/// Sends the specified message.
		/// </summary>
		/// <param name="message">The message.</param>
		public void Send(Message message)
		{
			this.localBus.Send (message);
		}

		/// <summary>
		/// Gets the message headers matching the specified filters.
		/// </summary>
		/// <param name="filters">The filters.</param>
		/// <returns></returns>
		public System.Collections.Generic.IEnumerable<MessageHeader> GetMessageHeaders(params MessageFilter[] filters)
		{
			return this.remoteBus.GetMessageHeaders (filters);
		}

		/// <summary>
		/// Gets the messages matching the specified subscription.
		/// </summary>
		/// <param name="subscription">The subscription.</param>
		/// <returns></returns>
		public System.Collections.Generic.IEnumerable<MessageHeader> GetMessageHeaders(MessageSubscription subscription)
		{
			// The subscription moves its filters past its last seen serial id, so each poll only
			// returns headers newer than the previous one.
			return subscription.Query (this.remoteBus.GetMessageHeaders);
		}

		/// <summary>
		/// Gets the message data (content) matching the specified message header.
		/// </summary>
		/// <param name="messageHeader">The message header.</param>
		/// <returns></returns>
		public byte[] GetMessageData(MessageHeader messageHeader)
		{
			// Any failure from the remote fetch, including a connection error, is reported as
			// null, the same as a message with no data.
			try
			{
				return this.remoteBus.GetMessageData (messageHeader);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the source identity associated with this application.
		/// </summary>
		/// <returns></returns>
		public System.Guid GetSourceIdentity()
		{
			return this.localBus.GetSourceIdentity ();
		}

		/// <summary>
		/// Registers the specified subscription; it will be automatically
		/// polled by the bus.
		/// </summary>
		/// <param name="subscription">The subscription.</param>
		public void Register(MessageSubscription subscription)
		{
			lock (this.subscriptions)
			{
				this.subscriptions.Add (subscription);
			}
		}

		#region IDisposable Members

		/// <summary>
		/// Only stops polling; the bus clients hold no open channel between calls.
		/// </summary>
		public void Dispose()
		{
			this.timer.Dispose ();
		}

		#endregion
		
		/// <summary>
		/// Runs on a thread-pool thread. The list is copied under the lock and the remote queries
		/// run outside it, so Register and PollPeriod do not wait for a slow poll.
		/// </summary>
		private void HandleTimerTick(object sender)
		{
			var subscriptions = null as MessageSubscription[];

			lock (this.subscriptions)
			{
				// A tick that starts while another is still polling returns at once instead of
				// overlapping, so one subscription's headers are never delivered twice at the same
				// time.
				if (this.executingTimerTick)
				{
					// Do not recursively execute this callback.
					return;
				}

				subscriptions = this.subscriptions.ToArray ();
				this.executingTimerTick = true;
			}

			foreach (var subscription in subscriptions)
			{
				// A query or callback that throws ends this subscription's poll; the headers it did
				// not take come again on the next tick.
				try
				{
					foreach (var header in this.GetMessageHeaders (subscription))
					{
						if (this.MessageCallback != null)
						{
							this.MessageCallback (header);
						}
					}
				}
				catch
				{
				}
			}
			
			lock (this.subscriptions)
			{
				this.executingTimerTick = false;
			}
		}

		private readonly LocalMessageBusService		localBus;
		private readonly RemoteMessageBusService	remoteBus;
		private readonly Timer						timer;
		private readonly List<MessageSubscription>	subscriptions;

		private int									pollPeriod;
		
		private bool								executingTimerTick;
	}
}
