/*
 * Runs the main window's background jobs: opening or building an NMZ index, starting file
 * searches, updating and saving file lists, extracting keywords and loading the hex view. Dialogs
 * are opened from a helper thread kept in newThread[1], which sleeps until Interrupt wakes it;
 * WaitThreadProc then reads newsearchmode to pick the search dialog (1) or the NMZ dialog (2).
 * After a dialog returns OK, a Start...Thread method clears data through clearDataDelegate,
 * disables the menus that would start a rival job, and runs a worker object's method on
 * currentThread. The End... methods then rebuild the context menus and menu states from the shared
 * fields searchmode, searchtype and filemode, along with the folder fields targetDir, searchDir
 * and dataDir.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using VB = Microsoft.VisualBasic;
using ShellFileOperation;
using SusieCSharp;
using RichTextBoxPrintCtrl;
using IWshRuntimeLibrary;

namespace CatchFileII
{
    public partial class Form1 : Form
    {
        /**************************************************************
        *　NMZインデックスの読み込み                                 *
        ***************************************************************/
        public void OpenNmzDlgThread()
        {
            // Set before the helper starts so that WaitThreadProc finds 2 when it wakes and opens
            // the NMZ dialog. This method only parks the thread; the dialog appears once something
            // calls Interrupt on newThread[1].
            newsearchmode = 2;
            // Only the reference is replaced. A helper that is still asleep from an earlier call
            // is not interrupted here, so it keeps sleeping.
            newThread[1] = null;
            newThread[1] = new Thread(new ThreadStart(WaitThreadProc));
            newThread[1].Start();
            // Mono may lose an Interrupt that comes before the thread sleeps: it is let park first.
            while ((newThread[1].ThreadState & ThreadState.WaitSleepJoin) == 0) Thread.Sleep(1);
        }

        /// <summary>
        /// Reached from WaitThreadProc when newsearchmode is 2. The dialog is modal, and only OK
        /// goes on to read the index, passing clear flag 2; Cancel leaves every field untouched.
        /// </summary>
        public void StartOpenNmzDlg()
        {
            openNmzDlg = new OpenNmzDlg(this);
            DialogResult ret = openNmzDlg.ShowDialog();
            if (ret == DialogResult.OK)
            {
                StartOpenNmzThread(2);
            }
        }
        /// <summary>
        /// flags is handed on to clearDataDelegate. A value of 0 also stops timer2, while the
        /// dialog path passes 2 and so leaves the timer running.
        /// </summary>
        private void StartOpenNmzThread(int flags)
        {
            if (flags == 0) { timer2.Enabled = false; }

            string scr = string.Empty;
            // With no entry in index combo 2, scr stays empty and the status path becomes
            // NMZ.status at the root of the drive or file system.
            if (filecomboitems[2].Count > 0)
            {
                scr = filecomboitems[2][0];
            }
            // The status file sits directly in the newest index folder of the history. For
            // example, scr "/idx" on a '/' system gives "/idx/NMZ.status".
            string file1 = string.Format("{0}{1}NMZ.status", scr, Path.DirectorySeparatorChar);   /*NMZ.statusファイル */
            string message;

            if (!System.IO.File.Exists(file1))
            {
                message = org_lang == 1 ?
                    string.Format("{0} does not exist.", file1) :
                    string.Format("{0} が見当たりません。", file1);
                MessageBox.Show(this, message,
                    org_lang == 1 ? "Error" : "エラー",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                filecomboitems[2].Remove(scr);   // a folder without an index is not kept in the history
                if (newThread[1] != null && newThread[1].IsAlive)
                {
                    newThread[1].Abort();
                }
                return;

            }


            string searchfolder = string.Empty;
            string datafolder = string.Empty;
            string file1Line;
            // The status file is decoded as Shift_JIS, so the Japanese folder names in it come
            // through intact.
            StreamReader sr =
                new StreamReader(file1, System.Text.Encoding.GetEncoding("Shift_JIS"));
            try
            {
                int Count = 0;
                // Reading stops at the first empty line or after three lines, whichever comes
                // first. Count is 0, 1 and 2 for the three lines that are processed; when the
                // fourth line is read, Count is 3 and the loop breaks before using it.
                while ((file1Line = sr.ReadLine()) != string.Empty)
                {
                    if (Count > 2) { break; }
                    ++Count;
                    // Only lines holding both a folder separator and a tab are split. Each
                    // tab-separated token holding a path is sorted by whether it names the output
                    // folder.
                    if (file1Line.IndexOf(Path.DirectorySeparatorChar) >= 0
                        && file1Line.IndexOf('\t') >= 0)
                    {
                        string[] chkItems = file1Line.Split('\t');
                        foreach (string lines in chkItems)
                        {
                            if (lines.Trim().IndexOf(Path.DirectorySeparatorChar) >= 0)
                            {
                                // A token that mentions "output" holds the index folder, taken as
                                // the text after its first '=' and trimmed. For example,
                                // "--output-dir=/idx" gives "/idx". A token with no '=' gives
                                // IndexOf -1, so Substring(0) keeps the whole token.
                                if (lines.Trim().Contains("output"))
                                {
                                    searchfolder =
                                        lines.Substring(lines.IndexOf('=') + 1).Trim();
                                }
                                else
                                {
                                    // Any other token holding a separator is taken as the data
                                    // folder, untrimmed. If several such tokens appear, the last
                                    // one wins.
                                    datafolder = lines;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A read failure is shown only in the status strip, without a message box. In this
                // case scr is not removed from the history, unlike the two other failure paths.
                SetStripStatusLabel(1, ex.Message);
                return;
            }
            finally
            {
                // The reader is closed both on normal exit and on the early return from the catch
                // block above.
                sr.Close();
            }

            // Because && binds tighter than ||, the check fails when both folders are empty, or
            // when the output folder does not contain scr. For example, scr "/idx" with
            // searchfolder "/idx" passes, while searchfolder "/old" fails. An empty scr is
            // contained in any string, so it never fails the second test.
            if (searchfolder == string.Empty && datafolder == string.Empty
                || !searchfolder.Contains(scr))
            {
                message = org_lang == 1 ?
                    string.Format("Can't read correct index from {0}.", file1) :
                    string.Format("{0} からインデックス情報を読み込めませんでした。", file1);
                MessageBox.Show(message,
                   org_lang == 1 ? "Error" : "エラー",
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                filecomboitems[2].Remove(scr);
                return;
            }

            // Clearing goes through Invoke so that it runs on the window's thread, not on the
            // dialog helper that may be calling this method.
            Invoke(clearDataDelegate, flags);

            // From here on, the folder read from the status file is the root for display and
            // search, and the index folder is the target that the title later shows.
            searchDir = dataDir = datafolder;
            targetDir = scr;

            //カレントディレクトリから NMZ サーチを開始する
            skipchange = false;
            filemode = 0;

            Invoke(enableKillDelegate);
            // The NMZ reader gets the index folder as its start argument and runs on
            // currentThread. This method returns as soon as that thread starts.
            OpenNmz nmz = new OpenNmz(this);
            currentThread = new Thread(new ParameterizedThreadStart(nmz.ThreadProc));
            currentThread.Start(scr);
            return;
        }

        /* NMZ 表示終了　状態枠表示 */
        public void EndOpenNmz()
        {
            // The context menus are rebuilt only when entering NMZ mode from another mode. NMZ
            // mode keeps only open, copy, properties and end-search, with no rename, paste or
            // delete.
            if (searchmode != 2)
            {
                searchmode = 2;
                contextMenuStrip1.Items.Clear(); /*コンテキストメニュー１の表示*/
                contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] 
                    {this.開くOToolStripMenuItem1,
                    this.toolStripSeparator2,
                    this.コピーYToolStripMenuItem1,
                    this.toolStripSeparator14,                        
                    this.ツリープロパティPToolStripMenuItem1,
                    this.toolStripSeparator25,                    
                    this.検索終了QToolStripMenuItem1});

                contextMenuStrip2.Items.Clear(); /*コンテキストメニュー２の表示*/
                contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] 
                    {this.開くOToolStripMenuItem2,
                    this.toolStripSeparator26,
                    this.コピーCToolStripMenuItem2,
                    this.toolStripSeparator24,
                    this.プロパティPToolStripMenuItem2,
                    this.背景KToolStripMenuItem2});
            }
            // Keeps newsearchmode equal to the mode now shown, which is the same value the dialog
            // thread last dispatched on.
            newsearchmode = searchmode;

            /*タイトルバー*/
            Text = string.Format("{0} /{1}", mainTitle[searchmode], targetDir);

            NMZインデックスNToolStripMenuItem.Checked = true;
            // The keyword menus and toolbar are set up only when the index produced files for the
            // current filemode. With zero files, only the checkmark, title and kill state change.
            if (totalfiles[filemode] > 0)
            {
                ResetMenuItems();
                全表示EToolStripMenuItem.Checked = true;
                ヒット表示HToolStripMenuItem.Checked = false;
                検索終了QToolStripMenuItem.Enabled = true;
                ルートノードNToolStripMenuItem.Enabled = true;
                検索語抽出GToolStripMenuItem.Enabled = true;
                新規読込NToolStripMenuItem.Enabled = true;
                検索語読込LToolStripMenuItem.Enabled = true;
                関連語読込IToolStripMenuItem.Enabled = true;
                画像拡大IToolStripMenuItem.Enabled = false;
                画像縮小OToolStripMenuItem.Enabled = false;
                画像等倍AToolStripMenuItem.Enabled = false;
                画像サイズ位置IToolStripMenuItem.Enabled = false;
                toolStrip2.Enabled = true;
                if (!toolStrip2.Visible)
                {
                    SetToolbarStyle();
                    DisplayToolbarStyle();
                }
                toolStripComboBox2.SelectedIndex = 0;
                if (toolStripComboBox2.Text != (string)toolStripComboBox2.Items[0])
                {
                    toolStripComboBox2.Text = (string)toolStripComboBox2.Items[0];
                }
                treeView1.AllowDrop = false;
                treeView1.LabelEdit = false;
                // The index passed is the other display mode's, so 0 becomes 1 and 1 becomes 0.
                treeView1.ClearExpandList(1 - filemode);
                listView1.AllowDrop = false;
                listView1.LabelEdit = false;
                // Puts an empty row at the top of the keyword list.
                listView2.Items.Insert(0, "");
            }
            if (hideText) { hideText = false; }

            UnenableKillProcess();
            ShowDateTime();
        }

        /**************************************************************
        *　NMZインデックスの作成                                     *
        ***************************************************************/
        private void MakeNmzIndex()
        {
            // Index folders and data folders come from the heads of history lists 2 and 0. If
            // either list is empty, the index lookup throws and the general catch below reports
            // the message.
            try
            {
                // mknmz に渡すオプション（コマンド）を作成
                string scr = filecomboitems[0][0].ToString(); 
                string cmp = filecomboitems[2][0].ToString();
                string message = org_lang == 1 ?
                    string.Format("Data Folder : {0}\nIndex Folder: {1}\n", scr, cmp) :
                    string.Format("データフォルダ　　　　：{0}\nインデックスフォルダ：{1}\n", scr, cmp);

                Invoke(selectTabDelegate, 4);

                Invoke(demoDelegate2, 1, "'Make NMZ Index' process started. Wait a while...");

                Invoke(demoDelegate1, 1, message);
                
                // mknmz option
                string command1 = "mknmz.bat";
                // The options are built as preferences[7], then the output option, then the quoted
                // data folder. For example, preferences[7] "-k" with cmp "/idx" and scr "/data"
                // gives: -k --output-dir="/idx" "/data". When preferences[7] is empty, the leading
                // space is also left out.
                message = string.Format("--output-dir=\"{0}\" ", cmp);

                string ptn6 = string.Format("\"{0}\"", scr);

                string arg1 = preferences[7] == string.Empty ?
                    message + ptn6 : preferences[7] + " " + message + ptn6;
                message = org_lang == 1 ?
                    string.Format("Make-Nmz-Index Command: {0}\nProcess starts...\n\n", arg1) :
                    string.Format("NMZインデックス作成コマンド: {0}\n処理を開始します...\n\n", arg1);

                Invoke(demoDelegate1, 2, message);
                // Earlier index files are removed before the build, so files from an older index
                // are not mixed with the new output. The match is on "NMZ." anywhere in the full
                // path.
                string[] files = System.IO.Directory.GetFiles(cmp);
                for (int i = 0; i < files.Length; i++)
                {
                    if (System.IO.File.Exists(files[i]) == true && files[i].Contains("NMZ."))
                    {
                        System.IO.File.Delete(files[i]);
                    }
                }
                Invoke(demoDelegate2, 1, "'Make NMZ Index' process started. Wait a while...");

                MyProcess mkNmzProcess = new MyProcess(this);
                // The batch file runs with redirected output, using mode 3 of MyProcess.
                mkNmzProcess.DoExecWithRedirect(command1, arg1, 3);
            }
            catch (ThreadAbortException)
            {
                // An abort of this job lands here. Like any other failure, it is reported on the
                // demo pane and the kill button is turned off through Invoke.
                Invoke(demoDelegate2, 1, "'Make-Nmz-Index' thread aborted.");
                Invoke(unenableKillDelegate);
            }
            catch (Exception ex)
            {
                Invoke(demoDelegate2, 1, ex.Message);
                Invoke(unenableKillDelegate);
            }
        }

        /**************************************************************
        *　検索開始                                                   *
        ***************************************************************/
        public void StartSearchFile()
        {
            // Outside NMZ mode, a file list of type 0 or 1 is offered for saving first. A result
            // of 2 cancels the whole search.
            UncheckMenuSearchItems();
            int saved = 0;
            if (searchmode != 2)
            {
                if (searchtype < 2)
                {
                    saved = ExportFileList();             /*ファイルリストの出力 */
                    if (saved == 2) { return; }
                }
                /*ダイアログの表示 */
                SearchFileDlgThread();
                // The dialog opens at once only when nothing was saved (0). For any other result
                // except 2, the helper stays asleep; EndSaveFileList interrupts newThread[1] once
                // the save ends, and only then does the dialog appear. For searchtype 2 and above,
                // saved stays 0, so the interrupt comes straight away.
                if (saved == 0) { newThread[1].Interrupt(); }
            }
            else if (searchmode == 2)
            {
                //検索語(list 0)が改変されていたら初期化（保存または検索実行で改変情報を初期化）
                //flg = 0（改変情報がreadOnlyの場合はガイダンスを出さない）
                saved = listView2.SaveKwdList(0);
                // In NMZ mode the keyword list, the related-word list and the learned network are
                // each offered for saving in turn. A result of 2 from any of them stops the search
                // before the dialog thread starts, so that thread is never created.
                if (saved == 2) { return; }
                //関連語(list1)が改変されていたら初期化（保存または検索実行で改変情報を初期化）
                //flg = 0（改変情報がreadOnlyの場合はガイダンスを出さない）
                saved = listView2.SaveKwdList(1);
                if (saved == 2) { return; }
                //学んだことが改変されていたら初期化（保存または検索実行で改変情報を初期化）
                //flg = 0（改変情報がreadOnlyの場合はガイダンスを出さない）
                saved = pictureBox1.SaveNetwork();
                if (saved == 2) { return; }
                /*ダイアログの表示 */
                SearchFileDlgThread();
                // In NMZ mode no save runs in the background, so the helper is woken at once.
                newThread[1].Interrupt();
            }
        }

        /**************************************************************
        *　検索ダイアログの表示                                       *
        ***************************************************************/
        private void SearchFileDlgThread()
        {
            // Set before the thread starts so that the helper opens the search dialog when it is
            // interrupted.
            newsearchmode = 1;
            newThread[1] = null;
            newThread[1] = new Thread(new ThreadStart(WaitThreadProc));
            newThread[1].Start();
            // Mono may lose an Interrupt that comes before the thread sleeps: it is let park first.
            while ((newThread[1].ThreadState & ThreadState.WaitSleepJoin) == 0) Thread.Sleep(1);
        }
        /// <summary>
        /// The helper does nothing until it is interrupted, and it ends after one dispatch.
        /// newsearchmode is reset to 0 afterwards, so a later wake-up with no new mode set opens no
        /// dialog.
        /// </summary>
        private void WaitThreadProc()
        {
            try
            {
                Thread.Sleep(Timeout.Infinite);
            }
            catch (ThreadInterruptedException)
            {
                if (newsearchmode == 1) { StartSearchFileDlg(); }
                else if (newsearchmode == 2)
                {
                    StartOpenNmzDlg();
                }
                newsearchmode = 0;
            }
        }

        public void StartSearchFileDlg()
        {
            string osTitle = string.Empty;
            // The dialog title follows searchtype 0 to 5. Any other value leaves the title empty.
            switch (searchtype)
            {
                case 0:
                    osTitle = org_lang == 1 ? "Open Target Directory" : "検索フォルダを開く";
                    break;
                case 1:
                    osTitle = org_lang == 1 ? "Load Index File" : "ファイルリストの読込み";
                    break;
                case 2:
                    osTitle = org_lang == 1 ? "Change Reference File Name" : "検索名の変更";
                    break;
                case 3:
                    osTitle = org_lang == 1 ? "Focus on Selected Directory" : "検索フォルダの絞込み";
                    break;
                case 4:
                    osTitle = org_lang == 1 ? "Back to Upper Directory" : "親フォルダに戻る";
                    break;
                case 5:
                    osTitle = org_lang == 1 ? "Jump to Top Directory" : "最初のフォルダに戻る";
                    break;
            }

            // The dialog is shown through a delegate on the window's thread. The helper then waits
            // inside Invoke until ShowSearchFileDlg returns.
            Invoke(showSearchFileDlgDelegate, osTitle);
        }

        private void ShowSearchFileDlg(string title)
        {
            // The dialog is told the searchtype and added as an owned form of this window before
            // it is shown modally.
            searchDlg = new SearchFileDlg(this, searchtype);
            searchDlg.Text = title;
            AddOwnedForm(searchDlg);
            DialogResult ret = searchDlg.ShowDialog();
            if (ret == DialogResult.OK)
            {
                // A new folder search or a list load (types 0 and 1) clears with flag 2.
                // Narrowing, renaming or moving within the current list clears with flag 1. The
                // bitwise | on the two bools gives the same result as ||.
                StartSearchFileThread(searchtype == 0 | searchtype == 1 ? 2 : 1);
            }
        }
        private void StartSearchFileThread(int flags)
        {
            // Initialize
            if (flags == 0) { timer2.Enabled = false; }

            if (toolStrip2.Visible)
            {
                toolStrip2.Visible = false;
            }

            // The tree is emptied before the clear and before the worker starts, so old nodes are
            // gone before any new ones are added.
            treeView1.Nodes.Clear();

            Invoke(clearDataDelegate, flags);

            // Only a fresh search or list load locks out the menus that start another job. Only a
            // folder search (type 0) enables the kill button, since a list load does not.
            if (searchtype == 0 || searchtype == 1)
            {
                ResetMenuItems();
                NMZインデックスNToolStripMenuItem.Enabled = false;
                インデックス作成MToolStripMenuItem.Enabled = false;
                検索フォルダOToolStripMenuItem.Enabled = false;
                リスト読込LToolStripMenuItem.Enabled = false;
                if (toolStripComboBox2.Text != string.Empty)
                {
                    toolStripComboBox2.Text = string.Empty;
                }
                toolStrip2.Enabled = false;
                if (searchtype == 0) { Invoke(enableKillDelegate); }
            }

            skipchange = false;
            SearchFile search = new SearchFile(this);
            currentThread = new Thread(new ParameterizedThreadStart(search.ThreadProc));
            // searchtype is boxed as the worker's argument, so the worker keeps the value read at
            // start even if the field changes later.
            currentThread.Start(searchtype);
            return;
        }

        /* Search file 表示終了　状態枠表示 */
        public void EndSearchFile()
        {
            /* コンテキストメニュー１の表示   検索専用のメニューに切替え */
            /* コンテキストメニュー２の表示   検索専用のメニューに切替え */
            if (searchmode != 1)
            {
                searchmode = 1;

                contextMenuStrip1.Items.Clear();
                contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] 
                    {新規作成NToolStripMenuItem1,
                    開くOToolStripMenuItem1,
                    this.toolStripSeparator2,
                    名前変更MToolStripMenuItem1,
                    コピーYToolStripMenuItem1,
                    貼付TToolStripMenuItem1,
                    ごみ箱DToolStripMenuItem1,
                    削除RToolStripMenuItem1,
                    ショートカットCToolStripMenuItem1,
                    this.toolStripSeparator13,
                    検索名変更RToolStripMenuItem1,
                    フォルダ絞込みFToolStripMenuItem1,
                    親フォルダBToolStripMenuItem1,
                    元親フォルダJToolStripMenuItem1,
                    リスト保存SToolStripMenuItem1,
                    リストの更新UToolStripMenuItem1,
                    リストの追加AToolStripMenuItem1,
                    this.toolStripSeparator14,
                    ツリープロパティPToolStripMenuItem1,
                    this.toolStripSeparator25,
                    this.検索終了QToolStripMenuItem1});

                contextMenuStrip2.Items.Clear();
                contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] 
                    {開くOToolStripMenuItem2,
                    this.toolStripSeparator26,
                    変更MToolStripMenuItem2,
                    コピーCToolStripMenuItem2,
                    貼付PToolStripMenuItem2,
                    ごみ箱RToolStripMenuItem2,
                    削除RToolStripMenuItem2,
                    ショートカットSToolStripMenuItem2,
                    this.toolStripSeparator27,
                    すべて選択AToolStripMenuItem2,
                    this.toolStripSeparator24,
                    プロパティPToolStripMenuItem2,
                    背景KToolStripMenuItem2});
            }
            newsearchmode = searchmode;

            // Exactly one menu item is checked for searchtypes 0 to 5. When EndUpdateFileList
            // passes -1, none is checked.
            if (searchtype == 0)
            {
                検索フォルダOToolStripMenuItem.Checked = true;
            }
            else if (searchtype == 1)
            {
                リスト読込LToolStripMenuItem.Checked = true;
            }
            else if (searchtype == 2)
            {
                検索名変更RToolStripMenuItem.Checked = true;
            }
            else if (searchtype == 3)
            {
                フォルダ絞込みFToolStripMenuItem.Checked = true;
            }
            else if (searchtype == 4)
            {
                親フォルダBToolStripMenuItem.Checked = true;
            }
            else if (searchtype == 5)
            {
                元親フォルダJToolStripMenuItem.Checked = true;
            }

            // With files to show, the title names the data folder for a folder search (type 0) or
            // the list file for a load (type 1). Only those two types turn on drag-and-drop and
            // label editing in the tree and list.
            if (totalfiles[filemode] > 0)
            {
                if (searchtype == 0 || searchtype == 1)
                {
                    string lbl = searchtype == 0 ?
                         dataDir : filecomboitems[1][0];

                    Text = string.Format("{0} /{1}", mainTitle[searchmode], lbl);

                    /* ツリー表示メニューの有効化*/
                    treeView1.AllowDrop = true;
                    treeView1.LabelEdit = true;
                    listView1.AllowDrop = true;
                    listView1.LabelEdit = true;
                }

                /* 元フォルダからの検索専用メニューの有効化 */
                検索名変更RToolStripMenuItem.Enabled = true;
                保存形式TToolStripMenuItem.Enabled = true;
                検索終了QToolStripMenuItem.Enabled = true;

                // With no hit files, both view switches are disabled, since switching between them
                // would show nothing new.
                if (sortedFileList.Count(1) < 1)
                {
                    全表示EToolStripMenuItem.Enabled = false;
                    ヒット表示HToolStripMenuItem.Enabled = false;
                }
                else
                {
                    全表示EToolStripMenuItem.Enabled = true;
                    ヒット表示HToolStripMenuItem.Enabled = true;
                }

                /* ファイル表示形式 */
                if (filemode == 0)
                {
                    全表示EToolStripMenuItem.Checked = true;
                    ヒット表示HToolStripMenuItem.Checked = false;
                }
                else if (filemode == 1)
                {
                    全表示EToolStripMenuItem.Checked = false;
                    ヒット表示HToolStripMenuItem.Checked = true;
                }


                // After a folder search, the list can be saved but not updated, and nofilelist
                // marks that no list file backs the data yet. After a list load it is the other
                // way round, and the save-format checkmarks follow savetype (0 means text).
                if (searchtype == 0)
                {
                    /*元フォルダからの検索専用メニューの有効化 */
                    リスト保存SToolStripMenuItem.Enabled = true;
                    リスト更新UToolStripMenuItem.Enabled = false;
                    UnenableKillProcess();
                    nofilelist = true;
                }
                else if (searchtype == 1)
                {
                    リスト保存SToolStripMenuItem.Enabled = false;
                    リスト更新UToolStripMenuItem.Enabled = true;
                    bool flag = savetype == 0 ? true : false;
                    テキストファイルTToolStripMenuItem.Checked = flag;
                    バイナリファイルBToolStripMenuItem.Checked = !flag;
                    nofilelist = false;
                }
                else if (searchtype == 3)
                {
                    フォルダ絞込みFToolStripMenuItem.Enabled = false;
                    親フォルダBToolStripMenuItem.Enabled = true;
                    元親フォルダJToolStripMenuItem.Enabled = true;
                }
                else if (searchtype == 4)
                {
                    フォルダ絞込みFToolStripMenuItem.Enabled = false;
                    // Moving to the parent folder has reached the top once targetDir equals
                    // dataDir, so both upward commands are turned off.
                    if (targetDir.Equals(dataDir))
                    {
                        親フォルダBToolStripMenuItem.Enabled = false;
                        元親フォルダJToolStripMenuItem.Enabled = false;
                    }
                }
                else if (searchtype == 5)
                {
                    フォルダ絞込みFToolStripMenuItem.Enabled = false;
                    親フォルダBToolStripMenuItem.Enabled = false;
                    元親フォルダJToolStripMenuItem.Enabled = false;
                }
            }
            else if (filemode == 0)
            {
                /* そもそもファイルを表示しない場合は検索名変更、検索終了を無効にする */
                検索名変更RToolStripMenuItem.Enabled = false;
                検索終了QToolStripMenuItem.Enabled = false;
            }
            else if (filemode == 1)
            {
                /* ファイル表示形式 */
                全表示EToolStripMenuItem.Enabled = true;
                ヒット表示HToolStripMenuItem.Enabled = true;
                全表示EToolStripMenuItem.Checked = false;
                ヒット表示HToolStripMenuItem.Checked = true;
                検索名変更RToolStripMenuItem.Enabled = true;
                検索終了QToolStripMenuItem.Enabled = true;
            }

            // The file edit commands are always left disabled here, whatever the searchtype and
            // filemode. The job-starting menus that StartSearchFileThread disabled are turned back
            // on.
            上書保存SToolStripMenuItem.Enabled = false;
            保存AToolStripMenuItem.Enabled = false;
            名前変更MToolStripMenuItem.Enabled = false;
            コピーYToolStripMenuItem.Enabled = false;
            貼付TToolStripMenuItem.Enabled = false;
            ごみ箱DToolStripMenuItem.Enabled = false;
            削除RToolStripMenuItem.Enabled = false;
            ショートカットCToolStripMenuItem.Enabled = false;
            NMZインデックスNToolStripMenuItem.Enabled = true;
            インデックス作成MToolStripMenuItem.Enabled = true;
            検索フォルダOToolStripMenuItem.Enabled = true;
            リスト読込LToolStripMenuItem.Enabled = true;
            リストの追加AToolStripMenuItem.Enabled = false;
            ルートノードNToolStripMenuItem.Enabled = true;
            if (hideText) { hideText = false; }
            ShowDateTime();
        }

        /*************************************/
        /* スレッド排他制御　リストの更新取消 */
        private void StartUpdateFileList(int updatemode)
        {
            UncheckMenuSearchItems();

            // An empty target falls back to the search root, so the update always names a folder.
            if (targetDir == string.Empty) { targetDir = searchDir; }

            GetFolderWithSep(targetDir);   /* '\'付きのフォルダ名　ターゲットディレクトリ対象だけなのでcurrentDirを使わない */

            long ticks;
            // The date values are parallel to the keys of the date list. The index of targetDir's
            // key therefore selects its stored tick value, and a folder with no entry uses 0.
            long[] tickValues = sortedFileList.GetDateValues();
            if (sortedFileList.GetDateList().ContainsKey(targetDir))
            {
                ticks = tickValues[sortedFileList.GetDateList().IndexOfKey(targetDir)];
            }
            else
            {
                ticks = 0;
            }

            string message = string.Empty;

            // Ticks of 0 give the minimum DateTime. The "u" format yields yyyy-MM-dd HH:mm:ssZ;
            // after the dashes become slashes, cutting at the last ':' leaves yyyy/MM/dd HH:mm.
            // That index is taken from the original string, which is safe because the Replace
            // keeps the same length.
            DateTime lastUpdate = DateTime.FromBinary(ticks);
            string updateDate = lastUpdate.ToString("u");
            string updateFolder = updateDate.Replace("-", "/").Substring(0, updateDate.LastIndexOf(':'));

            // updateDate is reused here to name the list kind shown in the question: all files for
            // full view, or hits for hit view.
            if (filemode == 0)
            {
                updateDate = org_lang == 1 ? "whole" : "全";
            }
            else
            {
                updateDate = org_lang == 1 ? "hit" : "ヒット";
            }
            string title = org_lang == 1 ? "Revise File Index" : "ファイルリストの更新";

            // Mode 1 adds files changed since the stored date. Mode 2 adds folders that have no
            // list yet. Any other mode leaves the message empty, but the question is still asked.
            if (updatemode == 1)
            {
                message = org_lang == 1 ?
                        string.Format("Revise {0} files index of {1},\nwhich includes data dated before {2}?\n",
                        updateDate, targetDir, updateFolder) :
                        string.Format("{0} の{1}ファイルのリストを更新します。\nこのリストには {2} 以前のファイルデータがあります。\nこれ以降に更新・作成されたファイルをリストに追加します。\n\n",
                        targetDir, updateDate, updateFolder);
            }
            else if (updatemode == 2)
            {
                message = org_lang == 1 ?
                        string.Format("Add the data of unlisted folders to the file index \nof {0}?\n\n", targetDir) :
                        string.Format("{0} にあるファイルリスト未作成フォルダのファイルをリストに追加します。", targetDir);
            }


            if (MessageBox.Show(message,
                title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
            {
                return;
            }

            /* メニューのリセット（この2つは更新ボタンを押した時のみ使用できないように設定） */
            bool savebtn = false;
            if (リスト保存SToolStripMenuItem.Enabled)
            {
                savebtn = true;
            }
            ResetMenuItems();
            if (savebtn)
            {
                リスト保存SToolStripMenuItem.Enabled = true;
            }

            NMZインデックスNToolStripMenuItem.Enabled = false;
            インデックス作成MToolStripMenuItem.Enabled = false;
            検索フォルダOToolStripMenuItem.Enabled = false;
            リスト読込LToolStripMenuItem.Enabled = false;
            Invoke(enableKillDelegate);

            // The folder watcher is stopped for the duration of the update. EndUpdateFileList
            // restarts it on targetDir.
            StopWatcher();
            SetStripStatusLabel(1, "'Update file index' thread started. Wait a while...");
            UpdateFileList update = new UpdateFileList(this);
            currentThread = new Thread(new ParameterizedThreadStart(update.ThreadProc));
            // updatemode is boxed as the worker's argument.
            currentThread.Start(updatemode);
            return;
        }

        private void EndUpdateFileList(bool update, int updatemode)
        {
            // EndSearchFile runs with searchtype -1, so it applies only the menu state shared by
            // all types and skips every type-specific branch. The real type is then restored.
            int typeInt = searchtype;
            searchtype = -1;   /*デフォルト設定 */
            EndSearchFile();
            searchtype = typeInt;

            if (update)
            {
                // When the target is the search root, the whole list and tree are rebuilt and the
                // root node is expanded. Otherwise only the target's subtree is rebuilt, the root
                // title is renamed with the new total, and the target node is activated unless it
                // is the root.
                if (targetDir.Equals(searchDir))
                {
                    treeView1.ClearExpandList(1 - filemode);
                    ResetFileList(true);
                    TreeNode root = treeView1.GetItemId(treeView1.GetRootNodeTitle());
                    if (root != null) { root.Expand(); }
                }
                else
                {
                    GetParentDir(targetDir);
                    treeView1.AppendFolderItems(1, null, treeView1.HasLeaf(targetDir), targetDir, "");       // Make 1st subnodes:add (or move) 
                    treeView1.RenameRootNode(totalfiles[filemode]);                           // Make root nodes
                    TreeNode node = treeView1.GetItemId(targetDir);
                    if (node != null && node != treeView1.GetRootNode()) { treeView1.ActivateItem(true, true, targetDir); }
                }
                リスト保存SToolStripMenuItem.Enabled = true;
            }
            else if (!targetDir.Equals(currentDir))
            {
                listView1.GetListItems(targetDir);
            }
            else
            {
                Invoke(selectTabDelegate, 1);
            }

            TreeNode treenode = treeView1.GetItemId(targetDir);
            // The target is expanded when it is missing from the expand list for this filemode, or
            // when its node exists but is collapsed.
            if (!treeView1.IsExpand(filemode, targetDir) || (treenode != null && !treenode.IsExpanded))
            {
                treeView1.ExpandFolderItem(targetDir, true, true);
            }

            /* 元フォルダのモニターを開始する */
            StartWatcher(targetDir);

            UnenableKillProcess();
            リスト更新UToolStripMenuItem.Checked = true;
            if (updatemode == 1)
            {
                リストの更新UToolStripMenuItem.Checked = true;
            }
            else if (updatemode == 2)
            {
                リストの追加AToolStripMenuItem.Checked = true;
            }
        }

        private void EndSaveFileList()
        {
            // When the save was started by exiting, the form closes at once and no menus are
            // touched. Mono's modal loop of the progress dialog leaves the form disabled, and a
            // disabled form ignores Close.
            if (exitApp) { Enabled = true; Close(); return; }

            // The title now names the list file just saved, the head of history list 1.
            string dir = filecomboitems[1][0];
            Text = string.Format("{0} /{1}", mainTitle[searchmode], dir);
            リスト保存SToolStripMenuItem.Checked = true;

            UnenableKillProcess();
            // When end-search is checked, the save was made on the way to ending the search, so
            // the data is cleared with flag 2. Otherwise the data stays and is now backed by a
            // list file.
            if (検索終了QToolStripMenuItem.Checked)
            {
                ClearData(2);
            }
            else
            {
                nofilelist = false;
            }
            // This wakes a search dialog that StartSearchFile parked while waiting for the save to
            // finish. If no helper is alive, nothing happens.
            if (newThread[1] != null)
            {
                if (newThread[1].IsAlive) { newThread[1].Interrupt(); }
            }
        }
        /****************************************/
        /* スレッド排他制御　キーワード抽出開始 */
        public void StartExtractTerm()
        {
            // The minimum reference count is read from a static field of NumericDlg. The instance
            // numericDlg is disposed only after the user answers Yes.
            int minresult = NumericDlg.minresult;     /*キーワード最小出力にチェックをする機能*/
            /*ガイダンス */
            string title = org_lang == 1 ? "Survey Keywords" : "キーワード抽出";
            string message = org_lang == 1 ?
                        string.Format("Now start to squeeze keywords (>= {0} references) into '{1}' table\nOk?\n\n",
                        minresult, tabPage7.Text) :
                        string.Format("抽出キーワード(参照ファイル数 {0} 以上）を「{1}」リストに出力します。\n\nよろしいですか?\n",
                        minresult, tabPage7.Text);

            DialogResult ret = MessageBox.Show(message,
                title, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (ret == DialogResult.Yes)
            {
                numericDlg.Dispose();

                // The save, save-as and cancel toolbar buttons are enabled before the worker
                // starts, so they are already on while keywords are being extracted.
                toolStripButton[5].Enabled = true;  /*名前を付けて保存ボタンの有効化 */
                toolStripButton[6].Enabled = true;  /*保存ボタンの有効化 */
                toolStripButton[8].Enabled = true;  /*取消ボタンの有効化 */

                message = org_lang == 1 ?
                    string.Format("'Survey keywords in {0}' started. Wait a while...\n", targetDir) :
                    string.Format("{0} 中のキーワードを抽出しています...\n", targetDir);
                SetStripStatusLabel(1, message);
                Invoke(enableKillDelegate);
                // The NMZ search start runs on the window's thread before the extraction thread
                // begins. The minimum count is then passed as the worker's argument.
                Invoke(startNmzSearchDelegate);             /*ターゲットディレクトリのNMZサーチスタート */
                NmzSearch nmz = new NmzSearch(this);
                currentThread = new Thread(new ParameterizedThreadStart(nmz.ExtractTerm));
                currentThread.Start(minresult);

            }
        }
        /* 16進表示開始  */
        public void StartHexview()
        {
            EnableKillProcess();
            // Loaded on the window's own thread: under Mono a paint of the hex text box that meets
            // the text being set from another thread throws.
            LoadOnHexview();
        }
        /// <summary>
        /// The shared position and scroll state of HexCodeView is reset before the file is read, so
        /// the new view starts from the top-left corner.
        /// </summary>
        private void LoadOnHexview()
        {
            HexCodeView.vbarValue = tabPage2.VerticalScroll.Minimum;
            HexCodeView.charPos = 0;
            HexCodeView.endRow = 0;
            HexCodeView.startRow = 0;
            HexCodeView.endCol = 0;
            HexCodeView.startCol = 0;
            HexCodeView.endRowOrg = 0;
            try
            {
                // The whole file is read into a single array sized to its length. If Read returns
                // fewer bytes, the method returns before the grid is cleared, so the old view
                // stays and no tab is selected.
                FileStream fs = new FileStream(binaryFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                byte[] byteArray = new byte[fs.Length];            /* バイナリファイルとして読み込む */
                int byteCount = fs.Read(byteArray, 0, byteArray.Length);
                fs.Close();
                if (byteCount != byteArray.Length) { return; }
                dataGridView1.Rows.Clear();
                hexCodeView.SetHexcodeViewLayout(1);     //16進表示の場合
                richTextBox2.Clear();
                // バイナリデータを、dataGridView1 にセットする
                hexCodeView.CreateDataGridView(byteArray);
            }
            catch (Exception)
            {
            }
            // Kill is turned off first; then tab 2 is selected, and the save menu and the toolbar
            // are set for that tab in this order.
            hexCodeView.ResetScrollbarValue();
            Invoke(unenableKillDelegate);
            Invoke(selectTabDelegate, 2);

            Invoke(setMenuSaveDelegate, tabPage2);

            Invoke(setToolbarDelegate, tabPage2);
        }

    }
}
