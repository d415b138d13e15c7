// A small stand-in for the Windows library IWshRuntimeLibrary (Windows Script Host shortcuts),
// written for this program's callers. It is not the real library. Save makes the shortcut a
// symbolic link to TargetPath, which this host follows when the program runs or opens the
// .lnk file; WorkingDirectory, WindowStyle and Description are not stored.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace IWshRuntimeLibrary
{
	public interface IWshShell
	{
		object CreateShortcut(string path);
	}

	public class WshShellClass : IWshShell
	{
		/// <summary>
		/// An IWshShortcut for the link file path; nothing is written before Save.
		/// </summary>
		public object CreateShortcut(string path)
		{
			return new IWshShortcut(path);
		}
	}

	public class IWshShortcut
	{
		private string fullName;
		public string TargetPath { get; set; }
		public string WorkingDirectory { get; set; }
		public int WindowStyle { get; set; }
		public string Description { get; set; }

		public IWshShortcut(string path)
		{
			fullName = path;
		}

		[DllImport("libc", SetLastError = true)]
		private static extern int symlink(string target, string linkpath);

		/// <summary>
		/// Writes the link, replacing a file of the same name.
		/// </summary>
		public void Save()
		{
			System.IO.File.Delete(fullName);
			if (symlink(TargetPath, fullName) != 0)
				throw new IOException(string.Format("Cannot create the shortcut {0} (errno {1}).",
									fullName, Marshal.GetLastWin32Error()));
		}
	}
}
