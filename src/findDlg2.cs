/*
 * Implements a find dialog for the page shown in the owner Form1's webBrowser2, which works by
 * rewriting the page instead of searching the rendered view. OnFind gets the page's HTML, turns
 * relative href, src and background links into absolute ones, wraps every visible match in a green
 * SPAN preceded by a numbered anchor, writes the result to Dummy1.html and navigates the browser
 * there. OnNext then steps through the anchors by navigating to "#dummyN", using m_count,
 * anchorcount and openedpage left by the last OnFind. Closing the dialog starts a worker thread
 * that sends the browser back toward the original page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Threading;

namespace CatchFileII
{
  /// <summary>
  /// 'HTML画面を検索'ウインドウクラス
  /// Form1.webBrowser2画面を検索する
  /// findDlg2.cs
  /// 作成日:2009/04/26
  /// </summary>
  public class FindDlg2 : Form
  {
    #region フィールド
    /// <summary>
    /// Search direction for OnNext: true steps to lower anchor numbers (Up), false to higher ones
    /// (Down); OnFind resets it to Down through radioButton2.
    /// </summary>
    private bool reverse;
    private bool matchcase;
    private bool wholeword;
    /// <summary>
    /// Copied from Form1.org_lang; captions use Japanese when it is 0, while messages use English
    /// only when it is 1.
    /// </summary>
    private int language;
    /// <summary>
    /// Number of highlighted matches written by the last OnFind, which is also the highest anchor
    /// number "dummyN" in Dummy1.html.
    /// </summary>
    private int anchorcount;
    /// <summary>
    /// Anchor number OnNext last navigated to; 0 after a search, so the first Down goes to #dummy1.
    /// </summary>
    private int m_count;
    private string query;
    /// <summary>
    /// Path of the page being searched; after a successful search it holds Dummy1.html, and OnNext
    /// refuses to run when the browser shows any other page.
    /// </summary>
    private string openedpage;
    /// <summary>
    /// Owner window; every use casts it to Form1, so the dialog only works when opened by a Form1.
    /// </summary>
    private Form myForm;
    // Form1.SetStripStatusLabel label number; Form1.SetProgressBar step (1) or reset.
    private enum dlg { TBL = 1 }
    private enum cnt { ADD = 1, MAX = 2 }
    #endregion

    /// <summary>
    /// IContainer コンポーネントに必要です
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// 使用中のリソースをすべてクリーンアップします。
    /// </summary>
    /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows フォーム デザイナで生成されたコード

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindDlg2));
      this.label1 = new System.Windows.Forms.Label();
      this.textBox1 = new System.Windows.Forms.TextBox();
      this.checkBox1 = new System.Windows.Forms.CheckBox();
      this.checkBox2 = new System.Windows.Forms.CheckBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.radioButton1 = new System.Windows.Forms.RadioButton();
      this.radioButton2 = new System.Windows.Forms.RadioButton();
      this.button0 = new System.Windows.Forms.Button();
      this.button1 = new System.Windows.Forms.Button();
      this.button2 = new System.Windows.Forms.Button();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(13, 15);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(102, 12);
      this.label1.TabIndex = 0;
      this.label1.Text = language == 0 ? "検索する文字列(&N):" : "Fi&nd What:";
      // 
      // textBox1
      // 
      this.textBox1.Location = new System.Drawing.Point(133, 12);
      this.textBox1.Name = "textBox1";
      this.textBox1.Size = new System.Drawing.Size(175, 19);
      this.textBox1.TabIndex = 1;
      this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
      this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
      // 
      // checkBox1
      // 
      this.checkBox1.AutoSize = true;
      this.checkBox1.Location = new System.Drawing.Point(15, 47);
      this.checkBox1.Name = "checkBox1";
      this.checkBox1.Size = new System.Drawing.Size(121, 16);
      this.checkBox1.TabIndex = 2;
      this.checkBox1.Enabled = false;
      this.checkBox1.Text = language == 0 ? "単語単位で探す(&W)" : "&Whole Word";
      this.checkBox1.UseVisualStyleBackColor = true;
      this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
      // 
      // checkBox2
      // 
      this.checkBox2.AutoSize = true;
      this.checkBox2.Location = new System.Drawing.Point(15, 70);
      this.checkBox2.Name = "checkBox2";
      this.checkBox2.Size = new System.Drawing.Size(172, 16);
      this.checkBox2.TabIndex = 3;
      this.checkBox2.Text = language == 0 ? "大文字と小文字を区別する(&C)" : "Match &Case";
      this.checkBox2.UseVisualStyleBackColor = true;
      this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.radioButton2);
      this.groupBox1.Controls.Add(this.radioButton1);
      this.groupBox1.Location = new System.Drawing.Point(221, 47);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(149, 39);
      this.groupBox1.TabIndex = 4;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = language == 0 ? "検索する方向" : "Direction";
      // 
      // radioButton1
      // 
      this.radioButton1.AutoSize = true;
      this.radioButton1.Location = new System.Drawing.Point(7, 17);
      this.radioButton1.Name = "radioButton1";
      this.radioButton1.Size = new System.Drawing.Size(61, 16);
      this.radioButton1.TabIndex = 0;
      this.radioButton1.TabStop = true;
      this.radioButton1.Text = language == 0 ? "上へ(&U)" : "&Up";
      this.radioButton1.UseVisualStyleBackColor = true;
      this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
      // 
      // radioButton2
      // 
      this.radioButton2.AutoSize = true;
      this.radioButton2.Location = new System.Drawing.Point(75, 16);
      this.radioButton2.Name = "radioButton2";
      this.radioButton2.Size = new System.Drawing.Size(61, 16);
      this.radioButton2.TabIndex = 1;
      this.radioButton2.TabStop = true;
      this.radioButton2.Checked = true;
      this.radioButton2.Text = language == 0 ? "下へ(&D)" : "&Down";
      this.radioButton2.UseVisualStyleBackColor = true;
      this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
      // 
      // button0
      // 
      this.button0.Location = new System.Drawing.Point(310, 10);
      this.button0.Name = "button0";
      this.button0.Size = new System.Drawing.Size(60, 23);
      this.button0.TabIndex = 7;
      this.button0.Enabled = false;
      this.button0.Text = language == 0 ? "実行(&G)" : "&Go";
      this.button0.UseVisualStyleBackColor = true;
      this.button0.Click += new System.EventHandler(this.button0_Click);
      // 
      // button1
      //
      this.button1.Location = new System.Drawing.Point(389, 9);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(75, 23);
      this.button1.TabIndex = 5;
      this.button1.Enabled = false;
      this.button1.Text = language == 0 ? "次を検索(&F)" : "&Find Next";
      this.button1.UseVisualStyleBackColor = true;
      this.button1.Click += new System.EventHandler(this.button1_Click);
      // 
      // button2
      // 
      this.button2.Location = new System.Drawing.Point(389, 39);
      this.button2.Name = "button2";
      this.button2.Size = new System.Drawing.Size(75, 23);
      this.button2.TabIndex = 6;
      this.button2.Text = language == 0 ? "閉じる(&C)" : "&Close";
      this.button2.UseVisualStyleBackColor = true;
      this.button2.Click += new System.EventHandler(this.button2_Click);
      // 
      // FindDlg2
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(476, 102);
      this.Controls.Add(this.button0);
      this.Controls.Add(this.button1);
      this.Controls.Add(this.button2);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.checkBox2);
      this.Controls.Add(this.checkBox1);
      this.Controls.Add(this.textBox1);
      this.Controls.Add(this.label1);
      this.HelpButton = true;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MinimizeBox = false;
      this.MaximizeBox = false;
      this.Name = "FindDlg2";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = language == 0 ? "HTML画面の検索" : "Find";
      this.FormClosing += new FormClosingEventHandler(this.FindDlg3_FormClosing);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    private System.Windows.Forms.Label label1;
    public System.Windows.Forms.TextBox textBox1;
    private System.Windows.Forms.CheckBox checkBox1;
    private System.Windows.Forms.CheckBox checkBox2;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.RadioButton radioButton2;
    private System.Windows.Forms.RadioButton radioButton1;
    private System.Windows.Forms.Button button0;
    private System.Windows.Forms.Button button1;
    private System.Windows.Forms.Button button2;

    #endregion

    #region コンストラクタ

    /// <summary>
    /// ﾌｫｰﾑ ｺﾝｽﾄﾗｸﾀ
    /// 作成日:2009/04/26
    ///
    /// 変更日:2009/07/21
    /// 引数「form」追加
    /// 戻り値:
    /// </summary>
    public FindDlg2(Form form)
    {
      myForm = form;
      SetProperties();

      // Must run after SetProperties, because InitializeComponent reads language to pick every
      // caption.
      InitializeComponent();
    }

    #endregion

    #region メソッド

    /// <summary>
    /// ﾌｫｰﾑ.ﾌﾟﾛﾊﾟﾃｨ初期化
    /// 作成日:2009/04/27
    /// 戻り値:なし
    /// </summary>
    private void SetProperties()
    {
      m_count = 0;
      // Read once here, so changing Form1.org_lang later does not relabel an open dialog.
      language = Form1.org_lang;
      wholeword = matchcase = false;
    }

    private void FindDlg3_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Closing by any route, including the close button that calls Close, ends up here.
      OnQuit();
    }

    // 「閉じる」ボタン.クリック時の処理
    // 作成日:2009/04/27
    private void OnQuit()
    {
      // Clears the owner's flag that marks this dialog as open.
      Form1.html_FindDlg = false;
      try {
        Form1 f1 = (Form1)myForm;
        // The browser is only sent back when it is away from the original page and has history; a
        // null Url throws here and the catch below makes closing proceed quietly.
        if (!f1.webBrowser2.Url.ToString().Equals(f1.webBrowser2.GetOrgPage())
            && f1.webBrowser2.CanGoBack) {//元のHTMLでない場合
          // オリジナルのHTMLをロードする
          Form1.navimode = 1;
          Form1.timermode3 = 2;    // Timer3を呼出先(GoBack)
          f1.timer3.Interval = 300;
          // GoBack and the wait on timer3 run on a separate thread so the UI thread stays free to
          // process the navigation the wait depends on.
          Thread t2 = new Thread(new ThreadStart(IsOrgUrl));
          t2.Start();
        }
      } catch (Exception) {
      }
    }

    private void IsOrgUrl()
    {
      Form1 f1 = (Form1)myForm;
      // 戻る
      try {
        // Invoke runs GoBack on the UI thread that owns the browser; a failure is ignored and the
        // wait below still runs.
        f1.Invoke(new MethodInvoker(delegate { f1.webBrowser2.GoBack(); }));
      } catch (Exception) {
      }
      // Waiting happens only when this thread is the one that enables timer3; if timer3 is already
      // running, the thread ends right after GoBack.
      if (!f1.timer3.Enabled) {
        // main thread の timer3 が稼動していない場合
        f1.timer3.Enabled = true;
        try {
          // Busy-waits with an empty body; the loop ends when the URL equals the original page,
          // when timer3 is switched off elsewhere, or when reading the Url throws.
          while (!f1.webBrowser2.Url.ToString().Equals(f1.webBrowser2.GetOrgPage())
            && f1.timer3.Enabled) {
            // 終了判定は browser の url が元のページと等しくなるまで
            // サブスレッドを使用し状態が変わるまで待つ
          }
        } catch (Exception) {
        }
      }
    }

    // テキスト.文字入力時の処理
    // 作成日:2009/04/26    
    private void textBox1_TextChanged(object sender, EventArgs e)
    {
      if (this.Text != string.Empty) {
        button0.Enabled = true;
      } else {
        button0.Enabled = false;
      }
    }

    // テキスト.キー入力時の処理
    // 作成日:2009/04/26        
    private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Any keystroke disables Find Next, so the results of an earlier search cannot be stepped
      // through once the query is being edited.
      button1.Enabled = false;
      if (this.Text != string.Empty) {
        button0.Enabled = true;
        checkBox2.Enabled = true;
        // Enter starts a new search just as the Go button does.
        if (e.KeyChar == '\r') {//「Enter」キー押下
          // 'HTML画面を検索'実行
          this.OnFind();
        }
      } else {
        button0.Enabled = false;
      }
    }

    // 単語単位チェックボックス.クリック時の処理
    // 作成日:2009/04/26        
    private void checkBox1_CheckedChanged(object sender, EventArgs e)
    {
      if (checkBox1.Checked) {
        wholeword = true;
      } else {
        wholeword = false;
      }
    }

    // 大文字と小文字チェックボックス.クリック時の処理
    // 作成日:2009/04/26        
    private void checkBox2_CheckedChanged(object sender, EventArgs e)
    {
      if (checkBox2.Checked) {
        matchcase = true;
      } else {
        matchcase = false;
      }
    }

    // 上へラジオボタン.クリック時の処理
    // 作成日:2009/04/26        
    private void radioButton1_CheckedChanged(object sender, EventArgs e)
    {
      // Only the newly checked button of the pair writes reverse, so the flag always follows the
      // selected direction.
      if (radioButton1.Checked) {
        reverse = true;
      }
    }

    // 下へラジオボタン.クリック時の処理
    // 作成日:2009/04/26        
    private void radioButton2_CheckedChanged(object sender, EventArgs e)
    {
      if (radioButton2.Checked) {
        reverse = false;
      }
    }

    // 実行ボタン.クリック時の処理
    // 作成日:2009/04/26    
    private void button0_Click(object sender, EventArgs e)
    {
      this.OnFind();
    }

    // 次を検索ボタン.クリック時の処理
    // 作成日:2009/04/26        
    private void button1_Click(object sender, EventArgs e)
    {
      this.OnNext();
    }

    // 「閉じる」ボタン.クリック時の処理
    // 作成日:2009/04/26        
    private void button2_Click(object sender, EventArgs e)
    {
      Close();
    }

    /// <summary>
    /// Form1.webBrowser2 を検索する
    /// 作成日:2009/04/26
    /// 変更日:2009/07/21
    /// </summary>
    private void OnFind()
    {
      // Form1.cs を取得する
      Form1 f1 = (Form1)myForm;

#region 前処理
      //webBrowser2の画面(全部)をテキスト領域に代入する

      // 前処理
      string message;
      // An empty document has nothing to search; the dialog returns before touching query or any
      // file.
      if (f1.webBrowser2.DocumentText.Equals(string.Empty)) {
        //文書が空なら
        message = language == 1
          ? "No document" : "文書がありません。";
        MessageBox.Show(message, "", MessageBoxButtons.OK,
          MessageBoxIcon.Exclamation);
        return;
      }
      // 'Query'を取得する
      query = this.textBox1.Text;

      // 入力判定
      if (query == string.Empty) {
        message = language == 1
          ? "Enter query" : "検索語を入力して下さい。";
        MessageBox.Show(message, Form1.org_lang == 1 ? "Error" : "エラー",
          MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      // 'Query'検索結果判定
      bool m_Anchor = true;

      // 前処理後の行を格納する
      List<string> stampToCheck = new List<string>();
      string context, query_ok;
      // Despite its name this holds the HTML source text of the shown page, and it is what the
      // rest of OnFind rewrites.
      string cur_url = f1.webBrowser2.GetSourceCode();    // 表示中の Source を取得
      // Shift_JIS is used for reading a previous result's source and for writing Dummy0.html.
      System.Text.Encoding enc = Encoding.GetEncoding("shift_jis");
      Uri uri = f1.webBrowser2.Url;// 実行時のｻｲﾄのフルﾊﾟｽを返す
      openedpage = uri.LocalPath;
      HtmlDocument hdoc = f1.webBrowser2.Document;
      string encode = hdoc.Encoding;// 対象となる WebBrowser のエンコーディング。
      string target_url = f1.webBrowser2.GetTargetPage();

      string dir = String.Empty;
      // When the browser shows the previous search result (dummyhtm[1]), searching it again would
      // find the highlight markup, so the source is reloaded from the page that result came from:
      // target_url if it still exists, else Dummy0.html.
      if (openedpage != string.Empty && openedpage.ToLower().Equals(
        Form1.dummyhtm[1].ToLower())) {//検索結果のページを表示中の場合
        if (File.Exists(target_url)) {
          // 直前に取得していた target_url がある場合
          openedpage = target_url;
        } else {
          // 直前に取得していた target_url が無い場合
          openedpage = Form1.dummyhtm[0];
        }
        dir = Path.GetDirectoryName(openedpage);  // ﾌｧｲﾙ名部分取消し
        dir = f1.GetFolderWithSep(dir);// ﾌｫﾙﾀﾞ名の後に区切り文字を足し合せる

        cur_url = string.Empty;
        // Replaces the browser source with the file's text; a read error is reported to the
        // owner's status label and leaves cur_url empty, so nothing will be found.
        StreamReader sr = new StreamReader(openedpage, enc);
        try {
          // 実行時の文書中でファイル名設定
          cur_url = sr.ReadToEnd();
        } catch (Exception ex) {
          f1.Invoke(f1.demoDelegate2, new object[] { (int)dlg.TBL, ex.Message });
        } finally {
          sr.Close();
        }
      } else if (uri != null && uri.IsFile) {
        // For a local file the browser source is used as is; only the folder is derived, so
        // Dummy1.html is written next to the file.
        dir = Path.GetDirectoryName(openedpage);  // ﾌｧｲﾙ名部分取消し
        if (dir.Contains("/")) {
          dir = dir.Replace('/', Path.DirectorySeparatorChar);
        }
        dir = f1.GetFolderWithSep(dir);// ﾌｫﾙﾀﾞ名の後に'\'を足し合せる
      } else {
        // A non-Shift_JIS page is encoded to Shift_JIS bytes and decoded back, so characters
        // Shift_JIS cannot hold are replaced before the text is saved.
        if (!encode.ToLower().Equals("shift_jis")) {
          // "Shift_JIS" 以外である場合
          // Shift_JIS に変換して cur_url に戻す
          byte[] utf8bytes = enc.GetBytes(cur_url);
          MemoryStream ms = new MemoryStream(utf8bytes);
          StreamReader sr = new StreamReader(ms,
            Encoding.GetEncoding("Shift_JIS"));
          cur_url = sr.ReadToEnd();
        }
        dir = f1.GetFolderWithSep(Form1.workDir);// ﾌｫﾙﾀﾞ名の後に区切り文字を足し合せる
        // A remote page is saved as Dummy0.html in the work folder and registered as both the
        // target page and dummyhtm[0], so a later search from the result page can reload it.
        openedpage = dir + "Dummy0.html";
        f1.webBrowser2.SetTargetPage(openedpage);
        f1.SetDummyHtm(0, openedpage);// m_Dummy[0] に格納       
        
        StreamWriter sw = new StreamWriter(openedpage, false, enc);
        try {
          sw.WriteLine(cur_url);
        } catch (Exception ex) {
          f1.Invoke(f1.demoDelegate2, new object[] { (int)dlg.TBL, ex.Message });
        } finally {
          sw.Close();
        }
      }

#endregion
#region 処理開始
      // 実行時のurl
      int count = 0;
      // Last positions of "href=", "src=" and "background=" in the current segment, in that order.
      int[] place = new int[3];

      string cur_page = f1.webBrowser2.GetOrgPage();//実行時のurlを返す
      // 実際はURLにホスト名(ex:'http://','news:')を加えたもの。ex:'http://host.example'
      int max = cur_page.IndexOf("//") + 2;
      // ホスト名の後の'/'の位置、ex: http://host.example/dir/index.html
      int min = cur_page.IndexOf('/', max);
      min = (min < 0) ? -1 : min;
      string hostname, url_flpath, dirname;
      if (min > 0) {
        hostname = cur_page.Substring(0, min);// ex: http://host.example
        url_flpath = cur_page.Substring(min);

        // FullPath から file名を除く
        min = url_flpath.LastIndexOf('/');
        dirname = hostname + url_flpath.Substring(0, min);
                                  // ex: http://host.example/dir になる
      } else {
        hostname = url_flpath = dirname = cur_page;
        // ex: ローカルファイルのパスになる
      }

      // 必要な除去を行う
      context = query_ok = string.Empty;
      // Pairs of spellings with and without a space before '='; even indexes are the forms
      // searched for below.
      string[] stampToCheck1 = new string[] {//確認用にまとめて宣言
        "href=", "href =", "src=", "src =", "background=", "background =" };
      char[] delimiters1 = { '\n', '\r' };
      // Splitting on both CR and LF with empty entries removed gives one entry per non-blank line
      // for CRLF, LF or CR files.
      string[] stampToCheck2 = cur_url.Split(delimiters1,
                                      StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < stampToCheck2.Length; i++) {
        // progBar を設定する
        if (i >= (stampToCheck2.Length * count) / 5) {
          // Advances the progress bar about five times in this loop; with 100 lines the steps come
          // at i = 0, 20, 40, 60 and 80, leaving count at 5 for the second loop.
          f1.Invoke(f1.progDelegate, new object[] { (int)cnt.ADD });
          count++;
        }
        
        // 行頭と行末の半角空白を除く
        context = stampToCheck2[i].Trim();

        if (context == string.Empty) {//「Enter」等
          continue;
        }
        
        // 直前の query_ok に文章が残っていたら次の行の先頭に保存
        context = query_ok + context;
        // query_ok carries an attribute left unfinished at the end of the previous line; it is
        // joined in front of this line and cleared here.
        query_ok = string.Empty;

        // 空白入りの書き方("href =","src =","background =")を空白なしに直す
        if (context.Contains(stampToCheck1[1])) {
          // Only all-lowercase and all-uppercase spaced forms are collapsed, so "href =" and "HREF
          // =" become "href=" and "HREF=".
          context = context.Replace(stampToCheck1[1], stampToCheck1[0]);
        }
        if (context.Contains(stampToCheck1[1].ToUpper())) {
          context = context.Replace(stampToCheck1[1].ToUpper(),
                                            stampToCheck1[0].ToUpper());
        }

        if (context.Contains(stampToCheck1[3])) {
          context = context.Replace(stampToCheck1[3], stampToCheck1[2]);
        }
        if (context.Contains(stampToCheck1[3].ToUpper())) {
          context = context.Replace(stampToCheck1[3].ToUpper(),
                                            stampToCheck1[2].ToUpper());
        }

        if (context.Contains(stampToCheck1[5])) {
          context = context.Replace(stampToCheck1[5], stampToCheck1[4]);
        }
        if (context.Contains(stampToCheck1[5].ToUpper())) {
          context = context.Replace(stampToCheck1[5].ToUpper(),
                                            stampToCheck1[4].ToUpper());
        }
        
        // 相対パスの部分を絶対パスに変更する
        string txt_sub2 = string.Empty;
        // Links are handled from the end of the line backward: txt_sub is the still-unprocessed
        // prefix of context and txt_sub2 the processed tail, so positions found in txt_sub are
        // also positions in context.
        string txt_sub = context;

        while (txt_sub != string.Empty) {
          string txt = txt_sub.ToLower();
          for (int k = 0; k < stampToCheck1.Length; k++) {
            if ((k % 2) == 0) {
              place[k / 2] = -1;//初期化
              // LastIndexOf on the lowercased copy finds the attribute nearest the end of the
              // unprocessed prefix, whatever its case.
              place[k / 2] = txt.LastIndexOf(stampToCheck1[k]);
            }
          }

          // No attribute left in the prefix means the whole line has been processed.
          if (place[0] < 0 && place[1] < 0 && place[2] < 0) {
            //ｻｲﾄ内の全href行
            break;//なら終了
          }
          // 後ろから探し,一番大きい数値になるところまで検索する
          if (place[0] >= 0 && place[1] < place[0] && place[2] < place[0]) {
            max = place[0];
          } else if (place[1] >= 0 && place[0] < place[1]
            && place[2] < place[1]) {
            max = place[1];
          } else if (place[2] >= 0 && place[0] < place[2]
            && place[1] < place[2]) {
            max = place[2];
          }

          // Keeps the largest of the three positions, so the segment now runs from the last
          // attribute name to the end of the prefix, and the value taken after '=' belongs to it.
          txt_sub = txt_sub.Substring(max);
          string link = txt_sub.Substring(txt_sub.IndexOf('=') + 1).Trim();
                    
          int q1 = -1;// 0桁目に '"' がいる
          int q2 = -1;// hrefの本体の長さ
          q1 = link.IndexOf('"');
          // A quote that is present but not first means the value is not quoted by '"' at its
          // start; the segment is kept unchanged and the search moves left of max.
          if(q1 > 0) {//hrefの本体の途中に'"'がある
            txt_sub2 = txt_sub + txt_sub2;
            txt_sub = context.Substring(0, max);
            continue;
          } else {
            if (q1 == 0) {
              // For a quoted value q2 is the value's length, measured from just after the opening
              // quote to the closing quote.
              q2 = txt_sub.Substring(
                txt_sub.IndexOf('"') + 1).IndexOf('"');
              if (q2 < 0) {
                // With no closing quote the value continues on the next line, so this segment and
                // the processed tail are carried over in query_ok and only the prefix stays on
                // this line.
                query_ok = txt_sub + txt_sub2;//次の行に持ち越す
                txt_sub2 = string.Empty;//末尾で次の行で書かれているのを判定
                txt_sub = context.Substring(0, max);
                break;
              }
            }
          }

          int q3 = -1;
          q3 = txt_sub.Substring(txt_sub.IndexOf('=') + 1).IndexOf('>');
          // Checks the two characters before the first '>' after '=' together with that '>'.
          // Example: "href=a.html-->" has '=' at 4 and q3 8, so the substring starts at 11 and
          // reads "-->"; such a link is left unchanged.
          if (q3 >= 0 && txt_sub.Substring(txt_sub.IndexOf('=') + q3 - 1, 3).
            Contains("--")) {
            // リンク後にComment"-->"が来ていたら
            txt_sub2 = txt_sub + txt_sub2;
            txt_sub = context.Substring(0, max);
            continue;
          }          

          int q5 = -1;
          int q6 = -1;
          string r = string.Empty;
          // An unquoted value ends at the first space or '>', whichever comes first; q2 becomes
          // its length.
          if (q1 < 0) {//hrefの本体が"で囲まれていないなら
            q5 = q6 = -1;
            q5 = link.IndexOf(' ');
            q6 = link.IndexOf('>');

            // 文頭からのhrefの本体までの文字数を求める
            if (q5 > 0 && q6 > 0) {//空白書きと>書きが混在している
              q2 = (q5 < q6) ? q5 : q6;//hrefの本体を最小値で取得
            } else if (q5 < 0) {//スペース書きがない場合
              q2 = q6;
            } else if (q6 < 0) {//>書きがない場合
              q2 = q5;
            }
          }
          
          if (q2 > 0) {
            // With q1 = 0 this skips the opening quote; with q1 = -1 it starts at 0. If no end was
            // found, the rest of the text is taken.
            link = link.Substring(q1 + 1, q2).Trim();
          } else {
            link = link.Substring(q1 + 1,
                                link.Length - q1 - 1).Trim();
          }

          // Empty values, in-page "#" links, links already holding the page folder, and http:,
          // file: or mailto: links are kept as written.
          if (link != string.Empty && link.IndexOf('#') != 0
            && !link.Contains(dirname) && !link.Contains("http:/")
            && !link.Contains("file:/")
            && !link.Contains("mailto:")) {
            // 内部ﾘﾝｸ且つﾍﾟｰｼﾞ内等ではない場合、絶対ﾊﾟｽに直す
            if (link.Contains("../") || link.Contains("./")) {//相対パスの場合
              string slash = String.Empty;
              string sanitize = String.Empty;
              // "../" starts one folder above dirname; "./" starts at dirname itself, because a
              // '/' is added before the first folder is dropped.
              if (link.Contains("../")) {
                sanitize = "../";
                slash = dirname;
              } else if (link.Contains("./")) {
                sanitize = "./";
                slash = dirname + "/";
              }

              r = link;
              do {
                r = r.Substring(sanitize.Length);//先頭の"../"ならば3文字除く
                if (slash.Contains("/")) {
                  slash = slash.Substring(0, slash.LastIndexOf('/'));
                  //一つ前のディレクトリ名の"/"までを取得
                } else {
                  slash = string.Empty;
                }
                url_flpath = slash + "/" + r;
              } while (r.Contains(sanitize));//"../"か"./"があったら

            } else if (!link.Contains("/")) {
              // A bare file name or a path not starting with '/' is placed under the page folder.
              url_flpath = dirname + "/" + link;
            } else if (link.IndexOf('/') != 0) {
              url_flpath = dirname + "/" + link;
            } else {
              // A path starting with '/' is root-relative, so it is joined to the host only.
              url_flpath = hostname + link;
            }
            
            // ex:href=~.html のように'"'がhrefセットになければ
            // さいごに'"'を付ける
            if (q1 < 0) {//'"'がhrefセットになかったら
              // An unquoted value gets quotes, because its rewritten form is still ended only by a
              // space or '>'.
              url_flpath = "\"" + url_flpath + "\"";//「"追加絶対パス"」にして
            }
            // Replace changes every occurrence of the old value inside this segment.
            txt_sub = txt_sub.Replace(link, url_flpath);            
          }

          // Moves the finished segment to the front of the processed tail and shortens the
          // unprocessed part to what lies left of the attribute.
          txt_sub2 = txt_sub + txt_sub2;
          txt_sub = context.Substring(0, max);
        }// while
        
        // 文末のhref/srcは他行にそのタグを保持する
        context = txt_sub + txt_sub2;
        if (query_ok == string.Empty) {
          // A line ending in " src" or " href" is cut there, and the word is carried in query_ok
          // so it joins its "=value" on the next line.
          if(context.Length > 3 && context.Substring(context.Length - 4).ToLower().
            Equals(" src")) {
            query_ok = context.Substring(context.Length - 4);
            context = context.Substring(0, context.Length - 4);
          } else if (context.Length > 4 && context.Substring(
            context.Length - 5).ToLower().Equals(" href")) {
            query_ok = context.Substring(context.Length - 5);
            context = context.Substring(0, context.Length - 5);
          }
        }

        // 句読点等でテキストを変化させる処理
        context = context.Replace("、", ", ");
        // Japanese commas and the ideographic full stop get a trailing space, full-width
        // parentheses become a spaced "(" and a space, so the searched text differs from the page
        // text at these characters.
        context = context.Replace("，", ", ");
        context = context.Replace("。", "。 ");
        context = context.Replace("（", " (");
        context = context.Replace("）", " ");

        // One rewritten line per non-blank source line; a line whose text was carried forward may
        // be shortened or empty.
        stampToCheck.Add(context);
      }

#endregion
      // 実行するかどうか
      wholeword = checkBox1.Checked;    // 「単語単位で探す」のチェック
      matchcase = checkBox2.Checked;    // 「大文字と小文字を区別する」のチェック

      // Tag-context flags kept across lines: "<head" sets all three, "<title" sets IsTitle and
      // "<!--" sets IsComment; the closing tags below clear them.
      bool IsHead = false, IsTitle = false, IsComment = false;
      // 検索結果を格納する
      List<string> search_res = new List<string>();

      // Without Match Case both the query and each line are lowercased before comparing.
      string query_key = query;
      if (!matchcase) {//「大文字と小文字を区別する」なしなら
        query_key = query.ToLower();//小文字化
      }
      //anker初期化
      m_count = anchorcount = 0;
      // Placeholder anchor; it is numbered only when Dummy1.html is written, so the numbers follow
      // document order.
      string dummy_anker = "<a name=\"dummy\"></a>";

      // Go and Match Case stay disabled and Find Next enabled until the text box is edited again.
      button0.Enabled = false;
      button1.Enabled = true;
      checkBox2.Enabled = false;
      // progBar を設定する
      int full = 10;
      // Continues the progress bar from count 5 with full 10; with 100 lines the steps come at i =
      // 50, 60, 70, 80 and 90.
      for (int i = 0; i < stampToCheck.Count; i++) {
        // progBar を設定する
        if (i >= (stampToCheck.Count * count) / full) {
          f1.Invoke(f1.progDelegate, new object[] { (int)cnt.ADD });
          count++;
        }

        // 行頭と行末の半角空白を除く
        context = stampToCheck[i].Trim();
        // query_ok holds the original-case text and tmp the comparable copy; both are cut back
        // together as matches are handled.
        query_ok = context;
        string tmp = matchcase ? context : context.ToLower();
        if (context.ToLower().Contains("<head")) {
          IsComment = IsTitle = IsHead = true;
        }
        if (context.ToLower().Contains("<title")) {
            IsTitle = true;
        }
        if (context.ToLower().Contains("<!--")) {
          IsComment = true;
        }

        if (!tmp.Contains(query_key)) {
          // 検索結果が見つからない場合
          if (IsHead && context.ToLower().Contains("</head")) {
            IsComment = IsTitle = IsHead = false;
          }
          if (IsTitle && context.ToLower().Contains("</title")) {
            IsTitle = false;
          }
          if (IsComment && (context.ToLower().Contains("-.") || 
            context.ToLower().Contains("-->"))) {
            IsComment = false;
          }
          // A line without a match is copied unchanged after the closing-tag checks, since
          // comments can end on it; here "-." also ends a comment.
          search_res.Add(context);
          continue;
        }
        

        string[] stampToCheck5 = new string[1] { query_key };//確認用にまとめて宣言
        string[] stampToCheck3 = tmp.Split(stampToCheck5, 
                                             StringSplitOptions.None);
        // Splitting on the key counts non-overlapping matches; example: "abcab" split on "ab"
        // gives three parts, so two are added. Matches that are not highlighted are subtracted
        // again below.
        anchorcount += (stampToCheck3.Length - 1);
        
        string txt_part = string.Empty;
        string txt_sub = string.Empty;
        // Matches are handled from the last to the first; txt_sub collects the processed right
        // part, and the unmatched left rest is prepended when no match remains.
        while (tmp != string.Empty) {
          if (!tmp.Contains(query_key)) {
            txt_sub = query_ok + txt_sub;
            break;
          }
          bool highlight = false;

          // 小文字化したもので語の位置を求める
          int pos = tmp.LastIndexOf(query_key);// 後ろから何番目にあるか

          // Inside <head> every match counts as being in a tag, so nothing there is highlighted.
          if (IsHead) {
            m_Anchor = true;
          } else {
            m_Anchor = false;
            // Text right of the match decides whether it sits inside a tag: example: in <a
            // title="foo">x the rest after "foo" is "\">x", which has a '>' before any '<'.
            string tag_right = tmp.Substring(pos + query_key.Length);

            // 該当する語がタグ内にいるかどうか
            if (tag_right.Contains(">")) {
              if (!tag_right.Contains("<")) {
                m_Anchor = true;
              } else if (tag_right.IndexOf('<') > tag_right.IndexOf('>')) {
                m_Anchor = true;
              }
            } else {
              // With no '>' to the right, a '<' after the last '>' means the tag stays open to the
              // end of the line.
              if (tmp.LastIndexOf("<") > tmp.LastIndexOf(">")) {
                m_Anchor = true;
              }
            }
          }
          
          // タグ外の語なら表示部分にあるか判定する
          if (!m_Anchor) {
            // A match outside tags is highlighted when no head, title or comment is open, or when
            // a title or comment closes before it or opens after it on this line.
            if (!IsHead && !IsTitle && !IsComment) {//<head>や<title>にない                
              highlight = true;
            }
            if (IsHead) {
              if (context.ToLower().Substring(0, pos).Contains("</head")) {
                highlight = true;
              } else if (context.ToLower().Substring(pos + query.Length).
                Contains("<head")) {
                highlight = true;
              }
            }
            if (IsTitle) {
              if (context.ToLower().Substring(0, pos).Contains("</title")) {
                highlight = true;
              } else if (context.ToLower().Substring(pos + query.Length).
                Contains("<title")) {
                highlight = true;
              }
            }
            if (IsComment) {
              if (context.ToLower().Substring(0, pos).Contains("-.")) {
                highlight = true;
              } else if (context.ToLower().Substring(pos + query.Length).
                Contains("<!--")) {
                highlight = true;
              }
            }
          }
          if (highlight) {
            // Wraps the original-case match in a white-on-green SPAN and keeps the text between it
            // and the match handled in the previous pass.
            txt_part = string.Format("<SPAN style=\"color:#ffffff; background-color:"
                        + "#33cc66\">{0}</SPAN>{1}", query_ok.Substring(pos, query.Length),
                        query_ok.Substring(pos + query.Length));
            // A marker placed inside a link's text would nest an anchor within <a>, so when the
            // nearest "<a" to the left is not closed before the match, the marker is put before
            // that "<a" and pos is shifted by the marker's length.
            if (context.ToLower().Substring(0, pos).Contains("<a")) {
              int pos_a = context.ToLower().Substring(0, pos).LastIndexOf(
                                                            "<a");
              if (context.Substring(pos_a, (pos - pos_a)).ToLower().Contains(
                                          "</a>")) {
                // pos直前に</a>がある場合
                txt_part = dummy_anker + txt_part;
              } else {
                string left = context.Substring(0, pos_a);//一番近いのAnk直前
                string right = context.Substring(pos_a);//一番近いのAnk以降
                context = left + dummy_anker + right;
                pos += dummy_anker.Length;//位置修正
              }
            } else {
              txt_part = dummy_anker + txt_part;
            }
          } else {
            // タグ内等にあるなら数えない
            anchorcount--;
            // A match in a tag, head, title or comment is copied as plain text and uncounted.
            txt_part = query_ok.Substring(pos);
          }
          txt_sub = txt_part + txt_sub;
          
          // Only the text left of this match is searched next; it includes any marker just
          // inserted.
          query_ok = context.Substring(0, pos); // 語より左の文節を残しておく

          tmp = matchcase ? query_ok : query_ok.ToLower();
        }
        // Each line with a match yields exactly one rewritten line, so search_res keeps the line
        // order of stampToCheck.
        search_res.Add(txt_sub);

        if (IsHead && context.ToLower().Contains("</head")) {
          IsComment = IsTitle = IsHead = false;
        }
        if (IsTitle && context.ToLower().Contains("</title")) {
          IsTitle = false;
        }
        if (IsComment && context.ToLower().Contains("-->")) {
          IsComment = false;
        }
      }
      
      // Progressbar を 100%にする
      f1.Invoke(f1.progDelegate, new object[] { (int)cnt.MAX });
      
      // 一致した語がなかったら
      if (anchorcount <= 0) {
        // Nothing visible matched; no result file is written and the browser stays on its page.
        if (language == 1) {
          message = string.Format("'{0}' not found", query);
        } else {
          message = string.Format("'{0}' が見つかりません。", query);
        }
        MessageBox.Show(message);
        return;
      }

      // webBrowser2 DummyをWriteLoadする
      openedpage = dir + "Dummy1.html";
      // Dummy1.html goes in the folder chosen above and is registered as dummyhtm[1], which the
      // next OnFind uses to recognize a result page.
      f1.SetDummyHtm(1, openedpage);

      // The result is written in the document's own encoding, which may differ from the Shift_JIS
      // used for Dummy0.html.
      StreamWriter sw1 = new StreamWriter(openedpage, false,
                                          Encoding.GetEncoding(encode));
      try {
        // j runs across the whole file, so anchors are dummy1 to dummyN in document order, with N
        // equal to anchorcount because each highlight added one marker.
        int j = 1;
        for (int i = 0; i < search_res.Count; ++i) {
          context = search_res[i];
          //anker(<A NAME="dummy1"></A>)を付ける
          if (context.Contains(dummy_anker)) {
            string[] stampToCheck6 = new string[1] { dummy_anker };
            query_ok = context;
            string[] stampToCheck4 = query_ok.Split(stampToCheck6,
              StringSplitOptions.None);

            // <a name=～></a>を内部ﾘﾝｸにしたいので数字を加える
            for (int k = 1; k < stampToCheck4.Length; k++) {
              // Each piece after the first followed a marker, so it is prefixed with the next
              // numbered anchor.
              stampToCheck4[k] = string.Format("<a name=\"dummy{0}\"></a>",
                                        j) + stampToCheck4[k];
              j++;
            }

            // webBrowser へ出力する
            context = string.Empty;
            for (int k = 0; k < stampToCheck4.Length; k++) {
              context += stampToCheck4[k];
            }
          }//if

          // Blank lines are dropped and the rest trimmed when written.
          if (context != string.Empty) {
            sw1.WriteLine(context.Trim());
          }
        }//for
      } catch (Exception ex) {
        f1.Invoke(f1.demoDelegate2, new object[] { (int)dlg.TBL, ex.Message });
      } finally {
        sw1.Close();
      }
      // webBrowser2 に Load する
      Form1.navimode = 1;
      // navimode is set to 1 before every Navigate in this dialog.
      f1.webBrowser2.Navigate(openedpage);

      // 下へを指定する
      radioButton2.Checked = true;
      // Setting Down above means the first Find Next goes to #dummy1.
      if (language == 1) {
        message = string.Format("{0} '{1}' found", anchorcount, query);
      } else {
        message = string.Format("{0} 個の '{1}' がありました。",
                                     anchorcount, query);
      }
      MessageBox.Show(message);
    }

    // 次を検索処理
    // 作成日:2009/04/27
    private void OnNext()
    {
      Form1 f1 = (Form1)myForm;
      // WebBrowser2.Document が存在しないなら
      Uri uri = f1.webBrowser2.Url;
      // Without a loaded page there is nowhere to navigate.
      if (uri == null) {
        return;
      }

      // Anchors exist only in the result page, so stepping is refused when the browser shows any
      // other page, compared case-insensitively.
      if (openedpage != null && uri != null 
       && !openedpage.ToLower().Equals(uri.LocalPath.ToLower())) {
        // webBrowser2 に表示された Page が openedpage 以外の場合
        string message = language == 1
          ? "Cannot find in a different page."
          : "ページが変更されたので検索できません。";
        MessageBox.Show(message, "", MessageBoxButtons.OK,
          MessageBoxIcon.Exclamation);
        return;
      }

      // m_count stays within 1 to anchorcount; at either end no navigation happens and "not found"
      // is shown.
      bool search_query = true;
      // 連続検索
      if (reverse) {  // 上向き
        // Up from 0 or 1 has no earlier anchor; example: with 3 matches and m_count 2, Up goes to
        // #dummy1 and the next Up reports nothing more.
        if (m_count > 1) {
          m_count--;
        } else {
          search_query = false;
        }
      } else if (!reverse) {  // 下向き
        // Down from 0 goes to #dummy1; with 3 matches the fourth press reports nothing more.
        if (m_count < anchorcount) {
          m_count++;
        } else {
          search_query = false;
        }
      }

      // 検索結果を処理
      if (search_query) {//一致した語がある場合
        Form1.navimode = 1;
        // Navigating to the fragment scrolls the browser to the numbered anchor before the
        // highlighted match.
        f1.webBrowser2.Navigate(openedpage + "#dummy" + m_count);
        // Tblへの書込み
        f1.Invoke(f1.demoDelegate2, new object[] { (int)dlg.TBL,
                                      string.Format(
                                        "Next '{0}'(#{1}) found!",
                                        query, m_count) });
      } else if (!search_query) {//検索結果が残っていない場合
        // Tblへの書込み
        f1.Invoke(f1.demoDelegate2, new object[] { (int)dlg.TBL,
                                      string.Format("No more '{0}' found!",
                                      query) });
        // The status label always gets the English text; the message box follows the language
        // setting.
        string message;
        if (language == 1) {
          message = string.Format("'{0}' not found.", query);
        } else {
          message = string.Format("\"{0}\" が見つかりません。", query);
        }
        MessageBox.Show(message, "",
          MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }
    }
    #endregion
  }
}
