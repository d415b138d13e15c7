// A small stand-in for the Windows library ShellFileOperation (a wrapper of the shell's
// SHFileOperation), written for this program's callers. It is not the real library.
// The recycle bin is the freedesktop trash of this host (~/.local/share/Trash).
using System;
using System.IO;

namespace ShellFileOperation
{
	public class ShellFileOperation
	{
		/// <summary>
		/// op 0 copies and op 1 moves the files and folders in src (full paths, each ended by a
		/// NUL) into dstDir; op 2 puts them into the trash. A copy into its own folder (dstDir
		/// equal to srcParent) gets the name MyTreeView.RenameToCopy has recorded for it, as the
		/// shell renames it. Existing files of the same name are replaced, folders merged. It
		/// returns when the work is done: 0, or 1 when an item failed.
		/// </summary>
		public int Operation(IntPtr hwnd, int op, string src, string dstDir, string srcParent)
		{
			int ret = 0;
			foreach (string path in src.Split(new char[] { '\0' }, StringSplitOptions.RemoveEmptyEntries))
			{
				try
				{
					if (op == 2)
						Trash(path);
					else
					{
						string name = Path.GetFileName(path);
						if (op == 0 && dstDir.Equals(srcParent))
							name = CopyName(dstDir, name);
						Transfer(op == 1, path, Path.Combine(dstDir, name));
					}
				}
				catch (Exception)
				{
					ret = 1;
				}
			}
			return ret;
		}

		// "copy ~ name", then "copy (2) ~ name", ... in the program's language, the first name
		// no file or folder in dir has (the same loop as MyTreeView.RenameToCopy).
		private string CopyName(string dir, string name)
		{
			string copy = (CatchFileII.Form1.org_lang == 1) ? "copy" : "コピー";
			string s = (CatchFileII.Form1.org_lang == 1) ? " ~ " : " ～ ";
			string newname = copy + s + name;
			for (int i = 2; File.Exists(Path.Combine(dir, newname))
							|| Directory.Exists(Path.Combine(dir, newname)); i++)
				newname = string.Format("{0} ({1}){2}{3}", copy, i, s, name);
			return newname;
		}

		private void Transfer(bool move, string from, string to)
		{
			if (Directory.Exists(from))
			{
				if (move && !Directory.Exists(to))
				{
					try
					{
						Directory.Move(from, to);
						return;
					}
					catch (IOException)
					{
						// Mono cannot move a folder to another filesystem (the trash may be on
						// another one): it is moved file by file below, as File.Move can.
					}
				}
				Directory.CreateDirectory(to);
				foreach (string entry in Directory.GetFileSystemEntries(from))
					Transfer(move, entry, Path.Combine(to, Path.GetFileName(entry)));
				if (move)
					Directory.Delete(from);
			}
			else if (move && !File.Exists(to))
				File.Move(from, to);
			else
			{
				File.Copy(from, to, true);
				if (move)
					File.Delete(from);
			}
		}

		// Moves path to Trash/files under a free name and writes its Trash/info record.
		private void Trash(string path)
		{
			string trash = Path.Combine(Environment.GetFolderPath(
								Environment.SpecialFolder.LocalApplicationData), "Trash");
			Directory.CreateDirectory(Path.Combine(trash, "files"));
			Directory.CreateDirectory(Path.Combine(trash, "info"));
			string name = Path.GetFileName(path);
			string trashname = name;
			for (int i = 2; File.Exists(Path.Combine(trash, "files", trashname))
							|| Directory.Exists(Path.Combine(trash, "files", trashname))
							|| File.Exists(Path.Combine(trash, "info", trashname + ".trashinfo")); i++)
				trashname = name + "." + i;
			Transfer(true, path, Path.Combine(trash, "files", trashname));
			File.WriteAllText(Path.Combine(trash, "info", trashname + ".trashinfo"),
				"[Trash Info]\nPath="
				+ string.Join("/", Array.ConvertAll(Path.GetFullPath(path).Split('/'), Uri.EscapeDataString))
				+ "\nDeletionDate=" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + "\n");
		}
	}
}
