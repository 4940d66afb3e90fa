/*
 * Declares the kernel32 calls for opening a path as a SafeFileHandle, writing and reading byte
 * buffers, and closing. With SetLastError set, callers can read Marshal.GetLastWin32Error after a
 * false result or an invalid handle.
 */
using Microsoft.Win32.SafeHandles;

using System;
using System.Runtime.InteropServices;

namespace Quanotra.TwixClip.Native
{
	/// <summary>
	/// The kernel32 device I/O calls that <see cref="TwixClipDevice"/> uses to reach the unit.
	/// </summary>
	internal
	static class Win32NativeMethods
	{
		/// <summary>
		/// CharSet.Auto makes fileName marshal as a wide string.
		/// </summary>
		[DllImport ("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern SafeFileHandle
		CreateFile(string fileName, uint desiredAccess, uint shareMode, IntPtr securityAttributes, uint creationDisposition, uint flagsAndAttributes, IntPtr templateFile);

		[DllImport ("kernel32.dll", SetLastError = true)]
		[return: MarshalAs (UnmanagedType.Bool)]
		public static extern bool
		WriteFile(SafeFileHandle handle, byte[] buffer, int numberOfBytesToWrite, ref int numberOfBytesWritten, IntPtr overlapped);

		/// <summary>
		/// [Out] copies the bytes read back into buffer; only the first numberOfBytesRead of them
		/// are valid.
		/// </summary>
		[DllImport ("kernel32.dll", SetLastError = true)]
		[return: MarshalAs (UnmanagedType.Bool)]
		public static extern bool
		ReadFile(SafeFileHandle handle, [Out] byte[] buffer, int numberOfBytesToRead, ref int numberOfBytesRead, IntPtr overlapped);

		[DllImport ("kernel32.dll", SetLastError = true)]
		[return: MarshalAs (UnmanagedType.Bool)]
		public static extern bool
		CloseHandle(SafeFileHandle handle);
	}
}
