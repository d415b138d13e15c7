/*
 * Keeps Form1's menu bar, context menus and toolbar buttons in step with the current tab,
 * selection and mode by setting Enabled and Checked flags. Most methods follow one pattern: a
 * group of items is first forced off, then individual items are switched back on from the live
 * state of the controls (listView1 to listView3, richTextBox1 and richTextBox2, pictureBox1, the
 * two web browsers, the clipboard) and from form fields such as searchmode, filemode, editHex and
 * text_FindDlg. ResetContextMenuItems is the shared reset step: SetContextMenuItems3,
 * SetTreeviewMenu and SetMenuFileItems call it before enabling anything. contextMenuStrip3 is
 * shared by three views, and SetContextMenuItems3 adds or removes items from it before resetting.
 * ChangeEncode also re-reads the open text under a new character encoding.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using ShellFileOperation;
using SusieCSharp;
using RichTextBoxPrintCtrl;
using IWshRuntimeLibrary;

namespace CatchFileII
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Recomputes the View menu for the given tab page. Every view-related item is first
        /// disabled, with Properties as the one item that starts enabled, and then the branch for
        /// that page enables what its control currently supports. 重複削除D and the two print items are
        /// not in the opening list and are only switched on in this method, so they keep whatever
        /// state earlier calls left them in.
        /// </summary>
        public void SetMenuViewItems(TabPage page)
        {
            フォルダ表示UToolStripMenuItem.Enabled = false;
            詳細DToolStripMenuItem.Enabled = false;
            並べて表示SToolStripMenuItem.Enabled = false;
            アイコンNToolStripMenuItem.Enabled = false;
            一覧LToolStripMenuItem.Enabled = false;
            縮小版HToolStripMenuItem.Enabled = false;
            アイコンの整列IToolStripMenuItem.Enabled = false;
            プロパティPToolStripMenuItem.Enabled = true;
            背景KToolStripMenuItem.Enabled = false;
            トップページJToolStripMenuItem.Enabled = false;
            最終ページGToolStripMenuItem.Enabled = false;
            戻るBToolStripMenuItem.Enabled = false;
            進むAToolStripMenuItem.Enabled = false;
            画像拡大IToolStripMenuItem.Enabled = false;
            画像縮小OToolStripMenuItem.Enabled = false;
            画像等倍AToolStripMenuItem.Enabled = false;
            画像サイズ位置IToolStripMenuItem.Enabled = false;

            // File list page: the view-style items are always available here. Folder display needs
            // a current folder, and the background item needs a background image on the list.
            if (page == tabPage1)
            {
                詳細DToolStripMenuItem.Enabled = true;
                並べて表示SToolStripMenuItem.Enabled = true;
                アイコンNToolStripMenuItem.Enabled = true;
                一覧LToolStripMenuItem.Enabled = true;
                縮小版HToolStripMenuItem.Enabled = true;
                アイコンの整列IToolStripMenuItem.Enabled = true;

                if (currentDir != string.Empty)
                    フォルダ表示UToolStripMenuItem.Enabled = true;

                if (listView1.BackgroundImage != null)
                    背景KToolStripMenuItem.Enabled = true;

            }
            else if (page == tabPage3)
            {
                // Back and forward follow webBrowser2's own navigation history.
                if (webBrowser2.CanGoBack)
                    戻るBToolStripMenuItem.Enabled = true;
                if(webBrowser2.CanGoForward)
                    進むAToolStripMenuItem.Enabled = true;
            }
            else if (page == tabPage4)
            {
                // Properties is turned off again while text_FindDlg is set.
                if (text_FindDlg == true)
                    プロパティPToolStripMenuItem.Enabled = false;
            }
            else if (page == tabPage5)
            {
                if (pictureBox1.BackgroundImage != null)
                    背景KToolStripMenuItem.Enabled = true;
                // Without a valid image the method returns here, so the zoom items, the navigation
                // items and the print items at the end of the method are left unchanged.
                if (!pictureBox1.IsImageOk())
                    return;

                // The zoom items need more displayed entries than GetNetworkNum reports. For
                // example, 5 displayed and 3 network enables them, while 3 and 3 leaves them off.
                if (pictureBox1.GetDisplayListCount() > pictureBox1.GetNetworkNum())
                {
                    画像拡大IToolStripMenuItem.Enabled = true;
                    画像縮小OToolStripMenuItem.Enabled = true;
                    画像等倍AToolStripMenuItem.Enabled = true;
                    画像サイズ位置IToolStripMenuItem.Enabled = true;
                }
                // Back needs a move count above 0, and forward needs a move count below the last
                // trace position. With 4 trace entries, a move count of 0 enables only forward and
                // a move count of 3 enables only back.
                if (pictureBox1.GetMoveTraceCount() > 0)
                {
                    if (pictureBox1.GetMoveCount() > 0)
                        戻るBToolStripMenuItem.Enabled = true; ;
                    if (pictureBox1.GetMoveCount() < pictureBox1.GetMoveTraceCount()-1)
                        進むAToolStripMenuItem.Enabled = true;
                }
            }
            else if (page == tabPage6)
            {
                // Any exception raised while reading the browser document is swallowed, which
                // leaves the page navigation items disabled.
                try
                {
                    if (webBrowser1.DocumentText != null && webBrowser1.DocumentText != string.Empty)
                    {
                        // First page and back are enabled when the current page is past page 0.
                        // Last page and forward are enabled when the current page is below
                        // GetMaxPage.
                        if (webBrowser1.GetCurrentPage() > 0)
                        {
                            トップページJToolStripMenuItem.Enabled = true;
                            戻るBToolStripMenuItem.Enabled = true;
                        }
                        if (webBrowser1.GetCurrentPage() < webBrowser1.GetMaxPage())
                        {
                            最終ページGToolStripMenuItem.Enabled = true;
                            進むAToolStripMenuItem.Enabled = true;
                        }
                    }
                }
                catch (Exception e) { }
            }
            else if (page == tabPage7 || page == tabPage8)
            {
                // Index 0 stands for tabPage7 and 1 for tabPage8. The same index selects which
                // keyword list is read from listView2.
                int index = (page == tabPage7) ? 0 : 1;

                // The threshold equals the index: list 0 needs at least one entry and list 1 needs
                // at least two. For example, a count of 1 enables duplicate removal on tabPage7
                // but not on tabPage8.
                if (listView2.GetKwdListMap(index).Count > index)
                {
                    重複削除DToolStripMenuItem.Enabled = true;
                }
                // view picks the list behind the selected page so its background image can be
                // checked.
                ListView view = new ListView();
                if (page == tabPage7)
                    view = listView2;
                else if (page == tabPage8)
                    view = listView3;

                if (view.BackgroundImage != null)
                    背景KToolStripMenuItem.Enabled = true;
            }

            // Printing is offered on every page except the file list and the two keyword pages.
            if (page != tabPage1 && page != tabPage7 && page != tabPage8)
            {
                印刷PToolStripMenuItem.Enabled = true;
                印刷プレビューVToolStripMenuItem.Enabled = true;
            }
            
        }

        /// <summary>
        /// Disables the main-menu items of the file, search, keyword-list and correlation groups in
        /// one pass. Nothing is re-enabled here, so callers must switch items back on afterwards.
        /// </summary>
        public void ResetMenuItems()
        {
            新規作成NToolStripMenuItem.Enabled = false;
            開くOToolStripMenuItem.Enabled = false;
            上書保存SToolStripMenuItem.Enabled = false;
            保存AToolStripMenuItem.Enabled = false;
            名前変更MToolStripMenuItem.Enabled = false;
            コピーYToolStripMenuItem.Enabled = false;
            貼付TToolStripMenuItem.Enabled = false;
            ごみ箱DToolStripMenuItem.Enabled = false;
            削除RToolStripMenuItem.Enabled = false;
            ショートカットCToolStripMenuItem.Enabled = false;
            実行中止QToolStripMenuItem.Enabled = false;

            全表示EToolStripMenuItem.Enabled = false;
            ヒット表示HToolStripMenuItem.Enabled = false;
            検索名変更RToolStripMenuItem.Enabled = false;
            フォルダ絞込みFToolStripMenuItem.Enabled = false;
            親フォルダBToolStripMenuItem.Enabled = false;
            元親フォルダJToolStripMenuItem.Enabled = false;
            保存形式TToolStripMenuItem.Enabled = false;
            リスト保存SToolStripMenuItem.Enabled = false;
            リスト更新UToolStripMenuItem.Enabled = false;
            検索終了QToolStripMenuItem.Enabled = false;

            検索語抽出GToolStripMenuItem.Enabled = false;
            検索語読込LToolStripMenuItem.Enabled = false;
            新規読込NToolStripMenuItem.Enabled = false;
            追加読込MToolStripMenuItem.Enabled = false;
            検索語更新UToolStripMenuItem.Enabled = false;
            検索語保存SToolStripMenuItem.Enabled = false;
            関連語読込IToolStripMenuItem.Enabled = false;
            関連語更新YToolStripMenuItem.Enabled = false;
            関連語保存XToolStripMenuItem.Enabled = false;
            重複削除DToolStripMenuItem.Enabled = false;

            相関図の表示GToolStripMenuItem.Enabled = false;
            検索相関図SToolStripMenuItem.Enabled = false;
            関連相関図RToolStripMenuItem.Enabled = false;
            相関図保存KToolStripMenuItem.Enabled = false;
            相関パラメータPToolStripMenuItem.Enabled = false;
            相関図の色IToolStripMenuItem.Enabled = false;
            画像コピーCToolStripMenuItem.Enabled = false;
            画像保存EToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// Disables the items of one context menu chosen by index. Index 1 covers the items
        /// suffixed 1, which SetTreeviewMenu uses with contextMenuStrip1. Index 2 covers the
        /// file-list items used by SetMenuFileItems, index 3 covers contextMenuStrip3, and index 4
        /// covers the keyword-list items. Any other index changes nothing.
        /// </summary>
        public void ResetContextMenuItems(int index)
        {
            // The edit items of menu 1 are only reset in searchmode 1; in other modes they keep
            // their previous state.
            if (index == 1 && searchmode == 1)
            {
                新規作成NToolStripMenuItem1.Enabled = false;
                名前変更MToolStripMenuItem1.Enabled = false;
                貼付TToolStripMenuItem1.Enabled = false;
                ショートカットCToolStripMenuItem1.Enabled = false;

                検索名変更RToolStripMenuItem1.Enabled = false;
                フォルダ絞込みFToolStripMenuItem1.Enabled = false;
                親フォルダBToolStripMenuItem1.Enabled = false;
                元親フォルダJToolStripMenuItem1.Enabled = false;
                リストの更新UToolStripMenuItem1.Enabled = false;
                リストの追加AToolStripMenuItem1.Enabled = false;
            }
            if (index == 2)
            {
                if (searchmode == 1)
                {
                    変更MToolStripMenuItem2.Enabled = false;
                    貼付PToolStripMenuItem2.Enabled = false;
                    ごみ箱RToolStripMenuItem2.Enabled = false;
                    削除RToolStripMenuItem2.Enabled = false;
                    ショートカットSToolStripMenuItem2.Enabled = false;
                    すべて選択AToolStripMenuItem2.Enabled = false;
                }

                // Open, copy and background are reset for menu 2 in every mode, not only in
                // searchmode 1.
                開くOToolStripMenuItem2.Enabled = false;
                コピーCToolStripMenuItem2.Enabled = false;
                背景KToolStripMenuItem2.Enabled = false;
            }
            if (index == 3)
            {
                // Properties is the one item this reset turns on rather than off.
                元に戻すUToolStripMenuItem3.Enabled = false;
                やり直しRToolStripMenuItem3.Enabled = false;
                切取TToolStripMenuItem3.Enabled = false;
                コピーCToolStripMenuItem3.Enabled = false;
                貼付PToolStripMenuItem3.Enabled = false;
                削除DToolStripMenuItem3.Enabled = false;
                すべて選択AToolStripMenuItem3.Enabled = false;
                プロパティPToolStripMenuItem3.Enabled = true;
                // SetContextMenuItems3 may have removed the color and background items from
                // contextMenuStrip3, so they are only touched while the strip still contains them.
                if (contextMenuStrip3.Items.Contains(相関図の色IToolStripMenuItem3))
                    相関図の色IToolStripMenuItem3.Enabled = false;
                if (contextMenuStrip3.Items.Contains(背景KToolStripMenuItem3))
                    背景KToolStripMenuItem3.Enabled = false;
            }
            if (index == 4)
            {
                元に戻すUToolStripMenuItem4.Enabled = false;
                変更MToolStripMenuItem4.Enabled = false;
                コピーCToolStripMenuItem4.Enabled = false;
                行切取TToolStripMenuItem4.Enabled = false;
                行貼付PToolStripMenuItem4.Enabled = false;
                行削除DToolStripMenuItem4.Enabled = false;
                行挿入IToolStripMenuItem4.Enabled = false;
                すべて選択AToolStripMenuItem4.Enabled = false;
                相関図表示GToolStripMenuItem4.Enabled = false;
                背景KToolStripMenuItem4.Enabled = false;

                // Only in searchmode 2 does this branch go on to re-enable items from the keyword
                // list of the selected tab.
                if (searchmode != 2)
                    return;

                // If neither keyword tab is selected, view stays a fresh ListView with no
                // background image, and index2 stays 0.
                ListView view = new ListView();
                int index2 = 0;
                if (tabControl1.SelectedTab == tabPage7)
                {
                    view = listView2;
                    index2 = 0;
                }
                else if (tabControl1.SelectedTab == tabPage8)
                {
                    view = listView3;
                    index2 = 1;
                }
                // Same threshold as in SetMenuViewItems: the count of the chosen keyword list must
                // exceed index2.
                if (listView2.GetKwdListMap(index2).Count > index2)
                {
                    すべて選択AToolStripMenuItem4.Enabled = true;
                    相関図表示GToolStripMenuItem4.Enabled = true;
                }
                // Undo is offered while the deleted-keyword list for that tab has entries.
                if (listView2.GetDelKwdList(index2).Count > 0)
                    元に戻すUToolStripMenuItem4.Enabled = true;

                if (view.BackgroundImage != null)
                    背景KToolStripMenuItem4.Enabled = true;
            }
        }

        /// <summary>
        /// Rebuilds contextMenuStrip3 for whichever control is using it: flags 0 for richTextBox2,
        /// 1 for richTextBox1 and 2 for pictureBox1. Membership of the separator, properties,
        /// background and color items is changed first. ResetContextMenuItems(3) then disables the
        /// edit items, so only the conditions that follow re-enable them. Other flags values change
        /// nothing.
        /// </summary>
        public void SetContextMenuItems3(int flags)
        {
            // richTextBox2 view: all four extra items are removed.
            if (flags == 0)
            {
                if (contextMenuStrip3.Items.Contains(相関図の色IToolStripMenuItem3))
                    contextMenuStrip3.Items.Remove(相関図の色IToolStripMenuItem3);
                if (contextMenuStrip3.Items.Contains(背景KToolStripMenuItem3))
                    contextMenuStrip3.Items.Remove(背景KToolStripMenuItem3);
                if (contextMenuStrip3.Items.Contains(toolStripSeparator30))
                    contextMenuStrip3.Items.Remove(toolStripSeparator30);
                if (contextMenuStrip3.Items.Contains(プロパティPToolStripMenuItem3))
                    contextMenuStrip3.Items.Remove(プロパティPToolStripMenuItem3);

                ResetContextMenuItems(3);

                // Edit items are only offered when editHex is 1; otherwise the menu stays fully
                // disabled after the reset.
                if (editHex == 1)
                {
                    if (richTextBox2.SelectionLength > 0)
                    {
                        切取TToolStripMenuItem3.Enabled = true;
                        コピーCToolStripMenuItem3.Enabled = true;
                        削除DToolStripMenuItem3.Enabled = true;
                    }
                    // Only text on the clipboard enables paste in this view.
                    if (Clipboard.ContainsText())
                    {
                        貼付PToolStripMenuItem3.Enabled = true;
                    }
                    // Select all needs some text and a selection shorter than the text. For
                    // example, 10 characters with all 10 selected leaves it disabled.
                    if (richTextBox2.TextLength > 0 && richTextBox2.SelectionLength < richTextBox2.TextLength)
                    {
                        すべて選択AToolStripMenuItem3.Enabled = true;
                    }
                }
            }
            else if (flags == 1)
            {
                // Add appends at the end, so the separator is added before properties to place it
                // above that item.
                if (!contextMenuStrip3.Items.Contains(toolStripSeparator30))
                    contextMenuStrip3.Items.Add(toolStripSeparator30);
                if (!contextMenuStrip3.Items.Contains(プロパティPToolStripMenuItem3))
                    contextMenuStrip3.Items.Add(プロパティPToolStripMenuItem3);
                // The color and background items belong only to the image view.
                if (contextMenuStrip3.Items.Contains(相関図の色IToolStripMenuItem3))
                    contextMenuStrip3.Items.Remove(相関図の色IToolStripMenuItem3);
                if (contextMenuStrip3.Items.Contains(背景KToolStripMenuItem3))
                    contextMenuStrip3.Items.Remove(背景KToolStripMenuItem3);

                ResetContextMenuItems(3);

                // Undo and redo are withheld while findAll is set, even if the box could undo or
                // redo.
                if (richTextBox1.CanUndo && findAll == false)
                    元に戻すUToolStripMenuItem3.Enabled = true;
                if (richTextBox1.CanRedo && findAll == false)
                    やり直しRToolStripMenuItem3.Enabled = true;

                if (richTextBox1.SelectionLength > 0)
                {
                    切取TToolStripMenuItem3.Enabled = true;
                    コピーCToolStripMenuItem3.Enabled = true;
                    削除DToolStripMenuItem3.Enabled = true;
                }
                // richTextBox1 accepts either text or an image from the clipboard.
                if (Clipboard.ContainsText() || Clipboard.ContainsImage())
                {
                    貼付PToolStripMenuItem3.Enabled = true;
                }
                if (richTextBox1.TextLength > 0 && richTextBox1.SelectionLength < richTextBox1.TextLength)
                    すべて選択AToolStripMenuItem3.Enabled = true;

                // Matches SetMenuViewItems: Properties is turned off while text_FindDlg is set.
                if (text_FindDlg)
                    プロパティPToolStripMenuItem3.Enabled = false;

            }
            else if (flags == 2)
            {
                // Missing items are appended in the order separator, properties, background,
                // color. When switching from flags 1 the first two already exist, so only
                // background and color are appended after them.
                if (!contextMenuStrip3.Items.Contains(toolStripSeparator30))
                    contextMenuStrip3.Items.Add(toolStripSeparator30);
                if (!contextMenuStrip3.Items.Contains(プロパティPToolStripMenuItem3))
                    contextMenuStrip3.Items.Add(プロパティPToolStripMenuItem3);
                if (!contextMenuStrip3.Items.Contains(背景KToolStripMenuItem3))
                    contextMenuStrip3.Items.Add(背景KToolStripMenuItem3);
                if (!contextMenuStrip3.Items.Contains(相関図の色IToolStripMenuItem3))
                    contextMenuStrip3.Items.Add(相関図の色IToolStripMenuItem3);

                // The reset runs after the items are added, because it only touches the color and
                // background items while contextMenuStrip3 contains them.
                ResetContextMenuItems(3);

                // Undo is available while GetDelImageLabelCount reports removed labels.
                if (pictureBox1.GetDelImageLabelCount() > 0)
                    元に戻すUToolStripMenuItem3.Enabled = true;
                if (pictureBox1.IsImageOk())
                {
                    コピーCToolStripMenuItem3.Enabled = true;
                    削除DToolStripMenuItem3.Enabled = true;
                    すべて選択AToolStripMenuItem3.Enabled = true;

                    // Cut needs more displayed entries than GetNetworkNum, and then either a
                    // network number below 1 or an item number at least equal to it. For example,
                    // with network 3 and 5 displayed, item 4 enables cut and item 2 does not.
                    if (pictureBox1.GetDisplayListCount() > pictureBox1.GetNetworkNum())
                    {
                        if (pictureBox1.GetNetworkNum() < 1 ||
                            pictureBox1.GetItemNum() >= pictureBox1.GetNetworkNum())
                        {
                            切取TToolStripMenuItem3.Enabled = true;
                        }
                    }

                    if (pictureBox1.GetNetworkNum() > 0)
                        相関図の色IToolStripMenuItem3.Enabled = true;
                }
                // The image view accepts only clipboard images for paste.
                if (Clipboard.ContainsImage())
                {
                    貼付PToolStripMenuItem3.Enabled = true;
                }
                if (pictureBox1.BackgroundImage != null)
                    背景KToolStripMenuItem3.Enabled = true;
            }
        }

        /// <summary>
        /// Sets the keyword-list context menu for index 0 (listView2) or 1 (listView3). Undo and
        /// line paste are forced off and line insert is always on. The keyword counts are read
        /// through listView2 for both indices. With any other index, view is a fresh ListView whose
        /// LabelEdit defaults to false.
        /// </summary>
        public void SetContextMenuItems4(int index)
        {
            ListView view = new ListView();
            if (index == 0)
            {
                view = listView2;
            }
            else if (index == 1)
            {
                view = listView3;
            }
            元に戻すUToolStripMenuItem4.Enabled = false;
            行貼付PToolStripMenuItem4.Enabled = false;
            行挿入IToolStripMenuItem4.Enabled = true;

            // Same count-above-index threshold as the other keyword checks. Rename is enabled only
            // when the chosen view allows label editing.
            if (listView2.GetKwdListMap(index).Count > index)
            {
                変更MToolStripMenuItem4.Enabled = view.LabelEdit;
                コピーCToolStripMenuItem4.Enabled = true;
                行切取TToolStripMenuItem4.Enabled = true;
                行削除DToolStripMenuItem4.Enabled = true;
            }
            // Line paste needs deleted lines for that index and CanPasteLine to agree.
            if (listView2.GetDelKwdList(index).Count > 0 &&
                listView2.CanPasteLine(index) == true)
                行貼付PToolStripMenuItem4.Enabled = true;
        }

        /// <summary>
        /// Updates the main menu, contextMenuStrip1 and the toolbar for a click on a tree node;
        /// menu says whether node actions apply. Context menu 1 is reset first and the main items
        /// are computed next. On a right click the context items then copy their main counterparts,
        /// so the main items must be settled before the mirroring at the end.
        /// </summary>
        public void SetTreeviewMenu(bool menu, TreeNode node, MouseButtons button)
        {
            ResetContextMenuItems(1);

            開くOToolStripMenuItem.Enabled = menu;
            コピーYToolStripMenuItem.Enabled = menu;

            開くOToolStripMenuItem1.Enabled = menu;
            コピーYToolStripMenuItem1.Enabled = menu;

            ショートカットCToolStripMenuItem.Enabled = false;
            // The context stop item mirrors the main one, which this method does not change.
            検索終了QToolStripMenuItem1.Enabled = 検索終了QToolStripMenuItem.Enabled;

            // Rename, delete, new, paste and the folder-based items are only handled in searchmode
            // 1.
            if (searchmode == 1)
            {
                // Rename needs both menu and label editing on treeView1.
                名前変更MToolStripMenuItem.Enabled = (treeView1.LabelEdit) ? menu : false;
                ごみ箱DToolStripMenuItem.Enabled = menu;
                削除RToolStripMenuItem.Enabled = menu;
                名前変更MToolStripMenuItem1.Enabled = (treeView1.LabelEdit) ? menu : false;
                ごみ箱DToolStripMenuItem1.Enabled = menu;
                削除RToolStripMenuItem1.Enabled = menu;
                新規作成NToolStripMenuItem.Enabled = false;
                新規作成NToolStripMenuItem1.Enabled = false;

                貼付TToolStripMenuItem.Enabled = false;
                // The node's path decides between the folder branch and the file branch.
                string path = treeView1.SelectedItemPath(node);
                if (Directory.Exists(path))
                {
                    // targetDir records the clicked folder; the other branch clears it.
                    targetDir = path;

                    if (filemode == 0)
                    {
                        新規作成NToolStripMenuItem.Enabled = true;
                        新規作成NToolStripMenuItem1.Enabled = true;
                    }
                    if (Clipboard.ContainsFileDropList())
                    {
                        貼付TToolStripMenuItem.Enabled = true;
                        貼付TToolStripMenuItem1.Enabled = true;
                    }
                    // Narrowing is refused when the path equals searchDir. In that case the
                    // context item stays disabled from the reset; otherwise both items are
                    // enabled.
                    if (path.Equals(searchDir))
                    {
                        フォルダ絞込みFToolStripMenuItem.Enabled = false;
                    }
                    else
                    {
                        フォルダ絞込みFToolStripMenuItem.Enabled = true;
                        フォルダ絞込みFToolStripMenuItem1.Enabled = true;
                    }
                    // List refresh requires nofilelist to be false.
                    if (nofilelist == false)
                        リスト更新UToolStripMenuItem.Enabled = true;

                    // Adding to the list depends on treeView1.IsExpand for the current filemode
                    // and path.
                    if (treeView1.IsExpand(filemode, path))
                        リストの追加AToolStripMenuItem.Enabled = true;
                }
                else
                {
                    // Shortcut creation needs an existing file whose extension is exactly ".exe".
                    // The comparison is ordinal and case-sensitive, so "A.EXE" does not qualify.
                    if (File.Exists(path) && Path.GetExtension(path).Equals(".exe"))
                    {
                        ショートカットCToolStripMenuItem.Enabled = true;
                        ショートカットCToolStripMenuItem1.Enabled = true;
                    }
                    targetDir = string.Empty;
                    フォルダ絞込みFToolStripMenuItem.Enabled = false;
                    リスト更新UToolStripMenuItem.Enabled = false;
                    // On a non-folder node, list refresh is only allowed on the node whose path
                    // equals the root node title.
                    if (path.Equals(treeView1.GetRootNodeTitle()) && nofilelist == false)
                        リスト更新UToolStripMenuItem.Enabled = true;
                }
            
                // On the file list tab, toolbar buttons 6 and 8 are enabled, and button 7 only
                // when the clipboard holds files. This method never disables them.
                if (tabControl1.SelectedTab == tabPage1)
                {
                    toolStripButton[6].Enabled = true;
                    toolStripButton[8].Enabled = true;
                    if (Clipboard.ContainsFileDropList())
                    {
                        toolStripButton[7].Enabled = true;
                    }
                }
            }
            if (button == MouseButtons.Right)
            {
                // Attaching contextMenuStrip1 to the node and making it visible shows the menu for
                // the right click.
                node.ContextMenuStrip = this.contextMenuStrip1;
                contextMenuStrip1.Visible = true;

                if (searchmode == 1)
                {
                    // The save-list context item copies its main counterpart, which is already
                    // set.
                    リスト保存SToolStripMenuItem1.Enabled = リスト保存SToolStripMenuItem.Enabled;
                    // Renaming the search requires totalfiles for the current filemode to be above
                    // zero.
                    if (totalfiles[filemode] > 0)
                        検索名変更RToolStripMenuItem1.Enabled = true;

                    // The refresh and add context items are copied only when the main refresh item
                    // is on; otherwise they stay disabled from the reset.
                    if (リスト更新UToolStripMenuItem.Enabled)
                    {
                        リストの更新UToolStripMenuItem1.Enabled = リストの更新UToolStripMenuItem.Enabled;
                        リストの追加AToolStripMenuItem1.Enabled = リストの追加AToolStripMenuItem.Enabled;
                    }
                    // The parent-folder items are offered whenever searchDir differs from dataDir.
                    if (!searchDir.Equals(dataDir))
                    {
                        親フォルダBToolStripMenuItem1.Enabled = true;
                        元親フォルダJToolStripMenuItem1.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the status bar and menus for a click in listView1; a null item means the click
        /// hit an empty area. On a right click, context menu 2 is reset and then rebuilt from the
        /// item, the list and the clipboard.
        /// </summary>
        public void SetMenuFileItems(ListViewItem item, MouseButtons button)
        {
            if(item != null)
            {
                // The status shows a 1-based row number, so the item at Index 0 gives "Ln 1".
                SetStripStatusLabel(2, String.Format("Ln {0}", item.Index + 1));

                // A click on an item switches off the main-menu file actions, which the tree click
                // had set.
                新規作成NToolStripMenuItem.Enabled = false;
                開くOToolStripMenuItem.Enabled = false;
                コピーYToolStripMenuItem.Enabled = false;
                名前変更MToolStripMenuItem.Enabled = false;
                ごみ箱DToolStripMenuItem.Enabled = false;
                削除RToolStripMenuItem.Enabled = false;
                ショートカットCToolStripMenuItem.Enabled = false;
            }
            else
            {
                // A click on an empty area clears listView1's selection and the row status.
                listView1.SetSelectedItem(null);
                SetStripStatusLabel(2, "");
            }
            if (button == MouseButtons.Right)
            {
                ResetContextMenuItems(2);

                if (item != null)
                {
                    開くOToolStripMenuItem2.Enabled = true;
                    コピーCToolStripMenuItem2.Enabled = true;
                    // The path for the .exe check is built with Path.Combine from currentDir and
                    // the item text.
                    string url = Path.Combine(currentDir, item.Text);

                    if (File.Exists(url) && Path.GetExtension(url).Equals(".exe"))
                        ショートカットSToolStripMenuItem2.Enabled = true;
                }
                else
                {
                    SetStripStatusLabel(2, "");
                }
                if (listView1.BackgroundImage != null)
                    背景KToolStripMenuItem2.Enabled = true;

                // Select all, rename, delete and paste are only offered in searchmode 1.
                if (searchmode == 1)
                {
                    if (listView1.Items.Count > 0)
                        すべて選択AToolStripMenuItem2.Enabled = true;

                    if (item != null)
                    {
                        // Rename is enabled only when listView1 allows label editing.
                        変更MToolStripMenuItem2.Enabled = listView1.LabelEdit;
                        ごみ箱RToolStripMenuItem2.Enabled = true;
                        削除RToolStripMenuItem2.Enabled = true;
                    }
                    if (Clipboard.ContainsFileDropList())
                    {
                        // url stays empty when nothing is selected. File.Exists and
                        // Directory.Exists both return false for an empty string, so paste then
                        // depends only on currentDir.
                        string url = string.Empty;
                        if (listView1.GetSelectedItem() != null)
                        {
                            url =
                                GetFolderWithSep(currentDir) + listView1.GetSelectedItem().Text;
                        }
                        // Pasting onto a selected file is refused, and the method returns at once.
                        if (File.Exists(url))
                        {
                            貼付PToolStripMenuItem2.Enabled = false;
                            return;
                        }
                        else if (currentDir != string.Empty || Directory.Exists(url))
                        {
                            // Paste is allowed with a current folder or when the selected item is
                            // a folder.
                            貼付PToolStripMenuItem2.Enabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates keyword and correlation items after a count changes; count[0] belongs to search
        /// terms and count[1] to related terms. A list counts as empty when its count equals its
        /// own index. For example, index 1 with count {0,1} disables the related-term items, and
        /// because count[0] is 0 it also disables correlation view. A count below its index, such
        /// as index 1 with count 0, matches neither branch and changes nothing.
        /// </summary>
        public void SetMenuTermItems(int index,int[] count)
        {
            if (count[index] == index)
            {
                if (count[index] == 0)
                {
                    検索語更新UToolStripMenuItem.Enabled = false;
                    検索語保存SToolStripMenuItem.Enabled = false;
                    追加読込MToolStripMenuItem.Enabled = false;
                    検索相関図SToolStripMenuItem.Enabled = false;
                    // Correlation view is only turned off when the other list is empty as well,
                    // that is when count[1] equals 1.
                    if (count[1] == 1)
                        相関図の表示GToolStripMenuItem.Enabled = false;
                }
                else if (count[index] == 1)
                {
                    関連語更新YToolStripMenuItem.Enabled = false;
                    関連語保存XToolStripMenuItem.Enabled = false;
                    関連相関図RToolStripMenuItem.Enabled = false;
                    if (count[0] == 0)
                        相関図の表示GToolStripMenuItem.Enabled = false;
                }
            }
            else if (count[index] > index)
            {
                // A non-empty list enables correlation view, save and duplicate removal, plus the
                // items of its own list.
                相関図の表示GToolStripMenuItem.Enabled = true;
                保存AToolStripMenuItem.Enabled = true;
                重複削除DToolStripMenuItem.Enabled = true;

                if (index == 0)
                {
                    検索語更新UToolStripMenuItem.Enabled = true;
                    検索語保存SToolStripMenuItem.Enabled = true;
                    追加読込MToolStripMenuItem.Enabled = true;
                    検索相関図SToolStripMenuItem.Enabled = true;
                }
                else
                {
                    関連語更新YToolStripMenuItem.Enabled = true;
                    関連語保存XToolStripMenuItem.Enabled = true;
                    関連相関図RToolStripMenuItem.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Clears the check marks of the search menu items; their Enabled state is untouched.
        /// </summary>
        private void UncheckMenuSearchItems()
        {
            NMZインデックスNToolStripMenuItem.Checked = false;
            インデックス作成MToolStripMenuItem.Checked = false;
            検索フォルダOToolStripMenuItem.Checked = false;
            リスト読込LToolStripMenuItem.Checked = false;

            検索名変更RToolStripMenuItem.Checked = false;
            フォルダ絞込みFToolStripMenuItem.Checked = false;
            親フォルダBToolStripMenuItem.Checked = false;
            元親フォルダJToolStripMenuItem.Checked = false;

            リスト保存SToolStripMenuItem.Checked = false;
            リスト更新UToolStripMenuItem.Checked = false;
            リストの更新UToolStripMenuItem.Checked = false;
            リストの追加AToolStripMenuItem.Checked = false;
            検索終了QToolStripMenuItem.Checked = false;
        }

        /// <summary>
        /// Switches the character encoding of the current viewer. Slot 0 of charEncode is used for
        /// tabPage2 and slot 1 for every other tab. The new value is stored before any reload.
        /// </summary>
        private void ChangeEncode(int flags)
        {
            int tab = (tabControl1.SelectedTab == tabPage2) ? 0 : 1;

            int cod_old = charEncode[tab];
            charEncode[tab] = flags;

            if (tab == 0)
            {
                // The hex view reloads only when the encoding actually changed and the grid has
                // rows.
                if (cod_old != flags && dataGridView1.RowCount > 0)
                    LoadOnHexview();
            }
            else
            {
                // The text is turned back into bytes with the old encoding and then decoded with
                // the new one, so the same bytes are re-read under the new encoding. Unlike the
                // hex branch, this runs even when the encoding is unchanged.
                byte[] bytes = GetTextEncoding(cod_old).GetBytes(richTextBox1.Text);
                MemoryStream memory = new MemoryStream(bytes);
                StreamReader reader = new StreamReader(memory, GetTextEncoding(flags));

                richTextBox1.AppendValue(1, reader.ReadToEnd());
            }
            // The menu check marks and the status bar follow the new value.
            CheckEncodeItems(flags);
        }

        /// <summary>
        /// Checks exactly one of the five encoding items for flags 0 to 4; any other value leaves
        /// all five unchecked. SetStripStatusLabel2 then refreshes the status bar.
        /// </summary>
        private void CheckEncodeItems(int flags)
        {
            日本語ShiftJISToolStripMenuItem.Checked = false;
            日本語EUCJPToolStripMenuItem.Checked = false;
            日本語ISO2022JPToolStripMenuItem.Checked = false;
            西欧ISO8859HToolStripMenuItem.Checked = false;
            UNICODEToolStripMenuItem.Checked = false;

            if (flags == 0)
            {
                日本語ShiftJISToolStripMenuItem.Checked = true;
            }
            else if (flags == 1)
            {
                日本語EUCJPToolStripMenuItem.Checked = true;
            }
            else if (flags == 2)
            {
                日本語ISO2022JPToolStripMenuItem.Checked = true;
            }
            else if (flags == 3)
            {
                西欧ISO8859HToolStripMenuItem.Checked = true;
            }
            else if (flags == 4)
            {
                UNICODEToolStripMenuItem.Checked = true;
            }
            SetStripStatusLabel2();
        }

        /// <summary>
        /// Clears the three toolbar display-style check marks so that a caller can check one of
        /// them.
        /// </summary>
        private void UncheckToolbarItems()
        {
            アイコン表示IToolStripMenuItem.Checked = false;
            テキスト表示XToolStripMenuItem.Checked = false;
            両方表示BToolStripMenuItem.Checked = false;
        }

        /// <summary>
        /// Clears the five view-type check marks so that a caller can check one of them.
        /// </summary>
        private void UncheckViewTypeItems()
        {
            詳細DToolStripMenuItem.Checked = false;
            並べて表示SToolStripMenuItem.Checked = false;
            アイコンNToolStripMenuItem.Checked = false;
            一覧LToolStripMenuItem.Checked = false;
            縮小版HToolStripMenuItem.Checked = false;

        }
        /// <summary>
        /// Clears the six sort check marks; CheckViewSortItems relies on this before checking one.
        /// </summary>
        public void UncheckViewSortItems()
        {
            名前NToolStripMenuItem.Checked = false;
            サイズSToolStripMenuItem.Checked = false;
            種類TToolStripMenuItem.Checked = false;
            更新日時MToolStripMenuItem.Checked = false;
            作成日時CToolStripMenuItem.Checked = false;
            アクセス日時AToolStripMenuItem.Checked = false;
        }
        /// <summary>
        /// Clears the check marks of the keyword-list menu items.
        /// </summary>
        public void UncheckKwdListItems()
        {
            検索語抽出GToolStripMenuItem.Checked = false;
            新規読込NToolStripMenuItem.Checked = false;
            検索語読込LToolStripMenuItem.Checked = false;
            追加読込MToolStripMenuItem.Checked = false;
            検索語更新UToolStripMenuItem.Checked = false;
            検索語保存SToolStripMenuItem.Checked = false;
            関連語読込IToolStripMenuItem.Checked = false;
            関連語更新YToolStripMenuItem.Checked = false;
            関連語保存XToolStripMenuItem.Checked = false;
            重複削除DToolStripMenuItem.Checked = false;
        }

        /// <summary>
        /// Clears the check marks of the correlation, demo and image items.
        /// </summary>
        private void UncheckCorrelItems()
        {
            相関図の表示GToolStripMenuItem.Checked = false;
            検索相関図SToolStripMenuItem.Checked = false;
            関連相関図RToolStripMenuItem.Checked = false;
            相関図保存KToolStripMenuItem.Checked = false;
            相関図読込LToolStripMenuItem.Checked = false;
            相関図デモDToolStripMenuItem.Checked = false;
            デモ1ToolStripMenuItem.Checked = false;
            デモ2ToolStripMenuItem.Checked = false;
            相関パラメータPToolStripMenuItem.Checked = false;
            相関図の色IToolStripMenuItem.Checked = false;

            画像コピーCToolStripMenuItem.Checked = false;
            画像保存EToolStripMenuItem.Checked = false;
        }

        /// <summary>
        /// Checks one sort item for flags 0 to 5, running from name through access time. Any other
        /// value leaves all sort items unchecked.
        /// </summary>
        private void CheckViewSortItems(int flags)
        {
            UncheckViewSortItems();

            switch (flags)
            {
                case 0:
                    名前NToolStripMenuItem.Checked = true;
                    break;
                case 1:
                    サイズSToolStripMenuItem.Checked = true;
                    break;
                case 2:
                    種類TToolStripMenuItem.Checked = true;
                    break;
                case 3:
                    更新日時MToolStripMenuItem.Checked = true;
                    break;
                case 4:
                    作成日時CToolStripMenuItem.Checked = true;
                    break;
                case 5:
                    アクセス日時AToolStripMenuItem.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Turns on the stop menu item and toolbar button 0 and sets the AppStarting cursor.
        /// UnenableKillProcess reverses all three, so the two calls belong together.
        /// </summary>
        private void EnableKillProcess()
        {
            実行中止QToolStripMenuItem.Enabled = true;
            toolStripButton[0].Enabled = true;
            this.Cursor = Cursors.AppStarting;
        }
        public void UnenableKillProcess()
        {
            実行中止QToolStripMenuItem.Enabled = false;
            toolStripButton[0].Enabled = false;
            this.Cursor = Cursors.Default;
        }
    }
}
