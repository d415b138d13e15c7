/*
 * Shows a fixed dialog with no control box, with a message label above a 0 to 10 progress bar. Its
 * caption, message and icon are taken from the constructor arguments.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CatchFileII
{
	/// <summary>
	/// 進行状況ウインドウクラス
	/// FileList.ShowProgressDlg が終了時のファイルリスト保存の間、専用スレッドで ShowDialog する。
	/// progressBar1 は保存スレッドが FileList.Invoke で UI スレッドに回した呼出しで PerformStep
	/// され（0 から 10 まで 1 ずつ、メイン画面のプログレスバーと同じ）、最後に Value = 0 の後
	/// Close される。ShowDialog はその専用スレッドだけを止め、保存は続く。
	/// 閉じるのは呼出しもとだけなので、閉じるボタンは持たない。
	/// </summary>
	public class MyProgressDlg : Form
	{
		private string title;
		private string msg;
		private Icon icon;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.ProgressBar progressBar1;

		public MyProgressDlg(string title, string msg, Icon icon)
		{
			this.title = title;
			this.msg = msg;
			this.icon = icon;
			// InitializeComponent reads title, msg and icon, so these fields must be set before
			// this call.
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

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = msg;
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(14, 50);
			this.progressBar1.Minimum = 0;
			this.progressBar1.Maximum = 10;
			this.progressBar1.Step = 1;
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(336, 18);
			this.progressBar1.TabIndex = 1;
			// 
			// MyProgressDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(364, 84);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.progressBar1);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = icon;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Name = "MyProgressDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = title;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
