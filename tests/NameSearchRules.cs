using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace CatchFileII.Tests
{
	/// <summary>The rules the name search rests on: the name matcher, the .lst reader and writer.</summary>
	public class NameSearchRules : NameSearchBase
	{
		static readonly List<string> names = new List<string> { "Readme.txt", "readme.md", "notes.txt", "data.csv", "a.tar.gz", "Makefile" };

		string[] Hits(string pattern, bool regex, bool matchcase = false)
		{
			if (form == null) form = Ui.Open();
			Form1.filecomboitems[3].Insert(0, pattern);
			Form1.matchcase = matchcase;
			return (regex ? form.RegularHitList(names) : form.OrdinaryHitList(names)).OrderBy(x => x).ToArray();
		}

		[Theory]
		[InlineData("{readme.txt}", "Readme.txt")]          // exact name
		[InlineData("{readme}", "Readme.txt readme.md")]    // exact name without extension
		[InlineData(".txt", "notes.txt Readme.txt")]        // extension
		[InlineData("read*", "readme.md Readme.txt")]       // prefix
		[InlineData("*", "a.tar.gz data.csv Makefile notes.txt readme.md Readme.txt")]   // all
		[InlineData("*me", "readme.md Readme.txt")]         // end of the name without extension
		[InlineData("*.gz", "a.tar.gz")]                    // end of the whole name
		[InlineData("*ta*", "a.tar.gz data.csv")]           // anywhere
		[InlineData("ake", "Makefile")]                     // anywhere, no wildcard
		[InlineData("readme or data", "data.csv readme.md Readme.txt")]
		[InlineData("readme and .md", "readme.md")]
		[InlineData(".txt not notes", "Readme.txt")]
		public void WildcardPatterns(string pattern, string expected)
		{
			Assert.Equal(expected.Split(' ').OrderBy(x => x), Hits(pattern, false));
		}

		[Fact]
		public void MatchCaseKeepsTheCase()
		{
			Assert.Equal(new[] { "Readme.txt" }, Hits("R*", false, true));
			Assert.Equal(new[] { "Readme.txt" }, Hits("^R", true, true));
		}

		[Theory]
		[InlineData(@"^read.*\.(md|txt)$", "readme.md Readme.txt")]
		[InlineData("[", "")]   // a bad expression hits nothing
		public void RegularExpressions(string pattern, string expected)
		{
			Assert.Equal(expected.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).OrderBy(x => x), Hits(pattern, true));
		}

		[Fact]
		public void FoldersAndFilesAreBothSearchedByName()
		{
			form = Ui.Open();
			dialogs.Fill(root, "deep", false, 1);
			Menu("検索フォルダを開くTToolStripMenuItem_Click");
			// the folder named deep hits with all its files; its parents are kept for the tree
			Assert.Equal("=;/sub1=;/sub1/deep=d.txt", Map(1));
		}

		[Fact]
		public void AWrongFolderKeepsTheDialogOpenForACorrection()
		{
			form = Ui.Open();
			bool stayed = false;
			var later = new Timer { Interval = 2000 };
			dialogs.Search.Enqueue(dlg => {
				var dir = Ui.Field<ComboBox>(dlg, "comboBox1");
				var ok = Ui.Field<Button>(dlg, "button2");
				dir.Text = P("missing");
				Ui.Field<ComboBox>(dlg, "comboBox2").Text = "*.log";
				// a real click: Mono closes a dialog at once on its button's DialogResult
				var at = ok.PointToScreen(new System.Drawing.Point(ok.Width / 2, ok.Height / 2));
				System.Diagnostics.Process.Start("xdotool", string.Format("mousemove {0} {1} click 1", at.X, at.Y));
				later.Tick += (s, e) => {
					later.Stop();
					stayed = dlg.Visible && dir.Text == P("missing");
					dir.Text = root;
					ok.PerformClick();
				};
				later.Start();
			});
			Menu("検索フォルダを開くTToolStripMenuItem_Click");
			Assert.True(stayed);
			Assert.Single(dialogs.Messages);
			Assert.Equal("=b.log", Map(1));
		}

		[Fact]
		public void GzipListLoadsLikeText()
		{
			string lst = P("saved.lst");
			string text = string.Join("\n", "#rootDir#" + root, "#" + P("sub1") + "#60", "c.txt", "#" + P("sub1", "deep") + "#", "d.txt", "##", "#endOfData#");
			using (var gz = new GZipStream(File.Create(lst), CompressionMode.Compress))
			{
				byte[] b = Encoding.GetEncoding("Shift_JIS").GetBytes(text);
				gz.Write(b, 0, b.Length);
			}
			form = Ui.Open();
			dialogs.Fill(lst, "*");
			Menu("リスト読込LToolStripMenuItem_Click");
			Assert.Contains("/sub1=c.txt;/sub1/deep=d.txt", Map(0));
			long y1970 = new DateTime(1970, 1, 1).Ticks;
			Assert.Equal(y1970 + 600000000, form.sortedFileList.GetDateList()[P("sub1")]);
			Assert.Equal(y1970, form.sortedFileList.GetDateList()[P("sub1", "deep")]);
			Assert.Equal(1, Form1.savetype);
		}

		[Fact]
		public void AFileThatIsNoListIsRefused()
		{
			string lst = P("other.lst");
			File.WriteAllText(lst, "#comment\nc.txt\n");
			form = Ui.Open();
			dialogs.Fill(lst, "*");
			Menu("リスト読込LToolStripMenuItem_Click");
			Assert.Single(dialogs.Messages);
			Assert.DoesNotContain("c.txt", Map(0));
		}

		[Fact]
		public void SavedFoldersKeepTheirOwnDates()
		{
			OpenFolder("*");
			// distinct dates, so a date written for the wrong folder shows
			var dates = form.sortedFileList.GetDateList();
			dates[P("sub1")] = 1;
			dates[P("sub1", "deep")] = 2;
			dates[P("sub2")] = 3;
			// a folder made outside enters the index through the watcher, without a date
			Directory.CreateDirectory(P("aaa"));
			Until(() => form.sortedFileList.ContainsKey(0, P("aaa")), 5000);
			Assert.False(form.sortedFileList.GetDateList().ContainsKey(P("aaa")));
			// a folder renamed, as the tree's editor does: it and its subfolder keep their dates
			form.listView1.RenameFile(false, 1, root, "sub1", "zz");
			dates = form.sortedFileList.GetDateList();
			Assert.Equal(1, dates[P("zz")]);
			Assert.Equal(2, dates[P("zz", "deep")]);
			string lst = root + ".lst";
			try
			{
				dialogs.FileName = lst;
				Menu("リスト保存SToolStripMenuItem_Click", false);
				Until(() => !Form1.newThread[0].IsAlive);
				var headers = File.ReadAllLines(lst).Where(x => x.StartsWith("#" + P())).ToArray();
				Assert.Contains("#" + P("zz") + "#1", headers);
				Assert.Contains("#" + P("zz", "deep") + "#2", headers);
				Assert.Contains("#" + P("sub2") + "#3", headers);
			}
			finally
			{
				File.Delete(lst);
			}
		}
	}
}
