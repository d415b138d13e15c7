/*
 * Lets the user edit the program's option values, which live in static fields of Form1, in a
 * four-tab modal dialog, and writes them back only when the user confirms. The constructor first
 * copies those statics into private int and string fields and builds the four combo-box choice
 * arrays. It then builds the controls, whose checked states and texts are read from those fields.
 * Control handlers update the fields and raise the changed flag, while the file-type tab works on
 * preflist, four lists parsed from Form1.preferences. OnOk validates the auto-load path and the
 * extension setting and may keep the dialog open; otherwise it copies the fields back to Form1 and
 * refreshes the affected main-window controls, and closing with pending edits asks whether to save
 * and, on yes, runs the same OnOk path.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Windows.Forms;

namespace CatchFileII
{
    /// <summary>
    /// オプション画面クラス
    /// </summary>
    public class OptionDlg : Form
    {
        #region メンバ変数
        /// <summary>
        /// Parent window passed to the constructor; SetProperties, OnChooseTarget, OnOk and
        /// MknmzHelp cast it to Form1 to reach its dialogs, delegates and controls, so it has to be
        /// a Form1 instance or those casts throw.
        /// </summary>
        private Form myForm;                //親フォーム
        private int framemode;              //終了時のウインドウ状態記録モードフラグ(0:記録しない 1:記録する)
        private int toolmode;               //終了時のツールバースタイル保存モードフラグ(0:保存しない 1:保存する)
        private int searchmode;             //検索モード起動時のファイルリスト読込みフラグ(0:デフォルト 1:ファイルリスト 2:Nmzインデックス)
        private int treemode;               //ツリー階層の表示モード(0:ファイル先順 1:フォルダ先順 2:フォルダのみ)
        private int tabmode;                //表示画面のタブの選択モード(0:ノーマル 1:タブ着色)
        private int exemode;                //実行確認モード(0:毎回確認する 1:確認無しで起動する)
        /// <summary>
        /// InitializeComponent decodes this value into checkBox4 to checkBox6, and SetTimeMode
        /// encodes the three boxes back into one of the eight values, so both places must keep the
        /// same table.
        /// </summary>
        private int timemode;                //表示時間モード(0:作成日時、更新日時、アクセス日時 1:作成日時、更新日時 2:更新日時、アクセス日時
        //  3:作成日時、アクセス日時 4:更新日時 5:作成日時 6:アクセス日時 7:全て表示しない)
        private int exportmode;             //ファイルリストの保存モード(0:確認画面を表示する 1:確認画面を表示しない)
        private int sorttype;               //検索結果の表示順(0:スコアの降順 1:日付の降順 2:日付の昇順)
        private int edithex;                //16進ファイルの編集モード(0:編集不可 1:編集可)               
        private int webview;                //'HTML'画面での表示モード(0:webブラウザ 1:HTML画面に表示する)
        private int language;               //言語ファイルの選択フラグ(0:日本語版 1:English版)
        private int resultstyle;            //検索結果リストの表示形式(0:逐語的全出力 1:より簡潔な短い形式)
        /// <summary>
        /// Kept in step with numericUpDown1, whose Minimum is 1, through both its TextChanged and
        /// ValueChanged handlers.
        /// </summary>
        private int maxresult;              //リストの最大出力検索件数(1以上)
        /// <summary>
        /// org_load is the auto-load choice as the dialog opened, raised only when checkBox7 or
        /// checkBox9 starts checked, and temp_load is the current choice; FormClosing treats any
        /// difference between them as an unsaved edit.
        /// </summary>
        private int org_load, temp_load;    //自動読込みモード(0:読込み無し 1:ファイルリスト読み込み 2:Nmzインデックス再読込み)
        private int viewstyle;              //終了時の表示形式記録モードフラグ(0:記録しない 1:記録する)
        /// <summary>
        /// Raised by most edit handlers and cleared by Cancel, by OnOk and by a "No" answer;
        /// FormClosing only looks for differences while it is true.
        /// </summary>
        private bool changed;       //データが変更されたか
        /// <summary>
        /// Raised whenever a real extension is entered in comboBox4; FormClosing recomputes it
        /// against preflist, and OnOk writes preflist back to Form1.preferences only while it is
        /// true.
        /// </summary>
        private bool typeChanged;   //ファイルタイプの設定が変更されたか
        /// <summary>
        /// Result of the last OnOk run, true when a validation or confirmation message kept the
        /// dialog open; FormClosing copies it into e.Cancel right after calling OnOk.
        /// </summary>
        private bool stayOpen;      //OnOkで画面を閉じなかったか
        /// <summary>
        /// Edited as raw text in textBox1 and stored back into Form1.preferences at the mknmzcmd
        /// slot, without trimming.
        /// </summary>
        private string mknmzcmd;    //mknmzのオプション文字列
        /// <summary>
        /// comboText1 and comboText2 can stay null when searchmode is Default, which is why
        /// FormClosing compares them through ?? string.Empty.
        /// </summary>
        private string comboText1;  //キーワード検索の自動読み込み先のインデックスフォルダ名の初期表示文字列
        private string comboText2;  //ファイル名検索の自動読み込み先のファイルリストファイルのファイル名の初期表示文字列
        private string comboText3;  //アプリケーションファイルコンボボックスの初期表示文字列
        private string comboText4;  //ファイル拡張子コンボボックスの初期表示文字列

        /// <summary>
        /// Element 0 of each choices array is a placeholder header, so OnOk and OnComboBox treat
        /// empty text or text equal to element 0 as nothing chosen.
        /// </summary>
        private string[] comboBox1_choices; //comboBox1:キーワード検索の自動読み込み先のインデックスフォルダ名「\"-- インデックスフォルダ --,インデックスフォルダ履歴(最大10件)\"カンマ分離」
        private string[] comboBox2_choices; //comboBox2:ファイル名検索の自動読み込み先のファイルリストファイルのファイル名「\"-- ファイルリスト --,ファイルリスト１,ファイルリスト２,・・・ファイルリスト１０\"カンマ分離」
        private string[] comboBox3_choices; //comboBox3:常にアプリケーションで処理するファイルのアプリケーション名「\"-- アプリケーションファイル --,アプリケーション１,アプリケーション２,・・・\"カンマ分離」
        private string[] comboBox4_choices; //comboBox4:ファイル処理形式を拡張子で指定する時の拡張子名「\"-- ファイルの拡張子 --,登録済みの拡張子\"カンマ分離」
        /// <summary>
        /// preflist[2] and preflist[3] are parallel: the application at index k of [3] opens files
        /// with the extension at index k of [2], so OnOk adds and removes entries in both lists
        /// together.
        /// </summary>
        private List<string>[] preflist;    //ファイル起動・表示方法の設定のリスト[0]:実行ファイルとして起動する拡張子 [1]:本画面で起動する拡張子 [2]:特定のアプリケーションで起動する拡張子 [3]:[2]で指定したアプリケーション名
        #endregion

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call disposes the form and the child controls held in its Controls
            // collection.
            base.Dispose(disposing);
        }

        #region フォームのデザイナ サポートに必要なメソッドです。
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
        	System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionDlg));
        	this.tabControl1 = new System.Windows.Forms.TabControl();
        	this.tabPage1 = new System.Windows.Forms.TabPage();
        	this.groupBox6 = new System.Windows.Forms.GroupBox();
        	this.radioButton6 = new System.Windows.Forms.RadioButton();
        	this.radioButton5 = new System.Windows.Forms.RadioButton();
        	this.groupBox5 = new System.Windows.Forms.GroupBox();
        	this.groupBox11 = new System.Windows.Forms.GroupBox();
        	this.radioButton22 = new System.Windows.Forms.RadioButton();
        	this.radioButton23 = new System.Windows.Forms.RadioButton();
        	this.checkBox6 = new System.Windows.Forms.CheckBox();
        	this.checkBox5 = new System.Windows.Forms.CheckBox();
        	this.checkBox4 = new System.Windows.Forms.CheckBox();
        	this.groupBox4 = new System.Windows.Forms.GroupBox();
        	this.radioButton0 = new System.Windows.Forms.RadioButton();
        	this.radioButton4 = new System.Windows.Forms.RadioButton();
        	this.radioButton3 = new System.Windows.Forms.RadioButton();
        	this.groupBox3 = new System.Windows.Forms.GroupBox();
        	this.radioButton21 = new System.Windows.Forms.RadioButton();
        	this.radioButton20 = new System.Windows.Forms.RadioButton();
        	this.groupBox2 = new System.Windows.Forms.GroupBox();
        	this.checkBox3 = new System.Windows.Forms.CheckBox();
        	this.checkBox2 = new System.Windows.Forms.CheckBox();
        	this.checkBox1 = new System.Windows.Forms.CheckBox();
        	this.groupBox1 = new System.Windows.Forms.GroupBox();
        	this.radioButton2 = new System.Windows.Forms.RadioButton();
        	this.radioButton1 = new System.Windows.Forms.RadioButton();
        	this.tabPage2 = new System.Windows.Forms.TabPage();
        	this.groupBox9 = new System.Windows.Forms.GroupBox();
        	this.button1 = new System.Windows.Forms.Button();
        	this.comboBox1 = new System.Windows.Forms.ComboBox();
        	this.label3 = new System.Windows.Forms.Label();
        	this.checkBox9 = new System.Windows.Forms.CheckBox();
        	this.groupBox8 = new System.Windows.Forms.GroupBox();
        	this.radioButton8 = new System.Windows.Forms.RadioButton();
        	this.radioButton7 = new System.Windows.Forms.RadioButton();
        	this.groupBox7 = new System.Windows.Forms.GroupBox();
        	this.button2 = new System.Windows.Forms.Button();
        	this.comboBox2 = new System.Windows.Forms.ComboBox();
        	this.label1 = new System.Windows.Forms.Label();
        	this.checkBox7 = new System.Windows.Forms.CheckBox();
        	this.tabPage3 = new System.Windows.Forms.TabPage();
        	this.groupBox14 = new System.Windows.Forms.GroupBox();
        	this.radioButton14 = new System.Windows.Forms.RadioButton();
        	this.radioButton13 = new System.Windows.Forms.RadioButton();
        	this.groupBox10 = new System.Windows.Forms.GroupBox();
        	this.button3 = new System.Windows.Forms.Button();
        	this.comboBox3 = new System.Windows.Forms.ComboBox();
        	this.label10 = new System.Windows.Forms.Label();
        	this.label8 = new System.Windows.Forms.Label();
        	this.groupBox13 = new System.Windows.Forms.GroupBox();
        	this.radioButton12 = new System.Windows.Forms.RadioButton();
        	this.radioButton11 = new System.Windows.Forms.RadioButton();
        	this.radioButton10 = new System.Windows.Forms.RadioButton();
        	this.radioButton9 = new System.Windows.Forms.RadioButton();
        	this.groupBox12 = new System.Windows.Forms.GroupBox();
        	this.comboBox4 = new System.Windows.Forms.ComboBox();
        	this.label7 = new System.Windows.Forms.Label();
        	this.tabPage4 = new System.Windows.Forms.TabPage();
        	this.groupBox19 = new System.Windows.Forms.GroupBox();
        	this.button4 = new System.Windows.Forms.Button();
        	this.label12 = new System.Windows.Forms.Label();
        	this.textBox1 = new System.Windows.Forms.TextBox();
        	this.groupBox16 = new System.Windows.Forms.GroupBox();
        	this.groupBox18 = new System.Windows.Forms.GroupBox();
        	this.radioButton19 = new System.Windows.Forms.RadioButton();
        	this.radioButton18 = new System.Windows.Forms.RadioButton();
        	this.groupBox17 = new System.Windows.Forms.GroupBox();
        	this.radioButton17 = new System.Windows.Forms.RadioButton();
        	this.radioButton16 = new System.Windows.Forms.RadioButton();
        	this.radioButton15 = new System.Windows.Forms.RadioButton();
        	this.groupBox15 = new System.Windows.Forms.GroupBox();
        	this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
        	((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
        	this.label11 = new System.Windows.Forms.Label();
        	this.button5 = new System.Windows.Forms.Button();
        	this.button6 = new System.Windows.Forms.Button();
        	this.tabControl1.SuspendLayout();
        	this.tabPage1.SuspendLayout();
        	this.groupBox6.SuspendLayout();
        	this.groupBox5.SuspendLayout();
        	this.groupBox11.SuspendLayout();
        	this.groupBox4.SuspendLayout();
        	this.groupBox3.SuspendLayout();
        	this.groupBox2.SuspendLayout();
        	this.groupBox1.SuspendLayout();
        	this.tabPage2.SuspendLayout();
        	this.groupBox9.SuspendLayout();
        	this.groupBox8.SuspendLayout();
        	this.groupBox7.SuspendLayout();
        	this.tabPage3.SuspendLayout();
        	this.groupBox14.SuspendLayout();
        	this.groupBox10.SuspendLayout();
        	this.groupBox13.SuspendLayout();
        	this.groupBox12.SuspendLayout();
        	this.tabPage4.SuspendLayout();
        	this.groupBox19.SuspendLayout();
        	this.groupBox16.SuspendLayout();
        	this.groupBox18.SuspendLayout();
        	this.groupBox17.SuspendLayout();
        	this.groupBox15.SuspendLayout();
        	this.SuspendLayout();
        	// 
        	// tabControl1
        	// 
        	this.tabControl1.Controls.Add(this.tabPage1);
        	this.tabControl1.Controls.Add(this.tabPage2);
        	this.tabControl1.Controls.Add(this.tabPage3);
        	this.tabControl1.Controls.Add(this.tabPage4);
        	this.tabControl1.Location = new System.Drawing.Point(0, 2);
        	this.tabControl1.Name = "tabControl1";
        	this.tabControl1.SelectedIndex = 0;
        	this.tabControl1.Size = new System.Drawing.Size(345, 390);
        	this.tabControl1.TabIndex = 0;
        	// 
        	// tabPage1
        	// 
        	this.tabPage1.Controls.Add(this.groupBox3);
        	this.tabPage1.Controls.Add(this.groupBox6);
        	this.tabPage1.Controls.Add(this.groupBox5);
        	this.tabPage1.Controls.Add(this.groupBox11);
        	this.tabPage1.Controls.Add(this.groupBox4);
        	this.tabPage1.Controls.Add(this.groupBox2);
        	this.tabPage1.Controls.Add(this.groupBox1);
        	this.tabPage1.Location = new System.Drawing.Point(4, 21);
        	this.tabPage1.Name = "tabPage1";
        	this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
        	this.tabPage1.Size = new System.Drawing.Size(337, 365);
        	this.tabPage1.TabIndex = 0;
        	this.tabPage1.Text = (Form1.org_lang == 0) ? "全般" : "General";
        	this.tabPage1.UseVisualStyleBackColor = true;
        	// 
        	// groupBox3
        	// 
        	this.groupBox3.Controls.Add(this.radioButton20);
        	this.groupBox3.Controls.Add(this.radioButton21);
        	this.groupBox3.Location = new System.Drawing.Point(121, 276);
        	this.groupBox3.Name = "groupBox3";
        	this.groupBox3.Size = new System.Drawing.Size(95, 62);
        	this.groupBox3.TabIndex = 5;
        	this.groupBox3.TabStop = false;
        	this.groupBox3.Text = (Form1.org_lang == 0) ? "16進コード" : "HexCode";
        	// 
        	// radioButton21
        	// 
        	this.radioButton21.AutoSize = true;
        	this.radioButton21.Location = new System.Drawing.Point(7, 16);
        	this.radioButton21.Name = "radioButton21";
        	this.radioButton21.Size = new System.Drawing.Size(77, 16);
        	this.radioButton21.TabIndex = 1;
        	this.radioButton21.TabStop = true;
        	this.radioButton21.Text = (Form1.org_lang == 0) ? "読取専用(&R)" : "&Read Only";
        	if (edithex == 0)
        	{
        		this.radioButton21.Checked = true;
        	}
        	this.radioButton21.UseVisualStyleBackColor = true;
        	this.radioButton21.CheckedChanged += new System.EventHandler(this.RadioButton21_CheckedChanged);
        	// 
        	// radioButton20
        	// 
        	this.radioButton20.AutoSize = true;
        	this.radioButton20.Location = new System.Drawing.Point(7, 37);
        	this.radioButton20.Name = "radioButton20";
        	this.radioButton20.Size = new System.Drawing.Size(103, 16);
        	this.radioButton20.TabIndex = 0;
        	this.radioButton20.TabStop = true;
        	this.radioButton20.Text = (Form1.org_lang == 0) ? "編集可(&E)" : "&Editable";
        	if (edithex == 1)
        	{
        		this.radioButton20.Checked = true;
        	}
        	this.radioButton20.UseVisualStyleBackColor = true;
        	this.radioButton20.CheckedChanged += new System.EventHandler(this.RadioButton20_CheckedChanged);
        	// 
        	// groupBox6
        	// 
        	this.groupBox6.Controls.Add(this.radioButton6);
        	this.groupBox6.Controls.Add(this.radioButton5);
        	this.groupBox6.Location = new System.Drawing.Point(221, 276);
        	this.groupBox6.Name = "groupBox6";
        	this.groupBox6.Size = new System.Drawing.Size(105, 62);
        	this.groupBox6.TabIndex = 5;
        	this.groupBox6.TabStop = false;
        	this.groupBox6.Text = (Form1.org_lang == 0) ? "web出力先" : "Web Output";
        	// 
        	// radioButton6
        	// 
        	this.radioButton6.AutoSize = true;
        	this.radioButton6.Location = new System.Drawing.Point(7, 37);
        	this.radioButton6.Name = "radioButton6";
        	this.radioButton6.Size = new System.Drawing.Size(77, 16);
        	this.radioButton6.TabIndex = 1;
        	this.radioButton6.TabStop = true;
        	this.radioButton6.Text = (Form1.org_lang == 0) ? "HTML画面(&H)" : "'&HTLM' View";
        	if (webview == 1)
        	{
        		this.radioButton6.Checked = true;
        	}
        	this.radioButton6.UseVisualStyleBackColor = true;
        	this.radioButton6.CheckedChanged += new System.EventHandler(this.RadioButton6_CheckedChanged);
        	// 
        	// radioButton5
        	// 
        	this.radioButton5.AutoSize = true;
        	this.radioButton5.Location = new System.Drawing.Point(7, 16);
        	this.radioButton5.Name = "radioButton5";
        	this.radioButton5.Size = new System.Drawing.Size(103, 16);
        	this.radioButton5.TabIndex = 0;
        	this.radioButton5.TabStop = true;
        	this.radioButton5.Text = (Form1.org_lang == 0) ? "webブラウザ(&B)" : "Web &Browser";
        	if (webview == 0)
        	{
        		this.radioButton5.Checked = true;
        	}
        	this.radioButton5.UseVisualStyleBackColor = true;
        	this.radioButton5.CheckedChanged += new System.EventHandler(this.RadioButton5_CheckedChanged);
        	// 
        	// groupBox5
        	// 
        	this.groupBox5.Controls.Add(this.checkBox6);
        	this.groupBox5.Controls.Add(this.checkBox5);
        	this.groupBox5.Controls.Add(this.checkBox4);
        	this.groupBox5.Location = new System.Drawing.Point(9, 276);
        	this.groupBox5.Name = "groupBox5";
        	this.groupBox5.Size = new System.Drawing.Size(107, 78);
        	this.groupBox5.TabIndex = 4;
        	this.groupBox5.TabStop = false;
        	this.groupBox5.Text = (Form1.org_lang == 0) ? "ファイル表示" : "File Date Items";
        	// 
        	// checkBox6
        	// 
        	this.checkBox6.AutoSize = true;
        	this.checkBox6.Location = new System.Drawing.Point(7, 58);
        	this.checkBox6.Name = "checkBox6";
        	this.checkBox6.Size = new System.Drawing.Size(84, 16);
        	this.checkBox6.TabIndex = 2;
        	this.checkBox6.Text = (Form1.org_lang == 0) ? "アクセス日時(&A)" : "&Accessed";
        	if (timemode == 0 || timemode == 2 || timemode == 3 || timemode == 6)
        	{
        		this.checkBox6.Checked = true;
        	}
        	this.checkBox6.UseVisualStyleBackColor = true;
        	this.checkBox6.CheckedChanged += new System.EventHandler(this.CheckBox6_CheckedChanged);
        	// 
        	// checkBox5
        	// 
        	this.checkBox5.AutoSize = true;
        	this.checkBox5.Location = new System.Drawing.Point(7, 37);
        	this.checkBox5.Name = "checkBox5";
        	this.checkBox5.Size = new System.Drawing.Size(72, 16);
        	this.checkBox5.TabIndex = 1;
        	this.checkBox5.Text = (Form1.org_lang == 0) ? "作成日時(&C)" : "&Created";
        	if (timemode <= 1 || timemode == 3 || timemode == 5)
        	{
        		this.checkBox5.Checked = true;
        	}
        	this.checkBox5.UseVisualStyleBackColor = true;
        	this.checkBox5.CheckedChanged += new System.EventHandler(this.CheckBox5_CheckedChanged);
        	// 
        	// checkBox4
        	// 
        	this.checkBox4.AutoSize = true;
        	this.checkBox4.Location = new System.Drawing.Point(7, 16);
        	this.checkBox4.Name = "checkBox4";
        	this.checkBox4.Size = new System.Drawing.Size(72, 16);
        	this.checkBox4.TabIndex = 0;
        	this.checkBox4.Text = (Form1.org_lang == 0) ? "更新日時(&M)" : "&Modified";
        	if ((timemode >= 0 && timemode <= 2) || timemode == 4)
        	{
        		this.checkBox4.Checked = true;
        	}
        	this.checkBox4.UseVisualStyleBackColor = true;
        	this.checkBox4.CheckedChanged += new System.EventHandler(this.CheckBox4_CheckedChanged);
        	// 
        	// groupBox11
        	// 
        	this.groupBox11.Controls.Add(this.radioButton22);
        	this.groupBox11.Controls.Add(this.radioButton23);
        	this.groupBox11.Location = new System.Drawing.Point(9, 220);
        	this.groupBox11.Name = "groupBox11";
        	this.groupBox11.Size = new System.Drawing.Size(317, 46);
        	this.groupBox11.TabIndex = 3;
        	this.groupBox11.TabStop = false;
        	this.groupBox11.Text = (Form1.org_lang == 0) ? "表示画面の選択モード" : "Selection Mode of View Windows";
        	// 
        	// radioButton22
        	// 
        	this.radioButton22.AutoSize = true;
        	this.radioButton22.Location = new System.Drawing.Point(7, 19);
        	this.radioButton22.Name = "radioButton22";
        	this.radioButton22.Size = new System.Drawing.Size(82, 16);
        	this.radioButton22.TabIndex = 1;
        	this.radioButton22.TabStop = true;
        	this.radioButton22.Text = (Form1.org_lang == 0) ? "ノーマル(&N)" : "&Normal";
        	if (tabmode == 0)
        	{
        		this.radioButton22.Checked = true;
        	}
        	this.radioButton22.UseVisualStyleBackColor = true;
        	this.radioButton22.CheckedChanged += new System.EventHandler(this.RadioButton22_CheckedChanged);
        	// 
        	// radioButton23
        	// 
        	this.radioButton23.AutoSize = true;
        	this.radioButton23.Location = new System.Drawing.Point(110, 19);
        	this.radioButton23.Name = "radioButton23";
        	this.radioButton23.Size = new System.Drawing.Size(200, 16);
        	this.radioButton23.TabIndex = 0;
        	this.radioButton23.TabStop = true;
        	this.radioButton23.Text = (Form1.org_lang == 0) ? "タグを背景色・文字色で着色(&G)" : "Fill Ta&g with Backcolor/Forecolor";
        	if (tabmode == 1)
        	{
        		this.radioButton23.Checked = true;
        	}
        	this.radioButton23.UseVisualStyleBackColor = true;
        	this.radioButton23.CheckedChanged += new System.EventHandler(this.RadioButton23_CheckedChanged);
        	// 
        	// groupBox4
        	// 
        	this.groupBox4.Controls.Add(this.radioButton4);
        	this.groupBox4.Controls.Add(this.radioButton3);
        	this.groupBox4.Controls.Add(this.radioButton0);
        	this.groupBox4.Location = new System.Drawing.Point(9, 164);
        	this.groupBox4.Name = "groupBox4";
        	this.groupBox4.Size = new System.Drawing.Size(317, 46);
        	this.groupBox4.TabIndex = 2;
        	this.groupBox4.TabStop = false;
        	this.groupBox4.Text = (Form1.org_lang == 0) ? "ツリー画面の表示モード" : "Tree Node Structure";
        	// 
        	// radioButton4
        	// 
        	this.radioButton4.AutoSize = true;
        	this.radioButton4.Location = new System.Drawing.Point(110, 19);
        	this.radioButton4.Name = "radioButton4";
        	this.radioButton4.Size = new System.Drawing.Size(82, 16);
        	this.radioButton4.TabIndex = 1;
        	this.radioButton4.TabStop = true;
        	this.radioButton4.Text = (Form1.org_lang == 0) ? "フォルダ先順(&O)" : "F&older First";
        	if (treemode == 1)
        	{
        		this.radioButton4.Checked = true;
        	}
        	this.radioButton4.UseVisualStyleBackColor = true;
        	this.radioButton4.CheckedChanged += new System.EventHandler(this.RadioButton4_CheckedChanged);
        	// 
        	// radioButton3
        	// 
        	this.radioButton3.AutoSize = true;
        	this.radioButton3.Location = new System.Drawing.Point(7, 19);
        	this.radioButton3.Name = "radioButton3";
        	this.radioButton3.Size = new System.Drawing.Size(81, 16);
        	this.radioButton3.TabIndex = 0;
        	this.radioButton3.TabStop = true;
        	this.radioButton3.Text = (Form1.org_lang == 0) ? "ファイル先順(&I)" : "F&ile First";
        	if (treemode == 0)
        	{
        		this.radioButton3.Checked = true;
        	}
        	this.radioButton3.UseVisualStyleBackColor = true;
        	this.radioButton3.CheckedChanged += new System.EventHandler(this.RadioButton3_CheckedChanged);
        	// 
        	// radioButton0
        	// 
        	this.radioButton0.AutoSize = true;
        	this.radioButton0.Location = new System.Drawing.Point(213, 19);
        	this.radioButton0.Name = "radioButton0";
        	this.radioButton0.Size = new System.Drawing.Size(81, 16);
        	this.radioButton0.TabIndex = 0;
        	this.radioButton0.TabStop = true;
        	this.radioButton0.Text = (Form1.org_lang == 0) ? "フォルダのみ(&L)" : "Fo&lder Only";
        	if (treemode == 2)
        	{
        		this.radioButton0.Checked = true;
        	}
        	this.radioButton0.UseVisualStyleBackColor = true;
        	this.radioButton0.CheckedChanged += new System.EventHandler(this.RadioButton0_CheckedChanged);
        	// 
        	// groupBox2
        	// 
        	this.groupBox2.Controls.Add(this.checkBox1);
        	this.groupBox2.Controls.Add(this.checkBox2);
        	this.groupBox2.Controls.Add(this.checkBox3);
        	this.groupBox2.Location = new System.Drawing.Point(9, 66);
        	this.groupBox2.Name = "groupBox2";
        	this.groupBox2.Size = new System.Drawing.Size(317, 86);
        	this.groupBox2.TabIndex = 1;
        	this.groupBox2.TabStop = false;
        	this.groupBox2.Text = (Form1.org_lang == 0) ? "ウインドウスタイル" : "Window Style";
        	// 
        	// checkBox3
        	// 
        	this.checkBox3.AutoSize = true;
        	this.checkBox3.Location = new System.Drawing.Point(7, 59);
        	this.checkBox3.Name = "checkBox3";
        	this.checkBox3.Size = new System.Drawing.Size(260, 16);
        	this.checkBox3.TabIndex = 1;
        	this.checkBox3.Text = (Form1.org_lang == 0) ? "終了時にツールバースタイルを保存する(&T)" : "Save &Toolbar Style While Exiting.";
        	if (toolmode == 1)
        	{
        		this.checkBox3.Checked = true;
        	}
        	this.checkBox3.UseVisualStyleBackColor = true;
        	this.checkBox3.CheckedChanged += new System.EventHandler(this.CheckBox3_CheckedChanged);
        	// 
        	// checkBox2
        	// 
        	this.checkBox2.AutoSize = true;
        	this.checkBox2.Location = new System.Drawing.Point(7, 39);
        	this.checkBox2.Name = "checkBox2";
        	this.checkBox2.Size = new System.Drawing.Size(260, 16);
        	this.checkBox2.TabIndex = 1;
        	this.checkBox2.Text = (Form1.org_lang == 0) ? "終了時に画面のフォント及び背景カラーを保存する(&F)" : "Save &Font Type and Background Color While Exiting.";
        	if (viewstyle == 1)
        	{
        		this.checkBox2.Checked = true;
        	}
        	this.checkBox2.UseVisualStyleBackColor = true;
        	this.checkBox2.CheckedChanged += new System.EventHandler(this.CheckBox2_CheckedChanged);
        	// 
        	// checkBox1
        	// 
        	this.checkBox1.AutoSize = true;
        	this.checkBox1.Location = new System.Drawing.Point(7, 19);
        	this.checkBox1.Name = "checkBox1";
        	this.checkBox1.Size = new System.Drawing.Size(260, 16);
        	this.checkBox1.TabIndex = 0;
        	this.checkBox1.Text = (Form1.org_lang == 0) ? "終了時にウインドウのサイズと位置を保存する(&S)" : "Save &Windows Size and Position While Exiting.";
        	if (framemode == 1)
        	{
        		this.checkBox1.Checked = true;
        	}
        	this.checkBox1.UseVisualStyleBackColor = true;
        	this.checkBox1.CheckedChanged += new System.EventHandler(this.CheckBox1_CheckedChanged);
        	// 
        	// groupBox1
        	// 
        	this.groupBox1.Controls.Add(this.radioButton2);
        	this.groupBox1.Controls.Add(this.radioButton1);
        	this.groupBox1.Location = new System.Drawing.Point(9, 7);
        	this.groupBox1.Name = "groupBox1";
        	this.groupBox1.Size = new System.Drawing.Size(150, 48);
        	this.groupBox1.TabIndex = 0;
        	this.groupBox1.TabStop = false;
        	this.groupBox1.Text = (Form1.org_lang == 0) ? "言語" : "Language";
        	// 
        	// radioButton2
        	// 
        	this.radioButton2.AutoSize = true;
        	this.radioButton2.Location = new System.Drawing.Point(87, 19);
        	this.radioButton2.Name = "radioButton2";
        	this.radioButton2.Size = new System.Drawing.Size(60, 16);
        	this.radioButton2.TabIndex = 1;
        	this.radioButton2.TabStop = true;
        	this.radioButton2.Text = "&English";
        	if (language == 1)
        	{
        		this.radioButton2.Checked = true;
        	}
        	this.radioButton2.UseVisualStyleBackColor = true;
        	this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
        	// 
        	// radioButton1
        	// 
        	this.radioButton1.AutoSize = true;
        	this.radioButton1.Location = new System.Drawing.Point(7, 19);
        	this.radioButton1.Name = "radioButton1";
        	this.radioButton1.Size = new System.Drawing.Size(59, 16);
        	this.radioButton1.TabIndex = 0;
        	this.radioButton1.TabStop = true;
        	this.radioButton1.Text = (Form1.org_lang == 0) ? "日本語(&J)" : "&Japanese";
        	if (language == 0)
        	{
        		this.radioButton1.Checked = true;
        	}
        	this.radioButton1.UseVisualStyleBackColor = true;
        	this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
        	// 
        	// tabPage2
        	// 
        	this.tabPage2.Controls.Add(this.groupBox9);
        	this.tabPage2.Controls.Add(this.groupBox7);
        	this.tabPage2.Location = new System.Drawing.Point(4, 21);
        	this.tabPage2.Name = "tabPage2";
        	this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
        	this.tabPage2.Size = new System.Drawing.Size(337, 365);
        	this.tabPage2.TabIndex = 1;
        	this.tabPage2.Text = (Form1.org_lang == 0) ? "起動" : "Startup";
        	this.tabPage2.UseVisualStyleBackColor = true;
        	// 
        	// groupBox9
        	// 
        	this.groupBox9.Controls.Add(this.button1);
        	this.groupBox9.Controls.Add(this.comboBox1);
        	this.groupBox9.Controls.Add(this.label3);
        	this.groupBox9.Controls.Add(this.checkBox9);
        	this.groupBox9.Location = new System.Drawing.Point(6, 185);
        	this.groupBox9.Name = "groupBox9";
        	this.groupBox9.Size = new System.Drawing.Size(325, 97);
        	this.groupBox9.TabIndex = 1;
        	this.groupBox9.TabStop = false;
        	this.groupBox9.Text = (Form1.org_lang == 0) ? "Nmzインデックスの自動読込(キーワード検索)" : "Auto-load of Index Folder for 'Keyword Search' Mode";
        	// 
        	// button1
        	// 
        	this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button.Image")));
        	this.button1.Location = new System.Drawing.Point(295, 60);
        	this.button1.Name = "button1";
        	this.button1.Size = new System.Drawing.Size(24, 23);
        	this.button1.TabIndex = 5;
        	if (searchmode == 0 || searchmode == 1 || (searchmode == 2 && comboBox1_choices.Length < 2))
        	{
        		this.button1.Enabled = false;
        	}
        	this.button1.UseVisualStyleBackColor = true;
        	this.button1.Click += new System.EventHandler(this.Button1_Click);
        	// 
        	// comboBox1
        	// 
        	this.comboBox1.FormattingEnabled = true;
        	this.comboBox1.Items.AddRange(comboBox1_choices);
        	this.comboBox1.Location = new System.Drawing.Point(7, 62);
        	this.comboBox1.Name = "comboBox1";
        	this.comboBox1.Size = new System.Drawing.Size(282, 20);
        	this.comboBox1.TabIndex = 4;
        	this.comboBox1.Text = comboText1;
        	if (searchmode == 0 || searchmode == 1 || (searchmode == 2 && comboBox1_choices.Length < 2))
        	{
        		this.comboBox1.Enabled = false;
        	}
        	this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.ComboBox1_SelectedIndexChanged);
        	this.comboBox1.TextChanged += new System.EventHandler(this.ComboBox1_TextChanged);
        	// 
        	// comboBox2
        	// 
        	this.comboBox2.FormattingEnabled = true;
        	this.comboBox2.Items.AddRange(comboBox2_choices);
        	this.comboBox2.Location = new System.Drawing.Point(7, 62);
        	this.comboBox2.Name = "comboBox2";
        	this.comboBox2.Size = new System.Drawing.Size(282, 20);
        	this.comboBox2.TabIndex = 4;
        	this.comboBox2.Text = comboText2;
        	if (searchmode == 0 || searchmode == 2 || (searchmode == 1 && comboBox2_choices.Length < 2))
        	{
        		this.comboBox2.Enabled = false;
        	}
        	this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.ComboBox2_SelectedIndexChanged);
        	this.comboBox2.TextChanged += new System.EventHandler(this.ComboBox2_TextChanged);
        	// 
        	// label3
        	// 
        	this.label3.AutoSize = true;
        	this.label3.Location = new System.Drawing.Point(5, 42);
        	this.label3.Name = "label3";
        	this.label3.Size = new System.Drawing.Size(297, 12);
        	this.label3.TabIndex = 3;
        	this.label3.Text = (Form1.org_lang == 0) ? "右端のボタン、プルダウン、又はキーボードから入力して下さい。" : " Enter using pull-down btn, open-file btn, or kbd";
        	if (searchmode == 0 || searchmode == 1 || (searchmode == 2 && comboBox1_choices.Length < 2))
        	{
        		this.label3.Enabled = false;
        	}
        	// 
        	// checkBox9
        	// 
        	this.checkBox9.AutoSize = true;
        	this.checkBox9.Location = new System.Drawing.Point(7, 19);
        	this.checkBox9.Name = "checkBox9";
        	this.checkBox9.Size = new System.Drawing.Size(210, 16);
        	this.checkBox9.TabIndex = 0;
        	this.checkBox9.Text = (Form1.org_lang == 0) ? "起動時にNmzインデックスを読込む(&N)" : "Load a &Namazu index folder at next startup.";
        	if (searchmode == 2 && comboBox1_choices.Length > 1)
        	{
        		this.checkBox9.Checked = true;
        		org_load = temp_load = 2;
        	}
        	this.checkBox9.UseVisualStyleBackColor = true;
        	this.checkBox9.CheckedChanged += new System.EventHandler(this.CheckBox9_CheckedChanged);
        	// 
        	// checkBox7
        	// 
        	this.checkBox7.AutoSize = true;
        	this.checkBox7.Location = new System.Drawing.Point(7, 19);
        	this.checkBox7.Name = "checkBox7";
        	this.checkBox7.Size = new System.Drawing.Size(193, 16);
        	this.checkBox7.TabIndex = 0;
        	this.checkBox7.Text = (Form1.org_lang == 0) ? "起動時にファイルリストを読込む(&F)" : "Load an index &file at next startup.";
        	if (searchmode == 1 && comboBox2_choices.Length > 1)
        	{
        		this.checkBox7.Checked = true;
        		org_load = temp_load = 1;
        	}
        	this.checkBox7.UseVisualStyleBackColor = true;
        	this.checkBox7.CheckedChanged += new System.EventHandler(this.CheckBox7_CheckedChanged);
        	// 
        	// groupBox7
        	// 
        	this.groupBox7.Controls.Add(this.groupBox8);
        	this.groupBox7.Controls.Add(this.button2);
        	this.groupBox7.Controls.Add(this.comboBox2);
        	this.groupBox7.Controls.Add(this.label1);
        	this.groupBox7.Controls.Add(this.checkBox7);
        	this.groupBox7.Location = new System.Drawing.Point(6, 7);
        	this.groupBox7.Name = "groupBox7";
        	this.groupBox7.Size = new System.Drawing.Size(325, 163);
        	this.groupBox7.TabIndex = 0;
        	this.groupBox7.TabStop = false;
        	this.groupBox7.Text = (Form1.org_lang == 0) ? "ファイルリストの自動読込(名前検索)" : "Auto-load of Index File for 'File Name Search' Mode";
        	// 
        	// groupBox8
        	// 
        	this.groupBox8.Controls.Add(this.radioButton7);
        	this.groupBox8.Controls.Add(this.radioButton8);
        	this.groupBox8.Location = new System.Drawing.Point(7, 100);
        	this.groupBox8.Name = "groupBox14";
        	this.groupBox8.Size = new System.Drawing.Size(275, 47);
        	this.groupBox8.TabIndex = 6;
        	this.groupBox8.TabStop = false;
        	this.groupBox8.Text = (Form1.org_lang == 0) ? "終了時のファイルリストの保存確認" : "How to Export Index File While Exiting";
        	// 
        	// radioButton8
        	// 
        	this.radioButton8.AutoSize = true;
        	this.radioButton8.Location = new System.Drawing.Point(135, 18);
        	this.radioButton8.Name = "radioButton8";
        	this.radioButton8.Size = new System.Drawing.Size(129, 16);
        	this.radioButton8.TabIndex = 1;
        	this.radioButton8.TabStop = true;
        	this.radioButton8.Text = (Form1.org_lang == 0) ? "確認無しで保存する(&O)" : "With&out confirmation";
        	if (exportmode == 1)
        	{
        		this.radioButton8.Checked = true;
        	}
        	this.radioButton8.UseVisualStyleBackColor = true;
        	this.radioButton8.CheckedChanged += new System.EventHandler(this.RadioButton8_CheckedChanged);
        	// 
        	// radioButton7
        	// 
        	this.radioButton7.AutoSize = true;
        	this.radioButton7.Location = new System.Drawing.Point(7, 19);
        	this.radioButton7.Name = "radioButton7";
        	this.radioButton7.Size = new System.Drawing.Size(116, 16);
        	this.radioButton7.TabIndex = 0;
        	this.radioButton7.TabStop = true;
        	this.radioButton7.Text = (Form1.org_lang == 0) ? "毎回確認する(&W)" : "&With confirmation";
        	if (exportmode == 0)
        	{
        		this.radioButton7.Checked = true;
        	}
        	this.radioButton7.UseVisualStyleBackColor = true;
        	this.radioButton7.CheckedChanged += new System.EventHandler(this.RadioButton7_CheckedChanged);
        	// 
        	// button2
        	// 
        	this.button2.Image = ((System.Drawing.Image)(resources.GetObject("button.Image")));
        	this.button2.Location = new System.Drawing.Point(295, 60);
        	this.button2.Name = "button2";
        	this.button2.Size = new System.Drawing.Size(24, 23);
        	this.button2.TabIndex = 5;
        	if (searchmode == 0 || searchmode == 2 || (searchmode == 1 && comboBox2_choices.Length < 2))
        	{
        		this.button2.Enabled = false;
        	}
        	this.button2.UseVisualStyleBackColor = true;
        	this.button2.Click += new System.EventHandler(this.Button2_Click);
        	// 
        	// label1
        	// 
        	this.label1.AutoSize = true;
        	this.label1.Location = new System.Drawing.Point(5, 42);
        	this.label1.Name = "label1";
        	this.label1.Size = new System.Drawing.Size(297, 12);
        	this.label1.TabIndex = 3;
        	this.label1.Text = (Form1.org_lang == 0) ? "右端のボタン、プルダウン、又はキーボードから入力して下さい。" : " Enter using pull-down btn, open-file btn, or kbd";
        	if (searchmode == 0 || searchmode == 2 || (searchmode == 1 && comboBox2_choices.Length < 2))
        	{
        		this.label1.Enabled = false;
        	}
        	// 
        	// tabPage3
        	// 
        	this.tabPage3.Controls.Add(this.groupBox14);
        	this.tabPage3.Controls.Add(this.groupBox10);
        	this.tabPage3.Location = new System.Drawing.Point(4, 21);
        	this.tabPage3.Name = "tabPage3";
        	this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
        	this.tabPage3.Size = new System.Drawing.Size(337, 365);
        	this.tabPage3.TabIndex = 2;
        	this.tabPage3.Text = (Form1.org_lang == 0) ? "ファイルタイプ" : "File Type";
        	this.tabPage3.UseVisualStyleBackColor = true;
        	// 
        	// groupBox14
        	// 
        	this.groupBox14.Controls.Add(this.radioButton14);
        	this.groupBox14.Controls.Add(this.radioButton13);
        	this.groupBox14.Location = new System.Drawing.Point(9, 304);
        	this.groupBox14.Name = "groupBox14";
        	this.groupBox14.Size = new System.Drawing.Size(275, 47);
        	this.groupBox14.TabIndex = 1;
        	this.groupBox14.TabStop = false;
        	this.groupBox14.Text = (Form1.org_lang == 0) ? "実行ファイルの起動確認" : "How to Start an Executing File";
        	// 
        	// radioButton14
        	// 
        	this.radioButton14.AutoSize = true;
        	this.radioButton14.Location = new System.Drawing.Point(135, 18);
        	this.radioButton14.Name = "radioButton14";
        	this.radioButton14.Size = new System.Drawing.Size(129, 16);
        	this.radioButton14.TabIndex = 1;
        	this.radioButton14.TabStop = true;
        	this.radioButton14.Text = (Form1.org_lang == 0) ? "確認無しで起動する(&O)" : "With&out confirmation";
        	if (exemode == 1)
        	{
        		this.radioButton14.Checked = true;
        	}
        	this.radioButton14.UseVisualStyleBackColor = true;
        	this.radioButton14.CheckedChanged += new System.EventHandler(this.RadioButton14_CheckedChanged);
        	// 
        	// radioButton13
        	// 
        	this.radioButton13.AutoSize = true;
        	this.radioButton13.Location = new System.Drawing.Point(7, 19);
        	this.radioButton13.Name = "radioButton13";
        	this.radioButton13.Size = new System.Drawing.Size(116, 16);
        	this.radioButton13.TabIndex = 0;
        	this.radioButton13.TabStop = true;
        	this.radioButton13.Text = (Form1.org_lang == 0) ? "毎回確認する(&W)" : "&With confirmation";
        	if (exemode == 0)
        	{
        		this.radioButton13.Checked = true;
        	}
        	this.radioButton13.UseVisualStyleBackColor = true;
        	this.radioButton13.CheckedChanged += new System.EventHandler(this.RadioButton13_CheckedChanged);
        	// 
        	// groupBox10
        	// 
        	this.groupBox10.Controls.Add(this.button3);
        	this.groupBox10.Controls.Add(this.comboBox3);
        	this.groupBox10.Controls.Add(this.label10);
        	this.groupBox10.Controls.Add(this.label8);
        	this.groupBox10.Controls.Add(this.groupBox13);
        	this.groupBox10.Controls.Add(this.groupBox12);
        	this.groupBox10.Location = new System.Drawing.Point(9, 7);
        	this.groupBox10.Name = "groupBox10";
        	this.groupBox10.Size = new System.Drawing.Size(322, 285);
        	this.groupBox10.TabIndex = 0;
        	this.groupBox10.TabStop = false;
        	this.groupBox10.Text = (Form1.org_lang == 0) ? "ファイルの起動・表示方法" : "Load File";
        	// 
        	// button3
        	// 
        	this.button3.Image = ((System.Drawing.Image)(resources.GetObject("button.Image")));
        	this.button3.Location = new System.Drawing.Point(294, 212);
        	this.button3.Name = "button3";
        	this.button3.Size = new System.Drawing.Size(24, 23);
        	this.button3.TabIndex = 8;
        	this.button3.Enabled = false;
        	this.button3.UseVisualStyleBackColor = true;
        	this.button3.Click += new System.EventHandler(this.Button3_Click);
        	// 
        	// comboBox3
        	// 
        	this.comboBox3.FormattingEnabled = true;
        	this.comboBox3.Items.AddRange(comboBox3_choices);
        	this.comboBox3.Location = new System.Drawing.Point(6, 214);
        	this.comboBox3.Name = "comboBox3";
        	this.comboBox3.Size = new System.Drawing.Size(282, 20);
        	this.comboBox3.TabIndex = 7;
        	this.comboBox3.Text = comboText3;
        	this.comboBox3.Enabled = false;
        	// 
        	// label10
        	// 
        	this.label10.AutoSize = true;
        	this.label10.Location = new System.Drawing.Point(4, 198);
        	this.label10.Name = "label10";
        	this.label10.Size = new System.Drawing.Size(297, 12);
        	this.label10.TabIndex = 6;
        	this.label10.Text = (Form1.org_lang == 0) ? "右端のボタン、プルダウン、又はキーボードから入力して下さい。" : " Enter using pull-down btn, open-file btn, or kbd";
        	this.label10.Enabled = false;
        	// 
        	// label8
        	// 
        	this.label8.AutoSize = true;
        	this.label8.Location = new System.Drawing.Point(11, 245);
        	this.label8.Name = "label8";
        	this.label8.Size = new System.Drawing.Size(294, 12);
        	this.label8.TabIndex = 2;
        	this.label8.Text = (Form1.org_lang == 0) ? "起動・表示方法の変更・追加を確定する時はその都度、下の\nＯＫボタンを押下して下さい。" : " Press 'OK' button whenever you have changed or added\n the choices of 'How to Load'.";
        	this.label8.Enabled = false;
        	// 
        	// groupBox13
        	// 
        	this.groupBox13.Controls.Add(this.radioButton12);
        	this.groupBox13.Controls.Add(this.radioButton11);
        	this.groupBox13.Controls.Add(this.radioButton10);
        	this.groupBox13.Controls.Add(this.radioButton9);
        	this.groupBox13.Location = new System.Drawing.Point(11, 113);
        	this.groupBox13.Name = "groupBox13";
        	this.groupBox13.Size = new System.Drawing.Size(299, 72);
        	this.groupBox13.TabIndex = 1;
        	this.groupBox13.TabStop = false;
        	this.groupBox13.Enabled = false;
        	this.groupBox13.Text = (Form1.org_lang == 0) ? "起動・表示方法" : "How to Load";
        	// 
        	// radioButton12
        	// 
        	this.radioButton12.AutoSize = true;
        	this.radioButton12.Location = new System.Drawing.Point(152, 45);
        	this.radioButton12.Name = "radioButton12";
        	this.radioButton12.Size = new System.Drawing.Size(144, 16);
        	this.radioButton12.TabIndex = 3;
        	this.radioButton12.TabStop = true;
        	this.radioButton12.Text = (Form1.org_lang == 0) ? "実行する(実行ファイル)(&E)" : "&Execute directly";
        	this.radioButton12.Enabled = false;
        	this.radioButton12.UseVisualStyleBackColor = true;
        	// 
        	// radioButton11
        	// 
        	this.radioButton11.AutoSize = true;
        	this.radioButton11.Location = new System.Drawing.Point(7, 45);
        	this.radioButton11.Name = "radioButton11";
        	this.radioButton11.Size = new System.Drawing.Size(128, 16);
        	this.radioButton11.TabIndex = 2;
        	this.radioButton11.TabStop = true;
        	this.radioButton11.Text = (Form1.org_lang == 0) ? "アプリケーションで開く(&A)" : "Open with &application";
        	this.radioButton11.Enabled = false;
        	this.radioButton11.UseVisualStyleBackColor = true;
        	this.radioButton11.CheckedChanged += new System.EventHandler(this.RadioButton11_CheckedChanged);
        	// 
        	// radioButton10
        	// 
        	this.radioButton10.AutoSize = true;
        	this.radioButton10.Location = new System.Drawing.Point(152, 21);
        	this.radioButton10.Name = "radioButton10";
        	this.radioButton10.Size = new System.Drawing.Size(119, 16);
        	this.radioButton10.TabIndex = 1;
        	this.radioButton10.TabStop = true;
        	this.radioButton10.Text = (Form1.org_lang == 0) ? "本画面に表示する(&V)" : "&View in this window";
        	this.radioButton10.Enabled = false;
        	this.radioButton10.UseVisualStyleBackColor = true;
        	// 
        	// radioButton9
        	// 
        	this.radioButton9.AutoSize = true;
        	this.radioButton9.Location = new System.Drawing.Point(7, 22);
        	this.radioButton9.Name = "radioButton9";
        	this.radioButton9.Size = new System.Drawing.Size(67, 16);
        	this.radioButton9.TabIndex = 0;
        	this.radioButton9.TabStop = true;
        	this.radioButton9.Text = (Form1.org_lang == 0) ? "デフォルト(&D)" : "&Default";
        	this.radioButton9.Enabled = false;
        	this.radioButton9.UseVisualStyleBackColor = true;
        	// 
        	// groupBox12
        	// 
        	this.groupBox12.Controls.Add(this.comboBox4);
        	this.groupBox12.Controls.Add(this.label7);
        	this.groupBox12.Location = new System.Drawing.Point(9, 20);
        	this.groupBox12.Name = "groupBox12";
        	this.groupBox12.Size = new System.Drawing.Size(307, 84);
        	this.groupBox12.TabIndex = 0;
        	this.groupBox12.TabStop = false;
        	this.groupBox12.Text = (Form1.org_lang == 0) ? "ファイル拡張子" : "File Extension";
        	// 
        	// comboBox4
        	// 
        	this.comboBox4.FormattingEnabled = true;
        	this.comboBox4.Items.AddRange(comboBox4_choices);
        	this.comboBox4.Location = new System.Drawing.Point(10, 53);
        	this.comboBox4.Name = "comboBox4";
        	this.comboBox4.Size = new System.Drawing.Size(291, 20);
        	this.comboBox4.TabIndex = 2;
        	this.comboBox4.Text = comboText4;
        	this.comboBox4.SelectedIndexChanged += new System.EventHandler(this.ComboBox4_SelectedIndexChanged);
        	this.comboBox4.TextChanged += new System.EventHandler(this.ComboBox4_TextChanged);
        	// 
        	// label7
        	// 
        	this.label7.AutoSize = true;
        	this.label7.Location = new System.Drawing.Point(10, 21);
        	this.label7.Name = "label7";
        	this.label7.Size = new System.Drawing.Size(296, 12);
        	this.label7.TabIndex = 0;
        	this.label7.Text = (Form1.org_lang == 0) ? "起動・表示方法を変更・追加するファイルの拡張子を入力\nして下さい。" : " Enter the extension of the file which you like to change\n how to load.";
        	// 
        	// tabPage4
        	// 
        	this.tabPage4.Controls.Add(this.groupBox19);
        	this.tabPage4.Controls.Add(this.groupBox16);
        	this.tabPage4.Controls.Add(this.groupBox15);
        	this.tabPage4.Location = new System.Drawing.Point(4, 21);
        	this.tabPage4.Name = "tabPage4";
        	this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
        	this.tabPage4.Size = new System.Drawing.Size(337, 365);
        	this.tabPage4.TabIndex = 3;
        	this.tabPage4.Text = (Form1.org_lang == 0) ? "キーワード検索" : "Kwd Search";
        	this.tabPage4.UseVisualStyleBackColor = true;
        	// 
        	// groupBox19
        	// 
        	this.groupBox19.Controls.Add(this.button4);
        	this.groupBox19.Controls.Add(this.label12);
        	this.groupBox19.Controls.Add(this.textBox1);
        	this.groupBox19.Location = new System.Drawing.Point(9, 228);
        	this.groupBox19.Name = "groupBox19";
        	this.groupBox19.Size = new System.Drawing.Size(317, 70);
        	this.groupBox19.TabIndex = 2;
        	this.groupBox19.TabStop = false;
        	this.groupBox19.Text = (Form1.org_lang == 0) ? "Namazuインデックス作成オプション" : "Command Option";
        	// 
        	// button4
        	// 
        	this.button4.Location = new System.Drawing.Point(258, 36);
        	this.button4.Name = "button4";
        	this.button4.Size = new System.Drawing.Size(51, 23);
        	this.button4.TabIndex = 2;
        	this.button4.Text = (Form1.org_lang == 0) ? "参照" : "Ref";
        	this.button4.UseVisualStyleBackColor = true;
        	this.button4.Click += new System.EventHandler(this.button4_Click);
        	// 
        	// label12
        	// 
        	this.label12.AutoSize = true;
        	this.label12.Location = new System.Drawing.Point(7, 19);
        	this.label12.Name = "label12";
        	this.label12.Size = new System.Drawing.Size(302, 12);
        	this.label12.TabIndex = 1;
        	this.label12.Text = (Form1.org_lang == 0) ? "インデックス作成オプションをスペースで区切って入力して下さい。" : " Enter the 'mknmz' command options by spacing.";
        	// 
        	// textBox1
        	// 
        	this.textBox1.Location = new System.Drawing.Point(7, 38);
        	this.textBox1.Name = "textBox1";
        	this.textBox1.Size = new System.Drawing.Size(244, 19);
        	this.textBox1.TabIndex = 0;
        	this.textBox1.Text = mknmzcmd;
        	this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
        	// 
        	// groupBox16
        	// 
        	this.groupBox16.Controls.Add(this.groupBox18);
        	this.groupBox16.Controls.Add(this.groupBox17);
        	this.groupBox16.Location = new System.Drawing.Point(7, 88);
        	this.groupBox16.Name = "groupBox16";
        	this.groupBox16.Size = new System.Drawing.Size(294, 130);
        	this.groupBox16.TabIndex = 1;
        	this.groupBox16.TabStop = false;
        	this.groupBox16.Text = (Form1.org_lang == 0) ? "検索結果の表示方法" : "View Mode of Search Result";
        	// 
        	// groupBox18
        	// 
        	this.groupBox18.Controls.Add(this.radioButton19);
        	this.groupBox18.Controls.Add(this.radioButton18);
        	this.groupBox18.Location = new System.Drawing.Point(9, 73);
        	this.groupBox18.Name = "groupBox18";
        	this.groupBox18.Size = new System.Drawing.Size(275, 44);
        	this.groupBox18.TabIndex = 1;
        	this.groupBox18.TabStop = false;
        	this.groupBox18.Text = (Form1.org_lang == 0) ? "表示形式" : "View Style";
        	// 
        	// radioButton19
        	// 
        	this.radioButton19.AutoSize = true;
        	this.radioButton19.Location = new System.Drawing.Point(155, 18);
        	this.radioButton19.Name = "radioButton19";
        	this.radioButton19.Size = new System.Drawing.Size(103, 16);
        	this.radioButton19.TabIndex = 1;
        	this.radioButton19.TabStop = true;
        	this.radioButton19.Text = (Form1.org_lang == 0) ? "短い形式で表示(&P)" : "&Primitive results";
        	if (resultstyle == 1)
        	{
        		this.radioButton19.Checked = true;
        	}
        	this.radioButton19.UseVisualStyleBackColor = true;
        	this.radioButton19.CheckedChanged += new System.EventHandler(this.RadioButton19_CheckedChanged);
        	// 
        	// radioButton18
        	// 
        	this.radioButton18.AutoSize = true;
        	this.radioButton18.Location = new System.Drawing.Point(7, 19);
        	this.radioButton18.Name = "radioButton18";
        	this.radioButton18.Size = new System.Drawing.Size(119, 16);
        	this.radioButton18.TabIndex = 0;
        	this.radioButton18.TabStop = true;
        	this.radioButton18.Text = (Form1.org_lang == 0) ? "結果のすべてを表示(&F)" : "&Full results";
        	if (resultstyle == 0)
        	{
        		this.radioButton18.Checked = true;
        	}
        	this.radioButton18.UseVisualStyleBackColor = true;
        	this.radioButton18.CheckedChanged += new System.EventHandler(this.RadioButton18_CheckedChanged);
        	// 
        	// groupBox17
        	// 
        	this.groupBox17.Controls.Add(this.radioButton17);
        	this.groupBox17.Controls.Add(this.radioButton16);
        	this.groupBox17.Controls.Add(this.radioButton15);
        	this.groupBox17.Location = new System.Drawing.Point(9, 22);
        	this.groupBox17.Name = "groupBox17";
        	this.groupBox17.Size = new System.Drawing.Size(260, 41);
        	this.groupBox17.TabIndex = 0;
        	this.groupBox17.TabStop = false;
        	this.groupBox17.Text = (Form1.org_lang == 0) ? "ソート" : "Sort Order";
        	// 
        	// radioButton17
        	// 
        	this.radioButton17.AutoSize = true;
        	this.radioButton17.Location = new System.Drawing.Point(185, 17);
        	this.radioButton17.Name = "radioButton17";
        	this.radioButton17.Size = new System.Drawing.Size(57, 16);
        	this.radioButton17.TabIndex = 2;
        	this.radioButton17.TabStop = true;
        	this.radioButton17.Text = (Form1.org_lang == 0) ? "古い順(&E)" : "&Early";
        	if (sorttype == 2)
        	{
        		this.radioButton17.Checked = true;
        	}
        	this.radioButton17.UseVisualStyleBackColor = true;
        	this.radioButton17.CheckedChanged += new System.EventHandler(this.RadioButton17_CheckedChanged);
        	// 
        	// radioButton16
        	// 
        	this.radioButton16.AutoSize = true;
        	this.radioButton16.Location = new System.Drawing.Point(100, 18);
        	this.radioButton16.Name = "radioButton16";
        	this.radioButton16.Size = new System.Drawing.Size(66, 16);
        	this.radioButton16.TabIndex = 1;
        	this.radioButton16.TabStop = true;
        	this.radioButton16.Text = (Form1.org_lang == 0) ? "新しい順(&L)" : "&Late";
        	if (sorttype == 1)
        	{
        		this.radioButton16.Checked = true;
        	}
        	this.radioButton16.UseVisualStyleBackColor = true;
        	this.radioButton16.CheckedChanged += new System.EventHandler(this.RadioButton16_CheckedChanged);
        	// 
        	// radioButton15
        	// 
        	this.radioButton15.AutoSize = true;
        	this.radioButton15.Location = new System.Drawing.Point(7, 19);
        	this.radioButton15.Name = "radioButton15";
        	this.radioButton15.Size = new System.Drawing.Size(73, 16);
        	this.radioButton15.TabIndex = 0;
        	this.radioButton15.TabStop = true;
        	this.radioButton15.Text = (Form1.org_lang == 0) ? "スコア降順(&S)" : "S&core";
        	if (sorttype == 0)
        	{
        		this.radioButton15.Checked = true;
        	}
        	this.radioButton15.UseVisualStyleBackColor = true;
        	this.radioButton15.CheckedChanged += new System.EventHandler(this.RadioButton15_CheckedChanged);
        	// 
        	// groupBox15
        	// 
        	this.groupBox15.Controls.Add(this.numericUpDown1);
        	this.groupBox15.Controls.Add(this.label11);
        	this.groupBox15.Location = new System.Drawing.Point(7, 7);
        	this.groupBox15.Name = "groupBox15";
        	this.groupBox15.Size = new System.Drawing.Size(294, 71);
        	this.groupBox15.TabIndex = 0;
        	this.groupBox15.TabStop = false;
        	this.groupBox15.Text = (Form1.org_lang == 0) ? "検索結果リスト" : "'Hit List' View of Search Result";
        	// 
        	// numericUpDown1
        	// 
        	this.numericUpDown1.Location = new System.Drawing.Point(11, 40);
        	this.numericUpDown1.Name = "numericUpDown1";
        	this.numericUpDown1.Minimum = new decimal(1);
        	this.numericUpDown1.Size = new System.Drawing.Size(120, 19);
        	this.numericUpDown1.TabIndex = 1;
        	this.numericUpDown1.Value = (decimal)maxresult;
        	this.numericUpDown1.TextChanged += new System.EventHandler(this.NumericUpDown1_TextChanged);
        	this.numericUpDown1.ValueChanged += new System.EventHandler(this.NumericUpDown1_ValueChanged);
        	// 
        	// label11
        	// 
        	this.label11.AutoSize = true;
        	this.label11.Location = new System.Drawing.Point(7, 19);
        	this.label11.Name = "label11";
        	this.label11.Size = new System.Drawing.Size(284, 12);
        	this.label11.TabIndex = 0;
        	this.label11.Text = (Form1.org_lang == 0) ? "１ページ内の検索結果の最大表示件数を入力して下さい。" : " Enter the maximum number of search results per page.";
        	// 
        	// button5
        	// 
        	this.button5.Location = new System.Drawing.Point(86, 411);
        	this.button5.Name = "button5";
        	this.button5.Size = new System.Drawing.Size(75, 23);
        	this.button5.TabIndex = 1;
        	this.button5.Text = "OK";
        	this.button5.UseVisualStyleBackColor = true;
        	this.button5.Click += new System.EventHandler(this.button5_Click);
        	// 
        	// button6
        	// 
        	this.button6.Location = new System.Drawing.Point(182, 411);
        	this.button6.Name = "button6";
        	this.button6.Size = new System.Drawing.Size(75, 23);
        	this.button6.TabIndex = 2;
        	this.button6.Text = (Form1.org_lang == 0) ? "キャンセル" : "Cancel";
        	this.button6.UseVisualStyleBackColor = true;
        	this.button6.Click += new System.EventHandler(this.button6_Click);
        	// 
        	// OptionDlg
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        	this.ClientSize = new System.Drawing.Size(342, 446);
        	this.Controls.Add(this.button6);
        	this.Controls.Add(this.button5);
        	this.Controls.Add(this.tabControl1);
        	this.ShowIcon = false;
        	this.ShowInTaskbar = false;
        	this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        	this.MinimizeBox = false;
        	this.MaximizeBox = false;
        	this.Name = "OptionDlg";
        	this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        	this.Text = (Form1.org_lang == 0) ? "オプション" : "Options";
        	((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
        	this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PropDlg_FormClosing);
        	this.tabControl1.ResumeLayout(false);
        	this.tabPage1.ResumeLayout(false);
        	this.groupBox3.ResumeLayout(false);
        	this.groupBox3.PerformLayout();
        	this.groupBox6.ResumeLayout(false);
        	this.groupBox6.PerformLayout();
        	this.groupBox5.ResumeLayout(false);
        	this.groupBox5.PerformLayout();
        	this.groupBox11.ResumeLayout(false);
        	this.groupBox11.PerformLayout();
        	this.groupBox4.ResumeLayout(false);
        	this.groupBox4.PerformLayout();
        	this.groupBox2.ResumeLayout(false);
        	this.groupBox2.PerformLayout();
        	this.groupBox1.ResumeLayout(false);
        	this.groupBox1.PerformLayout();
        	this.tabPage2.ResumeLayout(false);
        	this.groupBox9.ResumeLayout(false);
        	this.groupBox9.PerformLayout();
        	this.groupBox8.ResumeLayout(false);
        	this.groupBox8.PerformLayout();
        	this.groupBox7.ResumeLayout(false);
        	this.groupBox7.PerformLayout();
        	this.tabPage3.ResumeLayout(false);
        	this.groupBox14.ResumeLayout(false);
        	this.groupBox14.PerformLayout();
        	this.groupBox10.ResumeLayout(false);
        	this.groupBox10.PerformLayout();
        	this.groupBox13.ResumeLayout(false);
        	this.groupBox13.PerformLayout();
        	this.groupBox12.ResumeLayout(false);
        	this.groupBox12.PerformLayout();
        	this.tabPage4.ResumeLayout(false);
        	this.groupBox19.ResumeLayout(false);
        	this.groupBox19.PerformLayout();
        	this.groupBox16.ResumeLayout(false);
        	this.groupBox18.ResumeLayout(false);
        	this.groupBox18.PerformLayout();
        	this.groupBox17.ResumeLayout(false);
        	this.groupBox17.PerformLayout();
        	this.groupBox15.ResumeLayout(false);
        	this.groupBox15.PerformLayout();
        	this.ResumeLayout(false);
        }
        #endregion
        /// <summary>
        /// The handlers copy radio and check states into the int mode fields above, while OnOk and
        /// the closing check read the combo texts and the load-method radios straight from these
        /// controls.
        /// </summary>
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private GroupBox groupBox1;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private GroupBox groupBox2;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private CheckBox checkBox3;
        private GroupBox groupBox11;
        private RadioButton radioButton22;
        private RadioButton radioButton23;
        private GroupBox groupBox5;
        private GroupBox groupBox4;
        private RadioButton radioButton0;
        private RadioButton radioButton4;
        private RadioButton radioButton3;
        private GroupBox groupBox3;
        private RadioButton radioButton21;
        private RadioButton radioButton20;
        private GroupBox groupBox6;
        private RadioButton radioButton6;
        private RadioButton radioButton5;
        private CheckBox checkBox6;
        private CheckBox checkBox5;
        private CheckBox checkBox4;
        private GroupBox groupBox8;
        private RadioButton radioButton8;
        private RadioButton radioButton7;
        private GroupBox groupBox7;
        private Button button2;
        private Label label1;
        private ComboBox comboBox2;
        /// <summary>
        /// checkBox7 and checkBox9 are kept mutually exclusive by their handlers; each one enables
        /// its own label, combo and browse button and disables the other group.
        /// </summary>
        private CheckBox checkBox7;
        private GroupBox groupBox9;
        private Button button1;
        private ComboBox comboBox1;
        private Label label3;
        private CheckBox checkBox9;
        private GroupBox groupBox10;
        private GroupBox groupBox13;
        private GroupBox groupBox12;
        private ComboBox comboBox4;
        private Label label7;
        private Label label8;
        /// <summary>
        /// Load-method radios map onto preflist: radioButton12 to [0] (run as executable),
        /// radioButton10 to [1] (view in main window), radioButton11 to [2] with the application in
        /// [3], and radioButton9 to none of them.
        /// </summary>
        private RadioButton radioButton12;
        private RadioButton radioButton11;
        private RadioButton radioButton10;
        private RadioButton radioButton9;
        private GroupBox groupBox14;
        private Button button3;
        private ComboBox comboBox3;
        private Label label10;
        private RadioButton radioButton14;
        private RadioButton radioButton13;
        private GroupBox groupBox15;
        private Label label11;
        private GroupBox groupBox16;
        private GroupBox groupBox18;
        private RadioButton radioButton18;
        private GroupBox groupBox17;
        private RadioButton radioButton17;
        private RadioButton radioButton16;
        private RadioButton radioButton15;
        /// <summary>
        /// Minimum is 1 and no Maximum is set, so the control's default upper bound applies to
        /// Value.
        /// </summary>
        private NumericUpDown numericUpDown1;
        private GroupBox groupBox19;
        private Button button4;
        private Label label12;
        private TextBox textBox1;
        private RadioButton radioButton19;
        private Button button5;
        private Button button6;
        #endregion

        #region メソッド
        /// <summary>
        /// オプション画面のコンストラクタ
        /// </summary>
        /// <param name="form"></param>
        public OptionDlg(Form form)
        {
            // Stored before anything else because SetProperties casts it to Form1.
            myForm = form;          //親オブジェクト格納
            // Must run before InitializeComponent, which reads the copied mode fields and passes
            // the choices arrays to AddRange; reversing the two calls would hand AddRange null
            // arrays and check controls from default zero values.
            SetProperties();        //オプション情報セット
            InitializeComponent();  //コンピュータが作成した関数を読み込む
        }

        /// <summary>
        /// オプション情報セット
        /// </summary>
        private void SetProperties()
        {
            Form1 frm1 = (Form1)myForm;
            // Snapshot of the current settings; FormClosing later compares these fields against
            // the same statics to decide whether anything is unsaved.
            framemode = Form1.framemode;
            // Only the General entry of the per-tab viewstyle array is shown, while OnOk writes
            // the chosen value into every entry of that array.
            viewstyle = Form1.viewstyle[(int)Form1.Tab.General];
            toolmode = Form1.toolmode;
            timemode = Form1.timemode;
            // newsearchmode, the mode for the next startup, is edited here rather than the running
            // searchmode.
            searchmode = Form1.newsearchmode;
            language = Form1.new_lang;
            treemode = Form1.treemode;
            tabmode = Form1.tabmode;
            edithex = Form1.editHex;
            webview = Form1.webview;
            exportmode = Form1.exportmode;
            exemode = Form1.exemode;
            maxresult = Form1.maxresults;
            sorttype = Form1.sorttype;
            resultstyle = Form1.resultstyle;
            mknmzcmd = Form1.preferences[(int)Form1.Preferences.mknmzcmd];
            // Copying values into the dialog does not count as an edit.
            changed = typeChanged = false;
            // InitializeComponent may raise both to 1 or 2 when an auto-load box starts checked,
            // so they start and stay equal until the user changes the choice.
            org_load = temp_load = 0;

            //ファイルタイプの設定リストをpreflistに格納
            preflist = new List<string>[4];
            // Indexes 0 to 3 of Form1.preferences hold comma-separated lists and empty items are
            // dropped, so "txt,,log" gives ["txt","log"].
            for (int i = 0; i < preflist.Length; i++)
            {
                preflist[i] = new List<string>();
                if (Form1.preferences[i].Contains(","))
                {
                    string[] preflists = Form1.preferences[i].Split(',');
                    for (int j = 0; j < preflists.Length; j++)
                    {
                        if (preflists[j] != string.Empty)
                        {
                            preflist[i].Add(preflists[j]);
                        }
                    }
                }
                else
                {
                    // Without a comma the whole value becomes one item, and an empty string leaves
                    // the list empty.
                    if (Form1.preferences[i] != string.Empty)
                    {
                        preflist[i].Add(Form1.preferences[i]);
                    }
                }
            }

            // The header becomes element 0 of the choices, worded in the language of the running
            // session (org_lang), not the language being selected here.
            string choices = (Form1.org_lang == (int)Form1.Lang.Japanese) ? "-- ファイルリスト --" : "-- Index File --";
            int count = 1;
            // Takes the smaller of the history count and Form1.Combo.Items; with 3 history names
            // and a larger cap, max_count is 3.
            int max_count = (Form1.filecomboitems[(int)Form1.SearchMode.File].Count <= (int)Form1.Combo.Items) ?
                Form1.filecomboitems[(int)Form1.SearchMode.File].Count : (int)Form1.Combo.Items;
            for (int i = 0; i < max_count; i++)
            {
                string name = Form1.filecomboitems[(int)Form1.SearchMode.File][i];
                // Empty history slots are skipped, so count ends as 1 plus the names added.
                if (name != string.Empty)
                {
                    choices = choices + "," + name;
                    count++;
                }
            }
            this.comboBox2_choices = new string[count];
            // Splitting the joined string yields the header at index 0 followed by the names in
            // history order.
            this.comboBox2_choices = choices.Split(',');
            // Initial text is the first history entry in File mode when one exists, else the
            // header; Index mode shows the header, and Default mode leaves comboText2 null.
            if (searchmode == (int)Form1.SearchMode.File)
            {
                if (count > 1)
                {
                    this.comboText2 = this.comboBox2_choices[1];
                }
                else
                {
                    this.comboText2 = this.comboBox2_choices[0];
                }
            }
            else if (searchmode == (int)Form1.SearchMode.Index)
            {
                this.comboText2 = this.comboBox2_choices[0];
            }

            // Index folders get the same treatment as the file list: header first, then up to
            // Combo.Items non-empty history entries.
            choices = (Form1.org_lang == (int)Form1.Lang.Japanese) ? "-- インデックスフォルダ --" : "-- Index Folder --";
            count = 1;
            max_count = (Form1.filecomboitems[(int)Form1.SearchMode.Index].Count <= (int)Form1.Combo.Items) ?
                Form1.filecomboitems[(int)Form1.SearchMode.Index].Count : (int)Form1.Combo.Items;
            for (int i = 0; i < max_count; i++)
            {
                string name = Form1.filecomboitems[(int)Form1.SearchMode.Index][i];
                if (name != string.Empty)
                {
                    choices = choices + "," + name;
                    count++;
                }
            }
            this.comboBox1_choices = new string[count];
            this.comboBox1_choices = choices.Split(',');
            // Unlike the file list, both File and Index modes start on the first folder entry when
            // one exists.
            if (searchmode == (int)Form1.SearchMode.File)
            {
                if (count > 1)
                {
                    this.comboText1 = this.comboBox1_choices[1];
                }
                else
                {
                    this.comboText1 = this.comboBox1_choices[0];
                }
            }
            else if (searchmode == (int)Form1.SearchMode.Index)
            {
                if (count > 1)
                {
                    this.comboText1 = this.comboBox1_choices[1];
                }
                else
                {
                    this.comboText1 = this.comboBox1_choices[0];
                }
            }

            // The extension combo lists every extension from preflist[0] to preflist[2] in list
            // order and starts on the header; application paths in preflist[3] are left out.
            choices = (Form1.org_lang == (int)Form1.Lang.Japanese) ? "-- ファイルの拡張子 --" : "-- File Extension --";
            this.comboText4 = choices;
            count = 1;
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < preflist[i].Count; j++)
                {
                    string ext = preflist[i][j];
                    if (ext != string.Empty)
                    {
                        choices = choices + "," + ext;
                        count++;
                    }
                }
            }
            this.comboBox4_choices = new string[count];
            this.comboBox4_choices = choices.Split(',');

            // The application combo lists preflist[3] and also starts on the header; OnComboBox
            // fills its text when a known application extension is picked.
            choices = (Form1.org_lang == (int)Form1.Lang.Japanese) ? "-- アプリケーションファイル --" : "-- Application File --";
            this.comboText3 = choices;
            count = 1;
            for (int i = 0; i < preflist[3].Count; i++)
            {
                string name = preflist[3][i];
                if (name != string.Empty)
                {
                    choices = choices + "," + name;
                    count++;
                }
            }
            this.comboBox3_choices = new string[count];
            this.comboBox3_choices = choices.Split(',');

            return;
        }

        /// <summary>
        /// オプション画面を閉じる時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PropDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Without changed the dialog closes silently, which is how Cancel and a completed OnOk
            // avoid the prompt.
            if (changed)
            {
                //ファイルタイプの選択肢が変更されたか
                if (typeChanged)
                {
                    //再度typeChangedフラグを判定するため初期化
                    typeChanged = false;
                    // Becomes true once the combo text is found in one of the three extension
                    // lists.
                    bool validExt = false;

                    // Length - 1 leaves out preflist[3], the application list, so only the three
                    // extension lists are searched.
                    for (int i = 0; i < preflist.Length - 1; i++)
                    {
                        if (preflist[i].Contains(comboBox4.Text))
                        {
                            validExt = true;
                            //当該拡張子がこれまでと異なる起動方法に変更された場合
                            if ((i == 0 && !radioButton12.Checked) ||
                                (i == 1 && !radioButton10.Checked) ||
                                (i == 2 && !radioButton11.Checked))
                            {
                                // Example: "txt" stored in preflist[1] while radioButton10 is not
                                // checked means its load method was switched, which counts as a
                                // change.
                                typeChanged = true; break;
                            }
                            //アプリケーションファイル起動が追加された場合
                            else if (i == 2)
                            {
                                // Position of the extension in preflist[2], which is also the
                                // index of its application in preflist[3].
                                int appindex = preflist[2].IndexOf(comboBox4.Text);
                                // No application stored at that index counts as a change.
                                if (preflist[3].Count < (appindex + 1))
                                {
                                    typeChanged = true;
                                }
                                else if (preflist[3].Contains(comboBox3.Text))
                                {
                                    typeChanged = true;
                                }
                            }
                        }
                    }
                    //追加していない拡張子の場合
                    if (!validExt)
                    {
                        // An extension found in no list is a new entry, so it counts as a change.
                        typeChanged = true;
                    }
                }

                //初期化前のオプション値と異なる値が残っている場合
                if (Form1.new_lang != language ||
                    Form1.framemode != framemode || Form1.toolmode != toolmode || Form1.viewstyle[(int)Form1.Tab.General] != viewstyle ||
                    Form1.editHex != edithex || Form1.webview != webview ||
                    Form1.exportmode != exportmode || Form1.exemode != exemode || Form1.maxresults != maxresult ||
                    Form1.sorttype != sorttype || Form1.resultstyle != resultstyle ||
                    Form1.newsearchmode != searchmode || Form1.preferences[(int)Form1.Preferences.mknmzcmd] != mknmzcmd ||
                    Form1.treemode != treemode || Form1.treemode != treemode || Form1.timemode != timemode ||
                    org_load != temp_load || typeChanged ||
                    !(comboText1 ?? string.Empty).Equals(comboBox1.Text) || !(comboText2 ?? string.Empty).Equals(comboBox2.Text))
                {
                    // Asked only when some field still differs from Form1 or the file-type check
                    // found a change; equal values close without a question even while changed is
                    // set.
                    string mesg = (Form1.org_lang == (int)Form1.Lang.Japanese) ?
                        "変更を保存しますか？" : "Do you want to save specified option(s)?";
                    DialogResult result = MessageBox.Show(mesg, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        // The close is held while OnOk validates and shows its messages; the next
                        // line replaces this value with stayOpen.
                        e.Cancel = true;
                        OnOk();//起動設定画面の各設定値の正当性チェック ＆ 保存
                        // Cancel stays true only when OnOk kept the dialog open because of a
                        // validation message, so the user can correct the values.
                        e.Cancel = stayOpen;
                    }
                    else
                    {
                        // Answering No discards the edits; with changed cleared, a later closing
                        // skips all these checks.
                        changed = false;
                    }
                }
            }
        }

        /// <summary>
        /// 日本語版ラジオボタンのチェック値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // Both buttons of a group raise CheckedChanged on a switch, so changed is set twice
            // while only the newly checked button writes its value; InitializeComponent sets the
            // initial Checked values before attaching handlers, so opening the dialog does not set
            // changed.
            changed = true;
            if (radioButton1.Checked)
            {
                language = (int)Form1.Lang.Japanese; //日本語版
            }
        }

        /// <summary>
        /// English版ラジオボタンのチェック値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            // Same pattern as radioButton1: Lang.English is stored only when this button becomes
            // checked.
            changed = true;
            if (radioButton2.Checked)
            {
                language = (int)Form1.Lang.English; //English版
            }
        }

        /// <summary>
        /// ウインドウのサイズと位置を記録する時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox1_CheckedChanged(object sender, EventArgs e)
        {
            // The check state maps straight to 1 when checked and 0 when not, and the same holds
            // for checkBox2 and checkBox3 below.
            changed = true;
            if (checkBox1.Checked)
            {
                framemode = 1;
            }
            else
            {
                framemode = 0;
            }
        }

        /// <summary>
        /// 画面の表示形式を記録する時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox2_CheckedChanged(object sender, EventArgs e)
        {
            changed = true;
            if (checkBox2.Checked)
            {
                viewstyle = 1;
            }
            else
            {
                viewstyle = 0;
            }
        }

        /// <summary>
        /// ツールバー配置状態を記録する時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox3_CheckedChanged(object sender, EventArgs e)
        {
            changed = true;
            if (checkBox3.Checked)
            {
                toolmode = 1;
            }
            else
            {
                toolmode = 0;
            }
        }

        /// <summary>
        /// ツリー階層の表示モードのラジオボタンのチェック値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton3_CheckedChanged(object sender, EventArgs e)
        {
            // treemode follows whichever of radioButton3, radioButton4 or radioButton0 becomes
            // checked: 0, 1 or 2 in that order.
            changed = true;
            if (radioButton3.Checked)
            {
                //ファイル先順
                treemode = 0;
            }
        }

        /// <summary>
        /// ツリー階層の表示モードのラジオボタンのチェック値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton4_CheckedChanged(object sender, EventArgs e)
        {
            changed = true;
            if (radioButton4.Checked)
            {
                //フォルダ先順
                treemode = 1;
            }
        }

        /// <summary>
        /// ツリー階層の表示モードのラジオボタンのチェック値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton0_CheckedChanged(object sender, EventArgs e)
        {
            changed = true;
            if (radioButton0.Checked)
            {
                //フォルダのみ
                treemode = 2;
            }
        }

        /// <summary>
        /// 表示画面の選択モードのラジオボタンのチェック値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton22_CheckedChanged(object sender, EventArgs e)
        {
            // tabmode is 0 for radioButton22 and 1 for radioButton23; OnOk switches the main tab
            // control's DrawMode from it.
            changed = true;
            if (radioButton22.Checked)
            {
                //ノーマル
                tabmode = 0;
            }
        }

        /// <summary>
        /// 表示画面の選択モードのラジオボタンのチェック値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton23_CheckedChanged(object sender, EventArgs e)
        {
            changed = true;
            if (radioButton23.Checked)
            {
                //タグ着色
                tabmode = 1;
            }
        }

        /// <summary>
        /// web出力先のラジオボタンのチェック値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton5_CheckedChanged(object sender, EventArgs e)
        {
            // webview is 0 for radioButton5 and 1 for radioButton6; OnOk reads the radios again to
            // enable the main form's web controls.
            changed = true;
            if (radioButton5.Checked)
            {
                webview = 0;
            }
        }

        /// <summary>
        /// web出力先のラジオボタンのチェック値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton6_CheckedChanged(object sender, EventArgs e)
        {
            changed = true;
            if (radioButton6.Checked)
            {
                webview = 1;
            }
        }

        /// <summary>
        /// 16進コード表示モードのラジオボタンのチェック値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton20_CheckedChanged(object sender, EventArgs e)
        {
            // edithex is 1 for radioButton20 and 0 for radioButton21; OnOk turns it into the
            // ReadOnly state of both hex views.
            changed = true;
            if (radioButton20.Checked)
            {
                edithex = 1;
            }
        }

        /// <summary>
        /// 16進コード表示モードのラジオボタンのチェック値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton21_CheckedChanged(object sender, EventArgs e)
        {
            changed = true;
            if (radioButton21.Checked)
            {
                edithex = 0;
            }
        }

        /// <summary>
        /// 表示日時のチェックボックスが変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox4_CheckedChanged(object sender, EventArgs e)
        {
            // SetTimeMode recomputes timemode from all three boxes, so the order in which the
            // boxes change does not matter.
            SetTimeMode();
            changed = true;
        }

        /// <summary>
        /// 表示日時のチェックボックスが変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox5_CheckedChanged(object sender, EventArgs e)
        {
            SetTimeMode();
            changed = true;
        }

        /// <summary>
        /// 表示日時のチェックボックスが変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox6_CheckedChanged(object sender, EventArgs e)
        {
            SetTimeMode();
            changed = true;
        }

        /// <summary>
        /// ファイルリスト検索モード時のファイルリスト選択ボタンが押された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button2_Click(object sender, EventArgs e)
        {
            // Flag 2 browses for a file list and puts the chosen path into comboBox2.
            OnChooseTarget(2);
        }

        /// <summary>
        /// ファイルリストの保存モードのラジオボタンのチェック値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton7_CheckedChanged(object sender, EventArgs e)
        {
            // exportmode is 0 for radioButton7 and 1 for radioButton8.
            changed = true;
            if (radioButton7.Checked)
            {
                exportmode = 0;
            }
        }

        /// <summary>
        /// ファイルリストの保存モードのラジオボタンのチェック値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton8_CheckedChanged(object sender, EventArgs e)
        {
            changed = true;
            if (radioButton8.Checked)
            {
                exportmode = 1;
            }
        }

        /// <summary>
        /// 起動時にファイルリストを読込むのチェック値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox7_CheckedChanged(object sender, EventArgs e)
        {
            changed = true;
            if (checkBox7.Checked)
            {
                label1.Enabled = true;
                comboBox2.Enabled = true;
                button2.Enabled = true;
                // Unchecking checkBox9 runs its handler at once, which disables comboBox1's group
                // and sets temp_load to 0.
                checkBox9.Checked = false;

                label3.Enabled = false;
                comboBox1.Enabled = false;
                button1.Enabled = false;

                // Set after the checkBox9 handler has run, so its reset to 0 is overwritten and
                // temp_load ends as 1.
                temp_load = 1;
            }
            else
            {
                // Unchecking leaves the other group's controls as they were; temp_load 0 means no
                // auto-load.
                label1.Enabled = false;
                comboBox2.Enabled = false;
                button2.Enabled = false;

                temp_load = 0;
            }
        }

        /// <summary>
        /// 起動時にNmzインデックスを読み込むのチェック値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox9_CheckedChanged(object sender, EventArgs e)
        {
            changed = true;
            if (checkBox9.Checked)
            {
                label3.Enabled = true;
                comboBox1.Enabled = true;
                button1.Enabled = true;
                // Mirror of checkBox7: unchecking checkBox7 runs its handler first, which disables
                // the file-list group and resets temp_load to 0.
                checkBox7.Checked = false;

                label1.Enabled = false;
                comboBox2.Enabled = false;
                button2.Enabled = false;

                // Set after the checkBox7 handler, so temp_load ends as 2.
                temp_load = 2;
            }
            else
            {
                label3.Enabled = false;
                comboBox1.Enabled = false;
                button1.Enabled = false;

                temp_load = 0;
            }
        }

        /// <summary>
        /// Any selection or typing counts as an edit; FormClosing then compares the text with
        /// comboText1 to decide whether to ask.
        /// </summary>
        private void ComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            changed = true;
        }

        private void ComboBox1_TextChanged(object sender, EventArgs e)
        {
            changed = true;
        }

        /// <summary>
        /// Same for the file-list combo, compared with comboText2 on closing.
        /// </summary>
        private void ComboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            changed = true;
        }

        private void ComboBox2_TextChanged(object sender, EventArgs e)
        {
            changed = true;
        }

        /// <summary>
        /// Nmzインデックスフォルダの参照ボタンを押下した時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button1_Click(object sender, EventArgs e)
        {
            // Flag 1 browses for an index folder and puts the chosen path into comboBox1.
            OnChooseTarget(1);
        }

        /// <summary>
        /// 起動・表示方法の対象拡張子のコンボボックスの値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox4_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking an item also changes the text, so OnComboBox can run twice for one pick; it
            // only sets flags and control states, so the second run ends in the same state.
            OnComboBox();
        }

        /// <summary>
        /// 起動・表示方法の対象拡張子のコンボボックスの値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox4_TextChanged(object sender, EventArgs e)
        {
            OnComboBox();
        }

        /// <summary>
        /// 起動・表示方法のラジオボタンのチェック値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton11_CheckedChanged(object sender, EventArgs e)
        {
            // The application controls follow radioButton11 in both directions; switching the load
            // method does not itself set changed, since entering the extension in OnComboBox
            // already did.
            if (radioButton11.Checked)
            {
                label10.Enabled = true;
                comboBox3.Enabled = true;
                button3.Enabled = true;
            }
            else
            {
                label10.Enabled = false;
                comboBox3.Enabled = false;
                button3.Enabled = false;
            }
        }

        /// <summary>
        /// 実行ファイル参照ボタンを押下した時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button3_Click(object sender, EventArgs e)
        {
            // Flag 3 browses for an exe and puts the chosen path into comboBox3.
            OnChooseTarget(3);
        }

        /// <summary>
        /// 実行ファイルの起動確認モードのラジオボタンのチェック値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton13_CheckedChanged(object sender, EventArgs e)
        {
            // exemode is 0 for radioButton13 and 1 for radioButton14.
            changed = true;
            if (radioButton13.Checked)
            {
                exemode = 0;
            }
        }

        /// <summary>
        /// 実行ファイルの起動確認モードのラジオボタンのチェック値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton14_CheckedChanged(object sender, EventArgs e)
        {
            changed = true;
            if (radioButton14.Checked)
            {
                exemode = 1;
            }
        }

        /// <summary>
        /// 検索結果のリストの最大表示件数のテキストボックスの値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NumericUpDown1_TextChanged(object sender, EventArgs e)
        {
            // Follows the typed text before the control commits its Value; text that does not
            // parse as an int, such as an empty box, keeps the previous maxresult.
            changed = true;
            int value;
            if (int.TryParse(numericUpDown1.Text, out value))
            {
                maxresult = value;
            }
        }

        /// <summary>
        /// 検索結果のリストの最大表示件数のテキストボックスの値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NumericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            changed = true;
            // Value has already been clamped to the control's range, with Minimum 1.
            maxresult = (int)numericUpDown1.Value;
        }

        /// <summary>
        /// ソートのラジオボタンのチェック値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton15_CheckedChanged(object sender, EventArgs e)
        {
            // sorttype follows radioButton15, 16 or 17 as 0, 1 or 2.
            changed = true;
            if (radioButton15.Checked)
            {
                sorttype = 0;
            }
        }

        /// <summary>
        /// ソートのラジオボタンのチェック値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton16_CheckedChanged(object sender, EventArgs e)
        {
            changed = true;
            if (radioButton16.Checked)
            {
                sorttype = 1;
            }
        }

        /// <summary>
        /// ソートのラジオボタンのチェック値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton17_CheckedChanged(object sender, EventArgs e)
        {
            changed = true;
            if (radioButton17.Checked)
            {
                sorttype = 2;
            }
        }

        /// <summary>
        /// 検索結果の表示形式のラジオボタンのチェック値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton18_CheckedChanged(object sender, EventArgs e)
        {
            // resultstyle is 0 for radioButton18 and 1 for radioButton19.
            changed = true;
            if (radioButton18.Checked)
            {
                resultstyle = 0;
            }
        }

        /// <summary>
        /// 検索結果の表示形式のラジオボタンのチェック値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton19_CheckedChanged(object sender, EventArgs e)
        {
            changed = true;
            if (radioButton19.Checked)
            {
                resultstyle = 1;
            }
        }

        /// <summary>
        /// mknmzオプションのテキストボックスの値が変更された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Stored exactly as typed, including spaces between options.
            changed = true;
            mknmzcmd = textBox1.Text;
        }


        /// <summary>
        /// mknmzの--helpオプション値参照ボタン押下時呼び出し
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button4_Click(object sender, EventArgs e)
        {
            // MknmzHelp runs mknmz and waits for its output, so it runs off the UI thread; the
            // thread is kept in Form1.currentThread, which MknmzHelp aborts at its end.
            Form1.currentThread = new Thread(new ThreadStart(MknmzHelp));
            Form1.currentThread.Start();
        }

        /// <summary>
        /// OKボタンを押下した時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button5_Click(object sender, EventArgs e)
        {
            // OnOk decides itself whether to close, through stay and stayOpen.
            OnOk();
        }

        /// <summary>
        /// キャンセルボタンを押下した時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button6_Click(object sender, EventArgs e)
        {
            // Cleared first so the FormClosing raised by Close discards the edits without asking.
            changed = false;
            this.Close();
        }

        /// <summary>
        /// ファイルの拡張子コンボボックス選択時の処理
        /// </summary>
        private void OnComboBox()
        {
            //既定値が選択された場合
            if (comboBox4.Text == string.Empty || comboBox4.Text.Equals(comboBox4_choices[0]))
            {
                // Empty text or the header means no extension is chosen, so the whole load-method
                // group and the application controls are disabled.
                groupBox13.Enabled = false;
                radioButton9.Enabled = false;
                radioButton10.Enabled = false;
                radioButton11.Enabled = false;
                radioButton12.Enabled = false;
                label10.Enabled = false;
                comboBox3.Enabled = false;
                button3.Enabled = false;
                label8.Enabled = false;
            }
            else
            {
                //リストが変更された場合changedフラグを立てる
                changed = true;
                // Any real extension text marks the file-type setting as touched; FormClosing
                // narrows this down to an actual difference.
                typeChanged = true;

                groupBox13.Enabled = true;
                radioButton9.Enabled = true;
                radioButton10.Enabled = true;
                radioButton11.Enabled = true;
                radioButton12.Enabled = true;
                label8.Enabled = true;

                // Surrounding spaces are ignored in the lookup below.
                string exts = comboBox4.Text.Trim();
                //起動方法の対象拡張子選択時、その起動方法のラジオボタンをチェック
                for (int i = 0; i < 3; i++)
                {
                    // Each extension sits in at most one of the three lists after OnOk; a match
                    // checks that list's radio, and an extension found nowhere leaves the radios
                    // as they were.
                    int x = preflist[i].IndexOf(exts);
                    if (x >= 0)
                    {
                        if (i == 0)
                        {
                            radioButton12.Checked = true;
                        }
                        else if (i == 1)
                        {
                            radioButton10.Checked = true;
                        }
                        else if (i == 2)
                        {
                            // Checking radioButton11 also raises its handler, which enables the
                            // same application controls.
                            radioButton11.Checked = true;
                            label10.Enabled = true;
                            comboBox3.Enabled = true;
                            button3.Enabled = true;
                            // The same index x in preflist[3] gives the stored application path.
                            comboBox3.Text = preflist[3][x];
                        }
                        else
                        {
                            label10.Enabled = false;
                            comboBox3.Enabled = false;
                            button3.Enabled = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ファイルもしくはNmzインデックスフォルダを選択する時の処理
        /// </summary>
        /// <param name="flags">値ごとに処理
        /// 1:インデックス検索モード時に読込むNmzインデックスフォルダの選択
        /// 2:ファイルリスト検索モード時に読込むファイルリストの選択
        /// 3:ファイルを開く時の起動アプリケーションの選択</param>
        private void OnChooseTarget(int flags)
        {
            // Flag 1 uses the main form's folder dialog on this thread, setting Form1.searchmode
            // to Index for its duration and restoring it from the dialog's searchmode field, which
            // this overwrites; flags 2 and 3 run the main form's FileOpen on a separate STA thread
            // with an extension filter.
            Form1 frm1 = (Form1)myForm;

            //選択されたファイル名格納用
            string fname = string.Empty;

            //Nmzインデックス選択時
            if (flags == 1)
            {
                //元々の検索モードを格納
                searchmode = Form1.searchmode;

                //フォルダ選択中は検索モードをインデックス検索モードにする
                Form1.searchmode = (int)Form1.SearchMode.Index;

                //Nmzインデックスフォルダ選択のダイアログを開く
                frm1.FolderOpen();
                // FolderOpen reports through Form1.dlgResult; only OK takes the selected path, so
                // a cancel leaves fname empty and the combo unchanged.
                if (Form1.dlgResult == DialogResult.OK)
                {
                    //選択されたフォルダ名を格納
                    fname = frm1.folderBrowserDialog1.SelectedPath;
                }

                //検索モードを戻す
                Form1.searchmode = searchmode;

                //Nmzフォルダが正しく選択された場合
                if (fname != string.Empty)
                {
                    // changed is raised only for a different path, while the text is set either
                    // way.
                    if (!comboBox1.Text.Equals(fname))
                    {
                        changed = true;
                    }
                    comboBox1.Text = fname;
                }
            }
            //ファイルリスト or アプリケーションファイル選択時
            else
            {
                string extname;
                //ファイルリスト選択時
                if (flags == 2)
                {
                    //ファイルリスト履歴がある場合は、そのファイルの拡張子を格納
                    if (Form1.filecomboitems[(int)Form1.SearchMode.File].Count > 0)
                    {
                        // The file-list dialog is filtered by the extension of the first history
                        // item; for example "a\b.LST" gives "lst". A history path with no
                        // extension falls back to "lst".
                        extname = Path.GetExtension(Form1.filecomboitems[(int)Form1.SearchMode.File][0]).TrimStart('.').ToLower();
                        if (extname == string.Empty)
                        {
                            extname = "lst";
                        }
                    }
                    //ファイルリスト履歴がない場合は"lst"を格納
                    else
                    {
                        // Without history the dialog filters on lst.
                        extname = "lst";
                    }
                }
                //アプリケーションファイル選択時は、"exe"を格納
                else
                {
                    // Choosing an application filters on exe.
                    extname = "exe";
                }

                //openFileDialog1を開くためにスレッド生成
                fname = string.Empty;
                // FileOpen runs on its own thread and receives extname as the start parameter.
                System.Threading.Thread trd =
                    new Thread(new ParameterizedThreadStart(frm1.FileOpen));
                // Windows Forms common dialogs need a single-threaded apartment, so the state is
                // set before Start.
                trd.SetApartmentState(System.Threading.ApartmentState.STA);

                //FileOpenに拡張子の指定を与える
                trd.Start(extname);
                // The UI thread blocks here until the dialog closes; FileOpen reports through
                // Form1.dlgResult and openFileDialog1.
                trd.Join(); //ファイル選択の終了を待つ

                //正しいパスを選択させるため
                if (Form1.dlgResult == DialogResult.OK)
                {
                    fname = frm1.openFileDialog1.FileName;
                }
                trd.Abort(); //ダイアログの後片付けのためにスレッド破棄

                // Empty means cancelled, and the combos keep their text.
                if (fname != string.Empty)
                {
                    // Flag 2 targets the file-list combo and flag 3 the application combo.
                    if (flags == 2)
                    {
                        if (!comboBox2.Text.Equals(fname))
                        {
                            changed = true;
                        }
                        comboBox2.Text = fname;
                    }
                    else
                    {
                        if (!comboBox3.Text.Equals(fname))
                        {
                            changed = true;
                        }
                        comboBox3.Text = fname;
                    }
                }
            }
            return;

        }

        /// <summary>
        /// OKボタン押下時
        /// </summary>
        private void OnOk()
        {
            // Runs two independent checks, the auto-load choice and the file-type entry, each of
            // which can set stay; values are copied back only when neither did.
            Form1 frm1 = (Form1)myForm;

            //起動画面を閉じないフラグ
            bool stay = false;

            //エラー表示ボックスで使われる文字列格納用
            string path;
            // mesg[0] names the problem and mesg[1] adds the alternative of unchecking, and the
            // two are shown together in one message.
            string[] mesg = new string[2];

            //ファイルリスト検索モードで自動読込みを指定した場合
            if (checkBox7.Checked)
            {
                // checkBox7 and checkBox9 cannot both be checked, so at most one auto-load branch
                // runs.
                mesg[1] = (Form1.org_lang == (int)Form1.Lang.Japanese) ?
                    "ファイルリスト自動読み込みのチェックを外してください。\n\n" : "uncheck the auto-load of index file for 'File Name Search' mode.\n\n";
                //選択値なしの場合
                if (comboBox2.Text == string.Empty || comboBox2.Text.Equals(comboBox2_choices[0]))
                {
                    // Empty text or the header means no file was chosen.
                    mesg[0] = (Form1.org_lang == (int)Form1.Lang.Japanese) ?
                        "読込むファイルリストの名前が入力されていません。\n読込むファイルリストの名前を入力するか、\n" : "Enter an index file name or\n";
                    // The Startup tab is brought forward so the field in question is visible
                    // behind the message.
                    tabControl1.SelectTab(tabPage2);
                    MessageBox.Show(mesg[0] + mesg[1], "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    stay = true;
                }
                else
                {
                    path = comboBox2.Text;
                    //読み込むファイルリストが存在しなかった場合
                    if (!File.Exists(path))
                    {
                        // Only existence is checked here; the file is not opened.
                        mesg[0] = (Form1.org_lang == (int)Form1.Lang.Japanese) ?
                            string.Format("{0} がありません。\n", path) + "読込むファイルリストの名前を正しく入力するか、\n" :
                            string.Format("{0} not exist.\n", path) + "Enter a correct index file name or\n";
                        tabControl1.SelectTab(tabPage2);
                        MessageBox.Show(mesg[0] + mesg[1], (Form1.org_lang == (int)Form1.Lang.Japanese) ?
                            "エラー" : "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        stay = true;
                    }
                    else
                    {
                        // The validated path goes to the main form's file-list history before the
                        // next-start mode becomes File.
                        frm1.SetFileComboItems((int)Form1.SearchMode.File, path); //comboBox2.itemsリストの更新
                        searchmode = (int)Form1.SearchMode.File; //ファイルリスト検索モード指定
                    }
                }

            }
            //インデックス検索モードでインデックス自動読込みを指定した場合
            else if (checkBox9.Checked)
            {
                // Same checks as the file list, with Directory.Exists for the index folder.
                mesg[1] = (Form1.org_lang == (int)Form1.Lang.Japanese) ?
                    "Nmzインデックス自動読込みのチェックを外してください。\n\n" : "uncheck the auto-load of index folder for 'Keyword Search' mode.\n\n";
                if (comboBox1.Text == string.Empty || comboBox1.Text.Equals(comboBox1_choices[0]))
                {
                    mesg[0] = (Form1.org_lang == (int)Form1.Lang.Japanese) ?
                        "インデックスフォルダの名前が入力されていません。\n読込み元のインデックスフォルダの名前を入力するか、\n" : "Enter an Namazu index folder name or\n";
                    tabControl1.SelectTab(tabPage2);
                    MessageBox.Show(mesg[0] + mesg[1], "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    stay = true;
                }
                else
                {
                    path = comboBox1.Text;
                    //読み込むインデックスフォルダが存在しなかった場合
                    if (!Directory.Exists(path))
                    {
                        mesg[0] = (Form1.org_lang == (int)Form1.Lang.Japanese) ?
                            string.Format("読込み元の {0} がありません。\n", path) + "インデックスフォルダの名前を正しく入力するか、\n" :
                            string.Format("{0} not exist.\n", path) + "Enter a correct Namazu index folder name or\n";
                        tabControl1.SelectTab(tabPage2);
                        MessageBox.Show(mesg[0] + mesg[1], (Form1.org_lang == (int)Form1.Lang.Japanese) ?
                            "エラー" : "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        stay = true;
                    }
                    else
                    {
                        frm1.SetFileComboItems((int)Form1.SearchMode.Index, path); //comboBox1.itemsリストの更新
                        searchmode = (int)Form1.SearchMode.Index; //インデックス検索モード指定
                    }
                }
            }
            //どちらの自動読込みもしない場合
            else
            {
                // With neither box checked the next-start mode is Default and no path is recorded.
                searchmode = (int)Form1.SearchMode.Default; //デフォルトモード(どちらでもない場合)
            }

            //ファイルのタイプを指定する対象の拡張子が指定された場合
            if (comboBox4.Text != string.Empty && !comboBox4.Text.Equals(comboBox4_choices[0]))
            {
                //エラー対策
                string exts = comboBox4.Text.Trim();
                // A leading dot is dropped, so ".txt" and "txt" are both stored as "txt"; dots
                // elsewhere are kept.
                if (exts.IndexOf('.') == 0)
                {
                    exts = exts.Substring(1);
                }

                // Both texts are prepared up front; mesg[0] and mesg[1] are reused below for the
                // confirmation and for the case with no load method.
                mesg[0] = (Form1.org_lang == (int)Form1.Lang.Japanese) ?
                    string.Format("拡張子 {0} の起動・表示方法を変更するか、\n", exts) + "アプリケーションファイル名を入力して下さい。\n\n" :
                    "No application file name. Please enter it, or\n" + string.Format("change the way to load '{0}' files.\n\n", exts);
                mesg[1] = (Form1.org_lang == (int)Form1.Lang.Japanese) ?
                    "アプリケーションファイル名を正しく入力して下さい。\n\n" : "Enter a correct application file name.\n\n";

                //アプリケーションで起動・表示するラジオボタンが選択された場合
                if (radioButton11.Checked)
                {
                    //アプリケーションファイルが未選択の場合
                    if (comboBox3.Text == string.Empty || comboBox3.Text.Equals(comboBox3_choices[0]))
                    {
                        // Loading with an application needs one, so an empty or header application
                        // entry stops the save here.
                        tabControl1.SelectTab(tabPage3);
                        MessageBox.Show(mesg[0], "",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        stay = true;
                    }
                    //アプリケーションファイルが未存在の場合
                    else if (!File.Exists(comboBox3.Text))
                    {
                        // A path that is not an existing file also stops the save.
                        tabControl1.SelectTab(tabPage3);
                        MessageBox.Show(mesg[1], (Form1.org_lang == (int)Form1.Lang.Japanese) ?
                            "エラー" : "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        stay = true;
                    }
                }

                //ファイルタイプセットを削除してから、対象拡張子のファイルタイプセットを再追加する
                if (!stay)
                {
                    // Any earlier mapping of the extension is removed first, so it ends up in at
                    // most one list after the add below.
                    for (int i = 0; i < 3; i++)
                    {
                        if (preflist[i].Contains(exts))
                        {
                            int j = preflist[i].IndexOf(exts);
                            preflist[i].Remove(exts);
                            // Lists 0 and 1 have no partner list, so removal ends there.
                            if (i != 2)
                            {
                                break;
                            }
                            // Drops the partner application at index j; with preflist[2]
                            // ["pdf","doc"], preflist[3] ["a.exe","b.exe"] and exts "doc", j is 1
                            // and preflist[3] becomes ["a.exe"].
                            List<string> tmplist = new List<string>();
                            for (int k = 0; k < preflist[3].Count; k++)
                            {
                                if (k != j)
                                {
                                    tmplist.Add(preflist[3][k]);
                                }
                            }
                            preflist[3].Clear();
                            for (int k = 0; k < tmplist.Count; k++)
                            {
                                preflist[3].Add(tmplist[k]);
                            }
                            break;
                        }
                    }

                    // An empty mesg[0] marks the no-method case, which skips the confirmation.
                    mesg[0] = string.Empty;

                    //groupBox13(起動・表示方法)で指定された起動・表示方法を設定する
                    if (radioButton9.Checked)
                    {
                        // Default leaves the extension removed from all three lists, so no special
                        // load method applies to it.
                        mesg[0] = (Form1.org_lang == (int)Form1.Lang.Japanese) ?
                            string.Format("拡張子 {0} のファイルの起動・表示は", exts) + "デフォルトの方法で行います。" :
                            string.Format("A file with extension '{0}' is ", exts) + "viewed in a default way.";
                    }
                    else if (radioButton10.Checked)
                    {
                        //常に本画面で表示する拡張子として追加する
                        preflist[1].Add(exts);
                        // The extension was appended to the end of preflist[1].
                        mesg[0] = (Form1.org_lang == (int)Form1.Lang.Japanese) ?
                            string.Format("拡張子 {0} のファイルは常に本画面", exts) + "に表示します。" :
                            string.Format("A file with extension '{0}' is ", exts) + "always viewed in this window";
                    }
                    else if (radioButton11.Checked)
                    {
                        //常にアプリケーションで開く拡張子として追加する
                        preflist[2].Add(exts);
                        // Appended right after the extension went to the end of preflist[2], so
                        // both sit at the same index.
                        preflist[3].Add(comboBox3.Text);
                        mesg[0] = (Form1.org_lang == (int)Form1.Lang.Japanese) ?
                            string.Format("拡張子 {0} のファイルは常に {1} で開きます。", exts, comboBox3.Text) :
                            string.Format("A file with the extension '{0}' is always viewed with {1}.", exts, comboBox3.Text);
                    }
                    else if (radioButton12.Checked)
                    {
                        //実行ファイルとして起動する拡張子として追加する
                        preflist[0].Add(exts);
                        // The extension was appended to preflist[0]; whether such files start with
                        // a prompt follows exemode.
                        mesg[0] = (Form1.org_lang == (int)Form1.Lang.Japanese) ?
                            string.Format("拡張子 {0} の実行ファイルは起動確認の指定", exts) + "\nに従って実行します。" :
                            string.Format("An executing file with extension '{0}' will\n", exts) + "start after your preferable choice; with or without confirmation.";
                    }
                    else
                    {
                        // No load-method radio is checked, so a message asks for one and the
                        // dialog stays open.
                        mesg[1] = (Form1.org_lang == (int)Form1.Lang.Japanese) ?
                            string.Format("拡張子 {0} のファイルの起動・表示方法を", exts) + "\n指定して下さい。" :
                            string.Format("Specify how to load '{0}' files.", exts);
                        tabControl1.SelectTab(tabPage3);
                        MessageBox.Show(mesg[1], "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        stay = true;
                    }

                    //変更を保存するメッセージボックスを表示(はい(OK):保存変更 いいえ(Cancel):保存しない)
                    if (mesg[0] != string.Empty)
                    {
                        // Cancel on this confirmation keeps the dialog open, while OK lets the
                        // save go ahead.
                        tabControl1.SelectTab(tabPage3);
                        DialogResult result = MessageBox.Show(mesg[0], "",
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                        if (result != DialogResult.OK)
                        {
                            stay = true;
                        }
                    }
                }
            }

            //no-changeフラグを下げる
            changed = false;
            // Stored for FormClosing, which holds the close exactly when this is true.
            stayOpen = stay;

            //起動確認画面を閉じないフラグが立っていない場合は画面を閉じて、起動画面の値を採用
            if (!stay)
            {
                // changed was cleared above, so the FormClosing raised by Close skips its prompt;
                // the copying below runs after Close returns, using the dialog's fields.
                this.Close();

                //次回起動時の言語設定
                Form1.new_lang = language;

                //終了時ウインドウ状態保存モードフラグ格納
                Form1.framemode = framemode;

                //終了時ツールバー配置状態保存モードフラグ格納
                Form1.toolmode = toolmode;

                //終了時の表示形式保存モードフラグ格納
                for (int i = 0; i < Form1.viewstyle.Length; i++)
                {
                    // The single value read from the General entry is applied to every tab's
                    // entry.
                    Form1.viewstyle[i] = viewstyle;
                }

                //web出力先格納
                Form1.webview = webview;

                //ファイルリスト保存モード格納
                Form1.exportmode = exportmode;

                //実行ファイルの起動確認モード格納
                Form1.exemode = exemode;

                //検索結果のリストの最大表示件数
                Form1.maxresults = maxresult;

                //ソートの表示モード
                Form1.sorttype = sorttype;

                //検索結果の表示形式
                Form1.resultstyle = resultstyle;

                //次回起動時の検索モード
                Form1.newsearchmode = searchmode;

                //mknmzオプション指定
                Form1.preferences[(int)Form1.Preferences.mknmzcmd] = mknmzcmd;

                //ツリー画面の表示モードの変更があった場合
                if (treemode != Form1.treemode)
                {

                    // The file list and tree are rebuilt through fileListDelegate only when files
                    // are loaded for the current filemode, after both expand lists are cleared.
                    Form1.treemode = treemode;

                    //ファイルツリー(フォルダ含む)が取り込まれている場合
                    if (Form1.totalfiles[Form1.filemode] != 0)
                    {
                        //ツリー表示は全展開リストは初期化
                        frm1.treeView1.ClearExpandList((int)Form1.TreeView.NameList);
                        frm1.treeView1.ClearExpandList((int)Form1.TreeView.PathList);

                        //ファイル一覧リストやツリービュー画面を再展開
                        frm1.Invoke(frm1.fileListDelegate, true);
                    }
                }

                //表示画面のタブの選択モードの変更があった場合
                if (tabmode != Form1.tabmode)
                {
                    // Tab mode 1 switches the main tab control to OwnerDrawFixed, where tabs are
                    // painted by a DrawItem handler instead of the system.
                    Form1.tabmode = tabmode;
                    if (tabmode == (int)Form1.TabMode.Normal)
                    {
                        frm1.tabControl1.DrawMode = TabDrawMode.Normal;
                    }
                    else
                    {
                        frm1.tabControl1.DrawMode = TabDrawMode.OwnerDrawFixed;
                    }
                    frm1.tabControl1.Invalidate();//これがないとタブがリフレッシュされない
                }

                //16進コードの編集モードの変更があった場合
                if (edithex != Form1.editHex)
                {
                    // edithex 0 gives rdonly true and 1 gives false; both hex views are switched
                    // together.
                    bool rdonly = ((edithex == 0) ? true : false);
                    frm1.dataGridView1.ReadOnly = rdonly;//16進コードのDataGridViewを編集可、不可のモードに置き換える
                    frm1.richTextBox2.ReadOnly = rdonly;//16進コードのRichTextBoxを編集可、不可のモードに置き換える
                    Form1.editHex = edithex;
                    if (frm1.tabControl1.SelectedTab == frm1.tabPage2)
                    {
                        // The status bar text is reset only while the hex tab, tabPage2, is shown.
                        frm1.SetStripStatusLabel2();//16進表示用のステータスバーのテキストのリセット
                    }
                }

                // Writes the four lists back as comma-joined strings; for example ["pdf","doc"]
                // becomes "pdf,doc", and an empty list becomes an empty string.
                if (typeChanged)
                {
                    for (int i = 0; i < preflist.Length; i++)
                    {
                        string inist = string.Empty;
                        int j = 0;
                        for (int k = 0; k < preflist[i].Count; k++)
                        {

                            string tsts = preflist[i][k];
                            if (tsts != string.Empty)
                            {
                                // j counts the items written so far, so the first item gets no
                                // leading comma.
                                inist = (j == 0) ? tsts : inist + "," + tsts;
                                j++;
                            }
                        }
                        Form1.preferences[i] = inist;
                    }
                }

                //表示日時の表示種類の変更があった場合
                if (Form1.timemode != timemode)
                {
                    Form1.timemode = timemode;
                    //ListViewの表示形式を取得
                    View vType = frm1.listView1.GetViewType();
                    //'詳細'の表示をしている場合は再描画
                    if (frm1.tabControl1.SelectedTab == frm1.tabPage1 && vType == View.Details)
                    {
                        // Only a Details view on the first tab shows the date columns, so only
                        // that view is rebuilt now.
                        frm1.listView1.RecreateFileList(vType);
                    }

                }

                //web出力先の変更
                if (radioButton5.Checked)
                {
                    // The main form's web output controls are enabled only for the HTML view
                    // choice.
                    frm1.webLabel0.Enabled = false;
                    frm1.webCombobox0.Enabled = false;
                    frm1.webButton0.Enabled = false;
                }
                else if (radioButton6.Checked)
                {
                    frm1.webLabel0.Enabled = true;
                    frm1.webCombobox0.Enabled = true;
                    frm1.webButton0.Enabled = true;
                }
            }
            return;
        }

        /// <summary>
        /// 表示日時のチェック値から表示日時のモード値を格納する
        /// </summary>
        private void SetTimeMode()
        {
            // Inverse of the checkbox setup in InitializeComponent: each of the eight combinations
            // of Modified, Created and Accessed maps to one timemode from 0 to 7 as listed on the
            // field.
            bool ttime = checkBox4.Checked;  //更新日時
            bool tdate = checkBox5.Checked;  //作成日時
            bool tall = checkBox6.Checked;   //アクセス日時

            //更新日時チェックボックスにチェックが入っている場合
            if (ttime)
            {
                //作成日時チェックにチェックが入っている場合
                if (tdate)
                {
                    // Modified and Created: 0 when Accessed is also checked, 1 without it.
                    timemode = tall ? 0 : 1;
                }
                //作成日時チェックにチェックが入っていない場合
                else
                {
                    // Modified without Created: 2 with Accessed, 4 alone.
                    timemode = tall ? 2 : 4;
                }
            }
            //更新日時チェックボックスにチェックが入っていない場合
            else
            {
                //作成日時チェックにチェックが入っている場合
                if (tdate)
                {
                    // Created without Modified: 3 with Accessed, 5 alone.
                    timemode = tall ? 3 : 5;
                }
                //作成日時チェックにチェックが入っていない場合
                else
                {
                    // Neither Modified nor Created: 6 for Accessed only, 7 when nothing is shown.
                    timemode = tall ? 6 : 7;
                }
            }
        }

        /// <summary>
        /// mknmzの--helpオプション内容参照処理
        /// </summary>
        private void MknmzHelp()
        {

            // Runs on the thread started by button4_Click; tab selection and output go to the main
            // form through Invoke with its delegates.
            Form1 frm1 = (Form1)myForm;

            //richTextBox1をリセット
            frm1.richTextBox1.Clear();

            //'Help'タブを選択
            frm1.Invoke(frm1.selectTabDelegate, 4);

            //mknmz.batにヘルプ表示用の"--help"オプションを与えて実行する
            string cmd = "mknmz.bat";
            // mknmz.bat is run with --help, and its output is then read from Form1.cmd_output.
            string argu = "--help";
            MyProcess proc = new MyProcess(frm1);
            proc.DoExecWithRedirect(cmd, argu, 0);

            //cmd_outputに格納されているmknmz --helpリターン値を格納する
            string results = string.Empty;
            // Each captured line gets a trailing newline; an empty cmd_output gives an empty
            // string.
            int max_count = Form1.cmd_output.Count;
            for (int i = 0; i < max_count; i++)
            {
                results = results + Form1.cmd_output[i] + "\n";
            }
            frm1.Invoke(frm1.demoDelegate1, 1, results);//書式ありで書込み

            // button4_Click stored this thread in Form1.currentThread, so while that field still
            // refers to it, Abort raises ThreadAbortException here and ends the thread.
            Form1.currentThread.Abort();

            return;
        }

        #endregion
    }
}
