/*
 * Contract for a telephone line monitor: a settable owner form, read-only line and hook states,
 * and events for incoming calls, state changes and dialing.
 */
using System;
using System.Windows.Forms;

namespace Quanotra.TwixClip
{
	public
	interface ITwixClipManager
	{
		Form							Owner
		{
			get;
			set;
		}

		TelephoneLineState				TelephoneLineState
		{
			get;
		}

		TelephoneHookState				TelephoneHookState
		{
			get;
		}


		event EventHandler<IncomingCallEventArgs>	IncomingCall;
		event EventHandler							TelephoneLineStateChanged;
		event EventHandler							TelephoneHookStateChanged;
		event EventHandler							Dialed;
	}
}
