using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace CatchFileII.Tests
{
	/// <summary>
	/// Answers the dialogs of one job in the order they come, from a thread of its own: the
	/// keyword and diagram files are chosen in a dialog on a second thread while the window's
	/// thread waits for it.
	/// </summary>
	sealed class Replies : IDisposable
	{
		readonly Queue<Action<Form>> steps;
		// each dialog's step and when it was last sent: a dialog still open 3 s later gets it again
		readonly Dictionary<Form, Tuple<Action<Form>, DateTime>> done = new Dictionary<Form, Tuple<Action<Form>, DateTime>>();
		readonly Thread thread;
		volatile bool stop;
		/// <summary>Texts of the message boxes shown.</summary>
		public readonly List<string> Messages = new List<string>();

		public Replies(params Action<Form>[] steps)
		{
			this.steps = new Queue<Action<Form>>(steps);
			thread = new Thread(Watch) { IsBackground = true };
			thread.Start();
		}

		public int Left { get { return steps.Count; } }

		static string Text(Form f)
		{
			var field = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
			return field == null ? null : (string)field.GetValue(f);
		}

		void Watch()
		{
			while (!stop) {
				Thread.Sleep(50);
				Form[] forms;
				try { forms = Application.OpenForms.Cast<Form>().ToArray(); } catch (InvalidOperationException) { continue; }
				// a dialog object shown again (Mono keeps one form per file dialog) is a new step
				foreach (var k in done.Keys.Where(k => !k.Visible).ToList()) done.Remove(k);
				foreach (var f in forms) {
					if (f is Form1 || !f.Visible) continue;
					Action<Form> step;
					if (done.ContainsKey(f)) {
						if (DateTime.Now - done[f].Item2 < TimeSpan.FromSeconds(3)) continue;
						step = done[f].Item1;
					} else {
						string text = Text(f);
						if (text != null) lock (Messages) Messages.Add(text);
						// Mono's file dialog warns of a deleted last folder; that is no step of the job
						step = text != null && text.Contains("Please verify") || steps.Count < 1 ? Press(DialogResult.Cancel) : steps.Dequeue();
					}
					done[f] = Tuple.Create(step, DateTime.Now);
					f.BeginInvoke((Action)(() => {
						if (f.IsDisposed || !f.Visible) return;
						try { step(f); }
						catch (Exception e) { lock (Messages) Messages.Add(e.ToString()); f.DialogResult = DialogResult.Cancel; }
					}));
				}
			}
		}

		public static Action<Form> Press(DialogResult r)
		{
			return f => f.DialogResult = r;
		}

		/// <summary>Types a full path into a file dialog and presses Open or Save.</summary>
		public static Action<Form> File(string path)
		{
			return f => {
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
				var dlg = f.GetType().GetField("owner", flags).GetValue(f);
				((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", flags).GetValue(dlg)).Text = path;
				typeof(FileDialog).GetMethod("OnClickOpenSaveButton", flags).Invoke(dlg, new object[] { null, EventArgs.Empty });
			};
		}

		public static Action<Form> Do<T>(Action<T> act) where T : Form
		{
			return f => act((T)f);
		}

		public void Dispose()
		{
			stop = true;
			thread.Join();
		}
	}

	/// <summary>Helpers the keyword and diagram tests share.</summary>
	static class Kw
	{
		public static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");

		public static string Write(string dir, string name, string text)
		{
			string path = Path.Combine(dir, name);
			File.WriteAllText(path, text, Sjis);
			return path;
		}

		/// <summary>Runs a menu handler, answering its dialogs with the steps, all of which must be used.</summary>
		public static List<string> Menu(Form1 form, string handler, params Action<Form>[] steps)
		{
			using (var r = new Replies(steps)) {
				Ui.Call(form, handler, null, EventArgs.Empty);
				Nmz.Wait(() => r.Left == 0);
				Assert.Equal(0, r.Left);
				return r.Messages;
			}
		}

		public static string[] Rows(ListView list)
		{
			return list.Items.Cast<ListViewItem>().Select(x => string.Join(" ", x.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
		}

		/// <summary>Correlations > Get Correlations (surveyed list 0, related list 1), waiting for its thread.</summary>
		public static void Correlate(Form1 form, int list)
		{
			using (new Replies()) {
				Ui.Call(form, list == 0 ? "検索相関図SToolStripMenuItem_Click" : "関連相関図RToolStripMenuItem_Click", null, EventArgs.Empty);
				Assert.True(Nmz.Wait(() => !Form1.currentThread.IsAlive));
			}
		}

		/// <summary>Correlations > Parameters with the choices made in CorrelDlg and OK pressed.</summary>
		public static Action<Form> Params(int mode, int focus, int arrange, params int[] range)
		{
			return Replies.Do<CorrelDlg>(d => {
				Ui.Field<RadioButton>(d, "radioButton" + (1 + mode)).Checked = true;
				Ui.Field<RadioButton>(d, "radioButton" + (3 + focus)).Checked = true;
				Ui.Field<RadioButton>(d, "radioButton" + (5 + arrange)).Checked = true;
				for (int i = 0; i < range.Length; i++)
					Ui.Field<NumericUpDown[]>(d, "numericUpDown")[i].Value = range[i];
				Ui.Field<Button>(d, "button1").PerformClick();
			});
		}
	}

	/// <summary>Keyword lists and the correlation diagram, each as a user runs it on a small index.</summary>
	public class Keywords : IDisposable
	{
		readonly string dir = Path.Combine(Path.GetTempPath(), "kw" + Guid.NewGuid().ToString("N").Substring(0, 8));
		readonly Form1 form;

		public Keywords()
		{
			Directory.CreateDirectory(dir);
			form = Ui.Open();
			Nmz.OpenIndex(form);
		}

		public void Dispose()
		{
			form.Dispose();
			Directory.Delete(dir, true);
		}

		[Fact]
		public void KeywordListIsImportedEditedRecountedAndExported()
		{
			// apple is in 10 files of the index, banana in 11, cherry in 2
			string kwd = Kw.Write(dir, "a.kwd", "apple\t9\nbanana\t11\n");
			Kw.Menu(form, "新規読込NToolStripMenuItem_Click", Replies.File(kwd));
			Assert.Equal(new[] { "apple 9 a.kwd", "banana 11 a.kwd" }, Kw.Rows(form.listView2));

			// Modify: the label edit of row 2 ends with "cherry", which namazu -c counts
			Ui.Call(form.listView2, "OnAfterLabelEdit", new LabelEditEventArgs(1, "cherry"));
			Kw.Menu(form, "検索語更新UToolStripMenuItem_Click", Replies.Press(DialogResult.Yes));
			Assert.Equal(new[] { "apple 10 a.kwd", "cherry 2 新規" }, Kw.Rows(form.listView2));

			// two sources: merged into one file on Yes, then the file name, then Yes to create it
			string saved = Path.Combine(dir, "b.kwd");
			Kw.Menu(form, "検索語保存SToolStripMenuItem_Click", Replies.Press(DialogResult.Yes), Replies.File(saved), Replies.Press(DialogResult.Yes));
			Assert.Equal(new[] { "apple\t10", "cherry\t2" }, File.ReadAllLines(saved, Kw.Sjis));
		}

		[Fact]
		public void DiagramIsDrawnKeptLoadedCopiedAndExported()
		{
			string kwd = Kw.Write(dir, "a.kwd", "apple\t10\nbanana\t11\ncherry\t2\n");
			Kw.Menu(form, "新規読込NToolStripMenuItem_Click", Replies.File(kwd));
			Kw.Correlate(form, 0);
			var canvas = form.pictureBox1;
			Assert.Equal(new[] { "apple", "banana", "cherry" }, canvas.GetImageLabel());
			// files shared by apple-banana, apple-cherry, banana-cherry; Jaccard = shared / (a + b - shared)
			Assert.Equal(new[] { 10, 0, 1 }, Ui.Field<int[]>(canvas, "m_relate"));
			Assert.Equal(new[] { 10f / 11, 0f, 1f / 12 }, Ui.Field<float[]>(canvas, "m_relatenormal"));

			string cor = Path.Combine(dir, "a.cor");
			Kw.Menu(form, "相関図保存KToolStripMenuItem_Click", Replies.File(cor), Replies.Press(DialogResult.Yes));
			Kw.Menu(form, "デモ1ToolStripMenuItem_Click");
			Kw.Menu(form, "相関図読込LToolStripMenuItem_Click", Replies.File(cor));
			Assert.Equal(new[] { "apple", "banana", "cherry" }, canvas.GetImageLabel());
			Assert.Equal(new[] { 10, 0, 1 }, Ui.Field<int[]>(canvas, "m_relate"));

			Kw.Menu(form, "画像コピーCToolStripMenuItem_Click");
			Assert.True(Clipboard.ContainsImage());
			string png = Path.Combine(dir, "a.png");
			Kw.Menu(form, "画像保存EToolStripMenuItem_Click", Replies.File(png), Replies.Press(DialogResult.Yes));
			using (var image = Image.FromFile(png)) {
				Assert.Equal(ImageFormat.Png, image.RawFormat);
				Assert.True(image.Width > 100);
			}
		}
	}
}
