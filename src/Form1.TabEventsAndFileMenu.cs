/*
 * Handles the main form's tab control and File menu: owner-drawn tab headers, per-tab rebuilding
 * of the Edit, View and Tools menus, hex-view file drops, web toolbar actions, picture scrollbars,
 * and property grid edits. The colour arrays m_forecolor and m_backcolor are shared state: the
 * property grid handlers write them and tabControl1_DrawItem reads them, so handlers that change a
 * colour call tabControl1.Invalidate to repaint the headers. Each view has its own slot in m_font,
 * m_forecolor and m_backcolor, and the slot numbers differ between arrays. The File menu handlers
 * mostly pass the tree's current selection on to treeView1, listView1 and the print helpers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;

namespace CatchFileII
{
    public partial class Form1 : Form
    {
        #region イベント処理
        // ページコントロールの選択タブが変わった時
        private void tabControl1_DrawItem(object sender, DrawItemEventArgs e)
        {
            // When tabmode is 0 the handler returns without painting anything.
            if (tabmode == 0)
            { return; }

            // Text is centred horizontally and placed at the bottom of each tab rectangle.
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Far;
            // Every header is repainted on each call, but only the tab whose index equals e.Index
            // gets custom colours; every other tab gets black text on the menu-bar colour.
            for (int i = 0; i < tabControl1.TabCount; i++)
            {
                SolidBrush fb = new SolidBrush(Color.Black);
                SolidBrush bb = new SolidBrush(SystemColors.MenuBar);
                if (i == e.Index)
                {
                    // Maps the tab index to its m_forecolor slot: tabs 0 and 1 move up by one (0
                    // to 1, 1 to 2), and later tabs keep their own index (3 stays 3, 6 stays 6).
                    int k = (i < 2) ? i + 1 : i;
                    // Tabs 1, 2 and 5 are drawn black on white. Tabs 1 and 5 switch to white text
                    // on their stored foreground colour when that colour is not black; tab 2
                    // always stays black on white.
                    if (i == 1 || i == 2 || i == 5)
                    {
                        fb = new SolidBrush(Color.Black);
                        bb = new SolidBrush(Color.White);
                        if (i != 2 && !m_forecolor[k].Equals(Color.Black))
                        {
                            fb = new SolidBrush(Color.White);
                            bb = new SolidBrush(m_forecolor[k]);
                        }
                    }
                    else
                    {
                        // The m_backcolor array has fewer slots, so k is shifted again before
                        // reading it. Tab 0: k is 1 and is left alone, giving slot 1. Tab 3: k
                        // goes 3 to 2. Tab 4: 4 to 3. Tab 6: 6 to 4. Tab 7: 7 to 5. These are the
                        // same slots the propertyGrid1 handler writes for each view.
                        fb = new SolidBrush(m_forecolor[k]);
                        if (k == 3 || k == 4)
                        { k--; }
                        else if (k != 1)
                        { k -= 2; }
                        bb = new SolidBrush(m_backcolor[k]);
                    }
                }
                // The tab rectangle is filled before the text is drawn on top of it.
                e.Graphics.FillRectangle(bb, tabControl1.GetTabRect(i));
                e.Graphics.DrawString(tabControl1.TabPages[i].Text,
                    new Font(this.Font, FontStyle.Regular),
                    fb, (RectangleF)tabControl1.GetTabRect(i), sf);
                fb.Dispose();
                bb.Dispose();
            }
        }
        // タブページが選択された時発生するイベント
        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            TabPage tp = e.TabPage;
            // Each find dialog whose flag is set is hidden when another tab is chosen and shown
            // again when its own tab returns.
            if (hex_FindDlg)
            {
                if (tp != tabPage2)
                { findDlg1.Visible = false; }
                else
                { findDlg1.Show(); }
            }
            if (html_FindDlg)
            {
                if (tp != tabPage3)
                { findDlg2.Visible = false; }
                else
                { findDlg2.Show(); }
            }
            if (text_FindDlg)
            {
                if (tp != tabPage4)
                {
                    // The find-all state is undone before the replace dialog is hidden.
                    if (findAll)
                    { freplaceDlg.UndoFindAll(); }
                    freplaceDlg.Visible = false;
                }
                else
                { freplaceDlg.Show(); }
            }
            // An open property panel is closed on every tab change. The tab control is widened
            // back to the full width of the right panel, and the client area is then resized.
            if (form3.Visible)
            {
                form3.Visible = false;
                propertyGrid1.Visible = false;
                tabControl1.Size = new Size(splitContainer1.Panel2.Width, tabControl1.Size.Height);
                ResizeClientSize();
            }
            // An open background-image dialog is closed, because it belongs to the view being
            // left.
            if (bkgImageDlg != null)
            { bkgImageDlg.Close(); }
            // The file list's selection is cleared.
            listView1.SetSelectedItem(null);
            // マウスの検出を止める
            if (timer3.Enabled)
            { timer3.Enabled = false; }
            // ステータスメッセージを消去
            SetStripStatusLabel(2, "");
            // Both status labels are cleared so that messages from the previous view do not
            // remain.
            SetStripStatusLabel(3, "");

            // The Edit and View menus are rebuilt from shared item instances on every tab change.
            // A ToolStripItem has one owner, so adding it to a list moves it there (Mono's Add does
            // not take it out of the old list: Find Word leaves Find and Replace here, and the
            // Text tab puts it back). The Tools menu is cleared as well, and then only the Options
            // item is put back.
            編集EToolStripMenuItem.DropDownItems.Clear();
            検索置換SToolStripMenuItem.DropDownItems.Remove(文字検索NToolStripMenuItem);
            表示VToolStripMenuItem.DropDownItems.Clear();
            ツールTToolStripMenuItem.DropDownItems.Clear();
            ツールTToolStripMenuItem.DropDownItems.Add(オプションOToolStripMenuItem);

            // File view: the Edit menu gets file operations (rename, copy, paste, recycle, delete,
            // shortcut), and the View menu gets the list layout choices.
            if (tp == tabPage1)
            {
                var ary = new ToolStripItem[] { 変更MToolStripMenuItem,
                コピーCToolStripMenuItem, 貼付PToolStripMenuItem, ごみ箱RToolStripMenuItem,
                削除DToolStripMenuItem, ショートカットSToolStripMenuItem, toolStripSeparator11,
                すべて選択AToolStripMenuItem, toolStripSeparator12,
                フォントFToolStripMenuItem, 文字サイズSToolStripMenuItem };
                編集EToolStripMenuItem.DropDownItems.AddRange(ary);
                var ary3 = new ToolStripItem[] { バー表示CToolStripMenuItem,
                ファイルツリーFToolStripMenuItem, toolStripSeparator15, フォルダ表示UToolStripMenuItem, toolStripSeparator16, 詳細DToolStripMenuItem,
                並べて表示SToolStripMenuItem, アイコンNToolStripMenuItem, 一覧LToolStripMenuItem,
                縮小版HToolStripMenuItem, アイコンの整列IToolStripMenuItem,
                toolStripSeparator17, プロパティPToolStripMenuItem, 背景KToolStripMenuItem
                };
                表示VToolStripMenuItem.DropDownItems.AddRange(ary3);
                ActiveControl = listView1;
            }
            else if (tp == tabPage2)
            {
                var ary2 = new ToolStripItem[] { 元に戻すUToolStripMenuItem,
                やり直しRToolStripMenuItem, toolStripSeparator10, 切取TToolStripMenuItem,
                コピーCToolStripMenuItem, 貼付PToolStripMenuItem,
                削除DToolStripMenuItem, toolStripSeparator11, すべて選択AToolStripMenuItem, toolStripSeparator12,
                文字検索NToolStripMenuItem, フォントFToolStripMenuItem, 文字サイズSToolStripMenuItem, エンコードEToolStripMenuItem };
                編集EToolStripMenuItem.DropDownItems.AddRange(ary2);
                var ary4 = new ToolStripItem[] { バー表示CToolStripMenuItem,
                ファイルツリーFToolStripMenuItem};
                表示VToolStripMenuItem.DropDownItems.AddRange(ary4);
                ActiveControl = richTextBox2;

                // The hex view reads encoding slot 0 of charEncode and the text view reads slot 1,
                // so each tab's encoding menu marks its own setting.
                CheckEncodeItems(charEncode[0]);
            }
            else if (tp == tabPage3)
            {
                // The web page view gets only Find and the source command in its Edit menu, plus
                // page navigation in its View menu.
                編集EToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]{
                文字検索NToolStripMenuItem, ソースOToolStripMenuItem});

                表示VToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]{
                バー表示CToolStripMenuItem,
                ファイルツリーFToolStripMenuItem, toolStripSeparator15, トップページJToolStripMenuItem, 最終ページGToolStripMenuItem,
                戻るBToolStripMenuItem, 進むAToolStripMenuItem});
                ActiveControl = webBrowser2;
                // The web address combo box is set up for this tab.
                SetWebComboBox(1);
            }
            else if (tp == tabPage4)
            {
                var ary2 = new ToolStripItem[] { 元に戻すUToolStripMenuItem,
                やり直しRToolStripMenuItem, toolStripSeparator10, 切取TToolStripMenuItem,
                コピーCToolStripMenuItem, 貼付PToolStripMenuItem,
                削除DToolStripMenuItem, toolStripSeparator11, すべて選択AToolStripMenuItem, toolStripSeparator12,
                検索置換SToolStripMenuItem, フォントFToolStripMenuItem, 文字サイズSToolStripMenuItem, エンコードEToolStripMenuItem, 配置AToolStripMenuItem };
                編集EToolStripMenuItem.DropDownItems.AddRange(ary2);
                // Puts the Find item back as the first entry of the Find and Replace submenu.
                // Another tab's Edit menu may hold it from an earlier visit.
                検索置換SToolStripMenuItem.DropDownItems.Insert(0, 文字検索NToolStripMenuItem);
                var ary3 = new ToolStripItem[] { バー表示CToolStripMenuItem,
                ファイルツリーFToolStripMenuItem, toolStripSeparator15, プロパティPToolStripMenuItem};
                表示VToolStripMenuItem.DropDownItems.AddRange(ary3);

                ActiveControl = richTextBox1;
                // When findWord is set, the caret position is taken from the current selection
                // start; otherwise it is taken from startPos.
                if (findWord)
                { richTextBox1.GetPosition(richTextBox1.SelectionStart); }
                else
                { richTextBox1.GetPosition(startPos); }


                CheckEncodeItems(charEncode[1]);
            }
            else if (tp == tabPage5)
            {
                var ary2 = new ToolStripItem[] { 元に戻すUToolStripMenuItem,
                やり直しRToolStripMenuItem, toolStripSeparator10, 切取TToolStripMenuItem,
                コピーCToolStripMenuItem, 貼付PToolStripMenuItem,
                削除DToolStripMenuItem, toolStripSeparator11, すべて選択AToolStripMenuItem, toolStripSeparator12,
                フォントFToolStripMenuItem, 文字サイズSToolStripMenuItem };
                編集EToolStripMenuItem.DropDownItems.AddRange(ary2);
                var ary3 = new ToolStripItem[] { バー表示CToolStripMenuItem,
                ファイルツリーFToolStripMenuItem, toolStripSeparator15, 戻るBToolStripMenuItem, 進むAToolStripMenuItem, toolStripSeparator19,
                画像拡大IToolStripMenuItem, 画像縮小OToolStripMenuItem, 画像等倍AToolStripMenuItem, 画像サイズ位置IToolStripMenuItem,
                toolStripSeparator17, プロパティPToolStripMenuItem, 背景KToolStripMenuItem
                };
                表示VToolStripMenuItem.DropDownItems.AddRange(ary3);
                // The image canvas is redrawn before the picture box takes focus.
                pictureBox1.DrawCanvas(0);
                ActiveControl = pictureBox1;
            }
            else if (tp == tabPage6)
            {
                編集EToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]{
                フォントFToolStripMenuItem, 文字サイズSToolStripMenuItem});
                表示VToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]{
                バー表示CToolStripMenuItem,
                ファイルツリーFToolStripMenuItem, toolStripSeparator15, トップページJToolStripMenuItem, 最終ページGToolStripMenuItem,
                戻るBToolStripMenuItem, 進むAToolStripMenuItem});
                ActiveControl = webBrowser1;
            }
            else if (tp == tabPage7 || tp == tabPage8)
            {
                編集EToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { 元に戻すUToolStripMenuItem,
                toolStripSeparator10, 変更MToolStripMenuItem, コピーCToolStripMenuItem, toolStripSeparator11,
                行切取TToolStripMenuItem, 行貼付PToolStripMenuItem, 行削除DToolStripMenuItem, 行挿入IToolStripMenuItem,
                toolStripSeparator12, すべて選択AToolStripMenuItem, toolStripSeparator15, フォントFToolStripMenuItem, 文字サイズSToolStripMenuItem });
                表示VToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { バー表示CToolStripMenuItem,
                ファイルツリーFToolStripMenuItem, toolStripSeparator17, プロパティPToolStripMenuItem, 背景KToolStripMenuItem });
                if (tp == tabPage7)
                { ActiveControl = listView2; }
                else
                { ActiveControl = listView3; }
            }
            // These calls run after the Edit and View lists have been rebuilt for tp. They adjust
            // the property grid, save items, edit and view items, and the toolbar for the newly
            // selected page.
            TogglePropertyGrid(0, tp);
            SetMenuSaveItems(tp);
            SetMenuEditItems(tp);
            SetMenuViewItems(tp);
            SetToolbarItems(tp);
        }
        // マウスホィール回転イベント＜Hex
        private void tabPage2_MouseWheel(object sender, MouseEventArgs e)
        {
            // The wheel delta is passed to the hex view's own vertical scroll logic.
            hexCodeView.ScrollVerticalBar1(e.Delta);
        }
        // ヘキサビューへのファイルドロップ時に発生
        private void tabPage2_DragEnter(object sender, DragEventArgs e)
        {
            // A drop is accepted as a copy only when the data holds a shell file list or a
            // List<string> stored under its type name.
            if (!e.Data.GetDataPresent(DataFormats.FileDrop, false) &&
                !e.Data.GetDataPresent("System.Collections.Generic.List<string>", false))
            { e.Effect = DragDropEffects.None; }
            else
            { e.Effect = DragDropEffects.Copy; }
            // binaryFile is reset on every drag entry. Only the first dropped path is kept. If no
            // path was found, the drop is refused even though the format check above passed.
            binaryFile = string.Empty;
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false) ||
                e.Data.GetDataPresent("System.Collections.Generic.List<string>", false))
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
                {
                    string[] fileList = (string[])e.Data.GetData(DataFormats.FileDrop);
                    binaryFile = fileList[0];
                }
                else if (e.Data.GetDataPresent("System.Collections.Generic.List<string>", false))
                {
                    // The List<string> format is read back under the same string key it was
                    // offered with and cast to List<string>.
                    List<string> fileList = (List<string>)e.Data
                        .GetData("System.Collections.Generic.List<string>", false);
                    binaryFile = fileList[0];
                }
            }
            if (binaryFile.Equals(string.Empty))
            { e.Effect = DragDropEffects.None; }
        }
        private void tabPage2_DragDrop(object sender, DragEventArgs e)
        {
            // By the time of the drop, binaryFile holds the path chosen in DragEnter.
            StartHexview();
        }
        #region Webツールバー上でのイベント
        // 「移動」ボタンクリック時
        private void webButton0_Click(object sender, EventArgs e)
        {
            // The address bar text is loaded as it stands.
            webBrowser2.LoadPage(webCombobox0.Text);
        }
        // 「中止」ボタンクリック時
        private void webButton1_Click(object sender, EventArgs e)
        {
            // Stopping the load also disables the stop button and stops timer2. progDelegate is
            // invoked on the form's thread with the value 2, and the status bar then reports which
            // address was aborted.
            webBrowser2.Stop();
            webButton1.Enabled = false;
            timer2.Enabled = false;
            Invoke(progDelegate, new Object[]{ 2 });
            SetStripStatusLabel( 1, string.Format( "Link to {0} aborted", webCombobox0.Text ) );
        }
        // アドレスバーでEnterキーが押された時
        private void webCombobox0_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A carriage return key character means Enter was pressed.
            if (e.KeyChar == '\r')//Enter押下
            {
                webBrowser2.LoadPage(webCombobox0.Text);
            }
        }
        #endregion
        // 画像を表示するpictureBoxのスクロールバー操作
        // 横スクロールバー移動時
        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            // Pushes the new position forward in proportion to how far along the bar it is, so the
            // far edge can be reached even though the vertical bar covers part of the view.
            // Example: Maximum 1000, bar width 17, NewValue 500 gives 8 and a result of 508;
            // NewValue 990 gives 16, and 990 is above 984, so the result is clamped to 1000. When
            // the vertical bar is hidden, the value is unchanged.
            int w = (vScrollBar1.Visible) ? vScrollBar1.Width : 0;
            int wc = (int)((float)e.NewValue / (float)hScrollBar1.Maximum * w);
            e.NewValue = (e.NewValue <= hScrollBar1.Maximum - wc ) ? e.NewValue+wc : hScrollBar1.Maximum ;
            pictureBox1.Invalidate();
        }
        // 縦スクロールバー移動時
        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            // This is the vertical counterpart of the horizontal correction, scaled by the height
            // of the horizontal bar. It is zero when that bar is hidden.
            int h = (hScrollBar1.Visible) ? hScrollBar1.Height : 0;
            int hc = (int)((float)e.NewValue / (float)vScrollBar1.Maximum * h);
            e.NewValue = (e.NewValue <= vScrollBar1.Maximum - hc) ? e.NewValue + hc : vScrollBar1.Maximum;
            pictureBox1.Invalidate();
        }
        #region プロパティグリッド関連イベント
        //　ファイルツリーのプロパティが変更された時        
        private void propertyGrid0_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            // Edits to the tree view's grid are matched by property label. Only the labels below
            // trigger extra work.
            if (e.ChangedItem.Label.ToString().Equals("AllowDrop"))
            {
                // Dropping is allowed only when searchmode is 1; in any other mode it is forced
                // off whatever the grid value is.
                bool ad = (searchmode == 1) ? (bool)e.ChangedItem.Value : false;
                treeView1.AllowDrop = ad;
            }
            else if (e.ChangedItem.Label.ToString().Equals("Font"))
            {
                // Slot 0 of m_font, m_backcolor and m_forecolor belongs to the file tree.
                m_font[0] = (Font)e.ChangedItem.Value;
            }
            else if (e.ChangedItem.Label.ToString().Equals("BackColor"))
            {
                m_backcolor[0] = (Color)e.ChangedItem.Value;
            }
            else if (e.ChangedItem.Label.ToString().Equals("ForeColor"))
            {
                m_forecolor[0] = (Color)e.ChangedItem.Value;
            }
            else if (e.ChangedItem.Label.ToString().Equals("LabelEdit"))
            {
                // Label editing, like drop, takes effect only when searchmode is 1.
                bool le = ((searchmode == 1) && (bool)e.ChangedItem.Value);
                treeView1.LabelEdit = le;
            }
            else if (e.ChangedItem.Label.ToString().Equals("ShowLines"))
            {
                bool showlines = (bool)e.ChangedItem.Value;
                // rootline is 0 when lines are shown and 1 when they are hidden;
                // ToggleRootLines(1) then applies it.
                rootline = ( showlines ) ? 0 : 1;
                ToggleRootLines(1);
            }
        }
        //　右側ビューのプロパティが変更された時        
        private void propertyGrid1_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            // ファイルビューのプロパティを表示している場合
            if (tabControl1.SelectedTab == tabPage1)
            {
                // The file view uses slot 1 of every style array. A colour change invalidates the
                // tab control because tabControl1_DrawItem paints tab 0 from slot 1.
                if (e.ChangedItem.Label.ToString().Equals("AllowDrop"))
                {
                    bool ad = (searchmode == 1) ? (bool)e.ChangedItem.Value : false;
                    listView1.AllowDrop = ad;
                }
                else if (e.ChangedItem.Label.ToString().Equals("Font"))
                {
                    m_font[1] = (Font)e.ChangedItem.Value;
                }
                else if (e.ChangedItem.Label.ToString().Equals("BackColor"))
                {
                    m_backcolor[1] = (Color)e.ChangedItem.Value;
                    tabControl1.Invalidate();
                }
                else if (e.ChangedItem.Label.ToString().Equals("ForeColor"))
                {
                    m_forecolor[1] = (Color)e.ChangedItem.Value;
                    tabControl1.Invalidate();
                }
                else if (e.ChangedItem.Label.ToString().Equals("LabelEdit"))
                {
                    bool le = ((searchmode == 1) && (bool)e.ChangedItem.Value);
                    listView1.LabelEdit = le;
                }
                else if (e.ChangedItem.Label.ToString().Equals("View"))
                {
                    // The checked menu item follows the new view: all view-type items are
                    // unchecked first, then the matching one is checked. LargeIcon maps to the
                    // 縮小版H item. The list is then rebuilt in that view.
                    View view = (View)e.ChangedItem.Value;
                    UncheckViewTypeItems();
                    if (view == View.Details)
                    { 詳細DToolStripMenuItem.Checked = true; }
                    else if (view == View.Tile)
                    { 並べて表示SToolStripMenuItem.Checked = true; }
                    else if (view == View.SmallIcon)
                    { アイコンNToolStripMenuItem.Checked = true; }
                    else if (view == View.List)
                    { 一覧LToolStripMenuItem.Checked = true; }
                    else if (view == View.LargeIcon)
                    { 縮小版HToolStripMenuItem.Checked = true; }
                    listView1.RecreateFileList(view);
                }
                else if (e.ChangedItem.Label.ToString().Equals("BackgroundImage"))
                {
                    // 表示イメージを保存しておいて、戻したとき再表示
                    bkgImage[0] = (Bitmap)(listView1.BackgroundImage?.Clone());
                    if (bkgImageDlg != null)
                    {
                        bkgImageDlg.radioButton1.Checked = true;
                        // With the dialog open, its first option is selected, and the image is
                        // redrawn only while imageAlpha for this view is below 10.
                        if (imageAlpha[0] < 10.0f)
                        { bkgImageDlg.RedrawBkgImage(0, listView1.BackColor); }
                    }
                    背景KToolStripMenuItem.Enabled = true;
                    背景KToolStripMenuItem2.Enabled = true;
                }
            }
            // 文字データビューのプロパティを表示している場合
            else if (tabControl1.SelectedTab == tabPage4)
            {
                // The old font is cloned and the old colours are copied before m_font[3],
                // m_forecolor[3] and m_backcolor[2] are replaced, so the previous look can still
                // be applied.
                Font old_txfont = (Font)m_font[3].Clone();
                Color old_txfcolor = m_forecolor[3];
                Color old_txbcolor = m_backcolor[2];
                if (e.ChangedItem.Label.ToString().Equals("Font"))
                {
                    m_font[3] = (Font)e.ChangedItem.Value;
                    s_font = m_font[3];
                    // With text selected, the whole control is put back to its previous look; the
                    // new value stays only in the m_ and s_ fields, and ChangeTextFont runs
                    // afterwards.
                    if (richTextBox1.SelectionLength > 0)
                    {
                        richTextBox1.Font = (Font)old_txfont.Clone();
                    }
                }
                else if (e.ChangedItem.Label.ToString().Equals("BackColor"))
                {
                    m_backcolor[2] = (Color)e.ChangedItem.Value;
                    s_backcolor = m_backcolor[2];
                    if (richTextBox1.SelectionLength > 0)
                    {
                        richTextBox1.BackColor = old_txbcolor;
                    }
                    tabControl1.Invalidate();
                }
                else if (e.ChangedItem.Label.ToString().Equals("ForeColor"))
                {
                    m_forecolor[3] = (Color)e.ChangedItem.Value;
                    s_forecolor = m_forecolor[3];
                    if (richTextBox1.SelectionLength > 0)
                    {
                        richTextBox1.ForeColor = old_txfcolor;
                    }
                }
                // ChangeTextFont is called once for any edit while text is selected, including
                // labels not handled above.
                if (richTextBox1.SelectionLength > 0)
                {
                    richTextBox1.ChangeTextFont();
                }
            }
            // 画像ビューのプロパティを表示している場合
            else if (tabControl1.SelectedTab == tabPage5)
            {
                // Any change to Dock is reset to None, so the picture box keeps its undocked
                // placement.
                if (e.ChangedItem.Label.ToString().Equals("Dock"))
                { pictureBox1.Dock = DockStyle.None; }
                else if (e.ChangedItem.Label.ToString().Equals("Font"))
                { m_font[4] = (Font)e.ChangedItem.Value; }
                else if (e.ChangedItem.Label.ToString().Equals("BackColor"))
                {
                    // The image view's background is slot 3 of m_backcolor; its font and
                    // foreground are slot 4.
                    m_backcolor[3] = (Color)e.ChangedItem.Value;
                    tabControl1.Invalidate();
                }
                else if (e.ChangedItem.Label.ToString().Equals("ForeColor"))
                {
                    m_forecolor[4] = (Color)e.ChangedItem.Value;
                    tabControl1.Invalidate();
                }
                else if (e.ChangedItem.Label.ToString().Equals("BackgroundImage"))
                {
                    // 表示画像を保存しておいて、戻したとき再表示
                    bkgImage[3] = (Bitmap)(pictureBox1.BackgroundImage?.Clone());
                    if (bkgImageDlg != null)
                    {
                        bkgImageDlg.radioButton1.Checked = true;
                        if (imageAlpha[3] < 10.0f)
                        { bkgImageDlg.RedrawBkgImage(3, listView1.BackColor); }
                    }
                    背景KToolStripMenuItem.Enabled = true;
                    背景KToolStripMenuItem3.Enabled = true;
                }
            }
            // 統合ファイルビュー１のプロパティを表示している場合
            else if (tabControl1.SelectedTab == tabPage7)
            {
                // Combined file view 1 uses m_font[6], m_forecolor[6], m_backcolor[4] and
                // bkgImage[1], and its drop is always turned off.
                if (e.ChangedItem.Label.ToString().Equals("AllowDrop"))
                { listView2.AllowDrop = false; }
                else if (e.ChangedItem.Label.ToString().Equals("Font"))
                { m_font[6] = (Font)e.ChangedItem.Value; }
                else if (e.ChangedItem.Label.ToString().Equals("BackColor"))
                {
                    m_backcolor[4] = (Color)e.ChangedItem.Value;
                    tabControl1.Invalidate();
                }
                else if (e.ChangedItem.Label.ToString().Equals("ForeColor"))
                {
                    m_forecolor[6] = (Color)e.ChangedItem.Value;
                    tabControl1.Invalidate();
                }
                else if (e.ChangedItem.Label.Equals("View"))
                {
                    // 印刷プレビューと印刷ボタンを使用可能に
                    bool show_detail = (e.ChangedItem.Value.Equals(View.Details) ? true : false);
                    ページ設定UToolStripMenuItem.Enabled = show_detail;
                    印刷プレビューVToolStripMenuItem.Enabled = show_detail;
                    印刷PToolStripMenuItem.Enabled = show_detail;
                    toolStripButton[3].Enabled = toolStripButton[4].Enabled = show_detail;
                }
                else if (e.ChangedItem.Label.ToString().Equals("BackgroundImage"))
                {
                    // 表示イメージを保存しておいて、戻したとき再表示
                    bkgImage[1] = (Bitmap)(listView2.BackgroundImage?.Clone());
                    if (bkgImageDlg != null)
                    {
                        bkgImageDlg.radioButton1.Checked = true;
                        if (imageAlpha[1] < 10.0f)
                        { bkgImageDlg.RedrawBkgImage(1, listView1.BackColor); }
                    }
                    背景KToolStripMenuItem.Enabled = true;
                    背景KToolStripMenuItem4.Enabled = true;
                }
            }
            // 統合ファイルビュー２のプロパティを表示している場合
            else if (tabControl1.SelectedTab == tabPage8)
            {
                // Combined file view 2 uses m_font[7], m_forecolor[7], m_backcolor[5] and
                // bkgImage[2], and its drop is always turned off.
                if (e.ChangedItem.Label.ToString().Equals("AllowDrop"))
                { listView3.AllowDrop = false; }
                else if (e.ChangedItem.Label.ToString().Equals("Font"))
                { m_font[7] = (Font)e.ChangedItem.Value; }
                else if (e.ChangedItem.Label.ToString().Equals("BackColor"))
                {
                    m_backcolor[5] = (Color)e.ChangedItem.Value;
                    tabControl1.Invalidate();
                }
                else if (e.ChangedItem.Label.ToString().Equals("ForeColor"))
                {
                    m_forecolor[7] = (Color)e.ChangedItem.Value;
                    tabControl1.Invalidate();
                }
                else if (e.ChangedItem.Label.Equals("View"))
                {
                    // 印刷プレビューと印刷ボタンを使用可能に
                    bool show_detail = (e.ChangedItem.Value.Equals(View.Details) ? true : false);
                    ページ設定UToolStripMenuItem.Enabled = show_detail;
                    印刷プレビューVToolStripMenuItem.Enabled = show_detail;
                    印刷PToolStripMenuItem.Enabled = show_detail;
                    toolStripButton[3].Enabled = toolStripButton[4].Enabled = show_detail;
                }
                else if (e.ChangedItem.Label.ToString().Equals("BackgroundImage"))
                {
                    // 表示イメージを保存しておいて、戻したとき再表示
                    bkgImage[2] = (Bitmap)(listView3.BackgroundImage?.Clone());
                    if (bkgImageDlg != null)
                    {
                        bkgImageDlg.radioButton1.Checked = true;
                        if (imageAlpha[2] < 10.0f)
                        { bkgImageDlg.RedrawBkgImage(2, listView1.BackColor); }
                    }
                    背景KToolStripMenuItem.Enabled = true;
                    背景KToolStripMenuItem4.Enabled = true;
                }
            }
        }
        #endregion
        #endregion
        #region メニューイベント処理
        #region ファイルメニュー
        // 新規作成
        private void 新規作成NToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // New Folder, Open, Rename, Copy, Recycle, Delete and Shortcut all act on the tree
            // view's current selection.
            treeView1.NewFolder();
        }
        // 開く
        private void 開くOToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode tn = treeView1.GetSelection();
            // The file opens only when the selected node is currently visible in the tree.
            if (tn.IsVisible)
            { treeView1.FileOpen(); }
        }
        // 上書き保存
        private void 上書保存SToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The overwrite save writes the active tab's content in mode 0: the hex view exports,
            // the text view saves text, and the image view saves the image. Other tabs do nothing.
            TabPage tp = tabControl1.SelectedTab;
            if (tp == tabPage2)
            {
                hexCodeView.ExportHexview(0);
            }
            else if (tp == tabPage4)
            {
                richTextBox1.SaveText(0);
            }
            else if (tp == tabPage5)
            {
                pictureBox1.SaveImage(0);
            }
        }
        // 名前を付けて保存
        private void 保存AToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFile();
        }
        // 名前の変更
        private void 名前変更MToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Renaming works only when searchmode is 1; otherwise the command returns silently.
            if (searchmode != 1)
            { return; }
            TreeNode tn = treeView1.GetSelection();
            if (tn.IsVisible)
            {
                treeView1.BeginLabelEdit();
            }
            else
            {
                // When org_lang is 1 the warning is in English; any other value gives Japanese.
                string msg = (org_lang == 1) ?
                    "Choose a file or folder to rename." :
                    "名前を変更するファイル又はフォルダを選択して下さい。";
                MessageBox.Show(msg, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return;
        }
        // コピー
        private void コピーYToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The copy routine takes a list, so the single tree selection is wrapped in a one-item
            // list.
            List<string> filelist = new List<string>();
            filelist.Add(treeView1.GetItemPath(treeView1.GetSelection()));
            listView1.CopyFile(filelist);
        }
        // 貼付け
        private void 貼付TToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteFile(0);
        }
        // ごみ箱へ移動
        private void ごみ箱DToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The recycle-bin item passes 0 to RemoveFile and the delete item passes 1; this
            // argument is the only difference between them.
            treeView1.RemoveFile(0);
        }
        // 削除
        private void 削除RToolStripMenuItem_Click(object sender, EventArgs e)
        {
            treeView1.RemoveFile(1);
        }
        // ショートカット作成
        private void ショートカットCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            listView1.MakeShortcut(treeView1.GetItemPath(treeView1.GetSelection()));
        }
        // ページ設定
        private void ページ設定UToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnSetPage();
        }
        // 印刷プレビュー
        private void 印刷プレビューVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Preview passes 0 to OnPrint and Print passes 1.
            OnPrint(0);
        }
        // 印刷
        private void 印刷PToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnPrint(1);
        }
        #endregion
        #endregion
    }
}
