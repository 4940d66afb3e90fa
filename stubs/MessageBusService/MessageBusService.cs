// Stand-in for the message bus service (IMessageBus of 010 Quanotra.Messaging.Contracts), which
// cannot be had here. One instance serves both ends that 009 Quanotra.Messaging calls: the local
// bus on its fixed named pipe and the remote bus on a net.tcp address on 127.0.0.1, whose address
// GetBusConnectionSettings returns. The messages are kept through 009's own Repository.
//
//   mono MessageBusService.exe REPOSITORY-FOLDER
//
// The net.tcp end takes a free port; once both ends listen, the program prints the net.tcp address
// on one line (Mono's pipe listener prints trace lines too). It stops when its standard input
// ends. Both ends use the client's own bindings; Mono's net.tcp transport does not apply the
// Windows transport security the remote binding sets, so the user and password handed out by
// GetBusConnectionSettings are not checked.
using System;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;

namespace Quanotra.Messaging.Service
{
	[ServiceBehavior (InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
	public sealed class MessageBusService : IMessageBus
	{
		public MessageBusService(Repository repository, string address)
		{
			this.repository = repository;
			this.address    = address;
		}

		public void SendMessage(Message message)
		{
			// The serial id is given and the message stored under one lock, so a reader never
			// sees a higher id before a lower one.
			lock (this.repository)
			{
				message.Header.SerialId = this.repository.GetNextSerialId ();
				this.repository.Add (message);
			}
		}

		public void SendHeader(MessageHeader messageHeader)
		{
			this.SendMessage (new Message () { Header = messageHeader });
		}

		public MessageHeader[] GetMessageHeaders(MessageFilter[] filters)
		{
			return this.repository.Find (filters, MessageBusService.PageSize).ToArray ();
		}

		public Stream GetMessageData(Guid messageId)
		{
			var path = this.repository.GetDataFilePath (messageId);

			// Read into memory: Mono does not dispose a returned stream, which would keep the file open.
			if (File.Exists (path))
			{
				return new MemoryStream (File.ReadAllBytes (path));
			}

			return null;
		}

		public void Delete(Guid messageId)
		{
			this.repository.Delete (new MessageHeader () { Identity = new MessageIdentity () { Message = messageId } });
		}

		public string[] GetBusConnectionSettings()
		{
			return new string[] { this.address, Environment.UserName, "" };
		}

		public static int Main(string[] args)
		{
			var repository = new Repository (args[0]);
			var listener = new TcpListener (IPAddress.Loopback, 0);

			listener.Start ();
			var port = ((IPEndPoint) listener.LocalEndpoint).Port;
			listener.Stop ();

			repository.Reload ();

			var address = string.Format ("net.tcp://127.0.0.1:{0}/Quanotra.Messaging/MessageBus", port);
			var service = new MessageBusService (repository, address);
			var host = new ServiceHost (service);

			var local = new LocalMessageBusService ();
			host.AddServiceEndpoint (typeof (IMessageBus), local.Binding, local.Address);

			// Under Mono a named pipe is a Unix socket shared by the server instances of that pipe and
			// closed with the last of them. Mono's WCF listener makes one instance (limited to one) at
			// a time and drops it after each call, which closed the socket and reset a client already
			// connected for the next call. Two idle instances keep the socket open: two, because an
			// instance limited to one is refused beside exactly one other.
			var pipeName = local.Address.LocalPath.Substring (1).Replace ('/', '\\');
			var keepOpen = new[]
			{
				new NamedPipeServerStream (pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances),
				new NamedPipeServerStream (pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances),
			};

			var remote = new RemoteMessageBusService (new System.Collections.Generic.Dictionary<string, string> ()
			{
				{ "Bus.Address", address }, { "Bus.CredUser", "" }, { "Bus.CredPassword", "" },
			});
			host.AddServiceEndpoint (typeof (IMessageBus), remote.Binding, remote.Address);

			host.Open ();
			Console.WriteLine (address);

			while (Console.In.ReadLine () != null)
			{
			}

			host.Close ();
			GC.KeepAlive (keepOpen);
			return 0;
		}

		private const int PageSize = 100;

		private readonly Repository repository;
		private readonly string address;
	}
}
