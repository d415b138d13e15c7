/*
 * Asks for the minimum number of referring files, starting from the value last kept in minresult.
 * On OK it stores the new value and has the owning Form1 start keyword extraction.
 */
using System;
using System.Windows.Forms;

namespace CatchFileII
{
	/// <summary>
	/// キーワード抽出の最小参照ファイル数を指定するダイアログ
	/// </summary>
	public class NumericDlg : Form
	{
		// Static, so StartExtractTerm reads it and the next dialog starts from the last value.
		public static int minresult;
		private Form1 myForm;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;

		public NumericDlg(Form1 form)
		{
			myForm = form;
			InitializeComponent();
		}

		// OK: the extraction asks for confirmation and disposes this dialog when it starts.
		private void button1_Click(object sender, EventArgs e)
		{
			// Minimum keeps the NumericUpDown default of 0 and Maximum is int.MaxValue, so the
			// decimal Value always fits this cast.
			minresult = (int)numericUpDown1.Value;
			myForm.StartExtractTerm();
		}

		private void InitializeComponent()
		{
			int language = Form1.org_lang;
			this.label1 = new System.Windows.Forms.Label();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 16);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = language == 0 ? "参照ファイル数がこの値以上のキーワードを抽出します。" : "Survey keywords referred by at least this many files.";
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Location = new System.Drawing.Point(14, 42);
			this.numericUpDown1.Maximum = int.MaxValue;
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(90, 19);
			this.numericUpDown1.TabIndex = 1;
			this.numericUpDown1.Value = minresult;
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new System.Drawing.Point(100, 80);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 2;
			this.button1.Text = "OK";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(190, 80);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 3;
			this.button2.Text = language == 0 ? "キャンセル" : "Cancel";
			this.button2.UseVisualStyleBackColor = true;
			// 
			// NumericDlg
			// 
			this.AcceptButton = this.button1;
			this.CancelButton = this.button2;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(364, 116);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.numericUpDown1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.button2);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Name = "NumericDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = language == 0 ? "キーワード抽出" : "Survey Keywords";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
