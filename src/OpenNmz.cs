using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace CatchFileII
{
	/// <summary>
	/// Loads the files a Namazu index lists into slot 0 of sortedFileList (folder -> file names)
	/// and totalfiles, the same way SearchFile fills them for a name search, then ends through
	/// endOpenNmzDelegate. StartOpenNmzThread has set searchDir and dataDir to the data folder.
	/// </summary>
	public class OpenNmz
	{
		private Form myForm;
		private long total_files = 0;
		private SortedList<string, List<string>> map0 = null;

		public OpenNmz(Form form)
		{
			this.myForm = form;
		}

		/// <summary>
		/// Runs on currentThread; indexFolder is the index folder as a string.
		/// </summary>
		public void ThreadProc(object indexFolder)
		{
			Form1 myForm = (Form1)this.myForm;
			myForm.Invoke(myForm.demoDelegate2, 1, "'Open NMZ Index' thread started. Wait a while...");
			this.total_files = 0;
			this.map0 = new SortedList<string, List<string>>();
			try
			{
				myForm.Invoke(myForm.progDelegate, 1);
				DoIt((string)indexFolder);
				myForm.Invoke(myForm.demoDelegate2, 1, "'Open NMZ Index' thread completed.");
				FollowThread((string)indexFolder);
			}
			catch (ThreadAbortException)
			{
				myForm.Invoke(myForm.demoDelegate2, 1, "'Open NMZ Index' thread aborted.");
				FollowThread((string)indexFolder);
			}
		}

		/// <summary>
		/// NMZ.r lists each indexed file as a full path on its own line. mknmz adds lines that
		/// start with "#": "## ..." notes and "# path" for a file removed by an update; empty
		/// lines separate the runs.
		/// </summary>
		private void DoIt(string index_dir)
		{
			Form1 myForm = (Form1)this.myForm;
			List<string> files = new List<string>();
			string file = Path.Combine(index_dir, "NMZ.r");
			try
			{
				// The paths are written in the file system's own encoding, which is the system
				// default one.
				StreamReader sr = new StreamReader(file, Encoding.Default);
				string line;
				while ((line = sr.ReadLine()) != null)
				{
					if (line.StartsWith("# "))
						files.Remove(line.Substring(2));
					else if (line != string.Empty && !line.StartsWith("#"))
						files.Add(line);
				}
				sr.Close();
			}
			catch (Exception e)
			{
				myForm.Invoke(myForm.demoDelegate2, 1, e.Message);
			}

			int count = 0;
			for (int i = 0; i < files.Count; i++)
			{
				string dir = Path.GetDirectoryName(files[i]);
				if (!this.map0.ContainsKey(dir))
					this.map0.Add(dir, new List<string>());
				this.map0[dir].Add(Path.GetFileName(files[i]));
				this.total_files++;
				if (i >= files.Count * count / 10)
				{
					myForm.Invoke(myForm.progDelegate, 1);
					count++;
				}
			}
		}

		/// <summary>
		/// Runs after both completion and abort. As in SearchFile, the data folder and the folders
		/// between it and the listed ones get an empty entry so that every tree node has a map
		/// entry.
		/// </summary>
		private void FollowThread(string index_dir)
		{
			Form1 myForm = (Form1)this.myForm;
			List<string> emptylist = new List<string>();
			List<string> dirlist = myForm.treeView1.GetSubdirList(Form1.searchDir);
			List<string> l = new List<string>();
			if (dirlist.Count > 0)
			{
				l = myForm.treeView1.AddSubdirList(0, Form1.searchDir, dirlist, this.map0);
			}
			for (int i = 0; i < l.Count; i++)
			{
				if (!this.map0.ContainsKey(l[i]))
				{
					this.map0.Add(l[i], emptylist);
				}
			}
			myForm.sortedFileList.Set(0, this.map0);
			Form1.totalfiles[Form1.filemode] = this.total_files;

			string s = (Form1.org_lang == 1) ?
				string.Format("NMZ index folder : {0}\nData folder      : {1}\n{2} files indexed.\n", index_dir, Form1.dataDir, this.total_files) :
				string.Format("インデックスフォルダ：{0}\nデータフォルダ　　　：{1}\n{2} 個のファイルがインデックスにあります。\n", index_dir, Form1.dataDir, this.total_files);
			myForm.Invoke(myForm.demoDelegate1, 1, s);
			myForm.Invoke(myForm.endOpenNmzDelegate);
			myForm.Invoke(myForm.fileListDelegate, false);
			myForm.Invoke(myForm.progDelegate, 2);
		}
	}
}
