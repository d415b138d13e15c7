using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace CatchFileII.Tests
{
	/// <summary>
	/// A folder of a dozen text files indexed once with the real mknmz (through stubs/mknmz.bat),
	/// and helpers that answer the dialogs the Namazu jobs open on their own threads.
	/// </summary>
	static class Nmz
	{
		public static readonly string Root = Path.Combine(Path.GetTempPath(), "nmz" + Guid.NewGuid().ToString("N").Substring(0, 8));
		public static readonly string Data = Path.Combine(Root, "data");
		// with a space, as folder names often have: namazu must get it as one argument
		public static readonly string Index = Path.Combine(Root, "nmz idx");

		static Nmz()
		{
			// a0-a9 hold apple and banana; sub/ holds the two derivatives of apple, both with cherry
			Directory.CreateDirectory(Path.Combine(Data, "sub"));
			// Debian's mknmz cannot write into a folder with a space: the index is made beside it
			// and moved there, its status naming the new folder
			string made = Path.Combine(Root, "idx");
			Directory.CreateDirectory(made);
			for (int i = 0; i < 10; i++)
				File.WriteAllText(Path.Combine(Data, "a" + i + ".txt"), "apple banana note" + i + "\n");
			File.WriteAllText(Path.Combine(Data, "sub", "p1.txt"), "applepie cherry\n");
			File.WriteAllText(Path.Combine(Data, "sub", "p2.txt"), "pineapple cherry banana\n");
			var p = Process.Start(new ProcessStartInfo("mknmz.bat", string.Format("--output-dir=\"{0}\" \"{1}\"", made, Data))
				{ UseShellExecute = false, RedirectStandardOutput = true });
			p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			Directory.Move(made, Index);
			string status = Path.Combine(Index, "NMZ.status");
			File.WriteAllText(status, File.ReadAllText(status).Replace(made, Index));
		}

		/// <summary>Polls the UI until the condition holds (at most 30 s).</summary>
		public static bool Wait(Func<bool> done)
		{
			for (int i = 0; i < 600 && !done(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(50);
			}
			Application.DoEvents();
			return done();
		}

		/// <summary>
		/// While the result lives, every dialog that appears is given to answer once, on its own
		/// thread; one it leaves (returns false) gets Yes or OK. Captions keeps their titles.
		/// </summary>
		public sealed class Answer : IDisposable
		{
			public readonly List<string> Captions = new List<string>();
			readonly List<Form> seen = new List<Form>();
			readonly System.Threading.Timer timer;

			public Answer(Func<Form, bool> answer)
			{
				timer = new System.Threading.Timer(_ =>
				{
					lock (seen)
					{
						foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
						{
							if (f is Form1 || !f.Visible || seen.Contains(f))
								continue;
							seen.Add(f);
							Captions.Add(f.Text);
							f.BeginInvoke((Action)(() => { if (!answer(f)) Click(f, "Yes", "OK"); }));
						}
					}
				}, null, 100, 100);
			}

			public void Dispose()
			{
				timer.Dispose();
			}
		}

		public static void Click(Form f, params string[] texts)
		{
			f.Controls.OfType<Button>().First(b => texts.Contains(b.Text)).PerformClick();
		}

		/// <summary>Search > Open NMZ Index with the test's index chosen in OpenNmzDlg.</summary>
		public static void OpenIndex(Form1 form)
		{
			using (new Answer(f =>
			{
				if (!(f is OpenNmzDlg))
					return false;
				Ui.Field<ComboBox>(f, "comboBox1").Text = Index;
				Ui.Field<Button>(f, "button2").PerformClick();
				return true;
			}))
			{
				Ui.Call(form, "NMZインデックスを開くOToolStripMenuItem_Click", null, EventArgs.Empty);
				Assert.True(Wait(() => Form1.searchmode == 2 && Form1.totalfiles[0] > 0 && !form.toolStripButton[0].Enabled));
			}
		}

		/// <summary>Types the query in the search bar and presses the Search button.</summary>
		public static void Search(Form1 form, string query)
		{
			Ui.Field<ToolStripComboBox>(form, "toolStripComboBox2").Text = query;
			Ui.Call(form, "toolStripButton28_Click", null, EventArgs.Empty);
			Assert.True(Wait(() => !form.toolStripButton[0].Enabled && form.toolStripButton[28].Enabled));
		}

		public static string Status(Form1 form)
		{
			return Ui.Field<ToolStripStatusLabel>(form, "toolStripStatusLabel1").Text;
		}

		/// <summary>The hit page InfoWindow built, with its character references decoded.</summary>
		public static string Page(Form1 form)
		{
			return System.Net.WebUtility.HtmlDecode((string)Ui.Call(form.webBrowser1, "GetInfoText"));
		}

		public static string[] Rows(ListView list)
		{
			return list.Items.Cast<ListViewItem>().Select(x => x.Text + " " + x.SubItems[1].Text).ToArray();
		}
	}

	public class Namazu
	{
		[Fact]
		public void MakeIndexWritesTheIndexAndEndsTheRun()
		{
			string idx = Path.Combine(Nmz.Root, "idx15");
			var form = Ui.Open();
			try
			{
				using (var answer = new Nmz.Answer(f =>
				{
					if (!(f is MakeIndexDlg))
						return false;
					Ui.Field<ComboBox>(f, "comboBox1").Text = Path.Combine(Nmz.Data, "sub");
					Ui.Field<ComboBox>(f, "comboBox2").Text = idx;
					Ui.Field<Button>(f, "button3").PerformClick();
					return true;
				}))
				{
					Ui.Call(form, "インデックス作成MToolStripMenuItem_Click", null, EventArgs.Empty);
					// two files only: the run must end on the end of mknmz's output
					Assert.True(Nmz.Wait(() => Nmz.Status(form).Contains("completed")));
				}
				Assert.True(File.Exists(Path.Combine(idx, "NMZ.status")));
				Assert.Contains("2 files are found to be indexed.", form.richTextBox1.Text);
				Assert.False(form.toolStripButton[0].Enabled);
				Assert.Equal(0, Ui.Field<ToolStripProgressBar>(form, "toolStripProgressBar1").Value);
			}
			finally
			{
				form.Dispose();
			}
		}

		[Fact]
		public void OpenIndexShowsItsFilesInKeywordMode()
		{
			var form = Ui.Open();
			try
			{
				Nmz.OpenIndex(form);
				Assert.Equal(Nmz.Data, Form1.dataDir);
				Assert.Contains(Nmz.Index, form.Text);
				Assert.Equal(12, Form1.totalfiles[0]);
				Assert.Equal(new[] { Nmz.Data, Path.Combine(Nmz.Data, "sub") }, form.sortedFileList.Get(0).Keys);
				Assert.True(Ui.Field<ToolStrip>(form, "toolStrip2").Enabled);
			}
			finally
			{
				form.Dispose();
			}
		}

		[Fact]
		public void OpenIndexAtStartWhenImportModeIs2()
		{
			Properties.Settings.Default["NMZIndex"] = Nmz.Index;
			Properties.Settings.Default.Save();
			Form1 form = null;
			try
			{
				form = Ui.Open(2);
				Assert.True(Nmz.Wait(() => Form1.searchmode == 2 && Form1.totalfiles[0] == 12));
			}
			finally
			{
				Properties.Settings.Default["ImportMode"] = 0;
				Properties.Settings.Default.Save();
				if (form != null)
					form.Dispose();
			}
		}

		[Fact]
		public void FullTextSearchShowsHitPagesAndOpensAHit()
		{
			var form = Ui.Open();
			try
			{
				Nmz.OpenIndex(form);
				Form1.maxresults = 5;
				Nmz.Search(form, "banana");
				Assert.Equal(11, Form1.totalfiles[1]);
				Assert.Equal(new[] { "p2.txt" }, form.sortedFileList.Get(1)[Path.Combine(Nmz.Data, "sub")]);
				string page = Nmz.Page(form);
				Assert.Contains("doc#4", page);
				Assert.DoesNotContain("doc#5", page);
				Assert.Contains("現在のリスト:1 - 5 / 総数：11", page);
				Ui.Call(form, "進むAToolStripMenuItem_Click", null, EventArgs.Empty);
				Assert.Contains("現在のリスト:6 - 10 / 総数：11", Nmz.Page(form));
				Ui.Call(form, "最終ページJToolStripMenuItem_Click", null, EventArgs.Empty);
				Assert.Contains("現在のリスト:11 - 11 / 総数：11", Nmz.Page(form));

				// the hit link of the last page opens its file
				string file = Regex.Match(Nmz.Page(form), "doc#0\"><B><font color=\"#0099cc\">(.*?)</font>").Groups[1].Value;
				var link = new WebBrowserNavigatingEventArgs(new Uri("file:///doc#0"), "");
				form.webBrowser1.webBrowser1_Navigating(form.webBrowser1, link);
				Assert.True(link.Cancel);
				Assert.Equal(file + " selected", Nmz.Status(form));
			}
			finally
			{
				form.Dispose();
			}
		}

		[Fact]
		public void DerivativeAndRelatedSearchesListTheirWords()
		{
			var form = Ui.Open();
			try
			{
				Nmz.OpenIndex(form);
				var type = Ui.Field<ToolStripComboBox>(form, "toolStripComboBox1");
				using (new Nmz.Answer(f => false))
				{
					type.SelectedIndex = 1;
					Nmz.Search(form, "apple");
					Assert.True(Nmz.Wait(() => form.listView2.Items.Count == 2));
					Assert.Equal(new[] { "applepie 1", "pineapple 1" }, Nmz.Rows(form.listView2));

					type.SelectedIndex = 2;
					Nmz.Search(form, "banana");
					Assert.True(Nmz.Wait(() => form.listView3.Items.Count == 2));
					Assert.Equal(new[] { "applepie 0", "pineapple 1" }, Nmz.Rows(form.listView3));
				}
			}
			finally
			{
				form.Dispose();
			}
		}

		[Fact]
		public void GetKeywordsListsWordsWithEnoughHitsAndExportsThem()
		{
			string kwd = Path.Combine(Nmz.Root, "survey.kwd");
			var form = Ui.Open();
			try
			{
				Nmz.OpenIndex(form);
				using (new Nmz.Answer(f =>
				{
					if (f is NumericDlg)
					{
						Ui.Field<NumericUpDown>(f, "numericUpDown1").Value = 10;
						Ui.Field<Button>(f, "button1").PerformClick();
						return true;
					}
					if (f.GetType().Name != "DialogForm")
						return false;
					// Mono's save dialog: the file name box, then Save
					f.Controls.OfType<ComboBox>().First(c => c.Text.StartsWith("*")).Text = kwd;
					Nmz.Click(f, "Save");
					return true;
				}))
				{
					Ui.Call(form, "検索語抽出GToolStripMenuItem_Click", null, EventArgs.Empty);
					Assert.True(Nmz.Wait(() => File.Exists(kwd) && Nmz.Status(form).Contains(kwd)));
				}
				// apple 10, banana 11 and the file names' "txt" 12: every row keeps its count
				Assert.Equal(new[] { "apple 10", "banana 11", "txt 12" }, Nmz.Rows(form.listView2));
				Assert.Equal(new[] { "apple\t10", "banana\t11", "txt\t12" }, File.ReadAllLines(kwd));
			}
			finally
			{
				form.Dispose();
			}
		}
	}
}
