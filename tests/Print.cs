using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace CatchFileII.Tests
{
	/// <summary>Page Setup, Print Preview and Print on the File, HexCode, Text, Image and keyword tabs.</summary>
	public class Print : IDisposable
	{
		readonly string dir = Path.Combine(Path.GetTempPath(), "print-" + Guid.NewGuid().ToString("N"));
		readonly Form1 form;

		public Print()
		{
			Directory.CreateDirectory(dir);
			form = Ui.Open();
		}

		public void Dispose()
		{
			form.Dispose();
			Directory.Delete(dir, true);
		}

		/// <summary>Where each page of the last Preview stopped: a character offset on the Text tab, a row elsewhere.</summary>
		readonly List<int> reached = new List<int>();

		/// <summary>
		/// Runs File > Print Preview on the tab, takes the document the preview shows and prints
		/// it again to a preview controller, as the preview's own Print button does.
		/// </summary>
		PreviewPageInfo[] Preview(TabPage tab)
		{
			Ui.Field<TabControl>(form, "tabControl1").SelectedTab = tab;
			PrintDocument doc = null;
			var closer = WhenShown(() => {
				var dlg = Ui.Field<PrintPreviewDialog>(form, "previewDlg");
				// done once the preview, seen, has closed: a Close while it is still opening may be lost
				if (dlg == null || !dlg.Visible) return doc != null;
				doc = dlg.Document;
				dlg.Close();
				return false;
			});
			Ui.Call(form, "印刷プレビューVToolStripMenuItem_Click", null, EventArgs.Empty);
			closer.Dispose();
			var controller = new PreviewPrintController();
			doc.PrintController = controller;
			reached.Clear();
			doc.PrintPage += (s, e) => reached.Add(Ui.Field<int>(form, "linecount"));
			doc.Print();
			return controller.GetPreviewPageInfo();
		}

		/// <summary>Runs the step from the modal loop of the dialog the next call opens, until it returns true.</summary>
		static System.Windows.Forms.Timer WhenShown(Func<bool> step)
		{
			var timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += (s, e) => { if (step()) timer.Dispose(); };
			timer.Start();
			return timer;
		}

		static void Wait(Func<bool> done)
		{
			for (int i = 0; i < 400 && !done(); i++) {
				Application.DoEvents();
				Thread.Sleep(25);
			}
			Application.DoEvents();
		}

		static int Ink(Image page)
		{
			using (var b = new Bitmap(page)) {
				int n = 0;
				for (int y = 0; y < b.Height; y += 2)
					for (int x = 0; x < b.Width; x += 2) {
						var c = b.GetPixel(x, y);
						if (c.A > 0 && (c.R < 200 || c.G < 200 || c.B < 200)) n++;
					}
				return n;
			}
		}

		string TextFile(int lines)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < lines; i++) sb.AppendLine("line " + i + " the quick brown fox jumps over the lazy dog");
			string file = Path.Combine(dir, "a.txt");
			File.WriteAllText(file, sb.ToString());
			return file;
		}

		void LoadHex(string file)
		{
			Form1.binaryFile = file;
			form.StartHexview();
			Wait(() => form.dataGridView1.RowCount >= new FileInfo(file).Length / 16);
		}

		void ListFolder(int files)
		{
			for (int i = 0; i < files; i++) File.WriteAllText(Path.Combine(dir, "f" + i + ".dat"), "x");
			form.SetFileComboItems(0, dir);
			Form1.searchDir = dir;
			form.SetFileComboItems(3, "*");
			Set(form, "searchtype", 0);
			Ui.Call(form, "StartSearchFileThread", 2);
			Wait(() => form.listView1.Items.Count >= files);
		}

		/// <summary>The dialog the next call opens, once it shows.</summary>
		static void OnDialog(Action<Form> act)
		{
			WhenShown(() => {
				var dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
				if (dlg == null) return false;
				act(dlg);
				return true;
			});
		}

		static Control Find(Form dlg, string name)
		{
			return dlg.Controls.Find(name, true)[0];
		}

		/// <summary>Runs File > Print on the tab with "Print to file" and returns the PostScript of each page.</summary>
		List<string> PrintToFile(TabPage tab)
		{
			Ui.Field<TabControl>(form, "tabControl1").SelectedTab = tab;
			string file = Path.Combine(dir, "out.ps");
			OnDialog(dlg => {
				var settings = Ui.Field<PrintDialog>(form, "printDlg").PrinterSettings;
				settings.PrintToFile = true;
				settings.PrintFileName = file;
				dlg.DialogResult = DialogResult.OK;
			});
			Ui.Call(form, "印刷PToolStripMenuItem_Click", null, EventArgs.Empty);
			return File.ReadAllText(file).Split(new[] { "\n%%Page: " }, StringSplitOptions.None).Skip(1).ToList();
		}

		/// <summary>More than one page, each with drawing on it (a blank page's PostScript takes about 150 bytes).</summary>
		static void AssertDrawn(List<string> pages)
		{
			Assert.True(pages.Count > 1);
			Assert.All(pages, p => Assert.True(p.Length > 250));
		}

		static void Set(object target, string name, object value)
		{
			target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
		}

		[Fact]
		public void PreviewLaysOutEachTabsContentOnItsPages()
		{
			string text = TextFile(300);
			form.richTextBox1.AppendValue(4, text);
			var pages = Preview(form.tabPage4);
			Assert.True(pages.Length > 1);
			Assert.All(pages, p => Assert.True(Ink(p.Image) > 1000));

			LoadHex(text);
			pages = Preview(form.tabPage2);
			Assert.True(pages.Length > 1);
			Assert.All(pages, p => Assert.True(Ink(p.Image) > 1000));

			string png = Path.Combine(dir, "p.png");
			using (var bmp = new Bitmap(100, 60)) {
				using (var g = Graphics.FromImage(bmp)) g.Clear(Color.Red);
				bmp.Save(png);
			}
			form.pictureBox1.LoadImage(png);
			pages = Preview(form.tabPage5);
			Assert.Single(pages);
			using (var page = new Bitmap(pages[0].Image)) Assert.Equal(Color.Red.ToArgb(), page.GetPixel(120, 110).ToArgb());

			ListFolder(100);
			pages = Preview(form.tabPage1);
			Assert.Equal(2, pages.Length);
			Assert.True(Ink(pages[1].Image) > 1000);

			for (int i = 0; i < 100; i++) form.listView2.Items.Add(new ListViewItem(new[] { "word" + i, "" + i, "note" }));
			pages = Preview(form.tabPage7);
			Assert.Equal(2, pages.Length);
			Assert.True(Ink(pages[1].Image) > 1000);
		}

		[Fact]
		public void PageSetupTakesTheOrientationAndKeepsTheMargins()
		{
			OnDialog(dlg => {
				((RadioButton)Find(dlg, "radio_landscape")).Checked = true;
				((Button)Find(dlg, "button_ok")).PerformClick();
			});
			Ui.Call(form, "ページ設定UToolStripMenuItem_Click", null, EventArgs.Empty);

			Assert.True(Ui.Field<bool>(form, "landScape"));
			Assert.Equal(118, Ui.Field<int>(form, "leftMargin"));
			Assert.Equal(118, Ui.Field<int>(form, "bottomMargin"));
		}

		[Fact]
		public void PrintPutsTheContentOnEveryPage()
		{
			string text = TextFile(150);
			LoadHex(text);
			AssertDrawn(PrintToFile(form.tabPage2));

			form.richTextBox1.AppendValue(4, text);
			AssertDrawn(PrintToFile(form.tabPage4));

			ListFolder(100);
			AssertDrawn(PrintToFile(form.tabPage1));

			for (int i = 0; i < 100; i++) form.listView2.Items.Add(new ListViewItem(new[] { "word" + i, "" + i, "note" }));
			AssertDrawn(PrintToFile(form.tabPage7));
		}

		[Fact]
		public void LongTextIsSplitIntoPagesThatTogetherHoldAllOfIt()
		{
			// one paragraph with no line breaks, wider than a page and partly Japanese
			form.richTextBox1.Text = string.Concat(Enumerable.Repeat("長い段落 wraps across lines and pages ", 600));

			var pages = Preview(form.tabPage4);

			Assert.True(pages.Length > 2);
			for (int i = 1; i < reached.Count; i++) Assert.True(reached[i] > reached[i - 1]);
			Assert.Equal(form.richTextBox1.TextLength, reached.Last());
		}

		[Fact]
		public void LongListFillsEachPageAndPutsOnlyTheRestOnTheNext()
		{
			Action<int> fill = rows => {
				form.listView2.Items.Clear();
				for (int i = 0; i < rows; i++) form.listView2.Items.Add(new ListViewItem(new[] { "word" + i, "" + i, "note" }));
			};
			fill(200);
			var pages = Preview(form.tabPage7);
			int perPage = reached[0];
			Assert.Equal((200 + perPage - 1) / perPage, pages.Length);
			Assert.Equal(Enumerable.Range(1, pages.Length).Select(k => Math.Min(200, k * perPage)), reached);

			fill(perPage);
			Assert.Single(Preview(form.tabPage7));
			fill(perPage + 1);
			Assert.Equal(2, Preview(form.tabPage7).Length);
		}

		[Fact]
		public void FileListsRightEdgeClosesItsLastColumn()
		{
			// one time column hidden (Tool > Option), grid lines on (the view's Properties), A3 paper
			// (Page Setup) wide enough for the whole list
			Form1.timemode = 1;
			form.listView1.InitReportViewCols();
			form.listView1.GridLines = true;
			Set(form, "paperSize", new PaperSize("A3", 1169, 1654));
			ListFolder(3);

			var pages = Preview(form.tabPage1);

			// the vertical grid lines, read from a pixel row below the list's rows that crosses no
			// horizontal grid line
			using (var page = new Bitmap(pages[0].Image)) {
				int gray = Color.LightGray.ToArgb();
				var lines = Enumerable.Range(page.Height - 300, 100)
					.Select(y => Enumerable.Range(0, page.Width).Where(x => page.GetPixel(x, y).ToArgb() == gray).ToList())
					.First(row => row.Count < page.Width / 2);
				Assert.Equal(form.listView1.Columns.Count + 1, lines.Count);
				Assert.Equal(160, lines[lines.Count - 1] - lines[lines.Count - 2]);
			}
		}

	}
}
