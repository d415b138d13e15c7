/*
 * Finds and replaces text in the text view (Form1.richTextBox1) and shares its state through
 * static Form1 fields. startPos is where each search begins, findWord marks that a match is
 * selected, and findAll/textAll hold the Find All highlighting and the RTF saved before it. Every
 * search goes through Find, which reads startPos, and each action moves startPos past what it
 * found or replaced. ChangeFormStyle switches the layout by Form1.findMode. Closing resets the
 * flags and removes any Find All highlighting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CatchFileII
{
	/// <summary>
	/// '文字列の検索/置換'ウインドウクラス
	/// Form1.richTextBox1 (テキスト画面) を検索・置換する。Form1.findMode 0 は検索、1 は置換
	/// </summary>
	public class FindReplaceDlg : Form
	{
		private Form1 myForm;
		private int language;

		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button button5;

		public FindReplaceDlg(Form1 form)
		{
			myForm = form;
			language = Form1.org_lang;
			InitializeComponent();
			// Runs after InitializeComponent because it places controls relative to the ones
			// created there.
			ChangeFormStyle();
		}

		/// <summary>
		/// Find mode shows "Find All", replace mode the replace text and the two replace buttons.
		/// </summary>
		public void ChangeFormStyle()
		{
			bool replace = Form1.findMode == 1;
			// The hidden buttons are still enabled by TextChanged but cannot be clicked.
			label2.Visible = textBox2.Visible = button3.Visible = button4.Visible = replace;
			button2.Visible = !replace;
			// Positions follow the (possibly scaled) controls above them.
			groupBox1.Location = new Point(textBox1.Left + 88, (replace ? textBox2 : textBox1).Bottom + 16);
			checkBox1.Location = new Point(label1.Left + 2, groupBox1.Top + 11);
			// In find mode button4 is hidden, so Close takes its place at (389,69). In replace
			// mode it moves below it, to 69+23+7=99.
			button5.Location = replace ? new Point(button4.Left, button4.Bottom + 7) : button4.Location;
			// Worked through in find mode: button5 ends at 464 by 92, so the client area is 476 by
			// 102.
			ClientSize = new Size(button5.Right + 12, button5.Bottom + 10);
			if (replace) {
				Text = language == 0 ? "文字列の置換" : "Replace";
			} else {
				Text = language == 0 ? "文字列の検索" : "Find";
			}
		}

		/// <summary>
		/// Puts back the RTF saved by Find All. textAll keeps it, because an undo right after this
		/// empties the text box and OnUndo then restores it from textAll.
		/// </summary>
		public void UndoFindAll()
		{
			Form1.findAll = false;
			myForm.richTextBox1.Rtf = Form1.textAll;
			// Leaves an empty selection at startPos.
			myForm.richTextBox1.Select(Form1.startPos, 0);
		}

		/// <summary>
		/// Finds the next match from startPos, down or up (radioButton1), selects it and gives the
		/// text view the focus in find mode (findWord): there its keys are held back and Enter
		/// calls this again. startPos moves past the match.
		/// </summary>
		public void OnNext()
		{
			TextView rtb = myForm.richTextBox1;
			string query = textBox1.Text;
			int pos = Find(query, radioButton1.Checked);
			if (pos < 0) {
				string message = language == 1
					? string.Format("'{0}' not found.", query)
					: string.Format("\"{0}\" が見つかりません。", query);
				MessageBox.Show(message, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			Form1.findWord = true;
			// A match at 20 with length 4 gives startPos 24 when searching down. Searching up it
			// gives 20, so the next upward search covers only 0..19.
			Form1.startPos = radioButton1.Checked ? pos : pos + query.Length;
			rtb.Focus();
			rtb.Select(pos, query.Length);
			rtb.ScrollToCaret();
			rtb.GetPosition(pos);
		}

		// An empty range gives no match (the framework would search the whole text instead).
		private int Find(string query, bool reverse)
		{
			TextView rtb = myForm.richTextBox1;
			RichTextBoxFinds opt = checkBox1.Checked ? RichTextBoxFinds.MatchCase : RichTextBoxFinds.None;
			if (reverse) {
				// The reverse range is [0, startPos), and the forward range is [startPos, end).
				return Form1.startPos > 0 ? rtb.Find(query, 0, Form1.startPos, opt | RichTextBoxFinds.Reverse) : -1;
			}
			return Form1.startPos < rtb.TextLength ? rtb.Find(query, Form1.startPos, rtb.TextLength, opt) : -1;
		}

		/// <summary>
		/// Highlights every match. The RTF before it is kept in textAll for UndoFindAll; while
		/// findAll is set, Undo and Redo are withheld.
		/// </summary>
		private void OnFindAll()
		{
			// The old highlighting is removed first, so textAll saves RTF without highlights.
			if (Form1.findAll) {
				UndoFindAll();
			}
			TextView rtb = myForm.richTextBox1;
			string query = textBox1.Text;
			// The caret is kept aside because the loop uses startPos as its cursor; both are
			// restored after the loop.
			int caret = Form1.startPos;
			Form1.startPos = 0;
			int pos = Find(query, false);
			int count = 0;
			if (pos >= 0) {
				// The RTF is saved only when at least one match exists, so a search that finds
				// nothing leaves the text as it was.
				Form1.textAll = rtb.Rtf;
				Form1.findAll = true;
			}
			while (pos >= 0) {
				rtb.Select(pos, query.Length);
				rtb.SelectionColor = Color.Red;
				rtb.SelectionBackColor = Color.Yellow;
				count++;
				// Matches do not overlap. Searching "aa" in "aaaa" highlights 0 and 2, not 1.
				Form1.startPos = pos + query.Length;
				pos = Find(query, false);
			}
			Form1.startPos = caret;
			rtb.Select(caret, 0);
			string message;
			if (count == 0) {
				message = language == 1
					? string.Format("'{0}' not found.", query)
					: string.Format("\"{0}\" が見つかりません。", query);
			} else {
				message = language == 1
					? string.Format("{0} '{1}' found", count, query)
					: string.Format("{0} 個の '{1}' がありました。", count, query);
			}
			MessageBox.Show(message);
		}

		// The selection is replaced only when it is the match found last; then the next one is
		// found.
		private void OnReplace()
		{
			TextView rtb = myForm.richTextBox1;
			// Replaces only a selection that a search left (findWord) and that still equals the
			// query. When Match Case is off the comparison ignores case.
			if (Form1.findWord && string.Compare(rtb.SelectedText, textBox1.Text, !checkBox1.Checked) == 0) {
				int pos = rtb.SelectionStart;
				rtb.SelectedText = textBox2.Text;
				// Searching down, startPos goes past the inserted text. A match at 10 replaced by
				// "xyz" gives 13, so the replacement itself is not searched.
				Form1.startPos = radioButton1.Checked ? pos : pos + textBox2.Text.Length;
			}
			OnNext();
		}

		private void OnReplaceAll()
		{
			TextView rtb = myForm.richTextBox1;
			string query = textBox1.Text;
			Form1.startPos = 0;
			int pos = Find(query, false);
			int count = 0;
			while (pos >= 0) {
				rtb.Select(pos, query.Length);
				rtb.SelectedText = textBox2.Text;
				count++;
				// Going on after the replacement text keeps the loop finite when the replacement
				// contains the query, such as "a" replaced by "aa".
				Form1.startPos = pos + textBox2.Text.Length;
				pos = Find(query, false);
			}
			rtb.GetPosition(Form1.startPos);
			string message;
			if (count == 0) {
				message = language == 1
					? string.Format("'{0}' not found.", query)
					: string.Format("\"{0}\" が見つかりません。", query);
			} else {
				message = language == 1
					? string.Format("{0} '{1}' replaced", count, query)
					: string.Format("{0} 個の '{1}' を置換しました。", count, query);
			}
			MessageBox.Show(message);
		}

		// Closing ends find mode, removes the find-all highlighting and gives the text view its
		// Properties item and button back.
		private void FindReplaceDlg_FormClosing(object sender, FormClosingEventArgs e)
		{
			Form1.text_FindDlg = false;
			Form1.findWord = false;
			if (Form1.findAll) {
				UndoFindAll();
			}
			myForm.SetMenuViewItems(myForm.tabPage4);
			myForm.SetToolbarItems(myForm.tabPage4);
		}

		private void textBox1_TextChanged(object sender, EventArgs e)
		{
			// Close (button5) is never disabled.
			button1.Enabled = button2.Enabled = button3.Enabled = button4.Enabled = textBox1.Text != string.Empty;
		}

		private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter always finds the next match, even in replace mode.
			if (e.KeyChar == '\r' && button1.Enabled) {
				OnNext();
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{
			OnNext();
		}

		private void button2_Click(object sender, EventArgs e)
		{
			OnFindAll();
		}

		private void button3_Click(object sender, EventArgs e)
		{
			OnReplace();
		}

		private void button4_Click(object sender, EventArgs e)
		{
			OnReplaceAll();
		}

		private void button5_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.button5 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// label1
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(13, 15);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = language == 0 ? "検索する文字列(&N):" : "Fi&nd What:";
			// textBox1
			this.textBox1.Location = new System.Drawing.Point(133, 12);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(237, 19);
			this.textBox1.TabIndex = 1;
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
			// label2
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(13, 42);
			this.label2.Name = "label2";
			this.label2.TabIndex = 2;
			this.label2.Text = language == 0 ? "置換後の文字列(&P):" : "Re&place With:";
			// textBox2
			this.textBox2.Location = new System.Drawing.Point(133, 39);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(237, 19);
			this.textBox2.TabIndex = 3;
			// checkBox1
			this.checkBox1.AutoSize = true;
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.TabIndex = 4;
			this.checkBox1.Text = language == 0 ? "大文字と小文字を区別する(&C)" : "Match &Case";
			this.checkBox1.UseVisualStyleBackColor = true;
			// groupBox1
			this.groupBox1.Controls.Add(this.radioButton1);
			this.groupBox1.Controls.Add(this.radioButton2);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(149, 39);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = language == 0 ? "検索する方向" : "Direction";
			// radioButton1
			this.radioButton1.Location = new System.Drawing.Point(7, 15);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(66, 18);
			this.radioButton1.TabIndex = 0;
			this.radioButton1.Text = language == 0 ? "上へ(&U)" : "&Up";
			this.radioButton1.UseVisualStyleBackColor = true;
			// radioButton2
			this.radioButton2.Checked = true;
			this.radioButton2.Location = new System.Drawing.Point(75, 15);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(66, 18);
			this.radioButton2.TabIndex = 1;
			this.radioButton2.TabStop = true;
			this.radioButton2.Text = language == 0 ? "下へ(&D)" : "&Down";
			this.radioButton2.UseVisualStyleBackColor = true;
			// button1
			this.button1.Enabled = false;
			this.button1.Location = new System.Drawing.Point(389, 9);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 6;
			this.button1.Text = language == 0 ? "次を検索(&F)" : "&Find Next";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// button2
			this.button2.Enabled = false;
			this.button2.Location = new System.Drawing.Point(389, 39);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 7;
			this.button2.Text = language == 0 ? "すべて検索(&A)" : "Find &All";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// button3
			this.button3.Enabled = false;
			this.button3.Location = new System.Drawing.Point(389, 39);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(75, 23);
			this.button3.TabIndex = 8;
			this.button3.Text = language == 0 ? "置換(&R)" : "&Replace";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// button4
			this.button4.Enabled = false;
			this.button4.Location = new System.Drawing.Point(389, 69);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(75, 23);
			this.button4.TabIndex = 9;
			this.button4.Text = language == 0 ? "すべて置換(&A)" : "Replace &All";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// button5
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(75, 23);
			this.button5.TabIndex = 10;
			this.button5.Text = language == 0 ? "閉じる" : "Close";
			this.button5.UseVisualStyleBackColor = true;
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// FindReplaceDlg
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.button5);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Name = "FindReplaceDlg";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FindReplaceDlg_FormClosing);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
