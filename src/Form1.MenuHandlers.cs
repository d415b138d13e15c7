/*
 * Menu, toolbar, context-menu, printing and timer handlers of the main form. Most of them turn a
 * click into a small integer code and pass it to a form method or to one of the form's controls,
 * such as listView1, listView2, richTextBox1, pictureBox1, webBrowser1, webBrowser2 or treeView1.
 * Several handlers share state fields: the search handlers assign datamode, searchtype and
 * targetDir and then call StartSearchFile, so those fields must be set before that call. Printing
 * starts with BeginPrint, which resets a character offset and a page counter, and each PrintPage
 * call then advances both. timer1 drives the clock display, and timer2 runs a follow-up step
 * chosen by timermode2.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading;
using System.Windows.Forms;
using System.IO;

namespace CatchFileII
{
    public partial class Form1 : Form
    {
        // メニュー＞ファイル＞＞＞
        // 実行中止
        private void 実行中止QToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // IsAlive is checked first, so Abort is only called on a worker thread that is still
            // running. UnenableKillProcess runs in every case, including when no thread is alive.
            if (currentThread.IsAlive)
            {
                currentThread.Abort();
            }
            UnenableKillProcess();
        }

        // 終了
        private void 終了XToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Close raises the form's FormClosing and FormClosed events, so exiting from the menu
            // takes the same path as closing the window.
            Close();
        }

        // メニュー＞ファイル＞検索＞＞＞
        // 全ファイルを表示する
        private void 全ファイル表示WToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // View mode 0 is passed by the all-files item and 1 by the hit-only item below;
            // OnViewMode decides what each code shows.
            OnViewMode(0);
        }

        // ヒットしたファイルのみ表示する
        private void ヒット表示HToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnViewMode(1);
        }

        // NMZインデックスを開く
        private void NMZインデックスを開くOToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StartOpenNmz();
        }

        // インデックスを作成する
        private void インデックス作成MToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This runs before the dialog opens, so it also takes effect when the dialog is
            // cancelled. Only an OK result checks this item again and starts indexing.
            UncheckMenuSearchItems();

            MakeIndexDlg indexDlg = new MakeIndexDlg(this);
            // ShowDialog blocks until the dialog closes, and only its result decides whether
            // indexing starts.
            DialogResult flag = indexDlg.ShowDialog();

            if (flag == DialogResult.OK)
            {
                インデックス作成MToolStripMenuItem.Checked = true;
                // MakeNmzIndex runs on a new thread, so the UI thread keeps handling messages. The
                // thread object is a local that this handler neither keeps nor joins.
                Thread SubThread = new Thread(MakeNmzIndex);
                SubThread.Start();
            }
        }

        // 検索フォルダを開く
        private void 検索フォルダを開くTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Code 0 goes into both fields for a folder search. targetDir is emptied before
            // StartSearchFile runs, whereas the rename and parent handlers preset it.
            datamode = searchtype = 0;
            targetDir = string.Empty;
            StartSearchFile();
        }

        // 保存リストを読み込む
        private void リスト読込LToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Code 1 goes into both datamode and searchtype for loading a saved list, and
            // targetDir is emptied just as for a folder search.
            datamode = searchtype = 1;
            targetDir = string.Empty;
            StartSearchFile();
        }

        // フォルダ名を変更する
        private void 検索名変更RToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The rename search leaves datamode unchanged and starts from the current searchDir,
            // with searchtype 2.
            targetDir = searchDir;
            searchtype = 2;
            StartSearchFile();
        }

        // 対象フォルダを絞込む
        private void フォルダ絞込みFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Narrowing changes only searchtype, to 3. targetDir and datamode keep whatever the
            // previous search left in them.
            searchtype = 3;
            StartSearchFile();
        }

        // 親フォルダを開く
        private void 親フォルダBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // No parent is opened when the current folder already equals dataDir. string.Equals
            // compares ordinally and is case-sensitive, so a path that differs only in letter case
            // does not stop here.
            if (searchDir.Equals(dataDir))
            {
                return;
            }
            // GetParent returns null at a drive root, so there is no parent folder to open there.
            DirectoryInfo parent = Directory.GetParent(searchDir);
            if (parent == null)
            {
                return;
            }
            // For example, searchDir C:\a\b gives targetDir C:\a, which is then searched with
            // searchtype 4. A trailing separator, as in C:\a\b\, makes GetParent return C:\a\b
            // instead.
            targetDir = parent.FullName;
            searchtype = 4;
            StartSearchFile();
        }

        // 元親フォルダを開く
        private void 元親フォルダJToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The first combo entry for the current datamode becomes the target, so
            // filecomboitems[datamode] must hold at least one entry. This handler leaves datamode
            // as it was.
            targetDir = filecomboitems[datamode][0];
            searchtype = 5;
            StartSearchFile();
        }

        // 保存形式がテキストファイル
        private void テキストファイルToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Save type 0 is chosen by the text-file item and 1 by the binary-file item.
            SetSaveType(0);
        }

        // 保存形式がバイナリファイル
        private void バイナリファイルToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetSaveType(1);
        }

        // 表示リストを保存する
        private void リスト保存SToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StartSaveFileList();
        }

        // リストを更新する
        private void リストの更新UToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Mode 1 is passed by the update item and 2 by the add item below; StartUpdateFileList
            // branches on this value.
            StartUpdateFileList(1);
        }

        // リストを追加する
        private void リストの追加AToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StartUpdateFileList(2);
        }

        // 検索終了
        private void 検索終了QToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CloseSearch();
        }

        //** メニュー＞編集 **

        // 編集メニューのチェック
        private void 編集EToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The handler runs when the Edit menu itself is clicked, so the item states match the
            // selected tab before the drop-down is used.
            SetMenuEditItems(tabControl1.SelectedTab);
        }

        // 元に戻す
        private void 元に戻すUToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnUndo();
        }

        // やり直し
        private void やり直しRToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnRedo();
        }

        // 変更
        private void 変更MToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TabPage sel = tabControl1.SelectedTab;
            // On the file tab a label edit starts in listView1. On the two keyword tabs, list 0
            // (tabPage7) or list 1 (tabPage8) is edited. Any other tab does nothing.
            if (sel == tabPage1)
            {
                listView1.BeginLabelEdit();
            }
            else if (sel == tabPage7 || sel == tabPage8)
            {
                int n = sel == tabPage7 ? 0 : 1;
                listView2.EditKwd(n);
            }
        }

        // 切取
        private void 切取TToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnCut();
        }

        // コピー
        private void コピーCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnCopy();
        }

        // 貼付
        private void 貼付PToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            OnPaste();
        }

        // ごみ箱に入れる
        private void ごみ箱RToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This acts only on the file tab. RemoveFile mode 0 is the recycle-bin action, while
            // the context menu's plain delete passes 1.
            if (tabControl1.SelectedTab == tabPage1)
            {
                listView1.RemoveFile(0);
            }
        }

        // 削除
        private void 削除DToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnDelete();
        }

        // ショートカットを作成する
        private void ショートカットSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // An empty string is passed as the argument when the shortcut is made from the menu.
            listView1.MakeShortcut(string.Empty);
        }

        // すべて選択
        private void すべて選択AToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnSelectAll();
        }

        //** メニュー＞編集＞入力画面文字 **

        // ページソースのカレント文書をコピーする
        private void ページのソースRToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string str = webBrowser2.GetSourceCode();
            // A non-empty page source is appended to the text box with code 1. An empty one shows
            // a message instead, in English when org_lang is 1 and in Japanese otherwise.
            if (str != string.Empty)
            {
                richTextBox1.AppendValue(1, str);
            }
            else
            {
                str = (org_lang == 1) ? "No text in the 'HTML' view window" : "HTML 画面に文書がありません。";
                MessageBox.Show(str);
            }
        }

        // 日本語シフトJIS
        private void 日本語ShiftJISToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Encoding codes follow the menu order: 0 Shift_JIS, 1 EUC-JP, 2 ISO-2022-JP, 3
            // Western ISO-8859, 4 Unicode.
            ChangeEncode(0);
        }

        // 日本語EUCJP
        private void 日本語EUCJPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeEncode(1);
        }

        // 日本語ISO2022JP
        private void 日本語ISO2022JPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeEncode(2);
        }

        // 西欧ISO8859H
        private void 西欧ISO8859HToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeEncode(3);
        }

        // UNICODE
        private void UNICODEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeEncode(4);
        }

        // 文字検索
        private void 文字検索NToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Mode 0 opens the dialog for finding text, and the replace item passes 1.
            ShowFindDlg(0);
        }

        // 文字置換
        private void 文字置換RToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFindDlg(1);
        }

        // 文字拡大
        private void 文字拡大EToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Step 1 enlarges the font, -1 shrinks it and 0 resets it; ChangeFontSize decides how
            // large each step is.
            ChangeFontSize(1);
        }

        // 文字縮小
        private void 文字縮小DToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeFontSize(-1);
        }

        // 標準サイズ
        private void 標準サイズOToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeFontSize(0);
        }

        // フォント変更
        private void フォントFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeFont();
        }

        // 左揃え
        private void 左揃えLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // SelectionAlignment acts on the paragraphs of the current selection, or on the
            // caret's paragraph when nothing is selected.
            richTextBox1.SelectionAlignment = HorizontalAlignment.Left;
        }

        // 中央揃え
        private void 中央揃えCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            richTextBox1.SelectionAlignment = HorizontalAlignment.Center;
        }

        // 右揃え
        private void 右揃えRToolStripMenuItem_Click(object sender, EventArgs e)
        {
            richTextBox1.SelectionAlignment = HorizontalAlignment.Right;
        }

        // インデントアップ
        private void インデントIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Indent code 0 indents and 1 removes indent. The toolbar Back and Forward buttons
            // reuse these same codes on the text tab.
            richTextBox1.ChangeIndent(0);
        }

        // インデントダウン
        private void インデント解除RToolStripMenuItem_Click(object sender, EventArgs e)
        {
            richTextBox1.ChangeIndent(1);
        }

        // 箇条書き
        private void 箇条書きIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Bullets toggle by inverting the value that the selection currently reports.
            richTextBox1.SelectionBullet = !richTextBox1.SelectionBullet;
        }

        // 上付き文字
        private void 上付PToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Superscript and subscript exclude each other, so the other item is unchecked first
            // and then this one toggles. CharOffset 0 restores the baseline, 1 is used for
            // superscript and 2 for subscript.
            下付BToolStripMenuItem.Checked = false;
            // A second click on an already checked item turns the offset off and returns, instead
            // of applying it again.
            if (上付PToolStripMenuItem.Checked)
            {
                上付PToolStripMenuItem.Checked = false;
                richTextBox1.CharOffset(0);
                return;
            }
            上付PToolStripMenuItem.Checked = true;
            richTextBox1.CharOffset(1);
        }

        // 下付き文字
        private void 下付BToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This mirrors the superscript handler: superscript is cleared first, and offset 2
            // applies subscript.
            上付PToolStripMenuItem.Checked = false;
            if (下付BToolStripMenuItem.Checked)
            {
                下付BToolStripMenuItem.Checked = false;
                richTextBox1.CharOffset(0);
                return;
            }
            下付BToolStripMenuItem.Checked = true;
            richTextBox1.CharOffset(2);
        }

        //** メニュー＞編集＞検索語 or 関連語 **

        // 切り取る
        private void 行切取TToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // List 0 is used when tabPage7 is selected and list 1 for any other tab, including
            // tabs that are not keyword tabs.
            int n = tabControl1.SelectedTab == tabPage7 ? 0 : 1;
            // The false flag tells this cut apart from the delete item below, which passes true.
            listView2.RemoveLine(n, false);
        }

        // 貼り付ける
        private void 行貼付PToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int n = tabControl1.SelectedTab == tabPage7 ? 0 : 1;
            listView2.PasteLine(n);
        }

        // 削除
        private void 行削除DToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int n = tabControl1.SelectedTab == tabPage7 ? 0 : 1;
            listView2.RemoveLine(n, true);
        }

        // 行を挿入
        private void 行挿入IToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int n = tabControl1.SelectedTab == tabPage7 ? 0 : 1;
            listView2.InsertLine(n);
        }

        // メニュー＞表示
        private void 表示VToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toolbar items and View-menu items are both refreshed for the selected tab each time
            // the View menu is clicked.
            SetToolbarItems(tabControl1.SelectedTab);
            SetMenuViewItems(tabControl1.SelectedTab);
        }

        // メニューバーの表示/非表示
        private void メニュバーMToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string str;
            // The new label is picked from the state before toggling: a visible bar gets the Show
            // label because it is about to be hidden.
            if (menuStrip1.Visible)
            {
                str = (org_lang == 1) ? "Show &Menubar" : "メニュバーの表示(&M)";
            }
            else
            {
                str = (org_lang == 1) ? "Hide &Menubar" : "メニュバーの非表示(&M)";
            }
            menuStrip1.Visible = !menuStrip1.Visible;
            メニュバーMToolStripMenuItem.Text = str;
            // The client layout is recomputed after the visibility change, because the menu bar's
            // height enters it.
            ResizeClientSize();
        }

        // ツールバーの表示/非表示
        private void ツールバー表示TToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string str;
            if (toolStrip1.Visible)
            {
                // Same pattern as the menu bar: the label is chosen before the toggle, and the
                // layout is resized afterwards.
                str = (org_lang == 1) ? "Show &Toolbar" : "ツールバーの表示(&T)";
            }
            else
            {
                str = (org_lang == 1) ? "Hide &Toolbar" : "ツールバーの非表示(&T)";
            }
            toolStrip1.Visible = !toolStrip1.Visible;
            ツールバー表示TToolStripMenuItem.Text = str;
            ResizeClientSize();
        }

        // アイコン表示
        private void アイコン表示IToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The style codes are 0 for icons, 1 for text and 2 for both. Each style handler calls
            // SetToolbarStyle before DisplayToolbarStyle.
            toolstyle = 0;
            SetToolbarStyle();
            DisplayToolbarStyle();
        }

        // テキスト表示
        private void テキスト表示XToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolstyle = 1;
            SetToolbarStyle();
            DisplayToolbarStyle();
        }

        // 両方表示
        private void 両方表示BToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clicking Both while style 2 is already active cycles bothmode through 0, 1, 2 and
            // back to 0; for example, 2 becomes 3 and the modulo turns it into 0. Coming from
            // another style, the click only switches to 2 and keeps the earlier bothmode.
            if (toolstyle == 2)
            {
                bothmode++;
                bothmode %= 3;
            }
            else
            {
                toolstyle = 2;
            }
            SetToolbarStyle();
            DisplayToolbarStyle();
        }

        // ステータスバーの表示/非表示
        private void ステータスバーSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string str;
            if (statusStrip1.Visible)
            {
                // Same label-before-toggle pattern as the other bars, followed by a layout resize.
                str = (org_lang == 1) ? "Show &Statusbar" : "ステータスバーの表示(&S)";
            }
            else
            {
                str = (org_lang == 1) ? "Hide &Statusbar" : "ステータスバーの非表示(&S)";
            }
            statusStrip1.Visible = !statusStrip1.Visible;
            ステータスバーSToolStripMenuItem.Text = str;
            ResizeClientSize();
        }

        // メニュー＞表示＞ルートフォルダ
        // ディレクトリツリーのルートノードを表示/非表示する
        private void ルートノードNToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 1 - nodestyle flips 0 to 1 and 1 to 0, provided the field holds one of those two
            // values.
            nodestyle = 1 - nodestyle;
            ToggleTreeCtrl(1);

            // 一時的にリストを空にしてから再表示
            listView1.ClearCurrentItems();
            // The tree is rebuilt using the file total for the current filemode. After that,
            // narrowing and adding to the list are disabled.
            treeView1.ChangeView(true, totalfiles[filemode]);
            フォルダ絞込みFToolStripMenuItem.Enabled = false;
            リストの追加AToolStripMenuItem.Enabled = false;
        }

        // ディレクトリツリーのルートラインを表示する
        private void ルートラインLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // rootline flips between 0 and 1 in the same way as nodestyle.
            rootline = 1 - rootline;
            ToggleRootLines(0);
        }

        // ツリープロパティを表示する
        private void ツリープロパティPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // form2 is hidden when it is visible. Otherwise it is shown, brought to the front and
            // given a visible propertyGrid0. ToggleTreeCtrl(2) runs in both cases.
            if (form2.Visible)
            {
                form2.Visible = false;
            }
            else
            {
                form2.Show();
                form2.BringToFront();
                propertyGrid0.Visible = true;
            }
            ToggleTreeCtrl(2);
        }

        // 分割解除
        private void ウィンドウWToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UnSplit();
        }

        // 上のフォルダ
        private void フォルダ表示UToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpperDir();
        }

        // メニュー＞表示＞格子目フォルダ
        // 詳細
        private void 詳細DToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The view-type items act as a radio group: all are unchecked, this one is checked,
            // and then the list is rebuilt in the chosen View.
            UncheckViewTypeItems();
            詳細DToolStripMenuItem.Checked = true;
            listView1.RecreateFileList(View.Details);
        }

        // 並べて表示
        private void 並べて表示SToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UncheckViewTypeItems();
            並べて表示SToolStripMenuItem.Checked = true;
            listView1.RecreateFileList(View.Tile);
        }

        // アイコン
        private void アイコンNToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UncheckViewTypeItems();
            アイコンNToolStripMenuItem.Checked = true;
            listView1.RecreateFileList(View.SmallIcon);
        }

        // 一覧
        private void 一覧LToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UncheckViewTypeItems();
            一覧LToolStripMenuItem.Checked = true;
            listView1.RecreateFileList(View.List);
        }

        // 縮小版
        private void 縮小版HToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UncheckViewTypeItems();
            縮小版HToolStripMenuItem.Checked = true;
            // The thumbnail item uses View.LargeIcon.
            listView1.RecreateFileList(View.LargeIcon);
        }

        //** メニュー>表示>>> **

        // 名前
        private void 名前NToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The sort items are another radio group. Column codes 0 to 5 stand for name, size,
            // type, modified, created and accessed, and every menu sort passes false as the second
            // argument.
            UncheckViewSortItems();
            名前NToolStripMenuItem.Checked = true;
            listView1.SortFileList(0, false);
        }

        // サイズ
        private void サイズSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UncheckViewSortItems();
            サイズSToolStripMenuItem.Checked = true;
            listView1.SortFileList(1, false);
        }

        // 種類
        private void 種類TToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UncheckViewSortItems();
            種類TToolStripMenuItem.Checked = true;
            listView1.SortFileList(2, false);
        }

        // 更新日時
        private void 更新日時MToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UncheckViewSortItems();
            更新日時MToolStripMenuItem.Checked = true;
            listView1.SortFileList(3, false);
        }

        // 作成日時
        private void 作成日時CToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UncheckViewSortItems();
            作成日時CToolStripMenuItem.Checked = true;
            listView1.SortFileList(4, false);
        }

        // アクセス日時
        private void アクセス日時AToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UncheckViewSortItems();
            アクセス日時AToolStripMenuItem.Checked = true;
            listView1.SortFileList(5, false);
        }

        // プロパティウィンドウを表示する
        private void プロパティPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Code 2 is passed together with the selected tab.
            TogglePropertyGrid(2, tabControl1.SelectedTab);
        }

        // 背景を指定する
        private void 背景KToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowBkgImageDlg();
        }

        // 1枚目
        private void トップページTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Page jumps act only on tabPage6; ShowInfo 2 is used for the first page and 3 for the
            // last.
            if (tabControl1.SelectedTab == tabPage6)
            {
                webBrowser1.ShowInfo(2);
            }
        }

        // 最終ページ
        private void 最終ページJToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tabPage6)
            {
                webBrowser1.ShowInfo(3);
            }
        }

        // 戻る
        private void 戻るBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // On tabPage6 and tabPage3 this goes back a page. On tabPage5 it calls
            // CancelMoveShape(0), and the Forward item uses 1. Other tabs ignore the click.
            if (tabControl1.SelectedTab == tabPage6 || tabControl1.SelectedTab == tabPage3)
            {
                BackPage();
                return;
            }
            if (tabControl1.SelectedTab == tabPage5)
            {
                pictureBox1.CancelMoveShape(0);
            }
        }

        // 進む
        private void 進むAToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tabPage6 || tabControl1.SelectedTab == tabPage3)
            {
                AdvancePage();
                return;
            }
            if (tabControl1.SelectedTab == tabPage5)
            {
                pictureBox1.CancelMoveShape(1);
            }
        }

        // 画像を拡大する
        private void 画像拡大IToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Zoom code 1 zooms in, -1 zooms out and 0 returns to actual size.
            pictureBox1.ZoomImage(1);
        }

        // 画像を縮小する
        private void 画像縮小OToolStripMenuItem_Click(object sender, EventArgs e)
        {
            pictureBox1.ZoomImage(-1);
        }

        // 画像を等倍に戻す
        private void 画像等倍AToolStripMenuItem_Click(object sender, EventArgs e)
        {
            pictureBox1.ZoomImage(0);
        }

        // 画像サイズ/位置を指定する
        private void 画像サイズ位置IToolStripMenuItem_Click(object sender, EventArgs e)
        {
            pictureBox1.ChangeImageSize();
        }

        // メニュー＞表示＞検索語
        // 検索語
        private void キーワードKToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TabPage sel = tabControl1.SelectedTab;
            // When the selected keyword list is empty, its own update, save and correlation items
            // are disabled. The shared correlation item is disabled only when the other list is
            // empty as well. This handler never re-enables anything.
            if (sel == tabPage7 && listView2.Items.Count < 1)
            {
                検索語更新UToolStripMenuItem.Enabled = false;
                検索語保存SToolStripMenuItem.Enabled = false;
                検索相関図SToolStripMenuItem.Enabled = false;
                if (listView3.Items.Count < 1)
                {
                    相関図の表示GToolStripMenuItem.Enabled = false;
                    return;
                }
            }
            else if (sel == tabPage8 && listView3.Items.Count < 1)
            {
                関連語更新YToolStripMenuItem.Enabled = false;
                関連語保存XToolStripMenuItem.Enabled = false;
                関連相関図RToolStripMenuItem.Enabled = false;
                if (listView2.Items.Count < 1)
                {
                    相関図の表示GToolStripMenuItem.Enabled = false;
                    return;
                }
            }
        }

        // 検索語一覧を作成する
        private void 検索語抽出GToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // When SaveList(0) returns 2, extraction is abandoned before any check mark changes.
            if (SaveList(0) == 2)
            {
                return;
            }

            UncheckKwdListItems();
            検索語抽出GToolStripMenuItem.Checked = true;

            // The new dialog is stored in the numericDlg field and replaces any earlier instance.
            numericDlg = new NumericDlg(this);
            numericDlg.ShowDialog();
        }

        // 検索語を新規に読み込む
        private void 新規読込NToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The keyword items form another check group. Loading checks both the Load parent and
            // its sub-item. ImportKwd code 0 is a new load, 1 an added load and 2 loads related
            // words.
            UncheckKwdListItems();
            検索語読込LToolStripMenuItem.Checked = true;
            新規読込NToolStripMenuItem.Checked = true;
            listView2.ImportKwd(0);
        }

        // 検索語を追加読込する
        private void 追加読込MToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UncheckKwdListItems();
            検索語読込LToolStripMenuItem.Checked = true;
            追加読込MToolStripMenuItem.Checked = true;
            listView2.ImportKwd(1);
        }

        // 検索語をキー入力で更新する
        private void 検索語更新UToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UncheckKwdListItems();
            検索語更新UToolStripMenuItem.Checked = true;
            // UpdateKwd 0 is used for search words and 1 for related words.
            listView2.UpdateKwd(0);
        }

        // 検索語を保存する
        private void 検索語保存SToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UncheckKwdListItems();
            検索語保存SToolStripMenuItem.Checked = true;
            // The search-word tab (7) is selected before list 0 is exported; the related-word save
            // selects tab 8 for list 1.
            SelectTabControl(7);
            listView2.StartExportKwd(0);
        }

        // 関連語
        // 関連語を読み込む
        private void 関連語読込IToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UncheckKwdListItems();
            関連語読込IToolStripMenuItem.Checked = true;
            listView2.ImportKwd(2);
        }

        // 関連語をキー入力で更新する
        private void 関連語更新YToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UncheckKwdListItems();
            関連語更新YToolStripMenuItem.Checked = true;
            listView2.UpdateKwd(1);
        }

        // 関連語を保存する
        private void 関連語保存XToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UncheckKwdListItems();
            関連語保存XToolStripMenuItem.Checked = true;
            SelectTabControl(8);
            listView2.StartExportKwd(1);
        }

        // 重複語の削除
        private void 重複削除DToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UncheckKwdListItems();
            重複削除DToolStripMenuItem.Checked = true;
            // Removing duplicates joins the same check group as the other keyword items.
            listView2.DeleteDupKwd();
        }

        // メニュー＞表示＞相関図
        // 検索語の相関図を表示する
        private void 検索相関図SToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Correlation code 0 is used for search words and 1 for related words. The
            // context-menu item picks the code from the selected tab.
            GetCorrelations(0);
        }

        // 関連語の相関図を表示する
        private void 関連相関図RToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GetCorrelations(1);
        }

        // 相関図を保存する
        private void 相関図保存KToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UncheckCorrelItems();
            相関図保存KToolStripMenuItem.Checked = true;
            // ExportNetwork 0 saves the diagram, while the image-save item passes 1.
            pictureBox1.ExportNetwork(0);
        }

        // 相関図を読み込む
        private void 相関図読込LToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UncheckCorrelItems();
            相関図読込LToolStripMenuItem.Checked = true;
            pictureBox1.LoadNetwork();
        }

        // デモ1
        private void デモ1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UncheckCorrelItems();
            // A demo checks both the parent demo item and the chosen demo, then passes 0 or 1 to
            // DemoNetwork.
            相関図デモDToolStripMenuItem.Checked = true;
            デモ1ToolStripMenuItem.Checked = true;
            pictureBox1.DemoNetwork(0);
        }

        // デモ2
        private void デモ2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UncheckCorrelItems();
            相関図デモDToolStripMenuItem.Checked = true;
            デモ2ToolStripMenuItem.Checked = true;
            pictureBox1.DemoNetwork(1);
        }

        // 相関図算出パラメータ
        private void 相関パラメータPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UncheckCorrelItems();
            相関パラメータPToolStripMenuItem.Checked = true;
            // The parameter dialog is modal and receives this form.
            CorrelDlg correlDlg = new CorrelDlg(this);
            correlDlg.ShowDialog();
        }

        // 相関図の色を設定する
        private void 相関図の色IToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Unlike the other correlation items, this one clears the group without checking
            // itself.
            UncheckCorrelItems();
            pictureBox1.ChangeItemColor();
        }

        // 画像をコピーする
        private void 画像コピーCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UncheckCorrelItems();
            画像コピーCToolStripMenuItem.Checked = true;
            pictureBox1.CopyImage();
        }

        // 画像を保存する
        private void 画像保存EToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UncheckCorrelItems();
            画像保存EToolStripMenuItem.Checked = true;
            pictureBox1.ExportNetwork(1);
        }

        //** メニュー>ウィンドウ>>> **

        // オプション
        private void オプションOToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The options dialog is modal and is given this form.
            OptionDlg optDlg = new OptionDlg(this);
            optDlg.ShowDialog();
        }

        // メニュー＞ヘルプ＞＞＞
        // CatchFileチュートリアル
        private void CatchFileCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string text = (org_lang == 1) ? "CatchFileII_en.chm" : "CatchFileII.chm";
            string path = GetFolderWithSep(workDir) + text;
            Help.ShowHelp(this, "file://" + path, HelpNavigator.TableOfContents);
        }

        // 検索入力方法
        private void 検索入力方法NToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The HTML tab is selected first. The help page chosen by org_lang is then written
            // into the address combo and loaded into webBrowser2.
            tabControl1.SelectTab(tabPage3);
            string str = (org_lang == 1) ? GetFolderWithSep(workDir) + "NMZ.body_en.htm" : GetFolderWithSep(workDir) + "NMZ.body.htm";

            RemoveDummy(); // ダミーが存在していたら除去

            webCombobox0.Text = str;
            webBrowser2.LoadPage(str);
        }

        // バージョン情報
        private void バージョンAToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // GetOperatingSystem runs before the About dialog opens. After the dialog closes,
            // status label 1 is emptied.
            GetOperatingSystem();
            AboutDlg about = new AboutDlg();
            about.ShowDialog();
            SetStripStatusLabel(1, "");
        }

        // メニュー＞ポップアップメニュー編集＞>>>
        // ツリービューのルートを開く
        private void 開くOToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            treeView1.FileOpen();
        }

        // ツリーのルートを変更する
        private void 名前変更MToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The popup rename of the tree root is allowed only when searchmode is 1.
            if (searchmode != 1)
            {
                return;
            }
            treeView1.BeginLabelEdit();
        }

        // リストビューファイルを開く
        private void 開くOToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            listView1.OpenFile();
        }

        // 選択項目の名前を変更する
        private void 変更MToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // The same searchmode 1 rule applies to renaming list items from the popup.
            if (searchmode != 1)
            {
                return;
            }
            listView1.BeginLabelEdit();
        }

        // 選択ファイルをコピーする
        private void コピーCToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            listView1.SelectCopyFile();
        }

        // カレントフォルダにファイルを貼り付けする
        private void 貼付PToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // PasteFile is called with code 1 for pasting into the current folder.
            PasteFile(1);
        }

        // ごみ箱に入れる
        private void ごみ箱RToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // In the popup, RemoveFile 0 sends files to the recycle bin and 1 deletes them
            // outright.
            listView1.RemoveFile(0);
        }

        // 通常削除を行う
        private void 削除RToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            listView1.RemoveFile(1);
        }

        // 色設定のダイアログボックスを開く
        private void 相関図の色IToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            // This popup color item leaves the correlation check marks untouched.
            pictureBox1.ChangeItemColor();
        }

        // 検索語表示の元に戻す
        private void 元に戻すUToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            // Each popup keyword item chooses list 0 when tabPage7 is selected and list 1
            // otherwise.
            int n = tabControl1.SelectedTab == tabPage7 ? 0 : 1;
            listView2.UndoLine(n);
        }

        // 検索語を変更する場合の編集画面を表示する
        private void 変更MToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            int n = tabControl1.SelectedTab == tabPage7 ? 0 : 1;
            listView2.EditKwd(n);
        }

        // 選択した項目をクリップボードにコピーする
        private void コピーCToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            int n = tabControl1.SelectedTab == tabPage7 ? 0 : 1;
            listView2.CopyLine(n);
        }

        // すべての項目を選択する
        private void すべて選択AToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            int n = tabControl1.SelectedTab == tabPage7 ? 0 : 1;
            listView2.SelectAll(n);
        }

        // 検索語の相関図を表示する
        private void 相関図表示GToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            int n = tabControl1.SelectedTab == tabPage7 ? 0 : 1;
            GetCorrelations(n);
        }

        // キー入力コンボボックスをフル検索する
        private void toolStripComboBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            // リターンキーが入力されたら
            if (e.KeyChar == 0xd)
            {
                // KeyChar 0xd is the carriage return that Enter produces, so Enter runs the same
                // full-text search as toolStripButton28.
                SearchFullText();
            }
        }

        // 切取
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            TabPage sel = tabControl1.SelectedTab;
            // The toolbar cut uses OnCut on tabPage2, tabPage4 and tabPage5, and performs a line
            // cut on the keyword tabs. Unlike toolbar paste, it does nothing on the file tab.
            if (sel == tabPage2 || sel == tabPage4 || sel == tabPage5)
            {
                OnCut();
            }
            else if (sel == tabPage7 || sel == tabPage8)
            {
                int n = sel == tabPage7 ? 0 : 1;
                listView2.RemoveLine(n, false);
            }
        }

        // 貼付
        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            TabPage sel = tabControl1.SelectedTab;
            // The toolbar paste also covers the file tab, which the toolbar cut does not.
            if (sel == tabPage1 || sel == tabPage2 || sel == tabPage4 || sel == tabPage5)
            {
                OnPaste();
            }
            else if (sel == tabPage7 || sel == tabPage8)
            {
                int n = sel == tabPage7 ? 0 : 1;
                listView2.PasteLine(n);
            }
        }

        // 戻る
        private void toolStripButton16_Click(object sender, EventArgs e)
        {
            // The toolbar Back button also removes indent (ChangeIndent 1) on the text tab
            // tabPage4, which the menu Back item does not do.
            if (tabControl1.SelectedTab == tabPage6 || tabControl1.SelectedTab == tabPage3)
            {
                BackPage();
                return;
            }
            if (tabControl1.SelectedTab == tabPage4)
            {
                richTextBox1.ChangeIndent(1);
                return;
            }
            if (tabControl1.SelectedTab == tabPage5)
            {
                pictureBox1.CancelMoveShape(0);
            }
        }

        // 進む
        private void toolStripButton17_Click(object sender, EventArgs e)
        {
            // The toolbar Forward button mirrors Back: AdvancePage on tabPage6 or tabPage3, an
            // indent (ChangeIndent 0) on tabPage4, and CancelMoveShape(1) on tabPage5.
            if (tabControl1.SelectedTab == tabPage6 || tabControl1.SelectedTab == tabPage3)
            {
                AdvancePage();
                return;
            }
            if (tabControl1.SelectedTab == tabPage4)
            {
                richTextBox1.ChangeIndent(0);
                return;
            }
            if (tabControl1.SelectedTab == tabPage5)
            {
                pictureBox1.CancelMoveShape(1);
            }
        }

        // 日時表示の切替
        private void toolStripButton27_Click(object sender, EventArgs e)
        {
            // dateTimeMode cycles 0, 1, 2, 3 and back to 0.
            dateTimeMode = dateTimeMode < 3 ? dateTimeMode + 1 : 0;
            // Any nonzero mode starts timer1 at one second if it is not already running, and the
            // tick handler then lines it up with minute boundaries. Mode 0 stops the timer.
            if (dateTimeMode > 0)
            {
                if (!timer1.Enabled)
                {
                    timer1.Interval = 1000;
                    timer1.Enabled = true;
                }
            }
            else
            {
                timer1.Enabled = false;
            }
            ShowDateTime();
            SetClockTip();
        }

        // キーワード入力で全文検索
        private void toolStripButton28_Click(object sender, EventArgs e)
        {
            SearchFullText();
        }

        // 印刷
        private void printDocument1_BeginPrint(object sender, PrintEventArgs e)
        {
            // Both counters are reset, so each print job starts at text offset 0 and numbers its
            // pages from 1.
            linecount = printPage = 0;
        }

        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            // A fresh print control is built for every page and loaded with the whole text. Print
            // then resumes from the character offset left by the previous page.
            RichTextBoxPrintCtrl.RichTextBoxPrintCtrl richTextBoxPrintCtrl = new RichTextBoxPrintCtrl.RichTextBoxPrintCtrl();

            // The plain text is copied, not the Rtf: Mono writes characters above U+00FF wrongly
            // into Rtf, and the print control draws plain text only.
            richTextBoxPrintCtrl.Text = richTextBox1.Text;
            // Print draws from offset linecount up to TextLength and returns the offset where this
            // page stopped. For example, if a 5000-character text fits 2000 characters on page
            // one, linecount becomes 2000 and page two starts there.
            linecount = richTextBoxPrintCtrl.Print(linecount, richTextBoxPrintCtrl.TextLength, e);
            printPage++;

            // The page number is measured in the label font so that its box can be placed against
            // the right margin.
            string pagenum = string.Format("{0}", printPage);
            Font myFont = new Font("MS UI Gothic", 9);
            SizeF SF = e.Graphics.MeasureString(pagenum, myFont);

            // In landscape the paper's height is the printed width, so it is used instead. The box
            // ends rightMargin from that edge and sits one text height below the top. For example,
            // a width of 827, rightMargin 50 and a label 10 wide give x = 767.
            float pagewidth = landScape ? paperSize.Height : paperSize.Width;
            RectangleF RF = new RectangleF(pagewidth - rightMargin - SF.Width, SF.Height, SF.Width, SF.Height);

            // Clipping to the box keeps the number's drawing inside that rectangle.
            e.Graphics.Clip = new Region(RF);
            e.Graphics.DrawString(pagenum, myFont, Brushes.Black, RF);
            // The print system may hand this Graphics to the next page, whose text must not be clipped.
            e.Graphics.ResetClip();

            // Printing continues while the offset reached is still short of the editor's text
            // length. The print control holds a copy of the same text, so the two lengths are
            // compared directly.
            if (linecount < richTextBox1.TextLength)
            {
                e.HasMorePages = true; // 印刷継続
            }
            else
            {
                e.HasMorePages = false; // 印刷終了
                // After the last page the print control's text is cleared.
                richTextBoxPrintCtrl.Clear();
            }
        }

        // 時計表示を更新し、次の分の境目に合わせて間隔を調整する
        private void timer1_Tick(object sender, EventArgs e)
        {
            ShowDateTime();
            // The seconds are read as the two characters after the last colon of the current
            // culture's time string, which requires a format where the seconds follow the final
            // colon.
            string str = System.DateTime.Now.ToString();
            string currsec = str.Substring(str.LastIndexOf(':') + 1, 2);

            // At second 00 the interval settles at one minute. Otherwise it becomes the time left
            // in the current minute; at second 45, for example, it is 1000 × 15 = 15000 ms, so the
            // next tick lands on the minute.
            if (currsec.Equals("00"))
            {
                if (timer1.Interval != 60000)
                {
                    timer1.Interval = 60000;
                }
            }
            else
            {
                timer1.Interval = 1000 * (60 - int.Parse(currsec));
            }
        }

        // 後処理
        private void timer2_Tick(object sender, System.EventArgs e)
        {
            // timermode2 selects the follow-up step. Code 1 starts the file-search thread and 2
            // the NMZ-open thread, both with argument 0, and 3 calls progDelegate through Invoke
            // with argument 1. Other values do nothing, and this handler does not stop the timer.
            switch (timermode2)
            {
                case 1:
                    StartSearchFileThread(0);
                    break;

                case 2:
                    StartOpenNmzThread(0);
                    break;

                case 3:
                    object[] param = new object[] { 1 };
                    this.Invoke(progDelegate, param);
                    break;
            }
        }
    }
}
