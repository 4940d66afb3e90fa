using System;
using System.Runtime.InteropServices;

namespace Quanotra.BatchTool
{
	/// <summary>
	/// Structure that provides information about the current console font.
	/// </summary>
	[StructLayout (LayoutKind.Sequential, Pack = 1)]
	internal struct ConsoleFont
	{
		public uint Index;
		public short SizeX;
		public short SizeY;
	};

	/// <summary>
	/// The <c>FileSystemWatcherEventType</c> are types of event detected on a file system.
	/// </summary>
	public enum FileSystemWatcherEventType : int
	{
		/// <summary>
		/// An item was created.
		/// </summary>
		Created = 0,

		/// <summary>
		/// An item was deleted.
		/// </summary>
		Deleted = 1,

		/// <summary>
		/// An item's content was changed.
		/// </summary>
		Changed = 2,

		/// <summary>
		/// An item was renamed.
		/// </summary>
		Renamed = 3
	}
}
