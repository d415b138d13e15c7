/*
 * Builds and runs the dialog that collects a data folder, an index folder and a file-type choice
 * before an index is made. The constructor first reads the main form's recent-folder lists and
 * option string into fields, then builds the controls from those fields. When OK is pressed,
 * button3_Click adds or strips the --all/-a flag in Form1.preferences[7], validates both folders
 * and asks for confirmation. On Yes it records the folders in Form1's recent lists and creates the
 * index folder if it is missing. The two browse buttons borrow Form1's folder dialog through
 * OnChooseTarget.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CatchFileII
{
    /********************************/
    /* Window for Making Namazu Index */
    /********************************/
    public class MakeIndexDlg : Form
    {
        /// <summary>
        /// Owning form; every method casts it to Form1, so the dialog must be constructed with a
        /// Form1.
        /// </summary>
        Form myForm;
        /// <summary>
        /// Drop-down entries are static and so shared by all instances; SetProperties replaces both
        /// arrays on every construction. Element 0 is always the placeholder prompt, which
        /// validation treats as no entry.
        /// </summary>
        static string[] comboBox1_choices = new string[10];
        static string[] comboBox2_choices = new string[10];
        /// <summary>
        /// Initial combo texts: the most recent folder when one exists, otherwise the placeholder.
        /// </summary>
        string comboText1;
        string comboText2;
        /* language variable */
        int language;
        /// <summary>
        /// True when every document file is to be indexed; it is seeded from the option string,
        /// decides which radio button starts checked, and decides whether button3_Click adds or
        /// strips the --all flag.
        /// </summary>
        bool selectall;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;

        //*** Constructor ***//
        public MakeIndexDlg(Form form)
        {
            myForm = form;
            // SetProperties must run before InitializeComponent, which reads language, both choice
            // arrays, both initial texts and selectall while it builds the controls.
            SetProperties();
            InitializeComponent();
        }

        //*** Event Handlers ***//
        private void button1_Click(object sender, EventArgs e)
        {
            OnChooseTarget(1);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            OnChooseTarget(2);
        }

        /// <summary>
        /// CheckedChanged fires on both radio buttons when the choice switches, so each handler
        /// acts only when its own button became checked.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton1.Checked)
                selectall = false;
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton2.Checked)
                selectall = true;
        }

        /// <summary>
        /// Syncs the --all/-a flag in preferences[7] with the radio choice, then checks the
        /// folders. DialogResult is set to OK only when the user answers Yes, so on any error, or if
        /// the user answers No, the dialog stays open.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            Form1 form = (Form1)myForm;
            string gt, jstr;
            string mall = selectall ? "--all" : string.Empty;
            /* get preferences command data for mknmz.bat */
            string pref2 = Form1.preferences[7];
            // Split on single spaces, so doubled spaces yield empty entries that are kept and
            // later rejoined.
            string[] gg = pref2.Split(' ');
            List<string> list = new List<string>();
            foreach (string s in gg)
                list.Add(s);

            /* make mall string adding pref2 */
            if (mall != string.Empty)
            {
                // Prepends --all only when neither spelling is already present, so repeated OK
                // clicks never add a second flag; for example "-q" becomes "--all -q".
                if (!list.Contains("--all") && !list.Contains("-a"))
                {
                    mall = mall + " " + pref2;
                    mall = mall.Trim();
                    Form1.preferences[7] = mall;
                }
            }
            /* make mall string removing or replacing the elements of list */
            else
            {
                // Removes every occurrence of both spellings and rejoins the rest with single
                // spaces, so "--all -q -a" becomes "-q". If nothing remains, the loop never runs,
                // mall stays empty and the option string becomes empty.
                if (list.Contains("--all") || list.Contains("-a"))
                {
                    if (list.Contains("--all"))
                    {
                        while (list.Contains("--all"))
                            list.Remove("--all");
                    }
                    if (list.Contains("-a"))
                    {
                        while (list.Contains("-a"))
                            list.Remove("-a");
                    }
                    for (int i = 0; i < list.Count; i++)
                    {
                        pref2 = list[i];
                        mall = i == 0 ? pref2 : mall + " " + pref2;
                    }
                    mall = mall.Trim();
                    Form1.preferences[7] = mall;
                }
            }
            
            /* check the target file types the Namazu engine catches */
            bool error = false;
            // Set to false only when the index folder is missing and no error has been found; it
            // tells the Yes branch to create the folder.
            bool exist = true;
            string datav, indexv;
            datav = indexv = string.Empty;
            string jt = selectall ? "すべての文書ファイル" : "規定ファイル";
            string et = selectall ? "All files" : "Specfic files";
            if (language == 1)
                gt = et;
            else
                gt = jt;

            /* check if comboBox1 is correactly set */
            if (comboBox1.Text != string.Empty && !comboBox1.Text.Equals(comboBox1_choices[0]))
            {
                if (!Directory.Exists(comboBox1.Text))
                {
                    datav = language == 1 ? "Enter correct data folder name." : "データフォルダ名を正しく入力して下さい。";
                    error = true;
                }
            }
            else if (comboBox1.Text == string.Empty || comboBox1.Text.Equals(comboBox1_choices[0]))
            {
                datav = language == 1 ? "Enter Data-Folder name." : "データフォルダ名を入力して下さい。";
                error = true;
            }
            /* check if comboBox2 is correctly set */
            if (comboBox2.Text != string.Empty && !comboBox2.Text.Equals(comboBox2_choices[0]))
            {
                // A path naming an existing file cannot become the index folder.
                if (File.Exists(comboBox2.Text))
                {
                    indexv = language == 1 ? "Enter correct Index-Folder name. A file of the same name exists."
                                           : "インデックスフォルダ名を正しく入力して下さい。同名のファイルがあります。";
                    error = true;
                }
                // The !error test also covers an earlier data-folder error, so the creation notice
                // never overwrites that message. When stored, the notice appears in the
                // confirmation text and again just before the folder is created.
                if (!Directory.Exists(comboBox2.Text) && !error)
                {
                    datav = language == 1 ? "The Index folder is now newly made.\n" : "インデックスフォルダが見つからないので作成します。\n";
                    exist = false;
                }
            }
            else if (comboBox2.Text == string.Empty || comboBox2.Text.Equals(comboBox2_choices[0]))
            {
                indexv = language == 1 ? "Enter index folder name." : "インデックスフォルダ名を入力して下さい。";
                error = true;
            }

            /* check if comboBox2 and comboBox2.Text equals Form1.targetDir (current index path) */
            if (Form1.searchmode == 2 && comboBox2.Text.Equals(Form1.targetDir))
            {
                indexv = language == 1 ? "Cannot make NMZ index onto the present index folder.\n" : "現在開いているインデックスフォルダにインデックスを作成出来ません。\n";
                error = true;
            }

            /* parameter handler */
            if (!error)
            {
                jstr = language == 1 ? "Make Index" : "インデックスの作成";
                string dirs = language == 1 ? "Data Folder : {0}\nIndex Folder: {1}\nFile Types  : {2}\n{3}\nOk to start?"
                                            : "データフォルダ\u3000\u3000\u3000：{0}\nインデックスフォルダ：{1}\nインデックス作成対象ファイル：{2}\n{3}\nよろしいですか？";

                // Fills the template with the data folder, the index folder, the file-type label
                // and, in {3}, either the creation notice or an empty string.
                gt = string.Format(dirs, comboBox1.Text, comboBox2.Text, gt, datav);

                DialogResult result = MessageBox.Show(gt, jstr, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // Closes first (DialogResult OK), then records the folders in the recent lists,
                    // and creates the index folder if needed.
                    DialogResult = DialogResult.OK;
                    // Slots 0 and 2 of the main form's recent lists are the same ones
                    // SetProperties reads for the data and index combo boxes.
                    form.SetFileComboItems(0, comboBox1.Text);
                    form.SetFileComboItems(2, comboBox2.Text);

                    /* if target directory to make index file does not exist yet: make one */
                    if (!exist)
                    {
                        MessageBox.Show(datav, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        try
                        {
                            Directory.CreateDirectory(comboBox2.Text);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, Form1.org_lang == 1 ? "Error" : "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // Turns the result back to Cancel when the folder cannot be created,
                            // so the caller sees a cancelled dialog.
                            DialogResult = DialogResult.Cancel;
                        }
                    }
                }
            }
            else
            {
                // Shows whichever messages were set, joined by a newline when both the data and
                // index checks failed.
                if (datav == string.Empty)
                    gt = indexv;
                else if (indexv == string.Empty)
                    gt = datav;
                else
                    gt = datav + "\n" + indexv;
                MessageBox.Show(gt, Form1.org_lang == 1 ? "Error" : "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// button4 also carries DialogResult Cancel, so closing here returns Cancel.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            Close();
        }

        //*** user defined procedures ***//
        /* set properties */
        private void SetProperties()
        {
            Form1 form = (Form1)myForm;
            List<string> list = new List<string>();

            language = Form1.org_lang;
            string str = language == 1 ? "-- Data Folder Name --" : "-- データフォルダ名 --";
            int length = 1;
            // Reads at most the first 10 stored entries; empty entries are skipped but still count
            // toward the 10, and length counts only the kept ones.
            list = Form1.filecomboitems[0];
            int maxlen = list.Count <= 10 ? list.Count : 10;
            for (int i = 0; i < maxlen; i++)
            {
                string ss = list[i];
                if (ss != string.Empty)
                {
                    str = str + "," + ss;
                    length++;
                }
            }

            // Joining with commas and splitting again yields the placeholder followed by the kept
            // paths. For example, entries "C:\a", "", "D:\b" give three choices and comboText1 =
            // "C:\a".
            comboBox1_choices = str.Split(',');
            comboText1 = length > 1 ? comboBox1_choices[1] : comboBox1_choices[0];

            str = language == 1 ? "-- Index Folder Name --" : "-- インデックスフォルダ名 --";
            length = 1;
            list = Form1.filecomboitems[2];
            maxlen = list.Count <= 10 ? list.Count : 10;
            for (int i = 0; i < maxlen; i++)
            {
                string ss = list[i];
                if (ss != string.Empty)
                {
                    str = str + "," + ss;
                    length++;
                }
            }

            comboBox2_choices = str.Split(',');
            comboText2 = length > 1 ? comboBox2_choices[1] : comboBox2_choices[0];
            
            /* set mkselall value */
            string[] options = Form1.preferences[7].Split(' ');
            // Either spelling of the flag in the stored option string starts the dialog with the
            // all-files choice.
            if (Array.IndexOf(options, "--all") >= 0 || Array.IndexOf(options, "-a") >= 0)
                selectall = true;
            else
                selectall = false;

        }

        /* Event routine when the button 'chg' clicked */
        /* flags: 1-- Data Folder, 2-- Index Folder */
        private void OnChooseTarget(int flags)
        {
            // Form1.searchmode holds the flag only while Form1.FolderOpen runs and is restored
            // straight after, so the main form's mode is left as it was.
            Form1 form = (Form1)myForm;
            string str = string.Empty;
            int tmp = Form1.searchmode;
            Form1.searchmode = flags;
            form.FolderOpen();
            // The path is taken only when Form1.dlgResult reports OK; an empty path leaves the
            // combo box text unchanged.
            if (Form1.dlgResult == DialogResult.OK)
                str = form.folderBrowserDialog1.SelectedPath;
            Form1.searchmode = tmp;

            if (str != string.Empty)
            {
                if (flags == 1)
                    comboBox1.Text = str;
                else
                    comboBox2.Text = str;
            }
        }

        /// <summary>
        /// Releases designer components before the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls from the fields SetProperties filled; texts are Japanese when
        /// language is 0. Each radio button's Checked is set before its CheckedChanged handler is
        /// attached, so the initial state does not run the handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MakeIndexDlg));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.comboBox1);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(11, 15);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(332, 74);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = language == 0 ? "データフォルダの選択" : "Choose Data Folder";
            // 
            // button1
            // 
            this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
            this.button1.Location = new System.Drawing.Point(302, 39);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(24, 23);
            this.button1.TabIndex = 2;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(comboBox1_choices);
            this.comboBox1.Location = new System.Drawing.Point(14, 41);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(282, 20);
            this.comboBox1.TabIndex = 1;
            this.comboBox1.Text = comboText1;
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
            // button2
            // 
            this.button2.Image = ((System.Drawing.Image)(resources.GetObject("button2.Image")));
            this.button2.Location = new System.Drawing.Point(301, 39);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(24, 23);
            this.button2.TabIndex = 2;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // comboBox2
            // 
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Items.AddRange(comboBox2_choices);
            this.comboBox2.Location = new System.Drawing.Point(14, 41);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(281, 20);
            this.comboBox2.TabIndex = 1;
            this.comboBox2.Text = comboText2;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.button2);
            this.groupBox2.Controls.Add(this.comboBox2);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(12, 103);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(329, 74);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = language == 0 ? "インデックスフォルダの選択" : "Choose Index Folder";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(297, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = language == 0 ? "右端のボタン、プルダウン、又はキーボードから入力して下さい。" : " Enter using pull-down btn, open-file btn, or kbd.";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.radioButton2);
            this.groupBox3.Controls.Add(this.radioButton1);
            this.groupBox3.Location = new System.Drawing.Point(12, 191);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(331, 71);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = language == 0 ? "インデックス作成対象のファイル" : "File Types to Make Namazu Index";
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(14, 42);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(315, 16);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = language == 0 ? "全ての文書ファイル(拡張子がtxt以外のテキストファイルも含む)" : "All document files including text files except *.txt";
            if (selectall)
                this.radioButton2.Checked = true;
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(14, 19);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(270, 16);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = language == 0 ? "規定ファイル(.txt, HTML, .pdf, .rtf, .doc, .xls, .ppt, ...)" : "Specific files (.txt, HTML, .pdf, .rtf, .doc, .xls, .ppt, etc)";
            if (!selectall)
                this.radioButton1.Checked = true;
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(91, 283);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 3;
            this.button3.Text = "OK";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button4.Location = new System.Drawing.Point(186, 283);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(75, 23);
            this.button4.TabIndex = 4;
            this.button4.Text = language == 0 ? "キャンセル" : "Cancel";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // MakeIndexDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(354, 318);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "MakeIndexDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = language == 0 ? "Namazuインデックスの作成" : "Make Nmz Index";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
