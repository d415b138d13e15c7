using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace CatchFileII
{
	/********************************/
	/* Window for Opening Namazu Index */
	/********************************/
	/// <summary>
	/// Picks the index folder. On OK the folder becomes the first entry of the index history
	/// (filecomboitems[2]), which StartOpenNmzThread reads.
	/// </summary>
	public class OpenNmzDlg : Form
	{
		Form myForm;
		/// <summary>
		/// Index 0 is the placeholder text, so it also marks "nothing chosen".
		/// </summary>
		List<string> comboBox1_choices;
		string comboText1;
		/* language variable */
		int language;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;

		//*** Constructor ***//
		public OpenNmzDlg(Form form)
		{
			myForm = form;
			SetProperties();
			InitializeComponent();
		}

		//*** Event Handlers ***//
		private void button1_Click(object sender, EventArgs e)
		{
			Form1 form = (Form1)myForm;
			string str = string.Empty;
			// This dialog runs on the parked dialog thread, not the UI thread; the folder dialog
			// needs a single-threaded apartment, so it runs on its own STA thread.
			Thread trd = new Thread(new ThreadStart(form.FolderOpen));
			trd.SetApartmentState(ApartmentState.STA);
			trd.Start();
			trd.Join();
			if (Form1.dlgResult == DialogResult.OK)
				str = form.folderBrowserDialog1.SelectedPath;
			if (str != string.Empty)
				comboBox1.Text = str;
		}

		/// <summary>
		/// DialogResult is set to OK only for an entry, so on an empty one the dialog stays open.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			Form1 form = (Form1)myForm;
			string dir = comboBox1.Text.Trim();
			if (dir == string.Empty || dir.Equals(comboBox1_choices[0]))
			{
				MessageBox.Show(language == 1 ? "Enter index folder name." : "インデックスフォルダ名を入力して下さい。",
					language == 1 ? "Error" : "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			form.SetFileComboItems((int)Form1.SearchMode.Index, dir);
			DialogResult = DialogResult.OK;
		}

		private void button3_Click(object sender, EventArgs e)
		{
			Close();
		}

		//*** user defined procedures ***//
		/* set properties */
		private void SetProperties()
		{
			language = Form1.org_lang;
			comboBox1_choices = new List<string>();
			comboBox1_choices.Add(language == 1 ? "-- Index Folder Name --" : "-- インデックスフォルダ名 --");
			List<string> list = Form1.filecomboitems[(int)Form1.SearchMode.Index];
			// Takes at most Form1.Combo.Items recent entries and skips empty ones. The first real
			// entry becomes the initial text; with none, the placeholder is shown.
			int maxlen = list.Count <= (int)Form1.Combo.Items ? list.Count : (int)Form1.Combo.Items;
			for (int i = 0; i < maxlen; i++)
			{
				if (list[i] != string.Empty)
					comboBox1_choices.Add(list[i]);
			}
			comboText1 = comboBox1_choices.Count > 1 ? comboBox1_choices[1] : comboBox1_choices[0];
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.button1);
			this.groupBox1.Controls.Add(this.comboBox1);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(332, 74);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = language == 0 ? "インデックスフォルダの選択" : "Choose Index Folder";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 21);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(297, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = language == 0 ? "右端のボタン、プルダウン、又はキーボードから入力して下さい。" : " Enter using pull-down btn, open-file btn, or kbd.";
			// 
			// comboBox1
			// 
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Items.AddRange(comboBox1_choices.ToArray());
			this.comboBox1.Location = new System.Drawing.Point(14, 41);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(282, 20);
			this.comboBox1.TabIndex = 1;
			this.comboBox1.Text = comboText1;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(302, 39);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(24, 23);
			this.button1.TabIndex = 2;
			this.button1.Text = "...";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(91, 100);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 1;
			this.button2.Text = "OK";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button3
			// 
			this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button3.Location = new System.Drawing.Point(186, 100);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(75, 23);
			this.button3.TabIndex = 2;
			this.button3.Text = language == 0 ? "キャンセル" : "Cancel";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// OpenNmzDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(356, 135);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.groupBox1);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Name = "OpenNmzDlg";
			// Shown without an owner from the dialog thread, so it is centred on the screen.
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = language == 0 ? "Namazuインデックスを開く" : "Open NMZ Index";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
