using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CatchFileII.Tests
{
	/// <summary>Window customising, Tool > Option, settings kept over a restart, help.</summary>
	public class Customising
	{
		/// <summary>The program's user settings (the class is internal to the program).</summary>
		static ApplicationSettingsBase Settings
		{
			get { return (ApplicationSettingsBase)typeof(Form1).Assembly.GetType("CatchFileII.Properties.Settings").GetProperty("Default").GetValue(null); }
		}

		/// <summary>File > Exit (which saves the settings), then a new start that reads them from disk.</summary>
		static Form1 Restart(Form1 form)
		{
			Ui.Call(form, "終了XToolStripMenuItem_Click", null, EventArgs.Empty);
			Settings.Reload();
			return Ui.Open();
		}

		/// <summary>Runs act on the first shown form that matches while a modal dialog runs; closes it if act did not.</summary>
		static void When(Func<Form, bool> match, Action<Form> act)
		{
			var timer = new Timer { Interval = 50 };
			int ticks = 0;
			Form done = null;
			timer.Tick += (s, e) => {
				var f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && match(x));
				if (done == null && f != null) {
					done = f;
					act(f);
				} else if (++ticks > 100 || done != null && !done.Visible) {
					timer.Stop();
					if (done != null && done.Visible)
						done.Close();
				}
			};
			timer.Start();
		}

		/// <summary>Sets a property in the grid as typing it in does (Mono's GridEntry.SetValue raises PropertyValueChanged).</summary>
		static void SetInGrid(PropertyGrid grid, string label, object value)
		{
			GridItem root = grid.SelectedGridItem;
			while (root.Parent != null)
				root = root.Parent;
			Func<GridItem, GridItem> find = null;
			find = g => g.Label == label ? g : g.GridItems.Cast<GridItem>().Select(find).FirstOrDefault(x => x != null);
			Ui.Call(find(root), "SetValue", value, null);
		}

		[Fact]
		public void ViewMenuHidesBarsAndChangesToolbarStyleAndClock()
		{
			var form = Ui.Open();
			try
			{
				Ui.Call(form, "メニュバーMToolStripMenuItem_Click", null, EventArgs.Empty);
				Ui.Call(form, "ツールバー表示TToolStripMenuItem_Click", null, EventArgs.Empty);
				Ui.Call(form, "ステータスバーSToolStripMenuItem_Click", null, EventArgs.Empty);
				Assert.False(Ui.Field<MenuStrip>(form, "menuStrip1").Visible);
				Assert.False(Ui.Field<ToolStrip>(form, "toolStrip1").Visible);
				Assert.False(Ui.Field<StatusStrip>(form, "statusStrip1").Visible);

				Ui.Call(form, "テキスト表示XToolStripMenuItem_Click", null, EventArgs.Empty);
				Assert.All(form.toolStripButton, b => Assert.Equal(ToolStripItemDisplayStyle.Text, b.DisplayStyle));

				// the clock button shows the date and time in the status bar
				Ui.Call(form, "toolStripButton27_Click", null, EventArgs.Empty);
				Assert.StartsWith(DateTime.Now.ToString("yyyy/MM/dd"), Ui.Field<ToolStripStatusLabel>(form, "toolStripStatusLabel4").Text);
			}
			finally
			{
				form.Dispose();
			}
		}

		[Fact]
		public void OptionDialogOkAppliesAnOptionFromEachTab()
		{
			var form = Ui.Open();
			try
			{
				When(f => f is OptionDlg, dlg => {
					Ui.Field<RadioButton>(dlg, "radioButton23").Checked = true;    // General: colour the tabs
					Ui.Field<RadioButton>(dlg, "radioButton8").Checked = true;     // Startup: save the list without asking
					Ui.Field<ComboBox>(dlg, "comboBox4").Text = "pdf";             // File Type: show .pdf in this window
					Ui.Field<RadioButton>(dlg, "radioButton10").Checked = true;
					Ui.Field<NumericUpDown>(dlg, "numericUpDown1").Value = 50;     // Kwd Search: hits per page
					// OK asks to confirm the file type change
					When(f => f.GetType().Name == "MessageBoxForm", box => box.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick());
					Ui.Field<Button>(dlg, "button5").PerformClick();
				});
				Ui.Call(form, "オプションOToolStripMenuItem_Click", null, EventArgs.Empty);

				Assert.Equal(1, Form1.tabmode);
				Assert.Equal(TabDrawMode.OwnerDrawFixed, form.tabControl1.DrawMode);
				Assert.Equal(1, Form1.exportmode);
				Assert.Contains("pdf", Form1.preferences[1].Split(','));
				Assert.Equal(50, Form1.maxresults);

				// closed with an edit that fails its check: Yes to saving shows the check and keeps the window
				bool kept = false;
				Func<string, Func<Form, bool>> box = button => f => f.GetType().Name == "MessageBoxForm" && f.Controls.OfType<Button>().Any(b => b.Text == button);
				When(f => f is OptionDlg, dlg => {
					Ui.Field<CheckBox>(dlg, "checkBox7").Checked = true;            // load a list at start, none named
					When(box("Yes"), b => b.Controls.OfType<Button>().First(x => x.Text == "Yes").PerformClick());
					When(box("OK"), b => b.Controls.OfType<Button>().First(x => x.Text == "OK").PerformClick());
					dlg.Close();
					kept = dlg.Visible;
				});
				Ui.Call(form, "オプションOToolStripMenuItem_Click", null, EventArgs.Empty);
				Assert.True(kept);
			}
			finally
			{
				form.Dispose();
			}
		}

		[Fact]
		public void SettingsSavedOnExitAreReadBackAtTheNextStart()
		{
			var form = Ui.Open();
			try
			{
				// the Option dialog's "save toolbar style" and "save fonts and colours" boxes
				Form1.toolmode = 1;
				for (int i = 0; i < Form1.viewstyle.Length; i++)
					Form1.viewstyle[i] = 1;
				Ui.Call(form, "テキスト表示XToolStripMenuItem_Click", null, EventArgs.Empty);
				Ui.Call(form, "文字拡大EToolStripMenuItem_Click", null, EventArgs.Empty);
				Font font = form.listView1.Font;
				Form1.m_font[3] = new Font(FontFamily.GenericSerif, 14f, FontStyle.Bold | FontStyle.Italic);
				Form1.m_forecolor[3] = Color.FromArgb(128, 10, 20, 30);
				Form1.m_backcolor[2] = SystemColors.Info;

				form = Restart(form);

				Assert.All(form.toolStripButton, b => Assert.Equal(ToolStripItemDisplayStyle.Text, b.DisplayStyle));
				Assert.Equal(font, form.listView1.Font);
				Assert.Equal(new Font(FontFamily.GenericSerif, 14f, FontStyle.Bold | FontStyle.Italic), form.richTextBox1.Font);
				Assert.Equal(Color.FromArgb(128, 10, 20, 30), form.richTextBox1.ForeColor);
				Assert.Equal(SystemColors.Info, form.richTextBox1.BackColor);
			}
			finally
			{
				form.Dispose();
				Settings.Reset();
			}
		}

		[Fact]
		public void HelpMenuShowsAboutAndTheNamazuQueryPage()
		{
			var form = Ui.Open();
			try
			{
				Form about = null;
				When(f => f is AboutDlg, dlg => { about = dlg; ((Button)dlg.AcceptButton).PerformClick(); });
				Ui.Call(form, "バージョンAToolStripMenuItem_Click", null, EventArgs.Empty);
				Assert.NotNull(about);

				// F2: namazu's query page from the program's folder in the HTML tab
				Ui.Call(form, "検索入力方法NToolStripMenuItem_Click", null, EventArgs.Empty);
				Assert.Same(form.tabPage3, form.tabControl1.SelectedTab);
				Assert.Equal(Path.Combine(Form1.workDir, "NMZ.body.htm"), form.webCombobox0.Text);
				Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(new Uri(typeof(Form1).Assembly.CodeBase).LocalPath), "NMZ.body.htm")));
			}
			finally
			{
				form.Dispose();
			}
		}

		// Window is "framemode,width,height,sash,x,y"; with framemode 1 the size comes back as saved.
		[Fact]
		public void WindowSettingSetsTheFrameAndIsWrittenBackTheSame()
		{
			Settings["Window"] = "1,800,600,250,10,20";
			var form = Ui.Open();
			try
			{
				Assert.Equal(new Size(800, 600), form.Size);
				form = Restart(form);
				Assert.Equal(new Size(800, 600), form.Size);
				Assert.Equal("1,800,600,250,10,20", Settings["Window"]);
			}
			finally
			{
				form.Dispose();
				Settings.Reset();
			}
		}

		// An empty field keeps its default but still counts its place.
		[Fact]
		public void WindowSettingWithAnEmptyWidthKeepsTheDefaultWidth()
		{
			Settings["Window"] = "1,,600";
			var form = Ui.Open();
			try
			{
				Assert.Equal(new Size(670, 600), form.Size);
			}
			finally
			{
				form.Dispose();
				Settings.Reset();
			}
		}

		// ToolBar is "toolmode,style,bothmode"; style and bothmode count only with toolmode 1.
		[Theory]
		[InlineData("1,2,2", ToolStripItemDisplayStyle.ImageAndText, TextImageRelation.TextBeforeImage, "1,2,2")]
		[InlineData("0,2,2", ToolStripItemDisplayStyle.Image, TextImageRelation.ImageBeforeText, "0,0,0")]
		public void ToolBarSettingSetsTheButtonStyle(string toolbar, ToolStripItemDisplayStyle style, TextImageRelation relation, string written)
		{
			Settings["ToolBar"] = toolbar;
			var form = Ui.Open();
			try
			{
				Assert.Equal(style, form.toolStripButton[0].DisplayStyle);
				Assert.Equal(relation, form.toolStripButton[0].TextImageRelation);
				form = Restart(form);
				Assert.Equal(written, Settings["ToolBar"]);
			}
			finally
			{
				form.Dispose();
				Settings.Reset();
			}
		}

		// Correlation: empty fields are skipped, missing values keep 50, 70, 90; written with a trailing comma.
		[Fact]
		public void CorrelationSettingFillsTheRangesAndIsWrittenBack()
		{
			Settings["Correlation"] = "60,,80";
			var form = Ui.Open();
			try
			{
				Assert.Equal(new[] { 60, 80, 90 }, Form1.correlRange);
				form = Restart(form);
				Assert.Equal("60,80,90,", Settings["Correlation"]);
				Assert.Equal(new[] { 60, 80, 90 }, Form1.correlRange);
			}
			finally
			{
				form.Dispose();
				Settings.Reset();
			}
		}

		// ItemColor: "Color [A=.., R=.., G=.., B=..]" entries split by ';'; others take the built-in colours.
		[Fact]
		public void ItemColorSettingGivesTheDiagramColoursAndIsWrittenBack()
		{
			Settings["ItemColor"] = "Color [A=255, R=1, G=2, B=3];none;none;none";
			var form = Ui.Open();
			try
			{
				Color[] colors = form.GetNetworkColor();
				Assert.Equal(new[] { Color.FromArgb(255, 1, 2, 3), Form1.netcolor[1], Form1.netcolor[2], Form1.netcolor[3] }, colors);
				form = Restart(form);
				Assert.Equal("Color [A=255, R=1, G=2, B=3];Color [A=255, R=1, G=254, B=1];Color [A=255, R=254, G=215, B=1];Color [A=255, R=1, G=254, B=254]", Settings["ItemColor"]);
			}
			finally
			{
				form.Dispose();
				Settings.Reset();
			}
		}

		// Text tab property grid: a new Font with text selected goes to the selection, the rest keeps the Text font.
		[Fact]
		public void TextFontFromThePropertyGridChangesOnlyTheSelection()
		{
			var form = Ui.Open();
			try
			{
				Font textFont = new Font(FontFamily.GenericSerif, 14f);
				Form1.m_font[3] = textFont;
				form.richTextBox1.Font = textFont;
				form.tabControl1.SelectedTab = form.tabPage4;
				form.richTextBox1.Text = "hello world";
				form.richTextBox1.Select(0, 5);
				Ui.Call(form, "プロパティPToolStripMenuItem_Click", null, EventArgs.Empty);

				SetInGrid(Ui.Field<PropertyGrid>(form, "propertyGrid1"), "Font", new Font(FontFamily.GenericMonospace, 20f, FontStyle.Bold));

				Assert.Equal(textFont, form.richTextBox1.Font);
				form.richTextBox1.Select(0, 1);
				Assert.Equal(20f, form.richTextBox1.SelectionFont.Size);
				form.richTextBox1.Select(8, 1);
				Assert.Equal(textFont, form.richTextBox1.SelectionFont);
			}
			finally
			{
				form.Dispose();
			}
		}

		// A background image set in the grid is drawn by BackImageDlg at the chosen opacity; resetting it is no error.
		[Fact]
		public void BackgroundImageOpacityAndReset()
		{
			var form = Ui.Open();
			try
			{
				Ui.Call(form, "プロパティPToolStripMenuItem_Click", null, EventArgs.Empty);
				var grid = Ui.Field<PropertyGrid>(form, "propertyGrid1");
				var blue = new Bitmap(8, 8);
				using (Graphics g = Graphics.FromImage(blue))
					g.Clear(Color.Blue);
				SetInGrid(grid, "BackgroundImage", blue);

				Ui.Call(form, "背景KToolStripMenuItem_Click", null, EventArgs.Empty);
				var dlg = Ui.Field<BackImageDlg>(form, "bkgImageDlg");
				Ui.Field<TrackBar>(dlg, "trackBar1").Value = 50;
				Ui.Call(dlg, "trackBar1_Scroll", null, EventArgs.Empty);
				Assert.Equal(Color.FromArgb(255, 128, 128, 255), ((Bitmap)form.listView1.BackgroundImage).GetPixel(1, 1));

				SetInGrid(grid, "BackgroundImage", null);
				Assert.Null(form.listView1.BackgroundImage);
				Assert.Null(Form1.bkgImage[0]);
			}
			finally
			{
				form.Dispose();
			}
		}
	}
}
