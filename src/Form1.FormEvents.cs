/*
 * Sets up the main search window and handles its form-level events. The constructor first calls
 * GetPreferences, which fills setting fields with defaults, then with Properties.Settings.Default
 * values, then with overrides from catchfile.ini in the program folder. After InitializeComponent
 * it applies the fonts, colours and modes read there to the controls. The saved start mode then
 * decides whether the title tab is shown or a delayed load is started through timer2. Resize and
 * splitter handlers keep framewidth, frameheight and sashpos current and start or stop the
 * watcher. Closing sets exitApp, calls OnQuit, and then either saves and exits or cancels the
 * close and hides the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CatchFileII
{
    public partial class Form1 : Form
    {

        public Form1()
        {
            // GetPreferences has to run first, because it creates m_font, m_forecolor,
            // m_backcolor, mainTitle and filecomboitems, and the lines below index into all of
            // them.
            GetPreferences();
            SetWebComboBox(0);
            GetLateFont();
            InitializeComponent();
            SetToolbarStyle();
            DisplayToolbarStyle();
            ResetMenuItems();
            ToggleTreeCtrl(0);
            ToggleRootLines(0);
            // mainTitle holds three titles chosen by org_lang: index 0 is the general title, 1 is
            // the file name search mode and 2 is the keyword search mode.
            this.Text = mainTitle[0];
            SetSaveType(0);
            SetClockTip();
            hexCodeView = new HexCodeView(this);

            // デリゲートの作成
            progDelegate = new ProgDelegate(SetProgressBar);
            // Each delegate is bound once here to a method of this form, so it exists before any
            // timer tick or search can use it.
            demoDelegate1 = new DemoDelegate(richTextBox1.AppendValue);
            demoDelegate2 = new DemoDelegate(SetStripStatusLabel);
            selectTabDelegate = new SelectTabDelegate(SelectTabControl);
            enableKillDelegate = new EnableKillDelegate(EnableKillProcess);
            unenableKillDelegate = new UnenableKillDelegate(UnenableKillProcess);
            setMenuEditDelegate = new SetMenuEditDelegate(SetMenuEditItems);
            setMenuViewDelegate = new SetMenuViewDelegate(SetMenuViewItems);
            setMenuSaveDelegate = new SetMenuSaveDelegate(SetMenuSaveItems);
            setToolbarDelegate = new SetToolbarDelegate(SetToolbarItems);
            endSaveDelegate = new EndSaveDelegate(EndSaveFileList);
            checkViewSortDelegate = new CheckViewSortDelegate(CheckViewSortItems);
            fileListDelegate = new FileListDelegate(ResetFileList);
            endOpenNmzDelegate = new EndOpenNmzDelegate(EndOpenNmz);
            showSearchFileDlgDelegate = new ShowSearchFileDlgDelegate(ShowSearchFileDlg);
            endSearchDelegate = new EndSearchDelegate(EndSearchFile);
            endUpdateDelegate = new EndUpdateDelegate(EndUpdateFileList);
            showHitListDelegate = new ShowHitListDelegate(ShowHitList);
            startNmzSearchDelegate = new StartNmzSearchDelegate(StartNmzSearch);
            endNmzSearchDelegate = new EndNmzSearchDelegate(EndNmzSearch);
            endDerivativesDelegate = new EndDerivativesDelegate(EndDerivativesSearch);
            endRelativesDelegate = new EndRelativesDelegate(EndRelativesSearch);
            endExtractDelegate = new EndExtractDelegate(EndExtractTerm);
            startWatcherDelegate = new StartWatcherDelegate(StartWatcher);
            stopWatcherDelegate = new StopWatcherDelegate(StopWatcher);
            clearDataDelegate = new ClearDataDelegate(ClearData);

            // ソートオブジェクトの作成
            sortedFileList = new SortedFileList();
            // The folder and file dialogs are made once and kept in fields for reuse.
            folderBrowserDialog1 = new FolderBrowserDialog();
            openFileDialog1 = new OpenFileDialog();

            // デフォルトフォントの変更
            treeView1.Font = m_font[0];
            // m_font and m_forecolor hold eight entries in view order: tree, file, hex, text,
            // image, info, survyd, relate. m_backcolor holds only six, so its indexes shift: hex
            // and info have none, text uses 2, image 3, survyd 4 and relate 5.
            treeView1.ForeColor = m_forecolor[0];
            treeView1.BackColor = m_backcolor[0];
            listView1.Font = m_font[1];
            listView1.ForeColor = m_forecolor[1];
            listView1.BackColor = m_backcolor[1];
            // The grid, richTextBox2 and the three labels share one font, all taken from entry 2,
            // the HexCode settings.
            dataGridView1.Font = richTextBox2.Font = label1.Font = label2.Font = label3.Font = m_font[2];
            dataGridView1.ForeColor = richTextBox2.ForeColor = m_forecolor[2];
            hexCodeView.SetHexcodeViewLayout(1);
            richTextBox2.Clear();
            richTextBox1.Font = m_font[3];
            richTextBox1.ForeColor = m_forecolor[3];
            richTextBox1.BackColor = m_backcolor[2];
            pictureBox1.Font = m_font[4];
            pictureBox1.ForeColor = m_forecolor[4];
            pictureBox1.BackColor = m_backcolor[3];
            webBrowser1.Font = m_font[5];
            webBrowser1.ForeColor = m_forecolor[5];
            // Both column sets of listView2, 0 and 1, are set up before its font and colours are
            // applied.
            listView2.InitKwdListCols(0);
            listView2.InitKwdListCols(1);
            listView2.Font = m_font[6];
            listView2.ForeColor = m_forecolor[6];
            listView2.BackColor = m_backcolor[4];
            listView3.Font = m_font[7];
            listView3.ForeColor = m_forecolor[7];
            listView3.BackColor = m_backcolor[5];

            // viewTitle starts false. It becomes true if the title page file exists, or when the
            // saved start mode has no recent entry to load.
            viewTitle = false;

            // タイトル画面の設定
            String htmfile = (org_lang == 1) ? GetFolderWithSep(workDir) + "titleII_en.htm" : GetFolderWithSep(workDir) + "titleII.htm";
            // With org_lang 1 the program folder is searched for titleII_en.htm, otherwise for
            // titleII.htm. The page is loaded into webBrowser2 only if the file exists.
            if (System.IO.File.Exists(htmfile))
            {
                viewTitle = true;
                webCombobox0.Text = htmfile;
                webBrowser2.LoadPage(htmfile);
            }

            // 最近開いたデータベースの読み込みの場合。
            if (searchmode == 0)
            {
                // Start mode 0 disables toolStrip2 and leaves viewTitle as the title page check
                // set it.
                toolStrip2.Enabled = false;
            }
            else if (searchmode == 1)
            {
                // Mode 1 reopens a file list using filecomboitems[1][0], the first entry. The load
                // itself is deferred to timer2 with timermode2 1 and 200 ms, so it runs only after
                // the constructor has finished.
                if (filecomboitems[1].Count > 0)
                {
                    リスト読込LToolStripMenuItem.Checked = true;
                    searchDir = filecomboitems[1][0];
                    List<string> items = new List<string>();
                    items.Add("*");
                    // Slot 3 of filecomboitems gets the single pattern "*", so every name matches
                    // while the list loads, and case is ignored.
                    filecomboitems.SetValue(items, 3);
                    matchcase = false;
                    datamode = searchtype = 1;
                    toolStrip2.Visible = false;
                    hideText = true;
                    timermode2 = 1;
                    timer2.Interval = 200;
                    timer2.Enabled = true;
                    // searchmode is reset to 0 after the load is scheduled. The closing handler
                    // tests searchmode, so from here on closing saves and exits instead of hiding
                    // the window. newsearchmode still holds the value that was loaded.
                    searchmode = 0;
                }
                else
                {
                    // With no recent list the window falls back to the title tab and keeps the
                    // text visible.
                    hideText = false;
                    viewTitle = true;
                }
            }
            // 直近のコマンド行検索の場合。
            else if (searchmode == 2)
            {
                // Mode 2 repeats the latest command-line search from filecomboitems[2]. It is also
                // deferred through timer2, here with timermode2 set to 2.
                if (filecomboitems[2].Count > 0)
                {
                    hideText = true;
                    timermode2 = 2;
                    timer2.Interval = 200;
                    timer2.Enabled = true;
                    searchmode = 0;
                }
                else
                {
                    hideText = false;
                    viewTitle = true;
                }
            }

            // ツールバー
            SetToolbarItems(tabPage3);

            // When the title is shown, tab 3 is selected and the Edit and View menus are filled
            // for tabPage3, matching the toolbar set just above.
            if (viewTitle)
            {
                SelectTabControl(3);
                SetMenuEditItems(tabPage3);
                SetMenuViewItems(tabPage3);
            }
            else
            {
                // Without a tab change the Edit and View menus would stay empty: fill them for
                // the tab shown at start.
                tabControl1_Selected(tabControl1, new TabControlEventArgs(tabControl1.SelectedTab, tabControl1.SelectedIndex, TabControlAction.Selected));
            }
        }

        // 環境設定ファイルの読み込み
        private void GetPreferences()
        {
            // Fills the setting fields in three stages: hard-coded defaults, then
            // Properties.Settings.Default, then catchfile.ini. For each key that a later stage
            // sets, the later value replaces the earlier one.
            int i, j;

            String[] args = Environment.GetCommandLineArgs();
            // workDir is the folder of the running program, taken from the first command-line
            // argument. catchfile.ini and the title pages are looked for there.
            workDir = GetParentDir(args[0]);
            searchDir = workDir;
            binaryFile = textAll = currentdirpath = dragsrcDir = currentDir = hit_searchDir = targetDir = dataDir = string.Empty;
            newFolder = findWord = findAll = dragout = landScape = false;
            html_FindDlg = text_FindDlg = hex_FindDlg = afterEdit = exitApp = false;
            sizeRatio = true;
            overWrite = new bool[] { false, false };

            viewstyle = new int[8];
            int e;
            String fontkind;
            dragsrc = imagesize = imagepos = searchexpress = 0;
            new_lang = org_lang = correlfocus = correlarrange = correlmode = 0;
            tabmode = treemode = savetype = rootline = nodestyle = resultstyle = 0;
            sorttype = exemode = exportmode = dateTimeMode = searchtype = datamode = 0;
            webview = editHex = timemode = nmzSearchMode = searchtarget = newsearchmode = searchmode = 0;
            // The window size of 670 by 420 and the splitter at 200 are kept unless a Window value
            // with frame mode 1 supplies positive numbers.
            framewidth = 670;
            frameheight = 420;
            sashpos = oldsashpos = 200;
            webwidth = 400;
            maxresults = 20;
            toolmode = toolstyle = bothmode = findMode = navimode = framemode = 0;

            // ツールバースタイルをコンボボックスの最小幅、最大幅、ボタン類の表示高さを決めるオプションにしている。
            min_tcombowidth = 82;           // 文字コード選択コンボボックス
            max_tcombowidth = 282;
            min_wcombowidth = 20;           // 統括モード：最近開いたインデックスファイル、直近のコマンド行入力の検索対象リストビュー
            max_wcombowidth = 600;

            // 印刷ページパラメータ
            leftMargin = rightMargin = topMargin = bottomMargin = 118;
            // PaperSize takes width and height in hundredths of an inch, so 827 by 1169 is A4 at
            // 8.27 by 11.69 inches.
            paperKind = System.Drawing.Printing.PaperKind.A4;
            paperSize = new System.Drawing.Printing.PaperSize("A4", 827, 1169);
            bkgImage = new Bitmap[4];
            // The four background bitmap slots start null, and each one's opacity starts at 1.0.
            imageAlpha = new float[] { 1.0f, 1.0f, 1.0f, 1.0f };

            // バイナリファイルのサイズ、テキストファイルの文字数など。
            totalfiles = new long[2];
            cmd_output = new List<string>();
            draglist = new List<string>();
            charEncode = new int[2];

            // 	最近開いたファイルリストのファイル名。
            dummyhtm = new String[2];
            for (e = 0; e < dummyhtm.Length; e++)
            {
                dummyhtm.SetValue(string.Empty, e);
            }

            // 各検索モードの個々の表示ソフトのための指定
            viewstyle[0] = (int)Properties.Settings.Default["TreeStyle"];
            viewstyle[1] = (int)Properties.Settings.Default["FileStyle"];
            viewstyle[2] = (int)Properties.Settings.Default["HexCodeStyle"];
            viewstyle[3] = (int)Properties.Settings.Default["TextStyle"];
            viewstyle[4] = (int)Properties.Settings.Default["ImageStyle"];
            viewstyle[5] = (int)Properties.Settings.Default["InfoStyle"];
            viewstyle[6] = (int)Properties.Settings.Default["SurvydStyle"];
            viewstyle[7] = (int)Properties.Settings.Default["RelateStyle"];

            m_font = new Font[8];
            m_forecolor = new Color[8];
            m_backcolor = new Color[6];
            for (e = 0; e < viewstyle.Length; e++)
            {

                // fontkind is the settings key prefix for view e. Keys are built as prefix plus
                // Font, Color or BColor; for example, Tree gives TreeFont, TreeColor and
                // TreeBColor.
                fontkind = string.Empty;

                // ツリー
                if (e == 0)
                    fontkind = "Tree";
                // ファイル
                else if (e == 1)
                    fontkind = "File";
                // バイナリ
                else if (e == 2)
                    fontkind = "HexCode";
                // テキスト
                else if (e == 3)
                    fontkind = "Text";
                // イメージ
                else if (e == 4)
                    fontkind = "Image";
                // インフォメーション
                else if (e == 5)
                    fontkind = "Info";
                // サーベイド
                else if (e == 6)
                    fontkind = "Survyd";
                // リレイテッド
                else if (e == 7)
                    fontkind = "Relate";

                // 各ビューのフォント
                m_font[e] = ((Font)Properties.Settings.Default[fontkind + "Font"]);
                m_forecolor[e] = ((Color)Properties.Settings.Default[fontkind + "Color"]);
                // Only six views read a background colour. Views 0 and 1 map straight across, 3
                // and 4 move down one slot, and 6 and 7 move down two. HexCode (2) and Info (5)
                // read no BColor key. Example: Relate, e = 7, lands in m_backcolor[5].
                if (e < 2)
                {
                    m_backcolor[e] = ((Color)Properties.Settings.Default[fontkind + "BColor"]);
                }
                else if (e == 3 || e == 4)
                {
                    m_backcolor[e - 1] = ((Color)Properties.Settings.Default[fontkind + "BColor"]);
                }
                else if (e == 6 || e == 7)
                {
                    m_backcolor[e - 2] = ((Color)Properties.Settings.Default[fontkind + "BColor"]);
                }
            }

            // 検索結果リスト書式のフォントとカラー
            s_font = new Font(this.Font, FontStyle.Regular);
            // The result list styling is fixed here rather than read from settings: the form's
            // font in regular style, black on white.
            s_forecolor = Color.Black;
            s_backcolor = Color.White;

            // 関連語リンクの色
            netcolor = new Color[] {
            Color.FromArgb(255, 254,1,1),
            Color.FromArgb(255, 1,254,1),
            Color.FromArgb(255, 254,215,1),
            Color.FromArgb(255, 1,254,254)
            };

            // ファイルリスト関連
            filecomboitems = new List<string>[4];
            // All four lists are created empty. SetToolComboBox fills slots 0 to 2 from settings
            // and the ini, and the constructor writes slot 3.
            for (i = 0; i < filecomboitems.Length; i++)
            {
                filecomboitems[i] = new List<string>();
            }

            // スレッド
            newThread = new System.Threading.Thread[2];
            for (j = 0; j < newThread.Length; j++)
            {
                newThread[j] = null;
            }
            currentThread = null;

            // newsearchmode and new_lang start equal to the loaded values. ImportMode and Language
            // lines in the ini set both pairs again.
            searchmode = (int)Properties.Settings.Default["ImportMode"];
            newsearchmode = searchmode;

            org_lang = (int)Properties.Settings.Default["Language"];
            new_lang = org_lang;

            nodestyle = (int)Properties.Settings.Default["NodeStyle"];
            rootline = (int)Properties.Settings.Default["RootLine"];
            treemode = (int)Properties.Settings.Default["TreeMode"];
            tabmode = (int)Properties.Settings.Default["TabMode"];
            searchtarget = (int)Properties.Settings.Default["Target"];
            timemode = (int)Properties.Settings.Default["TimeMode_New"];
            dateTimeMode = (int)Properties.Settings.Default["DateTime"];
            editHex = (int)Properties.Settings.Default["EditHex"];
            webview = (int)Properties.Settings.Default["WebView"];
            exportmode = (int)Properties.Settings.Default["Exportmode"];
            exemode = (int)Properties.Settings.Default["Exemode"];
            maxresults = (int)Properties.Settings.Default["MaxResult"];
            sorttype = (int)Properties.Settings.Default["SortType"];
            resultstyle = (int)Properties.Settings.Default["ResultStyle"];

            correlmode = (int)Properties.Settings.Default["CorrelMode"];
            // correlRange defaults to 50, 70, 90. The Correlation setting is a comma list whose
            // non-blank entries overwrite the values from index 0 upward. For example, "60, ,80"
            // gives 60, 80, 90, because the blank is skipped without advancing the index.
            correlRange = new int[] { 50, 70, 90 };
            String correl = (String)Properties.Settings.Default["Correlation"];
            int array = 0;
            String[] words = correl.Split(',');

            foreach (String word in words)
            {
                if (word.Trim() != string.Empty)
                {
                    correlRange[array] = int.Parse(word.Trim());
                    array++;
                }
            }

            correlfocus = (int)Properties.Settings.Default["CorrelFocus"];
            correlarrange = (int)Properties.Settings.Default["CorrelArrange"];

            // 環境設定
            preferences = new String[14];
            // All fourteen slots start as empty strings. Slots 5, 6 and 11 have no settings key
            // here and stay empty unless catchfile.ini sets them.
            for (i = 0; i < preferences.Length; i++)
            {
                preferences.SetValue(string.Empty, i);
            }

            preferences[0] = (string)Properties.Settings.Default["Exec"];
            preferences[1] = (string)Properties.Settings.Default["Text"];
            preferences[2] = (string)Properties.Settings.Default["Ext"];
            preferences[3] = (string)Properties.Settings.Default["Application"];
            preferences[4] = (string)Properties.Settings.Default["Window"];
            // The Window value is parsed only when a comma appears after the first character. Its
            // fields are frame mode, width, height, sash, start x and start y. Unlike the
            // Correlation list, a blank field still advances the position, so "1,,500" sets height
            // 500 and leaves width at 0.
            if (preferences[4].IndexOf(',') > 0)
            {

                correl = preferences[4].Trim();
                int width = 0;
                int height = 0;
                int sash = 0;
                array = 0;
                words = correl.Split(',');

                foreach (String word in words)
                {
                    if (word.Trim() != string.Empty)
                    {
                        if (array == 0)
                        {
                            framemode = int.Parse(word.Trim());
                        }
                        else if (array == 1)
                        {
                            width = int.Parse(word.Trim());
                        }
                        else if (array == 2)
                        {
                            height = int.Parse(word.Trim());
                        }
                        else if (array == 3)
                        {
                            sash = int.Parse(word.Trim());
                        }
                        else if (array == 4)
                        {
                            startposx = int.Parse(word.Trim());
                        }
                        else if (array == 5)
                        {
                            startposy = int.Parse(word.Trim());
                        }
                    }
                    array++;
                }
                // Only frame mode 1 applies the saved width, height and sash, and a zero value
                // keeps the default. startposx and startposy are stored whatever the mode.
                if (framemode == 1)
                {
                    framewidth = width > 0 ? width : framewidth;
                    frameheight = height > 0 ? height : frameheight;
                    sashpos = sash > 0 ? sash : sashpos;
                }
            }
            preferences[7] = (string)Properties.Settings.Default["MknmzCmd"];
            preferences[8] = (string)Properties.Settings.Default["Kwd"];
            preferences[9] = (string)Properties.Settings.Default["Rel"];
            preferences[10] = (string)Properties.Settings.Default["Cor"];
            preferences[12] = (string)Properties.Settings.Default["ItemColor"];

            // j values 0 to 2 select the DataDir, FileList and NMZIndex settings. Each string goes
            // to SetToolComboBox under the same index the ini keys use further down, empty strings
            // included.
            for (j = 0; j < 3; j++)
            {
                if (j == 0)
                {
                    correl = "DataDir";
                }
                else if (j == 1)
                {
                    correl = "FileList";
                }
                else if (j == 2)
                {
                    correl = "NMZIndex";
                }
                SetToolComboBox(j, (string)Properties.Settings.Default[correl]);
            }

            preferences[13] = (string)Properties.Settings.Default["ToolBar"];
            // The ToolBar value holds toolmode, style and both-mode by position, and blank fields
            // still count toward the position. The style values are applied only when toolmode is
            // 1. j is reused here as a scratch value now that the loop above has finished.
            if (preferences[13].IndexOf(',') > 0)
            {

                correl = preferences[13].Trim();
                array = 0;
                words = correl.Split(',');
                int j2 = 0;
                int j3 = 0;
                j = 0;

                foreach (String word in words)
                {
                    if (word.Trim() != string.Empty)
                    {
                        if (j3 == 0)
                        {
                            toolmode = int.Parse(word.Trim());
                        }
                        else if (j3 == 1)
                        {
                            j2 = int.Parse(word.Trim());
                        }
                        else if (j3 == 2)
                        {
                            j = int.Parse(word.Trim());
                        }
                    }
                    j3++;
                }
                if (toolmode == 1)
                {
                    toolstyle = j2;
                    bothmode = j;
                }
            }

            // 環境設定ファイル
            String preffile = GetFolderWithSep(workDir) + "catchfile.ini";

            // catchfile.ini in the program folder overrides the settings read above, key by key.
            if (System.IO.File.Exists(preffile))
            {

                System.IO.StreamReader sr = new System.IO.StreamReader(preffile);
                try
                {

                    // The first two lines are skipped as a header before the key=value lines
                    // start.
                    sr.ReadLine();
                    sr.ReadLine();
                    String line;

                    // Reading stops at the first blank line. A key with nothing after = is
                    // skipped, so it keeps its earlier value.
                    while ((line = sr.ReadLine()) != string.Empty)
                    {

                        if (line.EndsWith("="))
                            continue;

                        int eqpos = line.IndexOf('=');
                        // The value is everything after the first =, trimmed.
                        correl = line.Substring(eqpos + 1).Trim();

                        // Each test uses Contains on the whole line, value included. The first key
                        // in this order that appears anywhere in the line therefore decides where
                        // the value goes.
                        if (line.Contains("Exec="))
                            preferences.SetValue(correl, 0);
                        else if (line.Contains("Text="))
                            preferences.SetValue(correl, 1);
                        else if (line.Contains("Ext="))
                            preferences.SetValue(correl, 2);
                        else if (line.Contains("Application="))
                            preferences.SetValue(correl, 3);
                        else if (line.Contains("Window="))
                        {
                            // The Window value is stored and then parsed exactly as the settings
                            // version above, so the ini size and sash take precedence.
                            preferences.SetValue(correl, 4);
                            if (correl.IndexOf(',') > 0)
                            {
                                int width = 0;
                                int height = 0;
                                int sash = 0;
                                array = 0;
                                words = correl.Split(',');
                                foreach (String word in words)
                                {
                                    if (word.Trim() != string.Empty)
                                    {
                                        if (array == 0)
                                        {
                                            framemode = int.Parse(word.Trim());
                                        }
                                        else if (array == 1)
                                        {
                                            width = int.Parse(word.Trim());
                                        }
                                        else if (array == 2)
                                        {
                                            height = int.Parse(word.Trim());
                                        }
                                        else if (array == 3)
                                        {
                                            sash = int.Parse(word.Trim());
                                        }
                                        else if (array == 4)
                                        {
                                            startposx = int.Parse(word.Trim());
                                        }
                                        else if (array == 5)
                                        {
                                            startposy = int.Parse(word.Trim());
                                        }
                                    }
                                    array++;
                                }
                                if (framemode == 1)
                                {
                                    framewidth = width > 0 ? width : framewidth;
                                    frameheight = height > 0 ? height : frameheight;
                                    sashpos = sash > 0 ? sash : sashpos;
                                }
                            }
                        }
                        else if (line.Contains("InfoFont="))
                            preferences.SetValue(correl, 5);
                        else if (line.Contains("TextFont="))
                            preferences.SetValue(correl, 6);
                        else if (line.Contains("ImageFont="))
                            preferences.SetValue(correl, 11);
                        else if (line.Contains("ItemColor="))
                            preferences.SetValue(correl, 12);

                        else if (line.Contains("MknmzCmd="))
                        {
                            // MknmzCmd is kept with its commas turned into single spaces and blank
                            // parts dropped. For example, "mknmz, -O ,x" becomes "mknmz -O x".
                            String mkhelp = string.Empty;
                            words = correl.Split(',');
                            foreach (String word in words)
                            {
                                if (word.Trim() != string.Empty)
                                {
                                    if (mkhelp == string.Empty)
                                    {
                                        mkhelp = word.Trim();
                                    }
                                    else
                                    {
                                        mkhelp += " " + word.Trim();
                                    }
                                }
                            }
                            preferences.SetValue(mkhelp, 7);
                        }
                        else if (line.Contains("Kwd="))
                            preferences.SetValue(correl, 8);
                        else if (line.Contains("Rel="))
                            preferences.SetValue(correl, 9);
                        else if (line.Contains("Cor="))
                            preferences.SetValue(correl, 10);
                        else if (line.Contains("DataDir="))
                        {
                            // An empty directory value is ignored here, unlike the settings loop
                            // above, which passes even empty strings to SetToolComboBox.
                            if (correl != string.Empty)
                            {
                                SetToolComboBox(0, correl);
                            }
                        }
                        else if (line.Contains("FileList="))
                        {
                            if (correl != string.Empty)
                            {
                                SetToolComboBox(1, correl);
                            }
                        }
                        else if (line.Contains("NMZIndex="))
                        {
                            if (correl != string.Empty)
                            {
                                SetToolComboBox(2, correl);
                            }
                        }
                        else if (line.Contains("ImportMode="))
                        {
                            // If int.Parse throws on a value that is not a number, the catch below
                            // ends reading. Every key after that line keeps its settings value.
                            searchmode = int.Parse(correl);
                            newsearchmode = searchmode;
                        }
                        else if (line.Contains("Language="))
                        {
                            org_lang = int.Parse(correl);
                            new_lang = org_lang;
                        }
                        else if (line.Contains("NodeStyle="))
                        {
                            nodestyle = int.Parse(correl);
                        }
                        else if (line.Contains("RootLine="))
                        {
                            rootline = int.Parse(correl);
                        }
                        else if (line.Contains("TreeMode="))
                            treemode = int.Parse(correl);
                        else if (line.Contains("TabMode="))
                            tabmode = int.Parse(correl);
                        else if (line.Contains("Target="))
                            searchtarget = int.Parse(correl);
                        else if (line.Contains("TimeMode="))
                        {
                            // TimeMode is renumbered before it is stored in timemode: 0 becomes 4,
                            // 3 becomes 0, 4 becomes 3, and other values stay. TimeMode_New stores
                            // its number unchanged, and whichever of the two lines comes later in
                            // the file wins.
                            timemode = int.Parse(correl);
                            if (timemode == 0)
                            {
                                timemode = 4;
                            }
                            else if (timemode == 3)
                            {
                                timemode = 0;
                            }
                            else if (timemode == 4)
                            {
                                timemode = 3;
                            }
                        }
                        else if (line.Contains("TimeMode_New="))
                        {
                            timemode = int.Parse(correl);
                        }
                        else if (line.Contains("DateTime="))
                            dateTimeMode = int.Parse(correl);
                        else if (line.Contains("EditHex="))
                            editHex = int.Parse(correl);
                        else if (line.Contains("WebView="))
                            webview = int.Parse(correl);
                        else if (line.Contains("Exportmode="))
                            exportmode = int.Parse(correl);
                        else if (line.Contains("Exemode="))
                            exemode = int.Parse(correl);
                        else if (line.Contains("MaxResult="))
                            maxresults = int.Parse(correl);
                        else if (line.Contains("SortType="))
                            sorttype = int.Parse(correl);
                        else if (line.Contains("ResultStyle="))
                            resultstyle = int.Parse(correl);
                        else if (line.Contains("CorrelMode="))
                            correlmode = int.Parse(correl);
                        else if (line.Contains("Correlation="))
                        {
                            // This follows the same rule as the settings Correlation list:
                            // non-blank entries overwrite correlRange from index 0, and later
                            // defaults stay.
                            array = 0;
                            words = correl.Split(',');
                            foreach (String word in words)
                            {
                                if (word.Trim() != string.Empty)
                                {
                                    correlRange[array] = int.Parse(word.Trim());
                                    array++;
                                }
                            }
                        }
                        else if (line.Contains("CorrelFocus="))
                            correlfocus = int.Parse(correl);
                        else if (line.Contains("CorrelArrange="))
                            correlarrange = int.Parse(correl);
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // The reader is closed in finally, so the file is released after an exception
                    // as well.
                    sr.Close();
                }
            }

            // The titles and search mode choices are built after the ini is read, so an ini
            // Language line decides their language: 1 gives English and any other value gives
            // Japanese.
            mainTitle = new String[3];
            mainTitle[0] = (org_lang == 1) ? "CatchFileII File Search Utility" : "CatchFileII ファイル検索システム";
            mainTitle[1] = (org_lang == 1) ? "CatchFileII File Name Search Mode" : "CatchFileII 名前検索モード";
            mainTitle[2] = (org_lang == 1) ? "CatchFileII Keyword Search Mode" : "CatchFileII キーワード検索モード";

            toolStripComboBox1_choices = (org_lang == 1) ? new String[] { "Normal Search", "Deriv. Search", "Reltv. Search" } : new String[] { "通常検索", "派生語検索", "関連語検索" };
        }

        // フォームのロード
        private void Form1_Load(object sender, EventArgs e)
        {
            // Double buffering with all painting done in WM_PAINT is turned on for the form
            // itself, which reduces flicker on redraw.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        // フォームのリサイズ
        private void Form1_Resize(System.Object sender, System.EventArgs e)
        {
            // Combo widths are recomputed only when the width changed and toolStrip2 is visible.
            // The test compares against the old framewidth, so it has to run before framewidth is
            // updated.
            if (framewidth != this.Width && toolStrip2.Visible)
                GetToolComboBoxWidth();
            framewidth = this.Width;
            frameheight = this.Height;
            ResizeClientSize();
            // A height of 40 or less counts as collapsed and stops the watcher. Each resize above
            // that height calls StartWatcher on currentDir again.
            if (frameheight <= 40 )
            {
                StopWatcher();
            }
            else
            {
                StartWatcher(currentDir);
            }
        }

        // 入力言語変化
        private void Form1_languageChange(System.Object sender, System.Windows.Forms.InputLanguageChangedEventArgs e)
        {
        }

        // フォーム終了の処理
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {

            // exitApp is set before the dialogs close and OnQuit runs, and it is tested again
            // afterwards. If it is false by then, the close is cancelled.
            exitApp = true;

            // The NMZ open dialog and the search dialog are closed before OnQuit is asked.
            if (openNmzDlg != null) { openNmzDlg.Close(); }
            if (searchDlg != null) { searchDlg.Close(); }

            bool oKtoQuit = OnQuit();

            if (exitApp)
            {
                // フォームを破棄
                if (hex_FindDlg) { findDlg1.Dispose(); }
                // Each find dialog is disposed only when its flag is set.
                if (html_FindDlg) { findDlg2.Dispose(); }
                if (text_FindDlg) { freplaceDlg.Dispose(); }
                timer1.Enabled = false;
                timer1.Dispose();
                timer2.Dispose();
                if (!検索終了QToolStripMenuItem.Checked) { 検索終了QToolStripMenuItem.Checked = true; }
                // The window is hidden instead of closed only when searchmode is 1 and OnQuit
                // returned true. In every other case preferences are saved, ClearData(2) runs and
                // the application exits.
                if (searchmode != 1 || searchmode == 1 && !oKtoQuit)
                {
                    SavePref();
                    ClearData(2);
                    // Application.Exit raises FormClosing again for every open form; it is only
                    // called from the first one, as Mono does not stop the nested call itself.
                    if (e.CloseReason != CloseReason.ApplicationExitCall)
                    {
                        System.Windows.Forms.Application.Exit();
                    }
                }
                else
                {
                    // フォームを隠す
                    e.Cancel = true;
                    this.Hide();
                }
            }
            else
            {
                // フォームの終了を取り消す
                e.Cancel = true;
            }
        }

        // ツールストリップサイズ変更の処理
        private void toolStrip2_Resize(object sender, System.EventArgs e)
        {
            // The top and bottom margins are both half of the height left over, rounded, which
            // centres the combo box. For example, a strip of 31 and a box of 23 give 4 each.
            toolStripComboBox2.Margin = new System.Windows.Forms.Padding(0, (int)Math.Round((toolStrip2.Height - toolStripComboBox2.Height) / 2.0), 0, (int)Math.Round((toolStrip2.Height - toolStripComboBox2.Height) / 2.0));
        }

        // splitContainer分割板を移動
        private void splitContainer1_SplitterMoved(System.Object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            // SplitX is the splitter's new position. Storing it in sashpos lets ResizeClientSize
            // and later layout use it.
            sashpos = e.SplitX;
            ResizeClientSize();
        }

        private void splitContainer1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
             UnSplit();
        }

        private void form2_FormClosing(object sender, FormClosingEventArgs e)
        {
            // フォームを隠す
            e.Cancel = true;
            // The close is cancelled, so form2 keeps existing and is only hidden.
            // ToggleTreeCtrl(2) follows.
            form2.Visible = false;
            ToggleTreeCtrl(2);
        }

        private void form3_FormClosing(object sender, FormClosingEventArgs e)
        {
            // フォームを隠す
            e.Cancel = true;
            // form3 and propertyGrid1 are hidden instead of destroyed, and TogglePropertyGrid(1)
            // then runs for the selected tab.
            form3.Visible = false;
            propertyGrid1.Visible = false;
            TogglePropertyGrid(1, tabControl1.SelectedTab);
        }

        // 検索モード選択後の処理
        private void toolStripComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // nmzSearchMode takes the selected index directly, which is -1 when nothing is
            // selected.
            nmzSearchMode = toolStripComboBox1.SelectedIndex;
        }
    }
}
