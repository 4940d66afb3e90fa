/*
 * Wraps file-system watcher notifications in one event type and thins out runs of them. Both
 * constructors copy the paths and map the change kind. Simplify walks events in arrival order, so
 * a later event for a path drops every earlier Changed entry for that same path. RethrowException
 * only carries a caught exception together with an engine and a thread name.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Quanotra.BatchTool
{
	public class FileSystemWatcherEvent
	{
		public FileSystemWatcherEvent(FileSystemEventArgs e)
		{
			this.FullPath = e.FullPath;
			// Outside a rename, OldFullPath is set equal to FullPath, so it is filled for every
			// event this constructor builds.
			this.OldFullPath = e.FullPath;

			switch (e.ChangeType)
			{
				case WatcherChangeTypes.Changed:
					this.Type = FileSystemWatcherEventType.Changed;
					break;

				case WatcherChangeTypes.Created:
					this.Type = FileSystemWatcherEventType.Created;
					break;

				case WatcherChangeTypes.Deleted:
					this.Type = FileSystemWatcherEventType.Deleted;
					break;

				case WatcherChangeTypes.Created | WatcherChangeTypes.Deleted:
					break;
			}
		}

		public FileSystemWatcherEvent(RenamedEventArgs e)
		{
			this.FullPath = e.FullPath;
			this.OldFullPath = e.OldFullPath;
			this.Type = FileSystemWatcherEventType.Renamed;
		}

		public FileSystemWatcherEventType Type
		{
			get;
			set;
		}

		public string FullPath
		{
			get;
			set;
		}

		public string OldFullPath
		{
			get;
			set;
		}

		public static List<FileSystemWatcherEvent> Simplify(IEnumerable<FileSystemWatcherEvent> items)
		{
			var list = new List<FileSystemWatcherEvent> ();
			foreach (var item in items)
			{
				// Only Changed entries are dropped, and only those already in the list before the
				// current item. Example: Changed a, Changed a, Deleted a leaves just Deleted a,
				// while Created a then Changed a keeps both.
				list.RemoveAll (x => x.FullPath == item.FullPath && x.Type == FileSystemWatcherEventType.Changed);
				list.Add (item);
			}

			return list;
		}
	}

	class RethrowException : Exception
	{
		public RethrowException(Exception ex, Engine engine, string threadName)
		{
			this.sourceException = ex;
			this.engine          = engine;
			this.threadName      = threadName;
		}

		public Exception SourceException
		{
			get
			{
				return this.sourceException;
			}
		}

		internal Engine Engine
		{
			get
			{
				return this.engine;
			}
		}

		public string ThreadName
		{
			get
			{
				return this.threadName;
			}
		}


		private readonly Exception sourceException;
		private readonly Engine    engine;
		private readonly string    threadName;
	}
}
