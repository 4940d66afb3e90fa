/*
 * Hands a mail with recipients, attachment paths, subject and body to MAPISendMail, on a thread of
 * its own in the single-threaded apartment. Send builds a MapiMessage whose recipient and file
 * arrays AllocArray lays out in unmanaged memory, and it records every block in one list. That
 * list is freed in a finally block once the call returns or throws. The outcome lands in Error:
 * null for code zero, text from GetErrorText for other codes, or an exception message. Send writes
 * Error on the new thread, so callers must join the returned thread before reading Error.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace Quanotra.BatchTool
{
	/// <summary>
	/// A mail handed to the user's mail client through Simple MAPI (MAPISendMail in MAPI32.DLL),
	/// which shows it in its send dialog.
	/// </summary>
	public class MapiMailMessage
	{
		public enum RecipientType
		{
			/// <summary>
			/// These numbers go straight into recipClass through an int cast, so changing them
			/// changes what MAPI receives.
			/// </summary>
			To  = 1,
			Cc  = 2,
			Bcc = 3,
		}

		public class Recipient
		{
			public Recipient(string address, RecipientType type)
			{
				this.Address = address;
				this.Type    = type;
			}

			public string Address
			{
				get;
				private set;
			}

			public RecipientType Type
			{
				get;
				private set;
			}
		}

		public class RecipientCollection : List<Recipient>
		{
			public void Add(string address, RecipientType type)
			{
				this.Add (new Recipient (address, type));
			}
		}

		public MapiMailMessage()
		{
			this.Recipients = new RecipientCollection ();
			this.Files      = new List<string> ();
		}

		public RecipientCollection Recipients
		{
			get;
			private set;
		}

		public List<string> Files
		{
			get;
			private set;
		}

		public string Subject
		{
			get;
			set;
		}

		public string Body
		{
			get;
			set;
		}

		/// <summary>
		/// Null or empty when the mail was sent, else the MAPI error text.
		/// </summary>
		public string Error
		{
			get;
			private set;
		}

		/// <summary>
		/// Sends the mail on an STA thread, as Simple MAPI requires; the caller joins the thread.
		/// </summary>
		public Thread ShowDialog()
		{
			// Nothing here waits: Error stays unset until the returned thread ends.
			var thread = new Thread (this.Send);

			thread.SetApartmentState (ApartmentState.STA);
			thread.Start ();

			return thread;
		}

		private void Send()
		{
			var message  = new MapiMessage ();
			var pointers = new List<IntPtr> ();

			try
			{
				message.subject    = this.Subject;
				message.noteText   = this.Body;
				message.recipCount = this.Recipients.Count;
				// The address is sent twice, as the display name and, with "SMTP:" in front, as
				// the address. An empty list gives a null pointer with a count of 0.
				message.recips     = MapiMailMessage.AllocArray (pointers, this.Recipients, x => new MapiRecipDesc { recipClass = (int) x.Type, name = x.Address, address = "SMTP:" + x.Address });
				message.fileCount  = this.Files.Count;
				// name drops the directory, so C:\a\b.pdf becomes b.pdf. position is -1 for every
				// file.
				message.files      = MapiMailMessage.AllocArray (pointers, this.Files, x => new MapiFileDesc { position = -1, path = x, name = System.IO.Path.GetFileName (x) });

				// No session and no owner window; the flags combine to 0x9, so a logon prompt and
				// the send dialog may appear.
				int error = MAPISendMail (IntPtr.Zero, IntPtr.Zero, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);

				this.Error = error == 0 ? null : MapiMailMessage.GetErrorText (error);
			}
			catch (Exception e)
			{
				this.Error = e.Message;
			}
			finally
			{
				// Freeing must wait until after MAPISendMail, because message points into these
				// blocks. It also runs after an exception, so arrays built before a failure are
				// released.
				foreach (var pointer in pointers)
				{
					Marshal.FreeHGlobal (pointer);
				}
			}
		}

		/// <summary>
		/// The block is recorded in pointers before it is filled, so Send frees it even if convert
		/// or StructureToPtr throws. For three items of size s, the block is 3s bytes and item i
		/// sits at array + i*s.
		/// </summary>
		private static IntPtr AllocArray<TItem, TNative>(List<IntPtr> pointers, List<TItem> items, Func<TItem, TNative> convert)
		{
			if (items.Count == 0)
			{
				return IntPtr.Zero;
			}

			int size  = Marshal.SizeOf (typeof (TNative));
			var array = Marshal.AllocHGlobal (size * items.Count);

			pointers.Add (array);

			for (int i = 0; i < items.Count; i++)
			{
				Marshal.StructureToPtr (convert (items[i]), array + i * size, false);
			}

			return array;
		}

		private static string GetErrorText(int error)
		{
			// Codes 1 to 26 get text, so 3 gives "MAPI error 3: Login failure". Negative or larger
			// codes give only the number.
			if ((error > 0) && (error < MapiMailMessage.errors.Length))
			{
				return string.Format ("MAPI error {0}: {1}", error, MapiMailMessage.errors[error]);
			}

			return string.Format ("MAPI error {0}", error);
		}

		/// <summary>
		/// The array index equals the MAPI return code, so entries must stay in this order.
		/// </summary>
		private static readonly string[] errors =
		{
			"OK", "User abort", "General failure", "Login failure", "Disk full", "Insufficient memory", "Access denied",
			"Unknown error", "Too many sessions", "Too many files", "Too many recipients", "Attachment not found",
			"Attachment open failure", "Attachment write failure", "Unknown recipient", "Bad recipient type",
			"No messages", "Invalid message", "Text too large", "Invalid session", "Type not supported",
			"Ambiguous recipient", "Message in use", "Network failure", "Invalid edit fields", "Invalid recipients",
			"Not supported",
		};

		private const int MAPI_LOGON_UI = 0x00000001;
		private const int MAPI_DIALOG   = 0x00000008;

		[DllImport ("MAPI32.DLL", CharSet = CharSet.Ansi)]
		private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

		/// <summary>
		/// This is a class, so passing it to MAPISendMail marshals a pointer to the structure;
		/// fields must keep this sequential order.
		/// </summary>
		[StructLayout (LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private class MapiMessage
		{
			public int reserved;
			public string subject;
			public string noteText;
			public string messageType;
			public string dateReceived;
			public string conversationID;
			public int flags;
			public IntPtr originator;
			public int recipCount;
			public IntPtr recips;
			public int fileCount;
			public IntPtr files;
		}

		[StructLayout (LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct MapiRecipDesc
		{
			public int reserved;
			public int recipClass;
			public string name;
			public string address;
			public int eIDSize;
			public IntPtr entryID;
		}

		[StructLayout (LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct MapiFileDesc
		{
			public int reserved;
			public int flags;
			public int position;
			public string path;
			public string name;
			public IntPtr fileType;
		}
	}
}
