/*
 * Event data holding one caller string, set in the constructor and read-only afterwards.
 */
using System;

namespace Quanotra.TwixClip
{
	public
	class IncomingCallEventArgs : EventArgs
	{
		public IncomingCallEventArgs(string caller)
		{
			this.caller = caller;
		}

		public string
		Caller
		{
			get
			{
				return this.caller;
			}
		}

		private readonly string			caller;
	}
}
