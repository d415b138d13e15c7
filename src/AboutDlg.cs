/*
 * Shows the executing assembly's name and version in a fixed dialog, with captions chosen by
 * Form1.org_lang (0 Japanese, any other value English).
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace CatchFileII
{
	/// <summary>
	/// 'バージョン情報'ウインドウクラス
	/// プログラム名とアセンブリのバージョンを表示する。
	/// </summary>
	public class AboutDlg : Form
	{
		private int language;
		private AssemblyName assemblyName;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button button1;

		public AboutDlg()
		{
			// language and assemblyName must be set before InitializeComponent, which reads both
			// for the label and caption texts.
			language = Form1.org_lang;
			assemblyName = Assembly.GetExecutingAssembly().GetName();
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
			this.label2 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(20, 20);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = assemblyName.Name;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(20, 44);
			this.label2.Name = "label2";
			this.label2.TabIndex = 1;
			this.label2.Text = string.Format(language == 0 ? "バージョン {0}" : "Version {0}", assemblyName.Version);
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new System.Drawing.Point(177, 76);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 2;
			this.button1.Text = "OK";
			this.button1.UseVisualStyleBackColor = true;
			// 
			// AboutDlg
			// 
			this.AcceptButton = this.button1;
			this.CancelButton = this.button1;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(264, 111);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.button1);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Name = "AboutDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = language == 0 ? "バージョン情報" : "About";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
