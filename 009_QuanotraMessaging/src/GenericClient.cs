/*
 * Gives WCF clients a channel factory built once per instance and a fresh channel for each call.
 * Execute opens a channel, runs the action on it, and then closes it, or aborts it if it faulted.
 * Subclasses must set Binding, Address and, if needed, ClientCredential before the first Execute,
 * because the factory reads them only once.
 */
using Quanotra.Messaging;
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Net;

namespace Quanotra.Messaging
{
	public class GenericClient<T>
	{
		protected GenericClient()
		{
			
		}

		private void Initialize()
		{
			// The lock makes concurrent first calls build only one factory. Once the factory
			// exists, later changes to Binding, Address or ClientCredential have no effect.
			lock (this.factoryLock)
			{
				if (this.factory == null)
				{
					var endpointAddress = new EndpointAddress (this.Address);

					this.factory = new ChannelFactory<T> (this.Binding, endpointAddress);
					
					if (this.ClientCredential != null)
					{
						this.factory.Credentials.Windows.ClientCredential = this.ClientCredential;
					}
				}
			}
		}

		public Binding Binding
		{
			get;
			set;
		}

		public Uri Address
		{
			get;
			set;
		}

		public NetworkCredential ClientCredential
		{
			get;
			set;
		}

		/// <summary>
		/// Executes the specified action.
		/// </summary>
		/// <param name="action">The action.</param>
		protected void Execute(Action<T> action)
		{
			var service = this.GetService ();

			try
			{
				action (service);
			}
			finally
			{
				// Close runs even when the action throws; a channel the failure faulted is aborted
				// instead, so the original exception is kept.
				this.CloseService (service);
			}
		}


		private T GetService()
		{
			this.Initialize ();

			// Each call gets its own channel, so concurrent Execute calls share only the factory.
			var service = this.factory.CreateChannel ();
			var channel = service as IChannel;

			channel.Open ();

			return service;
		}


		private void CloseService(T service)
		{
			var channel = service as IChannel;

			if (channel.State == CommunicationState.Faulted)
			{
				channel.Abort ();
			}
			else
			{
				channel.Close ();
			}
		}


		private ChannelFactory<T>	factory;
		private readonly object		factoryLock = new object ();
	}
}
