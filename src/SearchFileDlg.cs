/*
 * Collects the folder or list file, the name pattern and the search options, and passes them to
 * Form1 through its static fields. The constructor runs SetProperties before InitializeComponent
 * because the controls are built from the choice lists and texts it computes. button1 fills the
 * first combo from Form1's folder or file dialog. button2 checks the entries, records them in
 * Form1's histories and settings, and closes with OK. Cancel writes none of these values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace CatchFileII
{
	/********************************/
	/* Window for Searching Files   */
	/********************************/
	/// <summary>
	/// searchtype 0 opens a folder, 1 loads a file list, 2 changes the name, 3 focuses on the
	/// selected folder, 4 goes to the parent and 5 to the top folder. On OK it sets the Form1
	/// values SearchFile reads; ShowSearchFileDlg then starts the search.
	/// </summary>
	public class SearchFileDlg : Form
	{
		/// <summary>
		/// The handlers cast this to Form1, so the owner passed in must be a Form1.
		/// </summary>
		Form myForm;
		/// <summary>
		/// Only types 0 and 1 make the first combo editable and check its entry.
		/// </summary>
		int searchtype;
		/* language variable */
		int language;
		/// <summary>
		/// For types 0 and 1 index 0 is the placeholder text, so it also marks "nothing chosen";
		/// for the other types it is the folder searched.
		/// </summary>
		List<string> comboBox1_choices;
		/// <summary>
		/// This is the name history from Form1.filecomboitems[3], with its empty entries dropped.
		/// </summary>
		List<string> comboBox2_choices;
		/// <summary>
		/// These are computed in SetProperties and applied to the combos in InitializeComponent.
		/// </summary>
		string comboText1;
		string comboText2;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.RadioButton radioButton4;
		private System.Windows.Forms.RadioButton radioButton5;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;

		//*** Constructor ***//
		public SearchFileDlg(Form form, int type)
		{
			myForm = form;
			searchtype = type;
			SetProperties();
			InitializeComponent();
		}

		//*** Event Handlers ***//
		private void button1_Click(object sender, EventArgs e)
		{
			Form1 form = (Form1)myForm;
			string str = string.Empty;
			// The browse button is visible only for types 0 and 1, so every other branch here is
			// type 1 picking a list file.
			if (searchtype == 0)
			{
				form.FolderOpen();
				if (Form1.dlgResult == DialogResult.OK)
					str = form.folderBrowserDialog1.SelectedPath;
			}
			else
			{
				// The file dialog needs a single-threaded apartment, so it runs on its own STA
				// thread; Join waits until the user closes it.
				Thread trd = new Thread(new ParameterizedThreadStart(form.FileOpen));
				trd.SetApartmentState(ApartmentState.STA);
				trd.Start("lst");
				trd.Join();
				// FileOpen reports the user's choice through the static dlgResult and its dialog
				// field, which are read after Join.
				if (Form1.dlgResult == DialogResult.OK)
					str = form.openFileDialog1.FileName;
			}
			// A cancelled dialog leaves str empty, so whatever was typed in the combo stays.
			if (str != string.Empty)
				comboBox1.Text = str;
		}

		/// <summary>
		/// Checks the entries, then sets searchDir, the combo histories, matchcase, searchexpress
		/// and searchtarget. DialogResult is set to OK only for accepted entries, so on an error the
		/// dialog stays open.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			Form1 form = (Form1)myForm;
			string msg = string.Empty;
			string dir = comboBox1.Text.Trim();
			string name = comboBox2.Text.Trim();

			// For example, leaving "-- Target Directory Name --" unchanged counts as nothing
			// chosen and gives the folder message.
			if (searchtype < 2 && (dir == string.Empty || dir.Equals(comboBox1_choices[0])))
			{
				if (searchtype == 0)
					msg = language == 1 ? "Enter target directory name." : "検索フォルダ名を入力して下さい。";
				else
					msg = language == 1 ? "Enter index file name." : "ファイルリスト名を入力して下さい。";
			}
			else if (searchtype == 0 && !Directory.Exists(dir))
			{
				msg = language == 1 ? "Enter correct target directory name." : "検索フォルダ名を正しく入力して下さい。";
			}
			// This is checked whatever the first check found, so both messages can appear
			// together, joined by a newline.
			if (name == string.Empty)
			{
				string nmsg = language == 1 ? "Enter reference file name." : "検索名を入力して下さい。";
				msg = msg == string.Empty ? nmsg : msg + "\n" + nmsg;
			}
			if (msg != string.Empty)
			{
				MessageBox.Show(msg, language == 1 ? "Error" : "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// Types 0 and 1 take the chosen folder or list file; the others search targetDir,
			// which the menu handlers set before the dialog opens.
			if (searchtype < 2)
			{
				// The history index matches the one SetProperties reads: 0 or 1 for the folder or
				// list file, 3 for the name.
				form.SetFileComboItems(searchtype, dir);
				Form1.searchDir = dir;
			}
			else
			{
				Form1.searchDir = Form1.targetDir;
			}
			form.SetFileComboItems(3, name);
			Form1.matchcase = checkBox1.Checked;
			// 0 is wildcard and 1 is regular expression; the radio buttons read this back when the
			// dialog next opens.
			Form1.searchexpress = radioButton2.Checked ? 1 : 0;
			// 0 is files only, 1 is files and folders, and 2 is folders only.
			Form1.searchtarget = radioButton3.Checked ? 0 : (radioButton4.Checked ? 1 : 2);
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
			// In these strings only 1 gives English.
			language = Form1.org_lang;

			comboBox1_choices = new List<string>();
			if (searchtype == 0)
				comboBox1_choices.Add(language == 1 ? "-- Target Directory Name --" : "-- 検索フォルダ名 --");
			else if (searchtype == 1)
				comboBox1_choices.Add(language == 1 ? "-- Index File Name --" : "-- ファイルリスト名 --");
			else
				comboBox1_choices.Add(Form1.targetDir);
			// Types 2 to 5 have no history, so their single choice is targetDir.
			if (searchtype < 2)
				AddHistory(comboBox1_choices, Form1.filecomboitems[searchtype]);
			// The first real entry becomes the initial text; with none, the placeholder is shown.
			comboText1 = comboBox1_choices.Count > 1 ? comboBox1_choices[1] : comboBox1_choices[0];

			comboBox2_choices = new List<string>();
			AddHistory(comboBox2_choices, Form1.filecomboitems[3]);
			// With no name history the pattern starts as *, which label2 describes as all files.
			comboText2 = comboBox2_choices.Count > 0 ? comboBox2_choices[0] : "*";
		}

		/* adds at most Form1.Combo.Items non-empty history entries */
		private void AddHistory(List<string> choices, List<string> list)
		{
			// This reads the first min(list.Count, Form1.Combo.Items) entries. For example, with 3
			// saved entries and a larger limit all 3 are read, and an empty one among them is
			// skipped, leaving 2.
			int maxlen = list.Count <= (int)Form1.Combo.Items ? list.Count : (int)Form1.Combo.Items;
			for (int i = 0; i < maxlen; i++)
			{
				if (list[i] != string.Empty)
					choices.Add(list[i]);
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

		/// <summary>
		/// The options start from the current Form1.matchcase, searchexpress and searchtarget, so
		/// the dialog reopens with the last accepted choices.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.button1 = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.radioButton4 = new System.Windows.Forms.RadioButton();
			this.radioButton5 = new System.Windows.Forms.RadioButton();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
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
			if (searchtype == 0)
				this.groupBox1.Text = language == 0 ? "検索フォルダの選択" : "Choose Target Directory";
			else if (searchtype == 1)
				this.groupBox1.Text = language == 0 ? "ファイルリストの選択" : "Choose Index File";
			else
				this.groupBox1.Text = language == 0 ? "検索範囲" : "Search Target";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 21);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(297, 12);
			this.label1.TabIndex = 0;
			if (searchtype < 2)
				this.label1.Text = language == 0 ? "右端のボタン、プルダウン、又はキーボードから入力して下さい。" : " Enter using pull-down btn, open-file btn, or kbd.";
			else
				this.label1.Text = language == 0 ? "このフォルダ以下を検索します。" : " Files under this folder are searched.";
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
			// Types 2 to 5 only show the folder they search.
			this.comboBox1.Enabled = searchtype < 2;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(302, 39);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(24, 23);
			this.button1.TabIndex = 2;
			this.button1.Text = "...";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Visible = searchtype < 2;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.checkBox1);
			this.groupBox2.Controls.Add(this.comboBox2);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Location = new System.Drawing.Point(12, 98);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(332, 96);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = language == 0 ? "検索名" : "Reference File Name";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 21);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(297, 12);
			this.label2.TabIndex = 0;
			this.label2.Text = language == 0 ? "検索名を入力して下さい（* で全ファイル）。" : " Enter the file name to search for (* for all files).";
			// 
			// comboBox2
			// 
			this.comboBox2.FormattingEnabled = true;
			this.comboBox2.Items.AddRange(comboBox2_choices.ToArray());
			this.comboBox2.Location = new System.Drawing.Point(14, 41);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(312, 20);
			this.comboBox2.TabIndex = 1;
			this.comboBox2.Text = comboText2;
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Checked = Form1.matchcase;
			this.checkBox1.Location = new System.Drawing.Point(14, 69);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(200, 16);
			this.checkBox1.TabIndex = 2;
			this.checkBox1.Text = language == 0 ? "大文字と小文字を区別する" : "Case sensitive";
			this.checkBox1.UseVisualStyleBackColor = true;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.radioButton2);
			this.groupBox3.Controls.Add(this.radioButton1);
			this.groupBox3.Location = new System.Drawing.Point(12, 206);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(160, 94);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = language == 0 ? "検索方法" : "Expression";
			// 
			// radioButton1
			// 
			this.radioButton1.AutoSize = true;
			this.radioButton1.Checked = Form1.searchexpress == 0;
			this.radioButton1.Location = new System.Drawing.Point(14, 19);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(130, 16);
			this.radioButton1.TabIndex = 0;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = language == 0 ? "ワイルドカード" : "Wildcard";
			this.radioButton1.UseVisualStyleBackColor = true;
			// 
			// radioButton2
			// 
			this.radioButton2.AutoSize = true;
			this.radioButton2.Checked = Form1.searchexpress == 1;
			this.radioButton2.Location = new System.Drawing.Point(14, 42);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(130, 16);
			this.radioButton2.TabIndex = 1;
			this.radioButton2.TabStop = true;
			this.radioButton2.Text = language == 0 ? "正規表現" : "Regular expression";
			this.radioButton2.UseVisualStyleBackColor = true;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.radioButton5);
			this.groupBox4.Controls.Add(this.radioButton4);
			this.groupBox4.Controls.Add(this.radioButton3);
			this.groupBox4.Location = new System.Drawing.Point(184, 206);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(160, 94);
			this.groupBox4.TabIndex = 3;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = language == 0 ? "検索対象" : "Reference Target";
			// 
			// radioButton3
			// 
			this.radioButton3.AutoSize = true;
			this.radioButton3.Checked = Form1.searchtarget == 0;
			this.radioButton3.Location = new System.Drawing.Point(14, 19);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new System.Drawing.Size(130, 16);
			this.radioButton3.TabIndex = 0;
			this.radioButton3.TabStop = true;
			this.radioButton3.Text = language == 0 ? "ファイルのみ" : "Files only";
			this.radioButton3.UseVisualStyleBackColor = true;
			// 
			// radioButton4
			// 
			this.radioButton4.AutoSize = true;
			this.radioButton4.Checked = Form1.searchtarget == 1;
			this.radioButton4.Location = new System.Drawing.Point(14, 42);
			this.radioButton4.Name = "radioButton4";
			this.radioButton4.Size = new System.Drawing.Size(130, 16);
			this.radioButton4.TabIndex = 1;
			this.radioButton4.TabStop = true;
			this.radioButton4.Text = language == 0 ? "ファイルとフォルダ" : "Files and folders";
			this.radioButton4.UseVisualStyleBackColor = true;
			// 
			// radioButton5
			// 
			this.radioButton5.AutoSize = true;
			this.radioButton5.Checked = Form1.searchtarget == 2;
			this.radioButton5.Location = new System.Drawing.Point(14, 65);
			this.radioButton5.Name = "radioButton5";
			this.radioButton5.Size = new System.Drawing.Size(130, 16);
			this.radioButton5.TabIndex = 2;
			this.radioButton5.TabStop = true;
			this.radioButton5.Text = language == 0 ? "フォルダのみ" : "Folders only";
			this.radioButton5.UseVisualStyleBackColor = true;
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(91, 316);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 4;
			this.button2.Text = "OK";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button3
			// 
			this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button3.Location = new System.Drawing.Point(186, 316);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(75, 23);
			this.button3.TabIndex = 5;
			this.button3.Text = language == 0 ? "キャンセル" : "Cancel";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// SearchFileDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(356, 351);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Name = "SearchFileDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
