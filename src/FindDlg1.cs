/*
 * Searches the text column of the hex code view (Form1.richTextBox2) for the typed string, forward
 * or backward from the current selection, with optional case matching. Find Next and Enter in the
 * text box both lead to OnNext, which selects the match and asks Form1 to scroll to it; a miss
 * shows a message instead. Closing the dialog clears Form1.hex_FindDlg.
 */
using System;
using System.Windows.Forms;

namespace CatchFileII
{
	/// <summary>
	/// '16進コード画面を検索'ウインドウクラス
	/// Form1.richTextBox2 (16進コードの文字欄) を検索する
	/// </summary>
	public class FindDlg1 : Form
	{
		private Form1 myForm;
		/// <summary>
		/// Copied from Form1.org_lang. Captions are Japanese when it is 0, and the not-found
		/// message is English when it is 1.
		/// </summary>
		private int language;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;

		public FindDlg1(Form1 form)
		{
			myForm = form;
			// This must come before InitializeComponent, because every caption built there reads
			// language.
			language = Form1.org_lang;
			InitializeComponent();
		}

		private void FindDlg1_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Runs on every way of closing, including button2's Close().
			Form1.hex_FindDlg = false;
		}

		private void textBox1_TextChanged(object sender, EventArgs e)
		{
			// Together with the button1.Enabled check in KeyPress, this keeps OnNext from ever
			// running with an empty query.
			button1.Enabled = textBox1.Text != string.Empty;
		}

		private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
		{
			// '\r' is the Enter key. With an empty query Enter does nothing.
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
			Close();
		}

		/// <summary>
		/// Searches the text column from the current selection, down or up (radioButton1). The
		/// match is selected there, so richTextBox2's SelectionChanged in HexCodeView sets
		/// startRow..endCol and selects the same bytes in dataGridView1; ScrollTabPage then brings
		/// the row into view.
		/// </summary>
		private void OnNext()
		{
			RichTextBox rtb = myForm.richTextBox2;
			string query = textBox1.Text;
			bool reverse = radioButton1.Checked;
			RichTextBoxFinds opt = checkBox1.Checked ? RichTextBoxFinds.MatchCase : RichTextBoxFinds.None;
			int pos;
			// An empty range gives no match (the framework would search the whole text instead).
			if (reverse) {
				// The search range is [0, SelectionStart), so the match now selected is left out.
				// For example, a selection at 10 searches 0..9.
				int end = rtb.SelectionStart;
				pos = end > 0 ? rtb.Find(query, 0, end, opt | RichTextBoxFinds.Reverse) : -1;
			} else {
				// The search starts after the whole selection. With selection start 10 and length
				// 3 it starts at 13, so a repeated Find Next moves on instead of finding the same
				// match again.
				int start = rtb.SelectionStart + rtb.SelectionLength;
				pos = start < rtb.TextLength ? rtb.Find(query, start, rtb.TextLength, opt) : -1;
			}
			if (pos < 0) {
				string message = language == 1
					? string.Format("'{0}' not found.", query)
					: string.Format("\"{0}\" が見つかりません。", query);
				MessageBox.Show(message, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			// This is set before the selection changes, so it already holds the match start when
			// the selection handlers run.
			HexCodeView.charPos = pos;
			// Mono raises SelectionChanged before it sets the new length, so the grid would get the
			// old length; the second call (a no-op on Windows) reports the match itself.
			rtb.Select(pos, query.Length);
			rtb.Select(pos, query.Length);
			myForm.ScrollTabPage(reverse);
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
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
			// checkBox1
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new System.Drawing.Point(15, 58);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.TabIndex = 2;
			this.checkBox1.Text = language == 0 ? "大文字と小文字を区別する(&C)" : "Match &Case";
			this.checkBox1.UseVisualStyleBackColor = true;
			// groupBox1
			this.groupBox1.Controls.Add(this.radioButton1);
			this.groupBox1.Controls.Add(this.radioButton2);
			this.groupBox1.Location = new System.Drawing.Point(221, 47);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(149, 39);
			this.groupBox1.TabIndex = 3;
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
			this.button1.TabIndex = 4;
			this.button1.Text = language == 0 ? "次を検索(&F)" : "&Find Next";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// button2
			this.button2.Location = new System.Drawing.Point(389, 39);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 5;
			this.button2.Text = language == 0 ? "閉じる" : "Close";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// FindDlg1
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(476, 98);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.button2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Name = "FindDlg1";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = language == 0 ? "16進コード画面の検索" : "Find";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FindDlg1_FormClosing);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
