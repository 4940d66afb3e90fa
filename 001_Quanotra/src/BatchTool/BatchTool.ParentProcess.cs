namespace Quanotra.BatchTool
{
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// The <c>ParentProcess</c> class can be used to get information about
    /// the parent process(es) of the running application.
    /// </summary>
    public static class ParentProcess
    {
        #region pinvoke calls
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr CreateToolhelp32Snapshot(uint dwFlags, uint th32ProcessID);

        [DllImport("kernel32.dll")]
        static extern bool Process32First(IntPtr hSnapshot, ref PROCESSENTRY32 lppe);

        [DllImport("kernel32.dll")]
        static extern bool Process32Next(IntPtr hSnapshot, ref PROCESSENTRY32 lppe);

        static uint TH32CS_SNAPPROCESS = 2;

        /// <summary>
        /// Field order and types must match the native process entry record, since the struct is
        /// marshalled by value into the snapshot calls.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct PROCESSENTRY32 {
            public uint dwSize;
            public uint cntUsage;
            public uint th32ProcessID;
            public IntPtr th32DefaultHeapID;
            public uint th32ModuleID;
            public uint cntThreads;
            public uint th32ParentProcessID;
            public Int32 pcPriClassBase;
            public uint dwFlags;
            /// <summary>
            /// Fixed 260-character buffer; a different SizeConst changes the struct size passed in
            /// dwSize.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]public string szExeFile;
        };
        #endregion

        private static Process cachedParentProcess;


        /// <summary>
        /// Gets the <see cref="System.Diagnostics.Process"/> of the parent/caller
        /// process.
        /// </summary>
        /// <value>The <see cref="System.Diagnostics.Process"/>.</value>
        public static Process Process
        {
            get
            {
                return ParentProcess.GetParentProcess();
            }
        }

        /// <summary>
        /// Gets the main window handle of the parent/caller process.
        /// This can be used, for instance, for cross-process window parents.
        /// </summary>
        /// <value>The main window handle or <c>null</c>.</value>
        public static System.Windows.Forms.IWin32Window MainWindowHandle
        {
            get
            {
                Process process = ParentProcess.GetParentProcess();

                // HasExited is checked first because the main window handle of an exited process
                // cannot be read; without a parent there is no handle.
                if (process != null && !process.HasExited)
                {
                    IntPtr handle = process.MainWindowHandle;

                    if (handle != IntPtr.Zero)
                    {
                        return new ParentProcess.WindowHandle(handle);
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Wraps a raw window handle so it can be passed as a dialog owner.
        /// </summary>
        private class WindowHandle : System.Windows.Forms.IWin32Window
        {
            public WindowHandle(IntPtr handle)
            {
                this.handle = handle;
            }

            public IntPtr Handle
            {
                get
                {
                    return this.handle;
                }
            }

            private readonly IntPtr handle;
        }

        /// <summary>
        /// Gets the name of the parent process.
        /// </summary>
        /// <value>The name of the parent process.</value>
        public static string ProcessName
        {
            get
            {
                return ParentProcess.GetParentProcess().ProcessName;
            }
        }

        /// <summary>
        /// Gets the id of the parent process.
        /// </summary>
        /// <value>The id of the parent process.</value>
        public static int ProcessId
        {
            get
            {
                return ParentProcess.GetParentProcess().Id;
            }
        }

        /// <summary>
        /// Gets the fullname (path + filename) of the parent process.
        /// </summary>
        /// <value>The fullname of the parent process.</value>
        public static string FullPath
        {
            get
            {
                // MainModule can throw when the parent runs with a different bitness or higher
                // rights.
                return ParentProcess.GetParentProcess().MainModule.FileName;
            }
        }

        /// <summary>
        /// Gets the filename of the parent process.
        /// </summary>
        /// <value>The filename of the parent process.</value>
        public static string FileName
        {
            get
            {
                return System.IO.Path.GetFileName(ParentProcess.GetParentProcess().MainModule.FileName);
            }
        }

        /// <summary>
        /// Gets the directory name of the parent process.
        /// </summary>
        /// <value>The directory name without the filename.</value>
        public static string DirectoryName
        {
            get
            {
                return System.IO.Path.GetDirectoryName(ParentProcess.GetParentProcess().MainModule.FileName);
            }
        }

        private static Process GetParentProcess()
        {
            // The parent is looked up once and cached; later calls return the same Process even
            // after that process has exited.
            if (ParentProcess.cachedParentProcess == null)
            {
                int parentProcessId = 0;
                int currentProcessId = Process.GetCurrentProcess().Id;


                // A null return here reaches callers; every property except MainWindowHandle's
                // null result then dereferences it and throws.
                IntPtr snapShotHandle = ParentProcess.CreateToolhelp32Snapshot(ParentProcess.TH32CS_SNAPPROCESS, 0);
                if (snapShotHandle == IntPtr.Zero)
                {
                    return null;
                }

                PROCESSENTRY32 entry = new PROCESSENTRY32();
                // dwSize must hold the marshalled struct size before the first call, or
                // Process32First fails.
                entry.dwSize = (uint) Marshal.SizeOf(typeof(PROCESSENTRY32));
                
                if (!Process32First(snapShotHandle, ref entry))
                {
                    return null;
                }
                
                // Walks the snapshot until the entry for this process is found; a parent id of 0
                // keeps the loop going, so the walk ends at the first match or at the end of the
                // list.
                do
                {
                    if (currentProcessId == entry.th32ProcessID)
                    {
                        parentProcessId = (int)entry.th32ParentProcessID;
                    }
                }
                while (parentProcessId == 0 && Process32Next(snapShotHandle, ref entry));

                // When no parent id is found, or the parent has already exited, nothing is cached,
                // so the next call takes a fresh snapshot.
                if (parentProcessId > 0)
                {
                    try
                    {
                        ParentProcess.cachedParentProcess = Process.GetProcessById(parentProcessId);
                    }
                    catch (ArgumentException)
                    {
                    }
                }
            }

            return ParentProcess.cachedParentProcess;
        }
    }
}
