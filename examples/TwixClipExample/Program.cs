using System;
using System.Threading;

namespace Quanotra.TwixClip.Example
{
	/// <summary>
	/// Example for 007 Quanotra.TwixClip: starts a TwixClipManager, prints its line and hook state
	/// changes and the incoming calls for a few seconds, and dials the number given on the command
	/// line once the line is connected and on hook.
	/// <para>mono TwixClipExample.exe [number [seconds]]</para>
	/// </summary>
	static class Program
	{
		static void Main(string[] args)
		{
			string number  = (args.Length > 0) ? args[0] : null;
			int    seconds = (args.Length > 1) ? int.Parse (args[1]) : 5;
			bool   dialing = false;

			using (var manager = new TwixClipManager ())
			{
				manager.TelephoneLineStateChanged += (sender, e) => Console.WriteLine ("Line: " + manager.TelephoneLineState);
				manager.TelephoneHookStateChanged += (sender, e) => Console.WriteLine ("Hook: " + manager.TelephoneHookState);
				manager.IncomingCall              += (sender, e) => Console.WriteLine ("Incoming call: " + e.Caller);
				manager.Dialed                    += (sender, e) => Console.WriteLine ("Dialed");

				DateTime end = DateTime.UtcNow.AddSeconds (seconds);

				while (DateTime.UtcNow < end)
				{
					if ((number != null) &&
						(!dialing) &&
						(manager.TelephoneLineState == TelephoneLineState.Connected) &&
						(manager.TelephoneHookState == TelephoneHookState.OnHook))
					{
						Console.WriteLine ("Dialing " + number);
						manager.Dial (number);
						dialing = true;
					}

					Thread.Sleep (100);
				}

				if (dialing)
				{
					manager.HangUp ();
					Thread.Sleep (1000);
				}
			}
		}
	}
}
