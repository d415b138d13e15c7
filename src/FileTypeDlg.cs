/*
 * Asks how the file selected in treeView1 should be loaded and stores the answer in Form1's shared
 * settings. The label and application combo box are filled from the file name and from
 * preferences[3], the latter without duplicates. On OK, an application path is checked first, then
 * Form1.retrievemode is set. For three of the choices the extension is moved between the
 * comma-separated lists in preferences[0..2], with a matching application entry kept in
 * preferences[3].
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace CatchFileII
{
	/// <summary>
	/// 'ファイルの起動・表示'ウインドウクラス
	/// MyTreeView.ViewUnknown から開かれ、ファイルの起動・表示方法を選ばせる。
	/// 選択肢の並びはオプション画面の「起動・表示方法」と同じで、最後に16進表示を加える。
	/// </summary>
	public class FileTypeDlg : Form
	{
		private Form myForm;
		private int language;
		private string filename;	// MyTreeView.GetFileName() の値
		private string fileext;		// filename の拡張子（'.'なし、小文字）

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.RadioButton radioButton4;
		private System.Windows.Forms.RadioButton radioButton5;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;

		public FileTypeDlg(Form form)
		{
			myForm = form;
			// SetProperties must run before InitializeComponent, which reads language and filename.
			SetProperties();
			InitializeComponent();
		}

		private void SetProperties()
		{
			Form1 form = (Form1)myForm;
			language = Form1.org_lang;
			filename = form.treeView1.GetFileName();
			fileext = Path.GetExtension(filename);
			// For "Data.TXT" GetExtension gives ".TXT", stored as "txt"; a name with no extension
			// gives string.Empty and skips the trim.
			if (fileext != string.Empty)
			{
				fileext = fileext.Substring(1).ToLower();
			}
		}

		// アプリケーションファイルの選択
		private void button1_Click(object sender, EventArgs e)
		{
			Form1 form = (Form1)myForm;
			// FileOpen reports its outcome through the static Form1.dlgResult and leaves the
			// chosen path in openFileDialog1.
			form.FileOpen("exe");
			if (Form1.dlgResult == DialogResult.OK)
			{
				comboBox1.Text = form.openFileDialog1.FileName;
				// Picking an application also selects the "open with application" option.
				radioButton3.Checked = true;
			}
		}

		/// <summary>
		/// OK: radioButton5 (16進表示) sets retrievemode 4, which LoadFile obeys for every file until
		/// another choice here sets it back to 0. radioButton2-4 put the extension into
		/// preferences[1] (this window), [2] with the application in [3], or [0] (execute).
		/// radioButton1 leaves the preferences as they are.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			// Checking comes before any shared state changes, so a bad path leaves retrievemode
			// and preferences untouched and the dialog stays open.
			if (radioButton3.Checked && !File.Exists(comboBox1.Text))
			{
				string msg = (language == 0) ? "アプリケーションファイル名を正しく入力して下さい。\n\n" : "Enter a correct application file name.\n\n";
				MessageBox.Show(msg, (language == 0) ? "エラー" : "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			Form1.retrievemode = radioButton5.Checked ? 4 : 0;
			if (radioButton2.Checked)
			{
				SetPreferences(1);
			}
			else if (radioButton3.Checked)
			{
				SetPreferences(2);
			}
			else if (radioButton4.Checked)
			{
				SetPreferences(0);
			}
			// button2 has no DialogResult of its own; setting it here is what closes the modal
			// dialog.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Moves fileext into preferences[index]. LoadFile takes the first of the lists 0-2 that
		/// holds an extension, so it is first removed from all of them; removing it from [2] also
		/// removes the application at the same position in [3], which is kept aligned with [2].
		/// Empty items are dropped as OptionDlg does.
		/// </summary>
		private void SetPreferences(int index)
		{
			List<string>[] preflist = new List<string>[4];
			for (int i = 0; i < preflist.Length; i++)
			{
				preflist[i] = new List<string>();
				foreach (string s in Form1.preferences[i].Split(','))
				{
					// Dropping empty items turns an empty preference string into an empty list
					// rather than one blank entry.
					if (s != string.Empty)
					{
						preflist[i].Add(s);
					}
				}
			}
			for (int i = 0; i < 3; i++)
			{
				int j = preflist[i].IndexOf(fileext);
				if (j < 0)
				{
					continue;
				}
				preflist[i].RemoveAt(j);
				// For example, with [2] = "doc,txt" and [3] = "a.exe,b.exe", moving "txt" removes
				// index 1 from both, leaving "doc" and "a.exe".
				if (i == 2 && j < preflist[3].Count)
				{
					preflist[3].RemoveAt(j);
				}
			}
			preflist[index].Add(fileext);
			if (index == 2)
			{
				// Appending the application together with the extension keeps [2] and [3]
				// index-aligned.
				preflist[3].Add(comboBox1.Text);
			}
			for (int i = 0; i < preflist.Length; i++)
			{
				// All four lists are rewritten, even ones unchanged, so empty items disappear from
				// each.
				Form1.preferences[i] = string.Join(",", preflist[i].ToArray());
			}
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.button1 = new System.Windows.Forms.Button();
			this.radioButton4 = new System.Windows.Forms.RadioButton();
			this.radioButton5 = new System.Windows.Forms.RadioButton();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 12);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = string.Format(language == 0 ? "ファイル：{0}" : "File: {0}", filename);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioButton1);
			this.groupBox1.Controls.Add(this.radioButton2);
			this.groupBox1.Controls.Add(this.radioButton3);
			this.groupBox1.Controls.Add(this.comboBox1);
			this.groupBox1.Controls.Add(this.button1);
			this.groupBox1.Controls.Add(this.radioButton4);
			this.groupBox1.Controls.Add(this.radioButton5);
			this.groupBox1.Location = new System.Drawing.Point(12, 36);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(340, 168);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = language == 0 ? "起動・表示方法" : "How to Load";
			// 
			// radioButton1
			// 
			this.radioButton1.AutoSize = true;
			this.radioButton1.Checked = Form1.retrievemode != 4;
			this.radioButton1.Location = new System.Drawing.Point(12, 20);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.TabIndex = 0;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = language == 0 ? "デフォルト(&D)" : "&Default";
			this.radioButton1.UseVisualStyleBackColor = true;
			// 
			// radioButton2
			// 
			this.radioButton2.AutoSize = true;
			this.radioButton2.Location = new System.Drawing.Point(12, 42);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.TabIndex = 1;
			this.radioButton2.Text = language == 0 ? "本画面に表示する(&V)" : "&View in this window";
			this.radioButton2.UseVisualStyleBackColor = true;
			// 
			// radioButton3
			// 
			this.radioButton3.AutoSize = true;
			this.radioButton3.Location = new System.Drawing.Point(12, 64);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.TabIndex = 2;
			this.radioButton3.Text = language == 0 ? "アプリケーションで開く(&A)" : "Open with &application";
			this.radioButton3.UseVisualStyleBackColor = true;
			// 
			// comboBox1
			// 
			this.comboBox1.FormattingEnabled = true;
			foreach (string app in Form1.preferences[3].Split(','))
			{
				if (app != string.Empty && !this.comboBox1.Items.Contains(app))
				{
					this.comboBox1.Items.Add(app);
				}
			}
			this.comboBox1.Location = new System.Drawing.Point(30, 86);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(270, 20);
			this.comboBox1.TabIndex = 3;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(306, 85);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(24, 23);
			this.button1.TabIndex = 4;
			this.button1.Text = "...";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// radioButton4
			// 
			this.radioButton4.AutoSize = true;
			this.radioButton4.Location = new System.Drawing.Point(12, 116);
			this.radioButton4.Name = "radioButton4";
			this.radioButton4.TabIndex = 5;
			this.radioButton4.Text = language == 0 ? "実行する(実行ファイル)(&E)" : "&Execute directly";
			this.radioButton4.UseVisualStyleBackColor = true;
			// 
			// radioButton5
			// 
			this.radioButton5.AutoSize = true;
			this.radioButton5.Checked = Form1.retrievemode == 4;
			this.radioButton5.Location = new System.Drawing.Point(12, 138);
			this.radioButton5.Name = "radioButton5";
			this.radioButton5.TabIndex = 6;
			this.radioButton5.Text = language == 0 ? "16進コードで表示する(&H)" : "View in &hex code";
			this.radioButton5.UseVisualStyleBackColor = true;
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(186, 214);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 2;
			this.button2.Text = "OK";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button3
			// 
			this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button3.Location = new System.Drawing.Point(277, 214);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(75, 23);
			this.button3.TabIndex = 3;
			this.button3.Text = language == 0 ? "キャンセル" : "Cancel";
			this.button3.UseVisualStyleBackColor = true;
			// 
			// FileTypeDlg
			// 
			this.AcceptButton = this.button2;
			this.CancelButton = this.button3;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(364, 249);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button3);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Name = "FileTypeDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = language == 0 ? "ファイルの起動・表示" : "How to load";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
