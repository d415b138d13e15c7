/*
 * Shows a fixed-size delete confirmation whose captions follow Form1.org_lang. The constructor
 * reads that value once. InitializeComponent then sizes the window to the measured message and
 * gives each button its DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CatchFileII
{
	/// <summary>
	/// 'ファイルの削除'確認ウインドウクラス
	/// FileList.ShowMessageDlg から開かれる。戻り値は Yes:削除 No:スキップ
	/// Ignore:以降すべて削除 Cancel:中止（閉じるボタンも Cancel）。
	/// </summary>
	public class RemoveFileDlg : Form
	{
		private string message;
		private int language;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button button4;

		public RemoveFileDlg(string message)
		{
			this.message = message;
			// This must be set before InitializeComponent, which reads it for every caption: 0
			// gives Japanese text and any other value English.
			language = Form1.org_lang;
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// For a message 12 pixels high, 16+12+16 is 44, so the buttons stay at top 56 and the
		/// client area is 91 high.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = System.Drawing.SystemIcons.Warning.ToBitmap();
			this.pictureBox1.Location = new System.Drawing.Point(16, 16);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 32);
			this.pictureBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.MaximumSize = new System.Drawing.Size(480, 0);
			this.label1.Location = new System.Drawing.Point(60, 16);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = message;
			// The message has from one to several lines, so the buttons go below its measured
			// height.
			Size textsize = this.label1.GetPreferredSize(new Size(480, 0));
			int top = Math.Max(56, 16 + textsize.Height + 16);
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.button1.Location = new System.Drawing.Point(12, top);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(90, 23);
			this.button1.TabIndex = 1;
			this.button1.Text = language == 0 ? "はい(&Y)" : "&Yes";
			this.button1.UseVisualStyleBackColor = true;
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Ignore;
			this.button2.Location = new System.Drawing.Point(108, top);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(90, 23);
			this.button2.TabIndex = 2;
			this.button2.Text = language == 0 ? "すべてはい(&A)" : "Yes to &All";
			this.button2.UseVisualStyleBackColor = true;
			// 
			// button3
			// 
			this.button3.DialogResult = System.Windows.Forms.DialogResult.No;
			this.button3.Location = new System.Drawing.Point(204, top);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(90, 23);
			this.button3.TabIndex = 3;
			this.button3.Text = language == 0 ? "いいえ(&N)" : "&No";
			this.button3.UseVisualStyleBackColor = true;
			// 
			// button4
			// 
			this.button4.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button4.Location = new System.Drawing.Point(300, top);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(90, 23);
			this.button4.TabIndex = 4;
			this.button4.Text = language == 0 ? "キャンセル" : "Cancel";
			this.button4.UseVisualStyleBackColor = true;
			// 
			// RemoveFileDlg
			// 
			this.AcceptButton = this.button1;
			this.CancelButton = this.button4;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(Math.Max(402, 60 + textsize.Width + 16), top + 35);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button4);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Name = "RemoveFileDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = language == 0 ? "ファイルの削除" : "Remove File";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
