/*
 * Shows search hit results, sets which toolbar buttons are enabled for the selected tab, and
 * handles saving through folder, file and save dialogs, per-tab export, a background file-list
 * save and user settings. Several methods share form state. currentdirpath carries the last dialog
 * path between FileOpen, ExportViewData and StartSaveFileList, dlgResult holds the last open
 * dialog's result, and exitApp is cleared whenever the user cancels a save. OnQuit aborts live
 * worker threads and polls until they end, then asks about saving or starts it, depending on
 * searchmode and exportmode. SavePref writes every preference into Settings.Default and persists
 * them with one Save call at its end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing.Text;
using System.Threading;
using System.Media;
using Microsoft.Win32;

using CatchFileII.Properties;

namespace CatchFileII
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// ヒットリストを表示する。
        /// </summary>
        private void ShowHitList()
        {
            // The info text is reset and then the search record is imported into webBrowser1; both
            // happen before the file list is refreshed below.
            webBrowser1.InitInfoText();
            webBrowser1.ImportSearchRecord();

            // When the tree holds an expanded state for dataDir in the current filemode, that
            // entry is removed (argument 1) before the list is rebuilt.
            if (treeView1.IsExpand(filemode, dataDir))
            {
                treeView1.RemoveExpandList(1, dataDir);
            }
            
            // Invoke runs fileListDelegate on the form's UI thread and waits for it to finish;
            // true is passed as the delegate's only argument.
            Invoke(fileListDelegate, new object[] { true });

            全表示EToolStripMenuItem.Enabled = true;
            ヒット表示HToolStripMenuItem.Enabled = true;

            // Both views become selectable, and the check mark moves to the hit view so the menu
            // shows which list is displayed.
            全表示EToolStripMenuItem.Checked = false;
            ヒット表示HToolStripMenuItem.Checked = true;
            SelectTabControl(6);
        }

        /// <summary>
        /// 実名インデックスファイルの作成処理を開始する。
        /// </summary>
        private void StartNmzSearch()
        {
            // Disables the combo box and button 28 while indexing runs; EndNmzSearch re-enables
            // exactly these two, so the calls are meant to be paired.
            toolStripComboBox2.Enabled = false;
            toolStripButton[28].Enabled = false;
        }
        /// <summary>
        /// 実名索引作成処理の後処理を行う。
        /// </summary>
        private void EndNmzSearch()
        {
            toolStripComboBox2.Enabled = true;
            toolStripButton[28].Enabled = true;
        }
        /// <summary>
        /// 探索アルゴリズムによる検索語抽出処理の後処理を行う。
        /// </summary>
        private void EndDerivativesSearch()
        {
            // Enables the search-term save item and the diagram items once derivative extraction
            // has ended; nothing here disables them again.
            検索語保存SToolStripMenuItem.Enabled = true;
            相関図の表示GToolStripMenuItem.Enabled = true;
            検索相関図SToolStripMenuItem.Enabled = true;
        }
        /// <summary>
        /// 関連語検索処理の後処理を行う。
        /// </summary>
        private void EndRelativesSearch()        
        {
            // Works like EndDerivativesSearch for the related-term results: it enables the related
            // save and diagram items and shares the general diagram menu item.
            関連語保存XToolStripMenuItem.Enabled = true;
            相関図の表示GToolStripMenuItem.Enabled = true;
            関連相関図RToolStripMenuItem.Enabled = true;
        }
        /// <summary>
        /// 検索語抽出処理の後処理を行う。
        /// </summary>
        private void EndExtractTerm()
        {
            // Switches through SelectTabControl with 7 and enables additional loading plus all
            // search-term save and diagram items, including diagram saving.
            SelectTabControl(7);
            追加読込MToolStripMenuItem.Enabled = true;
            検索語保存SToolStripMenuItem.Enabled = true;
            相関図の表示GToolStripMenuItem.Enabled = true;
            検索相関図SToolStripMenuItem.Enabled = true;
            相関図保存KToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// 表示タブに応じたツールボタンの表示・使用制御処理
        /// </summary>
        public void SetToolbarItems(TabPage page)
        {
            // The menu bar and first toolbar are forced visible on every call. The second toolbar
            // follows searchmode: shown in mode 2, hidden in mode 1, and left as it is for any
            // other value.
            if (!menuStrip1.Visible)
            {
                menuStrip1.Visible = true;
            }
            if (!toolStrip1.Visible)
            {
                toolStrip1.Visible = true;
            }
            if (!toolStrip2.Visible && searchmode == 2)
            {
                toolStrip2.Visible = true;
            } else if (toolStrip2.Visible && searchmode == 1){
                toolStrip2.Visible = false;
            }
            // Baseline: buttons 1 to 24 are reset here with only 3 and 4 enabled, and each tab
            // branch below turns on just what applies to it. Buttons above 24 are not touched by
            // this method.
            toolStripButton[1].Enabled = false;     // [戻る]
            toolStripButton[2].Enabled = false;     // [千切検索表示]
            toolStripButton[3].Enabled = true;      // [アイコン整列]
            toolStripButton[4].Enabled = true;      // [アイコン選択]
            toolStripButton[5].Enabled = false;     // [切抜]
            toolStripButton[6].Enabled = false;     // [複写]
            toolStripButton[7].Enabled = false;     // [貼付]
            toolStripButton[8].Enabled = false;     // [消去]
            toolStripButton[9].Enabled = false;     // [元に戻す]
            toolStripButton[10].Enabled = false;    // [やり直し]
            toolStripButton[11].Enabled = false;    // [印刷]
            toolStripButton[12].Enabled = false;    // [再表示]
            toolStripButton[13].Enabled = false;    // [半角検索]
            toolStripButton[14].Enabled = false;    // [大小検索]
            toolStripButton[15].Enabled = false;    // [置換検索]
            toolStripButton[16].Enabled = false;    // [前ページ]
            toolStripButton[17].Enabled = false;    // [次ページ]
            toolStripButton[18].Enabled = false;    // [文字挿入]
            toolStripButton[19].Enabled = false;    // [改行挿入]
            toolStripButton[20].Enabled = false;    // [改段挿入]
            toolStripButton[21].Enabled = false;    // [上欄下欄]
            toolStripButton[22].Enabled = false;    // [左本右本]
            toolStripButton[23].Enabled = false;    // [本文解読]
            toolStripButton[24].Enabled = false;    // [プロパティ]

            if (page == tabPage1)
            {
                if (currentDir != string.Empty)
                {
                    toolStripButton[1].Enabled = true;
                }
                // Buttons 3 and 4 stay enabled only in Details view; in any other list view they
                // are turned back off.
                if (listView1.GetViewType() != View.Details)
                {
                    toolStripButton[3].Enabled = false;
                    toolStripButton[4].Enabled = false;
                }
                // Copy and delete need at least one listed item. Paste also needs a file drop list
                // on the clipboard and a current folder. All three apply only in searchmode 1.
                if (searchmode == 1)
                {
                    if (listView1.Items.Count > 0)
                    {
                        toolStripButton[6].Enabled = true;
                        toolStripButton[8].Enabled = true;
                    }
                    if (Clipboard.ContainsFileDropList() && currentDir != string.Empty)
                    {
                        toolStripButton[7].Enabled = true;
                    }
                }
                // Buttons 13, 14, 15 and 24 are enabled on this tab whatever the search mode.
                toolStripButton[13].Enabled = true;
                toolStripButton[14].Enabled = true;
                toolStripButton[15].Enabled = true;
                toolStripButton[24].Enabled = true;
            } else if (page == tabPage2)
            {
                toolStripButton[13].Enabled = true;
                toolStripButton[14].Enabled = true;
                toolStripButton[15].Enabled = true;
                // Buttons 2, 5, 6, 8 and 11 need text in richTextBox2, while paste only needs text
                // on the clipboard.
                if (richTextBox2.TextLength > 0)
                {
                    toolStripButton[2].Enabled = true;
                    toolStripButton[5].Enabled = true;
                    toolStripButton[6].Enabled = true;
                    toolStripButton[8].Enabled = true;
                    toolStripButton[11].Enabled = true;
                }
                if (Clipboard.ContainsText())
                {
                    toolStripButton[7].Enabled = true;
                }
                if (richTextBox2.CanUndo)
                {
                    toolStripButton[9].Enabled = true;
                }
                if (richTextBox2.CanRedo)
                {
                    toolStripButton[10].Enabled = true;
                }
            } else if (page == tabPage3)
            {
                // Reading DocumentText may throw. Any exception is swallowed, so buttons 2 and 11
                // just stay disabled and the navigation checks below still run.
                try {
                    if (webBrowser2.DocumentText != null && webBrowser2.DocumentText != string.Empty)
                    {
                        toolStripButton[2].Enabled = true;
                    }

                    if (webBrowser2.DocumentText.Length > 0)
                    {
                        toolStripButton[11].Enabled = true;
                    }
                } catch (Exception)
                {
                }
                // Back and forward follow webBrowser2's own navigation history.
                if (webBrowser2.CanGoBack)
                {
                    toolStripButton[16].Enabled = true;
                }
                if (webBrowser2.CanGoForward)
                {
                    toolStripButton[17].Enabled = true;
                }
                // With org_lang 0 the tooltips are Japanese, and with any other value English.
                // Pages 3, 4, 5 and 6 each set their own texts for buttons 16 and 17.
                toolStripButton[16].ToolTipText = (org_lang == 0) ? "前ページに戻る。" : "Back to the previous page";
                toolStripButton[17].ToolTipText = (org_lang == 0) ? "次ページに進む" : "Advance to tne next page";
            } else if (page == tabPage4)
            {
                // On this tab buttons 11 to 21 are always enabled; the rest depend on text,
                // selection and clipboard content.
                toolStripButton[11].Enabled = true;
                toolStripButton[12].Enabled = true;
                toolStripButton[13].Enabled = true;
                toolStripButton[14].Enabled = true;
                toolStripButton[15].Enabled = true;
                toolStripButton[16].Enabled = true;
                toolStripButton[17].Enabled = true;
                toolStripButton[18].Enabled = true;
                toolStripButton[19].Enabled = true;
                toolStripButton[20].Enabled = true;
                toolStripButton[21].Enabled = true;
                if (richTextBox1.TextLength > 0)
                {
                    toolStripButton[2].Enabled = true;
                }
                // Cut, copy and delete need a selection, not merely text in the box.
                if (richTextBox1.SelectionLength > 0)
                {
                    toolStripButton[5].Enabled = true;
                    toolStripButton[6].Enabled = true;
                    toolStripButton[8].Enabled = true;
                }
                // Paste accepts either text or an image on the clipboard.
                if (Clipboard.ContainsText() || Clipboard.ContainsImage())
                {
                    toolStripButton[7].Enabled = true;
                }
                // Undo and redo stay off while findAll is set, even when the text box could undo.
                if (richTextBox1.CanUndo && !findAll)
                {
                    toolStripButton[9].Enabled = true;
                }
                if (richTextBox1.CanRedo && !findAll)
                {
                    toolStripButton[10].Enabled = true;
                }
                // Button 24 is enabled only while text_FindDlg is false.
                if (!text_FindDlg)
                {
                    toolStripButton[24].Enabled = true;
                }
                toolStripButton[16].ToolTipText = (org_lang == 0) ? "インデントの解除" : "Cancel indent";
                toolStripButton[17].ToolTipText = (org_lang == 0) ? "インデント" : "Indent";
            } else if (page == tabPage5)
            {
                if (Clipboard.ContainsImage())
                {
                    toolStripButton[7].Enabled = true;
                }
                // Undo here depends on deleted image labels. Paste only needs an image on the
                // clipboard and is settled before the image check below.
                if (pictureBox1.GetDelImageLabelCount() > 0)
                {
                    toolStripButton[9].Enabled = true;
                }
                toolStripButton[16].ToolTipText = (org_lang == 0) ? "画像位置の移動を元に戻す。" : "Undo image shift";
                toolStripButton[17].ToolTipText = (org_lang == 0) ? "画像位置の移動をやり直す。" : "Redo image shift";
                toolStripButton[24].Enabled = true;
                // Without a usable image the method returns here, so the image-dependent buttons
                // stay off. The return also skips the tooltip assignment for button 24 at the end
                // of the method.
                if (!pictureBox1.IsImageOk())
                {
                    return;
                }
                toolStripButton[2].Enabled = true;
                toolStripButton[6].Enabled = true;
                toolStripButton[8].Enabled = true;
                if (pictureBox1.GetNetworkNum() > 0)
                {
                    toolStripButton[13].Enabled = true;
                    toolStripButton[14].Enabled = true;
                    toolStripButton[15].Enabled = true;
                }
                // Buttons 5, 22 and 23 need more displayed items than network items. For example,
                // 5 displayed with 3 network enables them, but 3 with 3 does not.
                if (pictureBox1.GetDisplayListCount() > pictureBox1.GetNetworkNum())
                {
                    toolStripButton[5].Enabled = true;
                    toolStripButton[22].Enabled = true;
                    toolStripButton[23].Enabled = true;
                }
                // The move count acts as a position in the move trace. Back needs a position above
                // 0, forward one below the last entry. With a trace of 4, count 3 enables only
                // back and count 0 only forward.
                if (pictureBox1.GetMoveTraceCount() > 0)
                {
                    if (pictureBox1.GetMoveCount() > 0)
                    {
                        toolStripButton[16].Enabled = true;
                    }
                    if (pictureBox1.GetMoveCount() < pictureBox1.GetMoveTraceCount()-1)
                    {
                        toolStripButton[17].Enabled = true;
                    }
                }
            } else if (page == tabPage6)
            {
                try
                {
                    // As on tabPage3, any error while reading the document is swallowed and leaves
                    // these buttons off.
                    if (webBrowser1.DocumentText != null && webBrowser1.DocumentText != string.Empty)
                    {
                        toolStripButton[2].Enabled = true;

                        // Paging follows the current page. With current 0 and max 2 only next is
                        // enabled; at page 2 only previous; at page 1 both.
                        if (webBrowser1.GetCurrentPage() > 0)
                        {
                            toolStripButton[16].Enabled = true;
                        }
                        if (webBrowser1.GetCurrentPage() < webBrowser1.GetMaxPage())
                        {
                            toolStripButton[17].Enabled = true;
                        }
                        toolStripButton[13].Enabled = true;
                        toolStripButton[14].Enabled = true;
                        toolStripButton[15].Enabled = true;
                    }
                } catch (Exception)
                {
                }
                toolStripButton[16].ToolTipText = (org_lang == 0) ? "前ページに戻る。" : "Back to the previous page";
                toolStripButton[17].ToolTipText = (org_lang == 0) ? "次ページに進む" : "Advance to tne next page";
            } else if (page == tabPage7 || page == tabPage8)
            {
                // Tab 7 works on keyword list 0 and tab 8 on list 1.
                int index = (page == tabPage7) ? 0 : 1;
                // The count is compared with the index itself, so tab 7 needs at least one keyword
                // entry and tab 8 at least two before these buttons enable.
                if (listView2.GetKwdListMap(index).Count > index)
                {
                    toolStripButton[2].Enabled = true;
                    toolStripButton[5].Enabled = true;
                    toolStripButton[6].Enabled = true;
                    toolStripButton[8].Enabled = true;
                }
                // Undo needs deleted entries in the list. Paste needs those as well and
                // CanPasteLine for the same list.
                if (listView2.GetDelKwdList(index).Count > 0)
                {
                    toolStripButton[9].Enabled = true;
                    if (listView2.CanPasteLine(index))
                    {
                        toolStripButton[7].Enabled = true;
                    }
                }
                toolStripButton[13].Enabled = true;
                toolStripButton[14].Enabled = true;
                toolStripButton[15].Enabled = true;
                toolStripButton[24].Enabled = true;
            }
            // Pages other than 3 to 6 do not label buttons 16 and 17 as navigation, so their
            // tooltips are cleared.
            if (page != tabPage3 && page != tabPage4 && page != tabPage5 && page != tabPage6)
            {
                toolStripButton[16].ToolTipText = toolStripButton[17].ToolTipText = "";
            }
            // Pages other than 2, 3 and 6 get a title naming the tab text. With org_lang 1 and a
            // tab text of "Text" it reads "Show 'Text' View Properties". Here only 1 selects
            // English, while the generic title is Japanese only for 0.
            string title = (page != tabPage2 && page != tabPage3 && page != tabPage6) ? 
                ((org_lang == 1) ? string.Format("Show '{0}' View Properties", page.Text) : string.Format("{0}画面プロパティの表示", page.Text)) :
                ((org_lang == 0) ? "プロパティ" : "Property");
            toolStripButton[24].ToolTipText = title;
        }

        /// <summary>
        /// 指定したフォルダのパスの末尾にフォルダ名セパレータを付加する。
        /// </summary>
        public string GetFolderWithSep(string dir)
        {
            // The input must not be null. A path that already ends in the separator is returned
            // unchanged, so calling this more than once is harmless.
            if (!dir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                dir += Path.DirectorySeparatorChar;
            }
            return dir;
        }

        /// <summary>
        /// 指定したディレクトリの親ディレクトリを返す。
        /// </summary>
        public string GetParentDir(string str)
        {
            // An existing file, or an existing folder other than a drive root, goes through
            // Path.GetDirectoryName. Anything else, such as a drive root like C:\ or a wildcard
            // pattern, is cut by hand at its last slash or backslash.
            if ((Directory.Exists(str) && !str.EndsWith(@":\")) || File.Exists(str))
            {
                str = Path.GetDirectoryName(str);
            }
            else
            {
                char[] flagch = new char[2] {'/', '\\'};
                int index = str.LastIndexOfAny(flagch);
                if (index >= 0)
                {
                    // When the last separator is not also the first, the text before it is kept,
                    // so "C:\data\*.lst" gives "C:\data". When it is the only one, the separator
                    // is kept and a root stays a root, so "C:\*.lst" gives "C:\". A string with no
                    // separator comes back unchanged.
                    str = (index != str.IndexOfAny(flagch)) ? str.Substring(0, index) : str.Substring(0, index + 1);
                }
            }
            return str;
        }

        /// <summary>
        /// Rebuilds the network drawing colours from preferences[12], a list of Color.ToString
        /// texts separated by ';' as written by SavePref. An empty preference returns the netcolor
        /// field itself, so a caller that changes that result changes netcolor.
        /// </summary>
        public Color[] GetNetworkColor()
        {
            if (preferences[12] == string.Empty) return netcolor;

            string[] color_strs = preferences[12].Split(';');
            Color[] colors = new Color[color_strs.Length];
            for (int i = 0; i < color_strs.Length; i++)
            {
                string str = color_strs[i];
                // Entries without "Color" fall back to defaults. Entry 0 takes netcolor[0], and
                // later ones cycle through netcolor[1] to [3], so entry 4 takes netcolor[1].
                // netcolor therefore needs at least four entries.
                int index = str.LastIndexOf("Color");
                if (index >= 0)
                {
                    if (str.Contains("]"))
                    {
                        str = str.Substring(0, str.IndexOf("]"));
                    }
                    // Example: "Color [A=255, R=10, G=20, B=30]" is cut at ']' and split into four
                    // fields. The numbers after '=' give FromArgb(255, 10, 20, 30).
                    string[] rgba = str.Split(',');
                    // "Color [A=.., R=.., G=.., B=.." has four fields; a named colour such as
                    // "Color [Red" (the colour dialog gives these) has one.
                    if (rgba.Length > 3)
                    {
                        int[] values = new int[4];
                        for (int j = 0; j < 4; j++)
                        {
                            string val = rgba[j].Trim();
                            int index2 = val.LastIndexOf("=");
                            // A field without '=' leaves its value at 0. Text after '=' that is
                            // not an integer makes int.Parse throw, and nothing in this method
                            // catches it.
                            if (index2 >= 0)
                            {
                                values[j] = int.Parse(val.Substring(index2+1));
                            }
                        }
                        colors[i] = Color.FromArgb(values[0], values[1], values[2], values[3]);
                    } else
                    {
                        // Takes the text after "Color [", 7 characters after the index; the
                        // closing bracket was cut above.
                        str = str.Substring(index+7);
                        colors[i] = Color.FromName(str);
                    }
                } else if (i == 0){
                    colors[0] = netcolor[0];
                } else
                {
                    colors[i] = netcolor[(i-1) % 3 + 1];
                }
            }
            return colors;
        }


        /// <summary>
        /// フォルダを開くダイアログを表示する。
        /// </summary>
        public void FolderOpen()
        {
            // The dialog opens at dataDir when one is set; otherwise it keeps its own
            // SelectedPath. The result goes into dlgResult rather than being returned, so callers
            // read dlgResult and the dialog's SelectedPath afterwards.
            if (dataDir != string.Empty)
            {
                folderBrowserDialog1.SelectedPath = dataDir;
            }
            dlgResult = folderBrowserDialog1.ShowDialog();
        }

        /// <summary>
        /// ファイルを開くダイアログを表示する。
        /// </summary>
        public void FileOpen(object extension)
        {
            // currentdirpath becomes a folder plus a wildcard pattern. With "C:\data\a.lst" as an
            // existing file and extension "csv" it becomes "C:\data\*.csv". When it is empty, the
            // process's current directory is used instead.
            string file = String.Format("*.{0}", extension);
            currentdirpath = (currentdirpath == string.Empty) ?
                GetFolderWithSep(Directory.GetCurrentDirectory()) + file :
                GetFolderWithSep(GetParentDir(currentdirpath)) + file;

            // For "txt" the filter offers one text entry plus All files. Any other extension gets
            // its own entry followed by a *.txt entry. extension is an object, so Equals is that
            // object's own comparison with the string "txt".
            string filter = (!extension.Equals("txt")) ?
                ((org_lang == 1) ? String.Format
                ("Text files (*.{0})|*.{0}|Text files (*.txt)|*.txt|All files (*.*)|*.*", extension) :
                String.Format("テキスト文書 (*.{0})|*.{0}|テキスト文書 (*.txt)|*.txt|すべてのファイル (*.*)|*.*", extension)) : 
                ((org_lang == 1) ? String.Format
                ("Text files (*.{0})|*.{0}|All files (*.*)|*.*", extension) :
                String.Format("テキスト文書 (*.{0})|*.{0}|すべてのファイル (*.*)|*.*", extension));
            
            // FileName is cleared so no earlier choice is preselected. As with FolderOpen, the
            // outcome is left in dlgResult and openFileDialog1.
            openFileDialog1.FileName = "";
            openFileDialog1.Filter = filter;
            dlgResult = openFileDialog1.ShowDialog();
        }

        /// <summary>
        /// 表示が選択されたタブに応じた保存処理を行う。
        /// </summary>
        private void SaveFile()
        {
            // Dispatches on the selected tab. tabPage1, and any tab not listed, falls through and
            // nothing is saved. Most components receive 1, while tabs 7 and 8 pass their keyword
            // list index.
            TabPage tabpage = tabControl1.SelectedTab;
            if (tabpage == tabPage2)
            {
                hexCodeView.ExportHexview(1);
            } else if (tabpage == tabPage3)
            {
                webBrowser2.ShowSaveAsDialog();
            } else if (tabpage == tabPage4)
            {
                richTextBox1.SaveText(1);
            } else if (tabpage == tabPage5)
            {
                pictureBox1.SaveImage(1);
            } else if (tabpage == tabPage6)
            {
                webBrowser1.ShowSaveAsDialog();
            } else if (tabpage == tabPage7)
            {
                listView2.StartExportKwd(0);
            } else if (tabpage == tabPage8)
            {
                listView2.StartExportKwd(1);
            }
        }

        /// <summary>
        /// 表示リストをファイルに保存する。
        /// </summary>
        /// <param name="type">保存形式フラグ(0:ファイルリスト, 1:画像, 2:指定拡張子のファイル)</param>
        /// <param name="m_file">ファイル保存ダイアログの初期ファイル名(拡張子)</param>
        /// <param name="title">ファイル保存説明表示文字列</param>
        public string ExportViewData(int type, string m_file, string title)
        {
            string extension;
            // m_file is either a full path or a bare extension. "C:\out\list.lst" gives extension
            // "lst" and currentdirpath "C:\out". "lst" gives extension "lst" and file name
            // "*.lst", and leaves currentdirpath as the previous call set it.
            if (m_file.Contains("."))
            {
                extension = m_file.Substring(m_file.LastIndexOf('.') + 1);
                currentdirpath = Path.GetDirectoryName(m_file);
            } else
            {
                extension = m_file;
                m_file = "*."+extension;
            }
            // A previous value may still be a file path or a "\*." pattern left by FileOpen, so it
            // is reduced to its folder. An empty result falls back to the current directory.
            if (File.Exists(currentdirpath) || currentdirpath.Contains(@"\*."))
            {
                currentdirpath = GetParentDir(currentdirpath);
            }
            currentdirpath = (currentdirpath == string.Empty) ?  
                Directory.GetCurrentDirectory() : currentdirpath;
            
            string filter = string.Empty;
            // Type 0 offers text and RichText formats, type 1 image formats, and type 2 only the
            // given extension. Any other type leaves the filter empty.
            if (type == 0)
            {
                if (!extension.Equals("txt") && !extension.Equals("rtf"))
                {
                    filter = (org_lang == 1) ? string.Format
                        ("Text files (*.{0})|*.{0}|Text files (*.txt)|*.txt|", extension) + 
                        "RichText files (*.rtf)|*.rtf|All files (*.*)|*.*" : 
                        string.Format
                        ("テキスト文書 (*.{0})|*.{0}|テキスト文書 (*.txt)|*.txt|", extension) +
                        "リッチテキスト文書 (*.rtf)|*.rtf|すべてのファイル (*.*)|*.*";
                } else
                {
                    filter = (org_lang == 1) ? "Text files (*.txt)|*.txt|"+
                        "RichText files (*.rtf)|*.rtf|All files (*.*)|*.*" : 
                        "テキスト文書 (*.txt)|*.txt|" + 
                        "リッチテキスト文書 (*.rtf)|*.rtf|すべてのファイル (*.*)|*.*";
                }
            } else if (type == 1)
            {
                filter = (org_lang == 1) ? "PNG File (*.png)|*.png|BMP File (*.bmp)|*.bmp|JPEG File (*.jpeg)|*.jpeg|GIF File (*.gif)|*.gif|EXIF File (*.exif)|*.exif|TIFF File (*.tiff)|*.tiff|ICON File (*.ico)|*.ico|EMF File (*.emf)|*.emf|WMF File (*.wmf)|*.wmf|All files (*.*)|*.*" : "PNGファイル (*.png)|*.png|BMPファイル (*.bmp)|*.bmp|JPEGファイル (*.jpeg)|*.jpeg|GIFファイル (*.gif)|*.gif|EXIF ファイル (*.exif)|*.exif|TIFFファイル (*.tiff)|*.tiff|ICONファイル (*.ico)|*.ico|EMFファイル (*.emf)|*.emf|WMFファイル (*.wmf)|*.wmf|すべてのファイル (*.*)|*.*";
            } else if (type == 2)
            {
                filter = (org_lang == 1) ? string.Format
                    ("{0} files (*.{0})|*.{0}|All files (*.*)|*.*", extension) : 
                    string.Format
                    ("{0} ファイル (*.{0})|*.{0}|すべてのファイル (*.*)|*.*", extension);
            }
            
            // The watcher is stopped through the UI thread before the dialog opens and restarted
            // on currentDir after it closes, so the dialog always runs with the watcher off.
            Invoke(stopWatcherDelegate);

            SaveFileDialog sFileDialog = new SaveFileDialog();
            // CreatePrompt asks before a file that does not exist is created. OverwritePrompt asks
            // before an existing one is replaced.
            sFileDialog.CreatePrompt = true;
            sFileDialog.OverwritePrompt = true;
            sFileDialog.Title = title;
            sFileDialog.Filter = filter;
            sFileDialog.AddExtension = true;
            sFileDialog.FileName = m_file;
            sFileDialog.InitialDirectory = currentdirpath;

            DialogResult result = sFileDialog.ShowDialog();
            // The chosen path, or an empty string on cancel, is both stored in currentdirpath and
            // returned, so the next call starts from that file's folder via the checks above.
            if (result == DialogResult.OK)
            {
                currentdirpath = sFileDialog.FileName;
            } else
            {
                currentdirpath = string.Empty;
            }

            Invoke(startWatcherDelegate, new object[] { currentDir });

            return currentdirpath;
        }

        /// <summary>
        /// アプリケーション終了時の実行処理
        /// </summary>
        private bool OnQuit()
        {
            // flag ends as 1 when a save was started, 2 when the user cancelled, and 0 otherwise;
            // only 1 yields true.
            int flag = 0;

            // 子画面表示中の場合
            if (currentThread != null && currentThread.IsAlive)
            {
                try
                {
                    // A running child thread is aborted and then polled until it ends. An
                    // exception from Abort is only shown in the status bar, and the wait still
                    // follows.
                    currentThread.Abort();
                }
                catch (Exception ex)
                {
                    SetStripStatusLabel(1, ex.Message);
                }
                WaitForCurrentThread();
            }

            // ファイルツリー展開の場合
            for (int i = 0; i < newThread.Length; i++)
            {
                // Each tree-expansion worker that is still alive is handled the same way, one
                // after another, before any saving starts.
                if (newThread[i] != null && newThread[i].IsAlive)
                {
                    try
                    {
                        newThread[i].Abort();
                    } catch (Exception ex)
                    {
                        SetStripStatusLabel(1, ex.Message);
                    }

                    WaitForNewThread(i);    
                }
            }

            // In search mode 1 the user is asked first when exportmode is 0 or no list file exists
            // yet. Otherwise a save still pending, shown by the enabled menu item, starts without
            // asking. Search mode 2 saves the keyword lists and the network.
            if (searchmode == 1)
            {
                if (exportmode == 0 || (exportmode != 0 && nofilelist))
                {
                    flag = ExportFileList();
                } else if (リスト保存SToolStripMenuItem.Enabled)
                {
                    flag = 1;
                    StartSaveFileList();
                }
            } else if (searchmode == 2)
            {
                flag = SaveList(2);
            }
            return (flag == 1) ? true : false;
        }

        /// <summary>
        /// Asks whether to save the file list, but only while the save menu item is enabled;
        /// otherwise it returns 0 without a dialog. Yes starts the save and returns 1, No returns
        /// 0, and Cancel returns 2 and clears exitApp.
        /// </summary>
        private int ExportFileList()
        {
            int flag = 0;
            if (リスト保存SToolStripMenuItem.Enabled)
            {
                string msg1 = string.Empty;
                // The first entry of filecomboitems[1] appears in the question only when a list
                // file exists and that combo list is non-empty.
                if (!nofilelist && filecomboitems[1].Count > 0)
                {
                    msg1 = filecomboitems[1][0];
                    msg1 = (org_lang == 1) ? " to " + msg1 : msg1 + " に" ;
                }
                string msg = ((org_lang == 1) ? string.Format("The current file index is going to be cleared by ongoing process.\n" +
                    "There may exist updated data or the index file type may be changed.\n\n" +
                    "Export present index data{0}?\n\n", msg1) : string.Format
                    ("現在開いているファイルリストはこの処理によって消去されます。\n" +
                    "ファイルリストに更新データの追加又は保存形式に変更があります。\n\n" +
                    "{0}ファイルリストを保存しますか？\n\n", msg1));
                string title = (org_lang == 1) ? "Save File Index" : "ファイルリストの保存";
                DialogResult result = MessageBox.Show(msg, title, 
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    flag = 1;
                    StartSaveFileList();
                } else if (result == DialogResult.No)
                {
                    flag = 0;
                } else if (result == DialogResult.Cancel)
                {
                    flag = 2;
                    exitApp = false;
                }
            }

            return flag;
        }

        /// <summary>
        /// Saves keyword list 0, and with an index below 1 returns that result at once. Otherwise
        /// list 1 and then the network are saved in turn while each result stays below 2, each
        /// result replacing the last.
        /// </summary>
        private int SaveList(int index)
        {
            int flag = listView2.SaveKwdList(0);
            if (index < 1)
            {
                return flag;
            }

            if (flag < 2)
            {
                flag = listView2.SaveKwdList(1);
                flag = (flag < 2) ? pictureBox1.SaveNetwork() : flag;
            }
            // A 2 from any step ends the chain and clears exitApp. Example: list 0 gives 1 and
            // list 1 gives 2, so the network is not saved and 2 is returned. If every step gives 0
            // or 1, the network's result is returned.
            if (flag == 2)
            {
                exitApp = false;
            }
            return flag;
        }

        /// <summary>
        /// ファイルリストの保存処理を始める。
        /// </summary>
        public void StartSaveFileList()
        {
            // The search menu items are unchecked before the save begins, including when the name
            // dialog below is cancelled.
            UncheckMenuSearchItems();

            // 現在のファイルリストファイルが存在しない場合は、保存ファイル名を選択する。
            if (nofilelist)
            {
                // Without a list file a name is asked for. The bare extension "lst" makes
                // ExportViewData open its dialog with "*.lst". The chosen path is registered in
                // file combo list 1, while cancel clears exitApp and starts nothing.
                string extension = "lst";
                string title = ((org_lang == 1) ? "Save File List" : "ファイルリストの保存");

                string path = ExportViewData(0, extension, title);
                if (!path.Equals(string.Empty))
                {
                    SetFileComboItems(1, path);
                } else
                {
                    exitApp = false;
                    return;
                }
            }

            // The menu item is disabled and checked while the thread runs. Because ExportFileList
            // and OnQuit both test Enabled, neither can start a second save through it meanwhile.
            リスト保存SToolStripMenuItem.Enabled = false;
            リスト保存SToolStripMenuItem.Checked = true;
            
            SetStripStatusLabel(1, "'Save File List' thread started. Wait a while...");
            
            // The save runs on newThread[0], the first slot that OnQuit checks, so
            // listView1.SaveFileList works off the UI thread.
            newThread[0] = null;
            newThread[0] = new Thread(new ThreadStart(listView1.SaveFileList));
            newThread[0].Start();
        }

        /// <summary>
        /// ユーザ設定をアプリケーション環境設定ツールへ保存する。
        /// </summary>
        private void SavePref()
        {
            // Any old catchfile.ini in workDir is deleted. Every value below goes to
            // Settings.Default instead and is persisted only by the Save call at the end.
            string file = GetFolderWithSep(workDir) + "catchfile.ini";
           
            if (File.Exists(file))
            {
                File.Delete(file);
            }
           
            string item = string.Empty;
            string value = string.Empty;
            Point pos = this.Location;
            Color[] colors = pictureBox1.GetItemColors();

            // アプリケーションの起動オプション設定
            for (int i = 0; i < 4; i++)
            {
                // preferences[0] to [3] map to the Exec, Text, Ext and Application settings, in
                // that order.
                if (i == 0)
                {
                    item = "Exec";
                } else if (i == 1)
                {
                    item = "Text";
                } else if (i == 2)
                {
                    item = "Ext";
                } else if (i == 3)
                {
                    item = "Application";
                }
                Settings.Default[item] = preferences[i];
            }

            // While form2 is visible, oldsashpos is stored instead of sashpos. Window is saved as
            // "framemode,framewidth,frameheight,sash,x,y".
            int spos = form2.Visible ? oldsashpos : sashpos;
            value = string.Format("{0},{1},{2},{3},{4},{5}", framemode, framewidth, frameheight, spos, pos.X, pos.Y);
            Settings.Default["Window"] = value;

            // アプリケーション画面・テキスト環境設定
            for (int i = 0; i < viewstyle.Length; i++)
            {
                // The index picks the setting name prefix for each view; from index 3 on a
                // separate if chain assigns it, with the same effect.
                if (i == 0)
                {
                    item = "Tree";
                } else if (i == 1)
                {
                    item = "File";
                } else if (i == 2)
                {
                    item = "HexCode";
                }
                if (i == 3)
                {
                    item = "Text";
                } else if (i == 4)
                {
                    item = "Image";
                } else if (i == 5)
                {
                    item = "Info";
                } else if (i == 6)
                {
                    item = "Survyd";
                } else if (i == 7)
                {
                    item = "Relate";
                }

                Font font;
                Color color;

                // viewstyle 0 means the default style. The hex view then gets a fixed 11.25 point
                // MS Gothic font, view 5 the form's font name at size 2, and the others the form
                // font in regular style. Any other value stores the m_font entry.
                if (i == 2)
                {
                    font = (viewstyle[i] == 0) ? new Font("ＭＳ ゴシック", 
                        11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128))) : m_font[i];
                } else if (i == 5)
                {
                    font = (viewstyle[i] == 0) ? new Font(Font.Name, 2) : m_font[i];
                } else
                {

                    font = (viewstyle[i] == 0) ? new Font(Font, FontStyle.Regular) : m_font[i];
                }

                Settings.Default[item + "Font"] = font;

                color = (viewstyle[i] == 0) ? Color.Black : m_forecolor[i];
                Settings.Default[item + "Color"] = color;

                // Views 2 and 5 store no background colour, so m_backcolor is packed without them.
                // Views 0 and 1 use entries 0 and 1, views 3 and 4 entries 2 and 3, and views 6
                // and 7 entries 4 and 5.
                if (i == 2 || i == 5) { continue; }

                if (i == 0 || i == 1)
                {
                    color = (viewstyle[i] == 0) ? Color.White : m_backcolor[i];
                } else if (i == 3 || i == 4)
                {
                    color = (viewstyle[i] == 0) ? Color.White : m_backcolor[i-1];
                } else 
                {
                    color = (viewstyle[i] == 0) ? Color.White : m_backcolor[i-2];
                }
                Settings.Default[item + "BColor"] = color;
            }

            // ファイルによる画面表示の環境設定
            Settings.Default["MknmzCmd"] = preferences[7]; // nmz作成コマンド
            Settings.Default["Kwd"] = preferences[8];      // 変形検索語
            Settings.Default["Rel"] = preferences[9];      // 関連検索語
            Settings.Default["Cor"] = preferences[10];     // 相関図

            // preferences[12] is rebuilt from the picture box colours. Equals on arrays compares
            // references, so the string is rebuilt unless GetItemColors returned the netcolor
            // array itself.
            preferences[12] = string.Empty;
            if (!colors.Equals(netcolor))
            {
                for (int i = 0; i < colors.Length - 1; i++)
                {
                    preferences[12] += colors[i].ToString() + ";";
                }
                // Short arrays are padded with netcolor entries. Two colours give "c0;c1;n2;n3",
                // three give "c0;c1;c2;n3", and one gives "c0;n2;n3". Four or more are all
                // written, with no trailing ';'.
                if (colors.Length < 4)
                {
                    preferences[12] += colors[colors.Length - 1].ToString() + ";";
                    if (colors.Length < 3)
                    {
                        preferences[12] += netcolor[2].ToString() + ";";
                    }
                    if (colors.Length < 4)
                    {
                        preferences[12] += netcolor[3].ToString();
                    }
                } else
                {
                    preferences[12] += colors[colors.Length - 1].ToString();
                }
            }
            Settings.Default["ItemColor"] = preferences[12]; // ネットワーク描画色

            // ファイルリストの保存
            for (int j = 0; j < 3; j++)
            {
                // For each of the three file combo lists, non-empty entries are joined with
                // commas. flag counts the entries written so that the first gets no leading comma,
                // and a list with no entries stores an empty string.
                int flag = 0;
                string values = string.Empty;

                for (int i = 0; i < filecomboitems[j].Count; i++)
                {
                    string str = filecomboitems[j][i];
                    if (str != string.Empty)
                    {
                        values = (flag == 0) ? str : values + "," + str;
                        flag++;
                    }
                }

                if (j == 0)
                {
                    item = "DataDir";
                } else if (j == 1)
                {
                    item = "FileList";
                } else if (j == 2)
                {
                    item = "NMZIndex";
                }

                Settings.Default[item] = values;
            }
 
            Settings.Default["ImportMode"] = newsearchmode; // 検索モードで開く
            Settings.Default["Language"] = new_lang;        // 言語
            Settings.Default["NodeStyle"] = nodestyle;      // フォルダ表示方法
            Settings.Default["RootLine"] = rootline;        // 区切線の表示
            Settings.Default["TreeMode"] = treemode;        // 取出条件モード
            Settings.Default["TabMode"] = tabmode;          // タブ変更時のルート動作
            Settings.Default["Target"] = searchtarget;      // 取出条件対象
            Settings.Default["TimeMode_New"] = timemode;    // 日時一致範囲
            Settings.Default["DateTime"] = dateTimeMode;    // 日時表示設定
            Settings.Default["EditHex"] = editHex;          // 16進ファイル編集モード
            Settings.Default["WebView"] = webview;          // HTMLタグデータ表示モード
            Settings.Default["Exportmode"] = exportmode;    // ファイルリスト保存モード
            Settings.Default["Exemode"] = exemode;          // EXE登録モード
            Settings.Default["MaxResult"] = maxresults;     // 最大表示件数
            Settings.Default["SortType"] = sorttype;        // ヒットリスト並び
            Settings.Default["ResultStyle"] = resultstyle;  // ヒットリスト表示
            Settings.Default["CorrelMode"] = correlmode;    // 相関図モード
            // Each correlation value is followed by a comma, the last one included, so {3, 5} is
            // stored as "3,5,".
            string values1 = string.Empty;
            for (int i = 0; i < correlRange.Length; i++)
            {
                values1 += string.Format("{0},", correlRange[i]);
            }

            Settings.Default["Correlation"] = values1;      // 相関範囲率
            Settings.Default["CorrelFocus"] = correlfocus;  // 相関焦点配置
            Settings.Default["CorrelArrange"] = correlarrange;  // 相関配置

            Settings.Default["TreeStyle"] = viewstyle[0];   // フォルダ書式
            Settings.Default["FileStyle"] = viewstyle[1];   // ファイル書式
            Settings.Default["HexCodeStyle"] = viewstyle[2];    // 16進書式
            Settings.Default["TextStyle"] = viewstyle[3];   // テキスト書式
            Settings.Default["ImageStyle"] = viewstyle[4];  // Imageテキスト書式
            Settings.Default["InfoStyle"] = viewstyle[5];   // HTMLテキスト書式
            Settings.Default["SurvydStyle"] = viewstyle[6]; // 取出条件書式
            Settings.Default["RelateStyle"] = viewstyle[7]; // 関連語書式

            value = string.Format("{0},{1},{2}", toolmode, toolstyle, bothmode);
            Settings.Default["ToolBar"] = value;            // ツールバー

            // Nothing set above is persisted until this call.
            Settings.Default.Save();
        }

        /// <summary>
        /// 現在実行中の処理が終了するまで待機する。
        /// </summary>
        public void WaitForCurrentThread()
        {
            while (true)
            {
                // Polls every 300 ms until currentThread is null, no longer alive, or Stopped. The
                // calling thread is blocked throughout, and there is no time limit.
                if (currentThread == null || !currentThread.IsAlive)
                {
                    break;
                }
                if (currentThread.ThreadState == System.Threading.ThreadState.Stopped)
                {
                    return;
                }
                Thread.Sleep(300);
            }
        }

        /// <summary>
        /// Uses the same 300 ms polling as WaitForCurrentThread, for the worker held in slot flags
        /// of newThread.
        /// </summary>
        private void WaitForNewThread(int flags)
        {
            while (true)
            {
                if (newThread[flags] == null || !newThread[flags].IsAlive)
                {
                    break;
                }
                if (newThread[flags].ThreadState == System.Threading.ThreadState.Stopped)
                {
                    return;
                }
                Thread.Sleep(300);
            }
        }


        /// <summary>
        /// 表示ファイルリストを再描画する。
        /// </summary>
        public void ResetFileList(bool update)
        {
            // The list view's image list, map and current items are cleared first. Then the tree
            // view redraws, passing update and the total file count for the current filemode.
            listView1.InitImageList();
            listView1.ClearListMap();
            listView1.ClearCurrentItems();
            treeView1.ChangeView(update, totalfiles[filemode]);
        }
    }
}
