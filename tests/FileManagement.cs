using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace CatchFileII.Tests
{
	/// <summary>
	/// File management run from the menus, the label editors and real mouse drags, and
	/// the rules it rests on. The test tree is that of NameSearchBase.
	/// </summary>
	public class FileManagement : NameSearchBase, IDisposable
	{
		readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
		/// <summary>The questions RemoveFileDlg asked, answered with `answer`.</summary>
		readonly List<string> asked = new List<string>();
		DialogResult answer = DialogResult.Yes;

		public FileManagement()
		{
			timer.Tick += (s, e) => {
				foreach (var dlg in Application.OpenForms.OfType<RemoveFileDlg>().Where(x => x.Visible).ToList())
				{
					asked.Add(Ui.Field<Label>(dlg, "label1").Text);
					dlg.DialogResult = answer;
				}
			};
			timer.Start();
		}

		public new void Dispose()
		{
			timer.Dispose();
			base.Dispose();
		}

		static string Trash(string folder)
		{
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Trash", folder);
		}

		static string CopyOf(string name, int n = 1)
		{
			string copy = Form1.org_lang == 1 ? "copy" : "コピー", s = Form1.org_lang == 1 ? " ~ " : " ～ ";
			return n == 1 ? copy + s + name : string.Format("{0} ({1}){2}{3}", copy, n, s, name);
		}

		string[] Disk(params string[] dir)
		{
			return Directory.GetFileSystemEntries(P(dir)).Select(Path.GetFileName).OrderBy(x => x).ToArray();
		}

		string[] Sorted()
		{
			return Listed().OrderBy(x => x).ToArray();
		}

		/// <summary>Clicks the tree node of a path, then waits for the update it may start.</summary>
		void Click(string path)
		{
			var tv = form.treeView1;
			Ui.Call(tv, "treeView1_NodeMouseClick", tv, new TreeNodeMouseClickEventArgs(tv.GetItemId(path), MouseButtons.Left, 1, 0, 0));
			Until(() => Form1.currentThread == null || !Form1.currentThread.IsAlive);
		}

		/// <summary>Clicks list rows (none: the empty space below them).</summary>
		void Select(params string[] names)
		{
			var lv = form.listView1;
			foreach (ListViewItem item in lv.Items)
				item.Selected = false;
			if (names.Length == 0)
				Ui.Call(lv, "listView1_MouseDown", lv, new MouseEventArgs(MouseButtons.Left, 1, 5, lv.ClientSize.Height - 5, 0));
			foreach (var name in names)
			{
				var item = lv.Items.Cast<ListViewItem>().First(x => x.Text == name);
				Ui.Call(lv, "listView1_MouseDown", lv, new MouseEventArgs(MouseButtons.Left, 1, item.Bounds.X + 30, item.Bounds.Y + 5, 0));
				item.Selected = true;
			}
		}

		/// <summary>Types a name into the open label editor of the tree or list and presses Enter
		/// (the editor is Mono's own text box).</summary>
		static void Edit(Control owner, string text)
		{
			var flags = BindingFlags.Instance | BindingFlags.NonPublic;
			object holder = owner is ListView ? typeof(ListView).GetField("item_control", flags).GetValue(owner) : owner;
			var box = (TextBox)(owner is ListView ? holder.GetType() : typeof(TreeView)).GetField("edit_text_box", flags).GetValue(holder);
			Assert.True(box.Visible);
			box.Text = text;
			Ui.Call(box, "OnKeyDown", new KeyEventArgs(Keys.Enter));
		}

		Point Node(string path)
		{
			var b = form.treeView1.GetItemId(path).Bounds;
			return form.treeView1.PointToScreen(new Point(b.X + 10, b.Y + b.Height / 2));
		}

		Point Row(string name)
		{
			var b = form.listView1.Items.Cast<ListViewItem>().First(x => x.Text == name).Bounds;
			return form.listView1.PointToScreen(new Point(b.X + 30, b.Y + b.Height / 2));
		}

		/// <summary>Drags with the mouse (xdotool) from one screen point to another, by way of
		/// another point if given, holding key from the start of the drag, in small steps as a hand
		/// does.</summary>
		void Drag(Point from, Point to, string key, Point? via = null)
		{
			Point a = new Point(from.X + 15, from.Y + 3);
			string steps = string.Empty;
			foreach (Point b in via == null ? new[] { to } : new[] { via.Value, to })
			{
				steps += string.Concat(Enumerable.Range(1, 20).Select(i => string.Format(" mousemove {0} {1} sleep 0.03",
					a.X + (b.X - a.X) * i / 20, a.Y + (b.Y - a.Y) * i / 20)));
				a = b;
			}
			Xdo(string.Format("mousemove {0} {1} sleep 0.2 mousedown 1 sleep 0.2 mousemove {2} {3} sleep 0.2 keydown {4}"
				+ "{5} sleep 0.3 mouseup 1 sleep 0.2 keyup {4}", from.X, from.Y, from.X + 15, from.Y + 3, key, steps));
		}

		/// <summary>Runs xdotool with these commands; the window goes on handling the mouse meanwhile.</summary>
		void Xdo(string commands)
		{
			var xdo = Process.Start("xdotool", commands);
			Until(() => xdo.HasExited);
			Until(() => false, 500);
		}

		[Fact]
		public void FileMenuActionsChangeTheDiskTreeAndList()
		{
			File.WriteAllText(P("sub2", "run.exe"), "x");
			OpenFolder("*");
			DoubleClick(P("sub2"));

			// New Folder, named in the list's editor that opens
			Click(P("sub2"));
			Menu("新規作成NToolStripMenuItem_Click", false);
			Assert.Contains(Form1.org_lang == 1 ? "New Folder" : "新しいフォルダ", Disk("sub2"));
			Edit(form.listView1, "made");
			Assert.Equal(new[] { "e.dat", "made", "run.exe" }, Disk("sub2"));
			Assert.Equal(new[] { "e.dat", "made", "run.exe" }, Sorted());
			Assert.Equal(new[] { "e.dat", "made", "run.exe" }, Children(P("sub2")));

			// Modify File Name in the tree
			Click(P("sub2", "e.dat"));
			Menu("名前変更MToolStripMenuItem_Click", false);
			Edit(form.treeView1, "f.dat");
			Assert.Equal(new[] { "f.dat", "made", "run.exe" }, Disk("sub2"));
			Assert.Equal(new[] { "f.dat", "made", "run.exe" }, Sorted());
			Assert.Contains("/sub2=f.dat,run.exe;/sub2/made=", Map(0));

			// Copy File of a folder, Paste File on the new folder
			Click(P("sub1"));
			Menu("コピーYToolStripMenuItem_Click", false);
			Click(P("sub2", "made"));
			Menu("貼付TToolStripMenuItem_Click", false);
			Assert.Equal(new[] { "c.txt", "deep" }, Disk("sub2", "made", "sub1"));
			Assert.EndsWith("/sub2/made=;/sub2/made/sub1=c.txt;/sub2/made/sub1/deep=d.txt", Map(0));
			Assert.StartsWith("=a.txt,b.log;/sub1=c.txt;/sub1/deep=d.txt;", Map(0));
			Assert.Equal(new[] { "sub1" }, Children(P("sub2", "made")));

			// Delete and Move to Recycler puts it into the trash, without asking
			Click(P("sub2", "f.dat"));
			Menu("ごみ箱DToolStripMenuItem_Click", false);
			Assert.Empty(asked);
			Assert.Equal(new[] { "made", "run.exe" }, Disk("sub2"));
			Assert.Equal("e", File.ReadAllText(Trash("files/f.dat")));
			Assert.Contains("Path=" + P("sub2", "f.dat"), File.ReadAllText(Trash("info/f.dat.trashinfo")));
			Assert.Equal(new[] { "made", "run.exe" }, Sorted());
			Assert.Equal(new[] { "made", "run.exe" }, Children(P("sub2")));

			// Remove File asks (RemoveFileDlg), then deletes for good
			Click(P("sub2", "made"));
			Menu("削除RToolStripMenuItem_Click", false);
			Assert.Single(asked);
			Assert.Contains("made", asked[0]);
			Assert.Equal(new[] { "run.exe" }, Disk("sub2"));
			Assert.False(File.Exists(Trash("files/made")) || Directory.Exists(Trash("files/made")));
			Assert.Equal(new[] { "run.exe" }, Sorted());
			Assert.DoesNotContain("made", Map(0));

			// Make Shortcut File: the watcher brings the link into the views
			Click(P("sub2", "run.exe"));
			Menu("ショートカットCToolStripMenuItem_Click", false);
			Until(() => Listed().Contains("run.exe.lnk"), 5000);
			Assert.Equal(new[] { "run.exe", "run.exe.lnk" }, Sorted());
			Assert.Equal(new[] { "run.exe", "run.exe.lnk" }, Children(P("sub2")));
			Assert.Equal("x", File.ReadAllText(P("sub2", "run.exe.lnk")));
		}

		[Fact]
		public void ListMenuActionsChangeTheDiskTreeAndList()
		{
			File.WriteAllText(P("sub2", "run.exe"), "x");
			OpenFolder("*");
			DoubleClick(P("sub2"));

			Select("e.dat");
			Menu("変更MToolStripMenuItem2_Click", false);
			Edit(form.listView1, "g.dat");
			Assert.Equal(new[] { "g.dat", "run.exe" }, Disk("sub2"));
			Assert.Equal(new[] { "g.dat", "run.exe" }, Children(P("sub2")));

			// copy and paste twice into the same folder: the names RenameToCopy gives
			Select("g.dat");
			Menu("コピーCToolStripMenuItem2_Click", false);
			Select();
			Menu("貼付PToolStripMenuItem2_Click", false);
			// a file row chosen: the paste goes into the shown folder
			Select("run.exe");
			Menu("貼付PToolStripMenuItem2_Click", false);
			var names = new[] { "g.dat", "run.exe", CopyOf("g.dat"), CopyOf("g.dat", 2) }.OrderBy(x => x).ToArray();
			Assert.Equal(names, Disk("sub2"));
			Assert.EndsWith("(8)", form.treeView1.GetRootNode().Text);
			Assert.Equal(names, Sorted());
			Assert.Equal(names, Children(P("sub2")));
			Assert.Equal("/sub2=" + string.Join(",", names), Map(0).Split(';').Last());

			Select("g.dat", CopyOf("g.dat"));
			Menu("ごみ箱RToolStripMenuItem2_Click", false);
			Assert.Equal(new[] { "run.exe", CopyOf("g.dat", 2) }.OrderBy(x => x), Disk("sub2"));
			Assert.True(File.Exists(Trash("files/" + CopyOf("g.dat"))));

			Select(CopyOf("g.dat", 2));
			Menu("削除RToolStripMenuItem2_Click", false);
			Assert.Single(asked);
			Assert.Equal(new[] { "run.exe" }, Disk("sub2"));
			Assert.Equal(new[] { "run.exe" }, Sorted());
			Assert.Equal(new[] { "run.exe" }, Children(P("sub2")));

			Select("run.exe");
			Menu("ショートカットSToolStripMenuItem_Click", false);
			Until(() => Listed().Contains("run.exe.lnk"), 5000);
			Assert.Equal(new[] { "run.exe", "run.exe.lnk" }, Sorted());
		}

		[Fact]
		public void DragAndDropMovesWithShiftAndCopiesWithCtrl()
		{
			OpenFolder("*");
			// the list's last row, a file, dropped on a tree folder with Shift: moved; a press in the
			// list's empty space and a click on a tree node afterwards leave the program running (an
			// exception there began the exit, whose save prompt is answered No)
			dialogs.Reply = text => DialogResult.No;
			Drag(Row("a.txt"), Node(P("sub1")), "shift");
			Point empty = form.listView1.PointToScreen(new Point(200, form.listView1.ClientSize.Height / 2)), node = Node(P("sub2"));
			Xdo(string.Format("mousemove {0} {1} click 1 sleep 0.5 mousemove {2} {3} click 1", empty.X, empty.Y, node.X, node.Y));
			Assert.Empty(dialogs.Messages);
			Assert.Equal(new[] { "a.txt", "c.txt", "deep" }, Disk("sub1"));
			Assert.Equal(new[] { "a.txt", "c.txt", "deep" }, Sorted());
			DoubleClick(P("sub1"));
			DoubleClick(P("sub2"));

			// a file of the tree dropped on the list (showing sub2) with Shift, crossing another
			// file's node on the way, as a hand does (there the tree refuses the drop): moved
			Point file = Node(P("sub2", "e.dat"));
			Drag(Node(P("sub1", "c.txt")), new Point(form.listView1.PointToScreen(new Point(200, 0)).X, file.Y), "shift", file);
			Assert.Equal(new[] { "a.txt", "deep" }, Disk("sub1"));
			Assert.Equal(new[] { "c.txt", "e.dat" }, Disk("sub2"));
			Assert.Equal(new[] { "c.txt", "e.dat" }, Sorted());
			Assert.Equal(new[] { "a.txt", "deep" }, Children(P("sub1")));
			Assert.Equal("=b.log;/sub1=a.txt;/sub1/deep=d.txt;/sub2=c.txt,e.dat", Map(0));

			// a file of the list dropped on a tree folder with Ctrl: copied
			Drag(Row("e.dat"), Node(P("sub1")), "ctrl");
			Assert.Equal(new[] { "a.txt", "deep", "e.dat" }, Disk("sub1"));
			Assert.Equal(new[] { "c.txt", "e.dat" }, Disk("sub2"));
			Assert.Equal(new[] { "a.txt", "deep", "e.dat" }, Children(P("sub1")));
			Assert.Equal("=b.log;/sub1=a.txt,e.dat;/sub1/deep=d.txt;/sub2=c.txt,e.dat", Map(0));
			Assert.EndsWith("(6)", form.treeView1.GetRootNode().Text);

			// a folder of the tree dropped on another with Shift: moved with its index
			Drag(Node(P("sub1")), Node(P("sub2")), "shift");
			Assert.False(Directory.Exists(P("sub1")));
			Assert.Equal(new[] { "d.txt" }, Disk("sub2", "sub1", "deep"));
			Assert.Equal("=b.log;/sub2=c.txt,e.dat;/sub2/sub1=a.txt,e.dat;/sub2/sub1/deep=d.txt", Map(0));
			Assert.Equal(new[] { "b.log", "sub2" }, Children(root));
			Assert.Contains("sub1", Children(P("sub2")));
		}

		[Fact]
		public void WatcherShowsFilesRenamedAndDeletedOutside()
		{
			OpenFolder("*");
			DoubleClick(P("sub2"));
			// an outside rename (mv renames; Mono's own File.Move links and unlinks)
			Process.Start("mv", "\"" + P("sub2", "e.dat") + "\" \"" + P("sub2", "f.dat") + "\"").WaitForExit();
			Until(() => Listed().Contains("f.dat"), 5000);
			Assert.Equal(new[] { "f.dat" }, Listed());
			Assert.Equal(new[] { "f.dat" }, Children(P("sub2")));
			Assert.EndsWith("/sub2=f.dat", Map(0));
			File.Delete(P("sub2", "f.dat"));
			Until(() => Listed().Length == 0, 5000);
			Assert.Empty(Children(P("sub2")));
			Assert.EndsWith("/sub2=", Map(0));
		}

		[Fact]
		public void ExitSavesTheChangedListBehindAProgressDialog()
		{
			OpenFolder("*");
			DoubleClick(P("sub2"));
			Click(P("sub2"));
			Menu("新規作成NToolStripMenuItem_Click", false);
			Edit(form.listView1, "made");
			bool progress = false;
			timer.Tick += (s, e) => progress |= Application.OpenForms.OfType<MyProgressDlg>().Any();
			string lst = P("exit.lst");
			dialogs.FileName = lst;
			Form1.maxresults = 41;
			Ui.Call(form, "終了XToolStripMenuItem_Click", null, EventArgs.Empty);
			Until(() => form.IsDisposed, 10000);
			Assert.True(progress);
			Assert.Contains("#" + P("sub2", "made") + "#", File.ReadAllText(lst));
			Assert.Empty(Application.OpenForms.OfType<MyProgressDlg>());
			Properties.Settings.Default.Reload();
			Assert.Equal(41, (int)Properties.Settings.Default["MaxResult"]);
		}

		[Fact]
		public void RefusedActionsLeaveTheDiskAsItWas()
		{
			OpenFolder("*");
			DoubleClick(P("sub1"));
			// no new folder in a file
			Click(P("sub1", "c.txt"));
			Menu("新規作成NToolStripMenuItem_Click", false);
			Assert.Single(dialogs.Messages);
			Assert.Equal(new[] { "c.txt", "deep" }, Disk("sub1"));
			// no rename onto an existing name; the editor opens again
			Menu("名前変更MToolStripMenuItem_Click", false);
			Edit(form.treeView1, "deep");
			Assert.Equal(2, dialogs.Messages.Count);
			Assert.Equal(new[] { "c.txt", "deep" }, Disk("sub1"));
			Assert.True(form.treeView1.GetItemId(P("sub1", "c.txt")).IsEditing);
			form.treeView1.GetItemId(P("sub1", "c.txt")).EndEdit(true);
			// Remove File answered No
			answer = DialogResult.No;
			Select("c.txt");
			Menu("削除RToolStripMenuItem2_Click", false);
			Assert.Single(asked);
			Assert.Equal(new[] { "c.txt", "deep" }, Disk("sub1"));
			Assert.Equal(new[] { "c.txt", "deep" }, Sorted());
			Assert.Contains("/sub1=c.txt;", Map(0));
			// a file deleted outside an unwatched folder: its rename fails, and the watching goes on
			DoubleClick(P("sub2"));
			DoubleClick(P("sub1"));
			Click(P("sub2", "e.dat"));
			Menu("名前変更MToolStripMenuItem_Click", false);
			File.Delete(P("sub2", "e.dat"));
			Edit(form.treeView1, "f.dat");
			Assert.False(File.Exists(P("sub2", "f.dat")));
			File.WriteAllText(P("sub1", "x.txt"), "x");
			Until(() => Listed().Contains("x.txt"), 5000);
			Assert.Contains("x.txt", Listed());
		}

		[Fact]
		public void FoldersDraggedOutOfTheWindowLeaveTheIndex()
		{
			// a filtered list exists
			OpenFolder("*.txt");
			// both folders moved away by the drop target, as FileList's drag start records them
			string away = P("..", Path.GetFileName(root) + "-away");
			Directory.CreateDirectory(away);
			try
			{
				Form1.dragsrc = 2;
				Form1.dragsrcDir = root;
				Form1.draglist = new List<string> { P("sub1"), P("sub2") };
				Directory.Move(P("sub1"), Path.Combine(away, "sub1"));
				Directory.Move(P("sub2"), Path.Combine(away, "sub2"));
				form.listView1.DragOut();
				Assert.Equal("=a.txt,b.log", Map(0));
			}
			finally
			{
				Directory.Delete(away, true);
			}
		}

		// ---- rules

		[Fact]
		public void RenameToCopyTakesTheFirstFreeCopyName()
		{
			form = Ui.Open();
			int lang = Form1.org_lang;
			try
			{
				Form1.org_lang = 0;
				Assert.Equal("コピー ～ a.txt", form.treeView1.RenameToCopy(root, "a.txt"));
				Form1.org_lang = 1;
				Assert.Equal("copy ~ a.txt", form.treeView1.RenameToCopy(root, "a.txt"));
				// a file or a folder of the name counts as taken
				File.WriteAllText(P("copy ~ a.txt"), "");
				Directory.CreateDirectory(P("copy (2) ~ a.txt"));
				Assert.Equal("copy (3) ~ a.txt", form.treeView1.RenameToCopy(root, "a.txt"));
			}
			finally
			{
				Form1.org_lang = lang;
			}
		}

		[Fact]
		public void IsFileExistTellsWhetherAFileMayGoThere()
		{
			OpenFolder("*");
			var lv = form.listView1;
			Assert.Equal(0, lv.IsFileExist(P("sub2"), "new.txt"));
			Assert.Equal(1, lv.IsFileExist(P("sub2"), "e.dat"));
			// gone from the disk but still in the index
			File.Delete(P("sub2", "e.dat"));
			Assert.Equal(1, lv.IsFileExist(P("sub2"), "e.dat"));
			// a folder of the name blocks it, with a message
			Assert.Equal(2, lv.IsFileExist(root, "sub1"));
			Assert.Single(dialogs.Messages);
		}

		[Fact]
		public void IsFolderMovedCarriesTheIndexToTheNewFolder()
		{
			OpenFolder("*");
			// the drop handlers stop the watcher before the shell works
			form.StopWatcher();
			var lv = form.listView1;
			Form1.moveFile = 1;
			lv.ClearMdMap();
			Assert.True(lv.ReadWriteFolder(false, P("sub1"), P("sub2", "sub1")));
			Directory.Move(P("sub1"), P("sub2", "sub1"));
			Assert.True(lv.IsFolderMoved(P("sub1"), P("sub2", "sub1")));
			Assert.Equal("=a.txt,b.log;/sub2=e.dat;/sub2/sub1=c.txt;/sub2/sub1/deep=d.txt", Map(0));
			Assert.Equal(new[] { "a.txt", "b.log", "sub2" }, Children(root));
			Assert.DoesNotContain("sub1", Listed());
		}

		[Fact]
		public void IsFolderMovedKeepsFilesLeftBehindUnderTheSource()
		{
			OpenFolder("*");
			// the drop handlers stop the watcher before the shell works
			form.StopWatcher();
			var lv = form.listView1;
			Form1.moveFile = 1;
			lv.ClearMdMap();
			lv.ReadWriteFolder(false, P("sub1"), P("sub2", "sub1"));
			// only c.txt was moved; deep/d.txt stayed
			Directory.CreateDirectory(P("sub2", "sub1", "deep"));
			File.Move(P("sub1", "c.txt"), P("sub2", "sub1", "c.txt"));
			Assert.False(lv.IsFolderMoved(P("sub1"), P("sub2", "sub1")));
			Assert.Equal("=a.txt,b.log;/sub1=;/sub1/deep=d.txt;/sub2=e.dat;/sub2/sub1=c.txt;/sub2/sub1/deep=", Map(0));
		}

		[Fact]
		public void DropEffectFollowsShiftAndCtrl()
		{
			form = Ui.Open();
			Func<int, DragDropEffects, DragDropEffects> effect = (keys, allowed) =>
				form.GetDndEffects(new DragEventArgs(null, keys, 0, 0, allowed, DragDropEffects.None));
			Assert.Equal(DragDropEffects.Copy, effect(8, DragDropEffects.All));
			Assert.Equal(0, Form1.moveFile);
			Assert.Equal(DragDropEffects.Move, effect(4, DragDropEffects.All));
			Assert.Equal(1, Form1.moveFile);
			Assert.Equal(DragDropEffects.Move, effect(0, DragDropEffects.All));
			// Ctrl where only moving is allowed moves; nothing allowed, nothing done
			Assert.Equal(DragDropEffects.Move, effect(8, DragDropEffects.Move));
			Assert.Equal(DragDropEffects.None, effect(8, DragDropEffects.Link));
		}
	}
}
