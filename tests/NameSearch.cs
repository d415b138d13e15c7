/*
 * Tests for Form1's file-name search jobs, each started from its menu handler and checked through
 * the index slots, the tree and the list view. Dialogs answers the search dialogs, message boxes
 * and file dialogs that a job opens, using a WinForms timer on the test thread. NameSearchBase
 * builds a small temporary folder tree and waits on Form1.currentThread after each handler, while
 * Until keeps pumping messages so the timer can fire. A test queues its dialog answers with Fill,
 * Reply or FileName before it calls the handler that opens those dialogs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace CatchFileII.Tests
{
	/// <summary>
	/// Answers the dialogs a job opens (search dialog, message boxes, file dialogs) from a timer
	/// on the test thread, the way a user would.
	/// </summary>
	public sealed class Dialogs : IDisposable
	{
		/// <summary>
		/// A Forms timer only ticks on the thread that pumps messages. Here that happens while
		/// Until calls DoEvents or while a modal dialog runs its own loop, which is exactly when a
		/// job's dialogs are open.
		/// </summary>
		readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
		/// <summary>
		/// Forms that have already been answered stay in this list. A dialog that is still visible
		/// on the next tick is therefore not answered a second time.
		/// </summary>
		readonly List<Form> handled = new List<Form>();
		/// <summary>Fills the next search dialogs, in order.</summary>
		public readonly Queue<Action<SearchFileDlg>> Search = new Queue<Action<SearchFileDlg>>();
		/// <summary>Answer to a message box by its text; null answers Yes or OK.</summary>
		public Func<string, DialogResult> Reply;
		/// <summary>File name typed into the next file dialog.</summary>
		public string FileName;
		/// <summary>
		/// One entry per message box answered, holding that box's private string fields joined with
		/// "|".
		/// </summary>
		public readonly List<string> Messages = new List<string>();

		public Dialogs()
		{
			// The timer starts as soon as the object is built, so in NameSearchBase it is running
			// before any form opens.
			timer.Tick += Tick;
			timer.Start();
		}

		/// <summary>
		/// Queues one answer for the next SearchFileDlg. Each search dialog needs its own Fill
		/// beforehand, because Tick dequeues one per dialog and Queue.Dequeue throws when the queue
		/// is empty. A null dir leaves comboBox1 as it is. A target of 0 checks radioButton3 and 1
		/// checks radioButton4.
		/// </summary>
		public void Fill(string dir, string pattern, bool regex = false, int target = 0)
		{
			Search.Enqueue(dlg => {
				if (dir != null) Ui.Field<ComboBox>(dlg, "comboBox1").Text = dir;
				Ui.Field<ComboBox>(dlg, "comboBox2").Text = pattern;
				Ui.Field<RadioButton>(dlg, regex ? "radioButton2" : "radioButton1").Checked = true;
				Ui.Field<RadioButton>(dlg, "radioButton" + (3 + target)).Checked = true;
				Ui.Field<Button>(dlg, "button2").PerformClick();
			});
		}

		/// <summary>
		/// Walks the control tree depth first, yielding each child before its descendants. This
		/// lets the file dialog's combo box and button be found however deeply they are nested.
		/// </summary>
		static IEnumerable<Control> All(Control c)
		{
			foreach (Control x in c.Controls)
			{
				yield return x;
				foreach (var y in All(x)) yield return y;
			}
		}

		void Tick(object sender, EventArgs e)
		{
			// The open forms are copied with ToList, so forms that open while this tick runs do
			// not disturb the loop.
			foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
			{
				if (!f.Visible || handled.Contains(f)) continue;
				var dlg = f as SearchFileDlg;
				if (dlg != null)
				{
					handled.Add(f);
					var fill = Search.Dequeue();
					// BeginInvoke lets this tick end first, as the OK button may open a message box.
					f.BeginInvoke((Action)(() => fill(dlg)));
				}
				else if (f.GetType().Name == "MessageBoxForm")
				{
					handled.Add(f);
					// The box's text and buttons are read by reflection from private fields: every
					// string field goes into the text, and the first MessageBoxButtons field gives
					// the buttons.
					var fields = f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
					string text = string.Join("|", fields.Where(x => x.FieldType == typeof(string)).Select(x => (string)x.GetValue(f)));
					var buttons = (MessageBoxButtons)fields.First(x => x.FieldType == typeof(MessageBoxButtons)).GetValue(f);
					Messages.Add(text);
					// With no Reply set, YesNo and YesNoCancel boxes get Yes and all others get
					// OK.
					f.DialogResult = Reply != null ? Reply(text)
						: (buttons == MessageBoxButtons.YesNo || buttons == MessageBoxButtons.YesNoCancel) ? DialogResult.Yes : DialogResult.OK;
				}
				else if (f.GetType().Name == "DialogForm" && FileName != null)
				{
					handled.Add(f);
					// Only a combo box of exact type ComboBox with the DropDown style counts as
					// the file name box. Subclasses are skipped.
					All(f).OfType<ComboBox>().First(x => x.GetType() == typeof(ComboBox) && x.DropDownStyle == ComboBoxStyle.DropDown).Text = FileName;
					// FileName is cleared so that it fills only one dialog. A file dialog that
					// shows up while FileName is null is not added to handled, so it is taken on a
					// later tick once FileName is set.
					FileName = null;
					var ok = All(f).OfType<Button>().First(x => x.Text == "Save" || x.Text == "Open" || x.Text == "保存" || x.Text == "開く");
					// The click is posted with BeginInvoke so this tick finishes before the dialog
					// closes.
					f.BeginInvoke((Action)(() => ok.PerformClick()));
				}
			}
		}

		public void Dispose()
		{
			timer.Dispose();
		}
	}

	/// <summary>A test folder tree and the helpers the name-search tests share.</summary>
	public abstract class NameSearchBase : IDisposable
	{
		protected readonly string root;
		protected Form1 form;
		protected readonly Dialogs dialogs = new Dialogs();

		protected NameSearchBase()
		{
			// Each test instance gets its own tree, named with eight hex digits of a new Guid
			// under the temp folder.
			root = Path.Combine(Path.GetTempPath(), "ns" + Guid.NewGuid().ToString("N").Substring(0, 8));
			// The tree holds five files: a.txt, b.log, sub1/c.txt, sub1/deep/d.txt and sub2/e.dat.
			// The pattern "*.txt" matches three of them.
			Directory.CreateDirectory(Path.Combine(root, "sub1", "deep"));
			Directory.CreateDirectory(Path.Combine(root, "sub2"));
			File.WriteAllText(Path.Combine(root, "a.txt"), "a");
			File.WriteAllText(Path.Combine(root, "b.log"), "b");
			File.WriteAllText(Path.Combine(root, "sub1", "c.txt"), "c");
			File.WriteAllText(Path.Combine(root, "sub1", "deep", "d.txt"), "d");
			File.WriteAllText(Path.Combine(root, "sub2", "e.dat"), "e");
		}

		/// <summary>
		/// The form is disposed before the timer is stopped and the tree deleted, so no dialog is
		/// left waiting for an answer.
		/// </summary>
		public void Dispose()
		{
			if (form != null) form.Dispose();
			dialogs.Dispose();
			Directory.Delete(root, true);
		}

		/// <summary>
		/// For example, P("sub1", "deep") gives root/sub1/deep.
		/// </summary>
		protected string P(params string[] parts)
		{
			return Path.Combine(new[] { root }.Concat(parts).ToArray());
		}

		/// <summary>
		/// Polls until done holds or ms runs out (10 s by default), then pumps ten more rounds of
		/// about 10 ms each so that posted BeginInvoke work and timer ticks can run. A timeout is
		/// not reported here; the asserts that follow catch it.
		/// </summary>
		protected static void Until(Func<bool> done, int ms = 10000)
		{
			var end = DateTime.Now.AddMilliseconds(ms);
			while (!done() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(10); }
			for (int i = 0; i < 10; i++) { Application.DoEvents(); Thread.Sleep(10); }
		}

		/// <summary>Runs a menu handler of Form1 and waits for the worker thread it starts.</summary>
		protected void Menu(string handler, bool thread = true)
		{
			// The thread from before the call is kept so the wait can tell a new worker from an
			// old one that has already ended. With thread false, the first Until returns at once.
			var before = Form1.currentThread;
			Ui.Call(form, handler, null, EventArgs.Empty);
			Until(() => !thread || (Form1.currentThread != before && Form1.currentThread != null && !Form1.currentThread.IsAlive));
			// A list shown right after may start an update of a stale folder (FileList.IsUpdated).
			Until(() => Form1.currentThread == null || !Form1.currentThread.IsAlive);
		}

		/// <summary>A folder search of the test tree, as Search > Open Target Directory runs it.</summary>
		protected void OpenFolder(string pattern)
		{
			form = Ui.Open();
			// The answer has to be queued before the handler runs, because the search dialog opens
			// inside it.
			dialogs.Fill(root, pattern);
			Menu("検索フォルダを開くTToolStripMenuItem_Click");
		}

		/// <summary>Clicks, then double-clicks the tree node of a path.</summary>
		protected void DoubleClick(string path)
		{
			var tv = form.treeView1;
			var node = tv.GetItemId(path);
			// A single click with a click count of 1 comes first, then a double click with a count
			// of 2, as a mouse would send them.
			Ui.Call(tv, "treeView1_NodeMouseClick", tv, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
			Ui.Call(tv, "treeView1_NodeMouseDoubleClick", tv, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
			Until(() => Form1.currentThread == null || !Form1.currentThread.IsAlive, 5000);
		}

		protected string[] Listed()
		{
			return form.listView1.Items.Cast<ListViewItem>().Select(x => x.Text).ToArray();
		}

		protected string[] Children(string path)
		{
			return form.treeView1.GetItemId(path).Nodes.Cast<TreeNode>().Select(x => x.Text).OrderBy(x => x).ToArray();
		}

		/// <summary>A slot of the index as "/folder=file,file;..." relative to the test tree.</summary>
		protected string Map(int slot)
		{
			var map = form.sortedFileList.Get(slot);
			// Keys are written relative to root, so root itself shows as an empty name. For
			// example, a.txt in root and c.txt in sub1 give "=a.txt;/sub1=c.txt". File names are
			// sorted, but folders keep the index's order.
			return string.Join(";", map.Keys.Select(k => k.Substring(root.Length).Replace(Path.DirectorySeparatorChar, '/')
				+ "=" + string.Join(",", map[k].OrderBy(x => x))));
		}

		protected static string[] Gunzip(string file)
		{
			// The file is read as gzip in Shift_JIS. Trailing newlines are trimmed before
			// splitting, so no empty last line is returned.
			using (var gz = new GZipStream(File.OpenRead(file), CompressionMode.Decompress))
			using (var r = new StreamReader(gz, Encoding.GetEncoding("Shift_JIS")))
				return r.ReadToEnd().TrimEnd('\n').Split('\n');
		}
	}

	/// <summary>The name search jobs, each run from its menu item as a user runs it.</summary>
	public class NameSearch : NameSearchBase
	{
		[Fact]
		public void OpenTargetDirectoryListsTheMatchingFiles()
		{
			OpenFolder("*.txt");
			// Slot 1 holds the hits. The three .txt files are spread over three folders, and sub2,
			// which has no hit, is left out.
			Assert.Equal("=a.txt;/sub1=c.txt;/sub1/deep=d.txt", Map(1));
			Assert.Equal(1, Form1.filemode);
			Assert.Equal(3, Form1.totalfiles[1]);
			Assert.Equal(new[] { "a.txt", "sub1" }, Children(root));
			Assert.Equal(new[] { "a.txt", "sub1" }, Listed().OrderBy(x => x));
			Assert.EndsWith(root, form.Text);
		}

		[Fact]
		public void ChangeReferenceFileNameKeepsTheIndex()
		{
			OpenFolder("*.txt");
			// "*" at the top folder reuses the whole index
			dialogs.Fill(null, "*");
			// "*" from the top folder gives filemode 0, with slot 0 holding all five files.
			Menu("検索名変更RToolStripMenuItem_Click");
			Assert.Equal(0, Form1.filemode);
			Assert.Equal("=a.txt,b.log;/sub1=c.txt;/sub1/deep=d.txt;/sub2=e.dat", Map(0));
			Assert.Equal(new[] { "a.txt", "b.log", "sub1", "sub2" }, Listed().OrderBy(x => x));
			dialogs.Fill(null, "*.dat");
			Menu("検索名変更RToolStripMenuItem_Click");
			// After "*.dat", root keeps an empty entry ("=") because it lies above sub2.
			Assert.Equal("=;/sub2=e.dat", Map(1));
			Assert.Equal(1, Form1.totalfiles[1]);
		}

		[Fact]
		public void FocusParentTopAndViewModes()
		{
			OpenFolder("*.txt");
			DoubleClick(P("sub1"));
			dialogs.Fill(null, "d*");
			Menu("フォルダ絞込みFToolStripMenuItem_Click");
			Assert.Equal(P("sub1"), Form1.searchDir);
			Assert.Equal("/sub1=;/sub1/deep=d.txt", Map(1));
			dialogs.Fill(null, "*");
			Menu("親フォルダBToolStripMenuItem_Click");
			Assert.Equal(root, Form1.searchDir);
			Assert.Equal(0, Form1.filemode);
			dialogs.Fill(null, "*.log");
			Menu("元親フォルダJToolStripMenuItem_Click");
			Assert.Equal("=b.log", Map(1));
			Assert.Equal(new[] { "b.log" }, Listed());
			Menu("全ファイル表示WToolStripMenuItem_Click", false);
			Assert.Equal(new[] { "a.txt", "b.log", "sub1", "sub2" }, Listed().OrderBy(x => x));
			Menu("ヒット表示HToolStripMenuItem_Click", false);
			Assert.Equal(new[] { "b.log" }, Listed());
		}

		[Fact]
		public void ExportFileIndexAsTextThenBinary()
		{
			// The non-ASCII name checks that the list round-trips through Shift_JIS.
			File.WriteAllText(P("資料.txt"), "j");
			OpenFolder("*");
			string lst = root + ".lst";
			try
			{
				dialogs.FileName = lst;
				Menu("リスト保存SToolStripMenuItem_Click", false);
				Until(() => !Form1.newThread[0].IsAlive);
				var dates = form.sortedFileList.GetDateList();
				// Expected layout: a "#rootDir#" line, then for each folder a "#folder#date" line
				// followed by its files, then "##" and "#endOfData#".
				var expected = new[] { "#rootDir#" + root, "#" + root + "#" + dates[root] }
					.Concat(form.sortedFileList.Get(0)[root])
					.Concat(new[] { "#" + P("sub1") + "#" + dates[P("sub1")], "c.txt" })
					.Concat(new[] { "#" + P("sub1", "deep") + "#" + dates[P("sub1", "deep")], "d.txt" })
					.Concat(new[] { "#" + P("sub2") + "#" + dates[P("sub2")], "e.dat", "##", "#endOfData#" }).ToArray();
				Assert.Equal(expected, File.ReadAllLines(lst, Encoding.GetEncoding("Shift_JIS")));
				Assert.Contains("資料.txt", expected);

				Menu("バイナリファイルToolStripMenuItem_Click", false);
				Menu("リスト保存SToolStripMenuItem_Click", false);
				Until(() => !Form1.newThread[0].IsAlive);
				Assert.Equal(expected, Gunzip(lst));
			}
			finally
			{
				File.Delete(lst);
			}
		}

		[Fact]
		public void LoadIndexFileRebuildsTheTree()
		{
			string lst = P("saved.lst");
			// Root has an empty date, sub1 has the small value 60 and deep has a full tick count.
			// This covers the three kinds of date the loader reads.
			File.WriteAllLines(lst, new[] { "#rootDir#" + root, "#" + root + "#", "a.txt", "b.log",
				"#" + P("sub1") + "#60", "c.txt", "#" + P("sub1", "deep") + "#636000000000000000", "d.txt", "##", "#endOfData#" });
			form = Ui.Open();
			dialogs.Fill(lst, "*");
			Menu("リスト読込LToolStripMenuItem_Click");
			Assert.Equal(root, Form1.dataDir);
			Assert.Contains("/sub1=c.txt;/sub1/deep=d.txt", Map(0));
			// a date below the 1970 ticks counts seconds since 1970
			long y1970 = new DateTime(1970, 1, 1).Ticks;
			// A value of 60 is taken as seconds, so it becomes 60 × 10,000,000 = 600,000,000 ticks
			// after 1970.
			Assert.Equal(y1970 + 600000000, form.sortedFileList.GetDateList()[P("sub1")]);
			Assert.Equal(636000000000000000, form.sortedFileList.GetDateList()[P("sub1", "deep")]);
			Assert.Contains("sub1", Children(root));
			Assert.Equal(lst, Form1.filecomboitems[1][0]);
			Assert.EndsWith(lst, form.Text);
		}

		[Fact]
		public void ImportModeOneLoadsTheSavedListAtStart()
		{
			string lst = P("start.lst");
			File.WriteAllLines(lst, new[] { "#rootDir#" + root, "#" + P("sub1") + "#", "c.txt", "##", "#endOfData#" });
			var settings = Properties.Settings.Default;
			settings["FileList"] = lst;
			var before = Form1.currentThread;
			try
			{
				form = Ui.Open(1);
			}
			finally
			{
				// The settings are reset right after the form opens, so later forms in the run do
				// not load this list at start.
				settings["ImportMode"] = 0;
				settings["FileList"] = string.Empty;
			}
			Until(() => Form1.currentThread != before && Form1.currentThread != null && !Form1.currentThread.IsAlive);
			Assert.Equal(root, Form1.searchDir);
			Assert.Contains("/sub1=c.txt", Map(0));
			Assert.Contains("sub1", Children(root));
		}

		[Fact]
		public void UpdateSortsNewChangedAndDeletedFiles()
		{
			// A list made a day ago of root/data; since then changed.txt was edited, new.txt and
			// newsub were made, gone.txt, oldsub and oldsub2 were deleted.
			string data = P("data");
			Directory.CreateDirectory(Path.Combine(data, "newsub"));
			// The list claims to have been made a day ago. keep.txt is set two days back so it is
			// older than the list and is not counted as updated, while changed.txt and the new
			// files are written now.
			long made = DateTime.Now.AddDays(-1).Ticks;
			foreach (var f in new[] { "keep.txt", "changed.txt", "new.txt", "newsub/n.txt" })
				File.WriteAllText(Path.Combine(data, f), f);
			File.SetLastWriteTime(Path.Combine(data, "keep.txt"), DateTime.Now.AddDays(-2));
			string lst = P("update.lst");
			File.WriteAllLines(lst, new[] { "#rootDir#" + root, "#" + root + "#" + made, "#" + data + "#" + made,
				"keep.txt", "changed.txt", "gone.txt", "#" + Path.Combine(data, "oldsub") + "#" + made, "o1.txt", "o2.txt",
				"#" + Path.Combine(data, "oldsub2") + "#" + made, "o3.txt", "##", "#endOfData#" });
			form = Ui.Open();
			dialogs.Fill(lst, "*");
			Menu("リスト読込LToolStripMenuItem_Click");
			// the data folder is chosen in the tree, then updated
			DoubleClick(data);
			Menu("リストの更新UToolStripMenuItem_Click");

			Assert.Contains("/data=changed.txt,keep.txt,new.txt;/data/newsub=n.txt;", Map(0));
			Assert.DoesNotContain("oldsub", Map(0));
			string log = form.richTextBox1.Text;
			// The regex matches either the Japanese or the English label, then a colon, then the
			// digits.
			Func<string, string> count = name => System.Text.RegularExpressions.Regex.Match(log, name + @"\s*: ?(\d+)").Groups[1].Value;
			// The counts are two new files (new.txt and newsub/n.txt), four deleted files
			// (gone.txt, o1, o2 and o3) and one updated file (changed.txt).
			Assert.Equal("2", count("(?:新ファイルの数|new file)"));
			Assert.Equal("4", count("(?:削除ファイル数|deleted file)"));
			Assert.Equal("1", count("(?:更新ファイル数|updated file)"));
			Assert.Contains("newsub", Children(data));
		}

		[Fact]
		public void AddIndexOfUnlistedSubfolder()
		{
			OpenFolder("*");
			// newsub is made after the search, so the index does not know it until the add job
			// lists sub2.
			Directory.CreateDirectory(P("sub2", "newsub"));
			File.WriteAllText(P("sub2", "newsub", "f.txt"), "f");
			DoubleClick(P("sub2"));
			Menu("リストの追加AToolStripMenuItem_Click");
			Assert.EndsWith(";/sub2=e.dat;/sub2/newsub=f.txt", Map(0));
			Assert.Contains("newsub", Children(P("sub2")));
		}

		[Fact]
		public void QuitSearchClearsTheViews()
		{
			OpenFolder("*.txt");
			// close: yes; save the list first: no
			dialogs.Reply = text => text.Contains(root) ? DialogResult.Yes : DialogResult.No;
			Menu("検索終了QToolStripMenuItem_Click", false);
			Assert.Equal(2, dialogs.Messages.Count);
			Assert.Equal(0, form.sortedFileList.Count(0));
			Assert.Equal(0, form.sortedFileList.Count(1));
			Assert.Empty(Listed());
			Assert.Empty(form.treeView1.GetRootNode().Nodes);
			Assert.Equal(string.Empty, Form1.searchDir);
		}

		[Fact]
		public void BrowseTreeListAndUpperDirectory()
		{
			Directory.CreateDirectory(P("empty", "inner"));
			OpenFolder("*");
			DoubleClick(P("sub1"));
			Assert.Equal(P("sub1"), Form1.currentDir);
			Assert.Equal(new[] { "c.txt", "deep" }, Listed().OrderBy(x => x));
			// a double click below the rows opens nothing
			var lv = form.listView1;
			// The point lies 5 px above the bottom of the list, below its few rows, so no item is
			// hit.
			Ui.Call(lv, "listView1_MouseDoubleClick", lv, new MouseEventArgs(MouseButtons.Left, 2, 5, lv.ClientSize.Height - 5, 0));
			Assert.Equal(P("sub1"), Form1.currentDir);
			form.listView1.LoadFile(1, Form1.currentDir, "deep");
			Assert.Equal(new[] { "d.txt" }, Listed());
			// a file made outside an unwatched folder shows when the folder is shown again
			File.WriteAllText(P("sub1", "new.txt"), "n");
			Menu("フォルダ表示UToolStripMenuItem_Click", false);
			Assert.Equal(P("sub1"), Form1.currentDir);
			Assert.Equal(new[] { "c.txt", "deep", "new.txt" }, Listed().OrderBy(x => x));
			Menu("名前NToolStripMenuItem_Click", false);
			var first = Listed();
			// Choosing Name a second time flips the sort order, so the list comes back reversed.
			Menu("名前NToolStripMenuItem_Click", false);
			Assert.Equal(first.AsEnumerable().Reverse(), Listed());

			// An empty folder is checked for changes when shown from above (FileList.IsUpdated)
			DoubleClick(P("empty"));
			form.listView1.LoadFile(1, Form1.currentDir, "inner");
			Menu("フォルダ表示UToolStripMenuItem_Click", false);
			Assert.Equal(new[] { "inner" }, Listed());

			// with the search folder as the root node
			Menu("ルートノードNToolStripMenuItem_Click", false);
			Assert.Equal(root, form.treeView1.GetRootNode().Name);
			DoubleClick(P("sub2"));
			Assert.Equal(new[] { "e.dat" }, Listed());
		}

		[Fact]
		public void HiddenTimeColumnsLeaveTheShownOnesInPlace()
		{
			Directory.CreateDirectory(P("t"));
			File.WriteAllText(P("t", "x.aaa"), "x");
			File.WriteAllText(P("t", "y.zzz"), "y");
			File.SetLastWriteTime(P("t", "x.aaa"), new DateTime(2005, 5, 5));
			File.SetLastWriteTime(P("t", "y.zzz"), new DateTime(2001, 1, 1));
			File.SetLastAccessTime(P("t", "y.zzz"), new DateTime(2002, 2, 2));
			OpenFolder("*");
			// Tool > Option with Created unchecked: Modified and Accessed stay under their headers
			Form1.timemode = 2;
			form.listView1.InitReportViewCols();
			DoubleClick(P("t"));
			var y = form.listView1.Items.Cast<ListViewItem>().First(x => x.Text == "y.zzz");
			Assert.StartsWith("2001/01/01", y.SubItems[3].Text);
			Assert.StartsWith("2002/02/02", y.SubItems[4].Text);
			// with Modified alone, View > Sort > Modified sorts by it
			Form1.timemode = 4;
			// The columns are rebuilt from the new timemode before the folder is shown again.
			form.listView1.InitReportViewCols();
			DoubleClick(P("t"));
			Menu("更新日時MToolStripMenuItem_Click", false);
			// y.zzz was modified in 2001 and x.aaa in 2005, so the sort puts y.zzz first.
			Assert.Equal(new[] { "y.zzz", "x.aaa" }, Listed());
		}

		[Fact]
		public void OutsideChangesReachTheShownList()
		{
			OpenFolder("*");
			File.WriteAllText(P("x.txt"), "x");
			// The file is written outside the program, so the wait checks that the index's root
			// entry picks it up within 5 s.
			Until(() => form.sortedFileList.Get(0)[root].Contains("x.txt"), 5000);
			Assert.Contains("x.txt", Listed());
			Directory.CreateDirectory(P("newdir"));
			Until(() => Listed().Contains("newdir"), 5000);
			Assert.NotNull(form.treeView1.GetItemId(P("newdir")));
		}
	}
}
