using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace CatchFileII.Tests
{
	/// <summary>Opening files and the hex, text, image and HTML views, then the rules they rest on.</summary>
	public class Viewers : IDisposable
	{
		readonly string dir = Path.Combine(Path.GetTempPath(), "viewers-" + Guid.NewGuid().ToString("N"));
		readonly Form1 form;
		readonly TabControl tabs;
		readonly System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 };
		Action<Form> onDialog = dlg => Click(dlg, "Yes", "OK");

		public Viewers()
		{
			Directory.CreateDirectory(dir);
			form = Ui.Open();
			tabs = Ui.Field<TabControl>(form, "tabControl1");
			// Message boxes and FileTypeDlg are modal: they are answered while the handler waits.
			answer.Tick += (s, e) => {
				Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
				if (dlg != null) onDialog(dlg);
			};
			answer.Start();
		}

		public void Dispose()
		{
			answer.Stop();
			// retrievemode is static and read by every later open
			Form1.retrievemode = 0;
			form.Dispose();
			Directory.Delete(dir, true);
		}

		static void Click(Form dlg, params string[] texts)
		{
			dlg.Controls.OfType<Button>().First(b => texts.Contains(b.Text)).PerformClick();
		}

		static void Pump(Func<bool> done)
		{
			var end = DateTime.Now.AddSeconds(10);
			while (!done() && DateTime.Now < end) {
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		string Make(string name, byte[] bytes)
		{
			string path = Path.Combine(dir, name);
			File.WriteAllBytes(path, bytes);
			return path;
		}

		string Make(string name, string text) => Make(name, Encoding.ASCII.GetBytes(text));

		// A file dropped on the HexCode tab, which shows while it is loaded.
		void Drop(string path)
		{
			tabs.SelectedTab = form.tabPage2;
			var e = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
			Ui.Call(form, "tabPage2_DragEnter", form.tabPage2, e);
			Ui.Call(form, "tabPage2_DragDrop", form.tabPage2, e);
			Application.DoEvents();
		}

		void Menu(string handler) => Ui.Call(form, handler, null, EventArgs.Empty);

		string[] HexLines => form.richTextBox2.Text.Split('\n');

		// ---- one test per job ----

		[Fact]
		public void J9_DoubleClickedTextFileShowsInTextTab()
		{
			Make("a.txt", "first line\r\nsecond line\r\n");
			form.listView1.LoadFile(1, dir, "a.txt");
			Assert.Same(form.tabPage4, tabs.SelectedTab);
			Assert.Equal(new[] { "first line", "second line" }, form.richTextBox1.Lines.Take(2));
		}

		[Fact]
		public void J10_DroppedFileFillsHexGridWithOffsetsAndText()
		{
			Drop(Make("d.bin", "0123456789abcdefghij\0\n"));
			Assert.Same(form.tabPage2, tabs.SelectedTab);
			var grid = form.dataGridView1;
			Assert.Equal(2, grid.RowCount);
			Assert.Equal("00000010", grid.Rows[1].HeaderCell.Value);
			Assert.Equal(new[] { "67", "68", "69", "6A", "00", "0A", "" }, Enumerable.Range(0, 7).Select(c => grid[c, 1].Value));
			Assert.Equal(new[] { "0123456789abcdef", "ghij.." }, HexLines);
			// Mono draws a cell's text only when a line of its font fits the row, less 4 pixels
			Assert.True(grid.RowsDefaultCellStyle.Font.GetHeight() <= grid.RowTemplate.Height - 4);
			Assert.True(grid.RowHeadersDefaultCellStyle.Font.GetHeight() <= grid.RowTemplate.Height - 2);
		}

		[Fact]
		public void J11_ReplaceAllThenSaveWritesTheEditedText()
		{
			string path = Make("a.txt", "one cat\ntwo cats\n");
			form.listView1.LoadFile(1, dir, "a.txt");
			Menu("文字置換RToolStripMenuItem_Click");
			var dlg = Ui.Field<FindReplaceDlg>(form, "freplaceDlg");
			dlg.textBox1.Text = "cat";
			Ui.Field<TextBox>(dlg, "textBox2").Text = "dog";
			Ui.Field<Button>(dlg, "button4").PerformClick();
			dlg.Close();
			// in UTF-8, as Edit > Encode sets it: saved with no byte order mark
			Form1.charEncode[1] = 4;
			Menu("上書保存SToolStripMenuItem_Click");
			Form1.charEncode[1] = 0;
			Assert.StartsWith("one dog\ntwo dogs\n", Encoding.ASCII.GetString(File.ReadAllBytes(path)));
		}

		[Fact]
		public void J12_ZoomedImageIsSavedAtTheNewSize()
		{
			string path = Path.Combine(dir, "c.png");
			using (var bmp = new Bitmap(40, 30)) bmp.Save(path);
			form.listView1.LoadFile(1, dir, "c.png");
			Assert.Same(form.tabPage5, tabs.SelectedTab);
			Menu("画像拡大IToolStripMenuItem_Click");
			Menu("画像拡大IToolStripMenuItem_Click");
			Menu("上書保存SToolStripMenuItem_Click");
			using (var saved = new Bitmap(path)) Assert.Equal(new Size(48, 36), saved.Size);
			// overwrite answered No: the file watching goes on
			form.StartWatcher(dir);
			onDialog = dlg => Click(dlg, "No");
			Menu("上書保存SToolStripMenuItem_Click");
			Assert.NotNull(Ui.Field<FileSystemWatcher>(form, "watcher"));
		}

		[Fact]
		public void J13_HtmlFileOpensInHtmlTabAndGoAddsTheAddress()
		{
			string page = Make("e.html", "<html><body>page</body></html>");
			form.listView1.LoadFile(1, dir, "e.html");
			Assert.Same(form.tabPage3, tabs.SelectedTab);
			Assert.Equal(page, form.webCombobox0.Text);
			form.webCombobox0.Text = Make("f.html", "<html></html>");
			Ui.Call(form, "webButton0_Click", null, EventArgs.Empty);
			Assert.Equal(new object[] { Path.Combine(dir, "f.html"), page }, form.webCombobox0.Items.Cast<object>());
		}

		// ---- rules ----

		[Fact]
		public void FileOpenAsksHowAndTheHexChoiceOpensTheHexView()
		{
			Make("a.txt", "text");
			onDialog = dlg => {
				Ui.Field<RadioButton>(dlg, "radioButton5").Checked = true;
				Click(dlg, "OK");
			};
			// File > Open (FileList.OpenFile, MyTreeView.FileOpen) opens with flag 0
			form.listView1.LoadFile(0, dir, "a.txt");
			Assert.Equal(4, Form1.retrievemode);
			Assert.Same(form.tabPage2, tabs.SelectedTab);
			Assert.Equal("74", form.dataGridView1[0, 0].Value);
			// a row is one line of the text column high, though the tab had not been shown yet
			Assert.True(form.dataGridView1.RowTemplate.Height >= form.richTextBox2.Font.Height);
		}

		[Fact]
		public void PdfIsTurnedIntoHtmlByPdftotextAndShown()
		{
			string pdf = "%PDF-1.1\n1 0 obj<</Type/Catalog/Pages 2 0 R>>endobj\n2 0 obj<</Type/Pages/Kids[3 0 R]/Count 1>>endobj\n"
				+ "3 0 obj<</Type/Page/Parent 2 0 R/MediaBox[0 0 300 100]/Contents 4 0 R/Resources<</Font<</F1 5 0 R>>>>>>endobj\n"
				+ "4 0 obj<</Length 40>>stream\nBT /F1 12 Tf 10 50 Td (PDF words) Tj ET\nendstream endobj\n"
				+ "5 0 obj<</Type/Font/Subtype/Type1/BaseFont/Helvetica>>endobj\ntrailer<</Root 1 0 R>>\n%%EOF\n";
			Make("g.pdf", pdf);
			// the converter is looked for in the program's folder (the build copies stubs/pdftotext.exe there)
			Form1.workDir = AppDomain.CurrentDomain.BaseDirectory;
			string html = Path.Combine(dir, "Dummy0.html");
			// a file the converter cannot read: no page, and the program goes on (the timer ends a wait
			// without end)
			Make("bad.pdf", "no pdf");
			var watch = Stopwatch.StartNew();
			using (new System.Threading.Timer(_ => { if (!File.Exists(html)) File.WriteAllText(html, ""); }, null, 20000, Timeout.Infinite))
				form.listView1.LoadFile(1, dir, "bad.pdf");
			Assert.InRange(watch.Elapsed.TotalSeconds, 0, 10);
			Assert.NotSame(form.tabPage3, tabs.SelectedTab);
			form.listView1.LoadFile(1, dir, "g.pdf");
			Assert.Contains("PDF words", File.ReadAllText(html));
			Assert.Equal(html, form.webCombobox0.Text);
			Assert.Same(form.tabPage3, tabs.SelectedTab);
		}

		[Fact]
		public void ListedExtensionIsStartedWithItsApplication()
		{
			string output = Path.Combine(dir, "args.out");
			string app = Make("app.sh", "#!/bin/sh\necho \"$@\" > " + output + "\n");
			Process.Start("chmod", "+x " + app).WaitForExit();
			string doc = Make("doc.xyz", "x");
			Form1.preferences[2] = "xyz";
			Form1.preferences[3] = app;
			form.listView1.LoadFile(1, dir, "doc.xyz");
			Pump(() => File.Exists(output) && new FileInfo(output).Length > 0);
			Assert.Equal(doc, File.ReadAllText(output).Trim());
		}

		[Fact]
		public void HexFindSelectsTheFoundBytes()
		{
			Drop(Make("d.bin", "0123456789abcdefxyzFOUNDxyz"));
			// Edit > Find Word, shown in the Edit menu of the read-only hex view
			Menu("編集EToolStripMenuItem_Click");
			var find = Ui.Field<ToolStripMenuItem>(form, "文字検索NToolStripMenuItem");
			Assert.Same(Ui.Field<ToolStripMenuItem>(form, "編集EToolStripMenuItem").DropDown, find.GetCurrentParent());
			Assert.True(find.Enabled);
			find.PerformClick();
			var dlg = Ui.Field<FindDlg1>(form, "findDlg1");
			Ui.Field<TextBox>(dlg, "textBox1").Text = "FOUND";
			Ui.Field<Button>(dlg, "button1").PerformClick();
			dlg.Close();
			var cells = form.dataGridView1.SelectedCells.Cast<DataGridViewCell>().OrderBy(c => c.ColumnIndex);
			Assert.Equal(new[] { "3,1", "4,1", "5,1", "6,1", "7,1" }, cells.Select(c => c.ColumnIndex + "," + c.RowIndex));
			Assert.False(Form1.hex_FindDlg);
		}

		[Fact]
		public void HexRowsFollowTheChosenEncoding()
		{
			// Shift_JIS: a two-byte character takes two cells; one that crosses the row end stays on
			// its row and the next row starts with a blank for its second byte.
			Drop(Make("j.txt", Encoding.GetEncoding(932).GetBytes("aあいうえおかきくけ")));
			Assert.Equal(new[] { "aあいうえおかきく", " け" }, HexLines);
			Assert.Equal(2, form.dataGridView1.RowCount);
			// UTF-8 (Edit > Encode > Unicode) reloads: a three-byte character is '.' and itself.
			Drop(Make("u.txt", Encoding.UTF8.GetBytes("abcdeあいう")));
			Menu("UNICODEToolStripMenuItem_Click");
			Assert.Equal(new[] { "abcde.あ.い.う" }, HexLines);
		}

		[Fact]
		public void EditedHexBytesAreWhatSaveWrites()
		{
			// two rows, so that Enter below has a row to move to
			string path = Make("d.bin", "abcdefghijklmnopq");
			Drop(path);
			// Tool > Option's hex editing
			Form1.editHex = 1;
			form.dataGridView1.ReadOnly = form.richTextBox2.ReadOnly = false;
			var grid = form.dataGridView1;
			// overwrite (Insert key) a cell with 41
			Form1.overWrite[0] = true;
			grid.CurrentCell = grid[1, 0];
			grid.BeginEdit(true);
			grid.EditingControl.Text = "41";
			grid.EndEdit();
			// insert a typed character before the third byte
			Form1.overWrite[0] = false;
			form.richTextBox2.Select(2, 0);
			var hex = Ui.Field<HexCodeView>(form, "hexCodeView");
			Ui.Call(hex, "richTextBox2_KeyPress", form.richTextBox2, new KeyPressEventArgs('Z'));
			Assert.Equal("aAZcdefghijklmno", HexLines[0]);
			// a character above 0xFF typed without the IME is not taken
			Ui.Call(hex, "richTextBox2_KeyPress", form.richTextBox2, new KeyPressEventArgs('あ'));
			Assert.Equal("aAZcdefghijklmno", HexLines[0]);
			// a double-clicked cell: Mono begins the edit before CellMouseDown; Enter commits the
			// first two digits typed, inserted before the cell
			grid.CurrentCell = grid[0, 0];
			grid.BeginEdit(true);
			var click = new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0);
			Ui.Call(hex, "dataGridView1_MouseDown", grid, click);
			Ui.Call(hex, "dataGridView1_CellMouseDown", grid, new DataGridViewCellMouseEventArgs(0, 0, 5, 5, click));
			grid.EditingControl.Text = "425";
			Ui.Call(grid, "ProcessEnterKey", Keys.Enter);
			Application.DoEvents();
			Assert.Equal("BaAZcdefghijklmn", HexLines[0]);
			Menu("上書保存SToolStripMenuItem_Click");
			Assert.Equal("BaAZcdefghijklmnopq", File.ReadAllText(path));
			// a cell that holds no byte: the file stays as it was
			grid[0, 0].Value = "5AB";
			Menu("上書保存SToolStripMenuItem_Click");
			Assert.Equal("BaAZcdefghijklmnopq", File.ReadAllText(path));
		}

		[Fact]
		public void HexEditsAtTheEdgesOfTheData()
		{
			Drop(Make("d.bin", "0123456789abcdefghijklmnopqrstuvwxyzABCD"));
			Form1.editHex = 1;
			form.dataGridView1.ReadOnly = form.richTextBox2.ReadOnly = false;
			var grid = form.dataGridView1;
			var hex = Ui.Field<HexCodeView>(form, "hexCodeView");
			Func<object[]> cells = () => grid.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>()).Select(c => c.Value).ToArray();
			// a selection from the second row to the end deleted: every cell left holds a value or none
			form.richTextBox2.Select(17, 25);
			// Mono tells of the selection's start only
			Ui.Call(hex, "richTextBox2_SelectionChanged", form.richTextBox2, EventArgs.Empty);
			form.OnDelete();
			Assert.Equal(new[] { "0123456789abcdef" }, HexLines.Where(x => x.Length > 0));
			Assert.DoesNotContain(null, cells());
			// Enter on the last cell of the last row stays there
			HexCodeView.startRow = grid.RowCount - 1;
			HexCodeView.startCol = 15;
			Ui.Call(hex, "dataGridView1_KeyDown", grid, new KeyEventArgs(Keys.Enter));
			// IME text composed before the first byte
			form.richTextBox2.Select(0, 0);
			Ui.Call(hex, "richTextBox2_SelectionChanged", form.richTextBox2, EventArgs.Empty);
			Ui.Call(hex, "richTextBox2_KeyDown", form.richTextBox2, new KeyEventArgs(Keys.ProcessKey));
			form.richTextBox2.SelectedText = "あ";
			Assert.StartsWith("あ0123", HexLines[0]);
			// UTF-8 whose first character is cut and whose last begins a character
			Drop(Make("u.txt", new byte[] { 0xBF, 0x61, 0x62, 0xEF }));
			Menu("UNICODEToolStripMenuItem_Click");
			Assert.Equal(new object[] { "BF", "61", "62", "EF" }, cells().Take(4));
		}

		[Fact]
		public void FindNextSelectsEachMatchInTurn()
		{
			Make("a.txt", "cat and cat");
			form.listView1.LoadFile(1, dir, "a.txt");
			Menu("文字検索NToolStripMenuItem_Click");
			var dlg = Ui.Field<FindReplaceDlg>(form, "freplaceDlg");
			dlg.textBox1.Text = "cat";
			dlg.OnNext();
			Assert.Equal(0, form.richTextBox1.SelectionStart);
			dlg.OnNext();
			Assert.Equal(8, form.richTextBox1.SelectionStart);
			Assert.Equal("cat", form.richTextBox1.SelectedText);
			dlg.Close();
		}

		[Fact]
		public void TabKeyInTextViewDoesNotThrow()
		{
			form.richTextBox1.AppendValue(1, "x");
			// the handler bound to the text view's KeyDown; it called user32 on every Tab
			Ui.Call(form.richTextBox1, "richTextBox1_KeyDown", form.richTextBox1, new KeyEventArgs(Keys.Tab));
		}

		[Fact]
		public void RtfFileIsSavedBackAsRtf()
		{
			string path = Make("b.rtf", @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0 plain {\b bold} end\par}");
			form.listView1.LoadFile(1, dir, "b.rtf");
			Assert.StartsWith("plain bold end", form.richTextBox1.Text);
			Menu("上書保存SToolStripMenuItem_Click");
			string saved = File.ReadAllText(path);
			Assert.StartsWith(@"{\rtf1", saved);
			Assert.Contains(@"\b", saved);
		}

		[Fact]
		public void ImageSizeDialogResizesTheImage()
		{
			using (var bmp = new Bitmap(40, 30)) bmp.Save(Path.Combine(dir, "c.png"));
			form.listView1.LoadFile(1, dir, "c.png");
			Menu("画像サイズ位置IToolStripMenuItem_Click");
			var dlg = form.OwnedForms.OfType<ImageSizeDlg>().Single();
			Ui.Field<RadioButton>(dlg, "radioButton2").Checked = true;
			Ui.Field<NumericUpDown>(dlg, "numericUpDown1").Value = 80;
			Ui.Field<NumericUpDown>(dlg, "numericUpDown2").Value = 20;
			Ui.Field<Button>(dlg, "button1").PerformClick();
			dlg.Close();
			Assert.Equal(80, form.pictureBox1.GetImageSize(0));
			Assert.Equal(20, form.pictureBox1.GetImageSize(1));
		}

		[Fact]
		public void SavedImageFormatFollowsTheExtension()
		{
			string path = Path.Combine(dir, "c.bmp");
			using (var bmp = new Bitmap(40, 30)) bmp.Save(path, System.Drawing.Imaging.ImageFormat.Png);
			form.listView1.LoadFile(1, dir, "c.bmp");
			Menu("上書保存SToolStripMenuItem_Click");
			Assert.Equal("BM", Encoding.ASCII.GetString(File.ReadAllBytes(path), 0, 2));
		}

		[Fact]
		public void PageSourceOfAViewWithoutDocumentGivesAMessage()
		{
			bool told = false;
			onDialog = dlg => { told = true; Click(dlg, "OK"); };
			form.richTextBox1.AppendValue(1, "kept");
			// Edit > Page Source (Ctrl+U); the HTML view here never holds a document
			Ui.Call(form, "ページのソースRToolStripMenuItem_Click", null, EventArgs.Empty);
			Assert.True(told);
			Assert.Equal("kept", form.richTextBox1.Text);
		}
	}
}
