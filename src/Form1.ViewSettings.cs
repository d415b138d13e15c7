/*
 * Handles the view side of the main form: the toolbar style, fonts read from preferences, the tree
 * and property panes, tab layout and which Save and Edit menu items are enabled. State lives in
 * form fields shared by these methods, such as toolstyle, sashpos and oldsashpos, searchmode,
 * filemode and org_lang. Where org_lang is tested against 1, that value selects the English menu
 * text. Some calls depend on order: SetToolbarStyle fills toolItemStyle and tiRelation before
 * DisplayToolbarStyle applies them, and GetLateFont hands each preference string to SetFont. The
 * layout toggles end in ResizeClientSize, and the menu setters are passed the tab page they should
 * reflect.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CatchFileII
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// One shared timer serves three jobs, picked by timermode3: 1 scrolls the file list during
        /// a drag, 2 updates the web combo box text, 3 reports the text view caret position. Any
        /// other value makes the tick do nothing.
        /// </summary>
        private void timer3_Tick(Object sender, EventArgs e)
        {
            // ドラッグ時のスクロール
            if (timermode3 == 1) 
            {
                listView1.DragOut();
            }
            // Webブラウザのコンボボックスの書き込みを制御
            else if (timermode3 == 2) 
            {
                SetWebcomboboxText();
            }
            // ログに記録した編集位置に移動
            else if (timermode3 == 3) {
                // The caret offset is stored in startPos before being handed to GetPosition, so
                // later code can read the same value.
                startPos = richTextBox1.SelectionStart;
                richTextBox1.GetPosition(startPos);
            }
        }

        /// <summary>
        /// Builds the status bar clock text from dateTimeMode: 0 clears it, 1 gives date plus hours
        /// and minutes, 2 gives the date only, and any other value gives the short time pattern
        /// "t". The update is sent through Invoke because this may run off the UI thread.
        /// </summary>
        private void ShowDateTime()
        {
            DateTime myDT = DateTime.Now;
            // 日時
            String strDT;
            if (dateTimeMode == 0) {
                strDT = String.Empty;
            }
            else if (dateTimeMode == 1) {
                // In .NET custom formats "/" is the culture's date separator and ":" the time
                // separator, so the shown separators can differ by locale.
                strDT = myDT.ToString("yyyy/MM/dd HH:mm");
            }
            else if (dateTimeMode == 2) {
                strDT = myDT.ToString("yyyy/MM/dd");
            }
            else {
               strDT = myDT.ToString("t"); 
            }
            // デリゲートにパラメータを渡し、スレッドセーフにステータスバーを更新
            this.Invoke(this.demoDelegate2, new object[] { 4, strDT });
        }

        //
        // 16進ダンプで文字エンコーディングを取得する
        //
        public System.Text.Encoding GetTextEncoding(int code)
        {
            // Each call builds or fetches the encoding for a hex dump code. The UTF-8 case passes
            // false so no byte order mark is emitted when writing.
            System.Text.Encoding retEnc;
            // Codes map to code pages: 1 EUC-JP 51932, 2 JIS 50220, 3 Latin-1 28591, 4 UTF-8
            // 65001 without a byte order mark, and anything else Shift-JIS 932.
            switch (code) {
            // EUC Jに対応
            case 1:
                retEnc = System.Text.Encoding.GetEncoding(51932);
                break;
            // JISに対応
            case 2:
                retEnc = System.Text.Encoding.GetEncoding(50220);
                break;
            // LATIN1 ISO-8859-1
            case 3:
                retEnc = System.Text.Encoding.GetEncoding(28591);
                break;
            // UTF-8 BOMなし
            case 4:
                retEnc = new System.Text.UTF8Encoding(false);
                break;
            // SJIS
            default:
                retEnc = System.Text.Encoding.GetEncoding(932);
                break;
            }
            // The switch always assigns retEnc, so the result is never null. Any code other than 1
            // to 4, including 0 or a negative, falls back to Shift-JIS.
            return retEnc;
        }

        // 16進ダンプの垂直方向スクロールバーの位置を調整
        public void ScrollTabPage(Boolean reverse)
        {
            // With no vertical bar the tab page is not scrollable, and vbarValue is left as it
            // was.
            if (! tabPage2.VerticalScroll.Visible) {
                return ;
            }
            
            int cliantHeight;
            int workHeight;
            if (!reverse) {
                // cliantHeight is the pixel offset of the bottom edge of the visible area.
                // workHeight is the pixel offset of the start row. For example, with Value 0,
                // Height 300, startRow 20 and 22-pixel rows, 440 is beyond 300, so Value becomes
                // 440 and row 20 moves to the top.
                cliantHeight = tabPage2.VerticalScroll.Value + tabPage2.Height;
                workHeight = HexCodeView.startRow * dataGridView1.RowTemplate.Height;
                if (cliantHeight < workHeight)
                {
                    tabPage2.VerticalScroll.Value = workHeight;
                    //以下の記述を入れ替えて二回代入しないとリセットされないことがある
                    tabPage2.VerticalScroll.Value = workHeight;
                }
            }
            else { 
                // The reverse branch does the same test against endRow, so the end of the range is
                // brought into view instead.
                cliantHeight = tabPage2.VerticalScroll.Value + tabPage2.Height;
                workHeight = HexCodeView.endRow * dataGridView1.RowTemplate.Height;
                if (cliantHeight < workHeight)
                {
                    tabPage2.VerticalScroll.Value = workHeight;
                    //以下の記述を入れ替えて二回代入しないとリセットされないことがある
                    tabPage2.VerticalScroll.Value = workHeight;
                }
            }
            // Whatever value the bar ends up at, scrolled or not, is recorded in
            // HexCodeView.vbarValue so the hex view can read it back.
            HexCodeView.vbarValue = tabPage2.VerticalScroll.Value;
        }

        // ツールバースタイルを取得
        private void SetToolbarStyle()
        {
            // Only toolItemStyle is set for 0 and 1. tiRelation changes only in the combined style
            // and otherwise keeps its last value.
            if (toolstyle == 0) {
                toolItemStyle = ToolStripItemDisplayStyle.Image;
            }
            else if (toolstyle == 1) {
                toolItemStyle = ToolStripItemDisplayStyle.Text;
            }
            else {
                toolItemStyle = ToolStripItemDisplayStyle.ImageAndText;
                // bothmode picks the text-image order: 0 image above text, 1 image before text,
                // and any other value text before image.
                if (bothmode == 0) {
                    tiRelation = TextImageRelation.ImageAboveText;
                }
                else if (bothmode == 1) { 
                    tiRelation = TextImageRelation.ImageBeforeText;
                }
                else {
                    tiRelation = TextImageRelation.TextBeforeImage;
                }
            }
        }

        // ツールバースタイル切り替え
        private void DisplayToolbarStyle()
        {
            // Clears all three style menu checks first, so exactly one of them ends up checked.
            UncheckToolbarItems();
            if (toolstyle == 0) {
                アイコン表示IToolStripMenuItem.Checked = true;
            }
            else if (toolstyle == 1) { 
                テキスト表示XToolStripMenuItem.Checked = true;
            }
            else {
                両方表示BToolStripMenuItem.Checked = true;
            }
            // Reads toolItemStyle and tiRelation, so SetToolbarStyle must run first. The relation
            // is assigned only when toolstyle is exactly 2, while SetToolbarStyle treats every
            // value other than 0 and 1 as the combined style.
            foreach (ToolStripItem obj in toolStripButton)
            {
                if (toolstyle == 2) {
                    obj.TextImageRelation = tiRelation;
                }
                obj.DisplayStyle = toolItemStyle;
            }
            // 検索フォームコンボボックスの幅を再設定
            if (searchmode != 1) {
                // The search toolbar is shown before its width is set, because
                // GetToolComboBoxWidth sizes the combo box from the toolbar panel's width.
                if (! toolStrip2.Visible) {
                    toolStrip2.Visible = true;
                }
                GetToolComboBoxWidth();
            }
        }

        //
        // 遅延して更新するビュー設定
        //
        private void GetLateFont()
        {
            // Preference slots 5, 6 and 11 feed font slots 0, 1 and 2. An entry with no comma is
            // treated as unset, and that slot keeps its current font.
            string myStr;

            // 文字設定
            if (preferences[5].Contains(","))
            {
                myStr = preferences[5];
                SetFont(0, myStr);
            }
            if (preferences[6].Contains(","))
            {
                myStr = preferences[6];
                SetFont(1, myStr);
            }
            if (preferences[11].Contains(","))
            {
                myStr = preferences[11];
                SetFont(2, myStr);
            }
        }

        /// <summary>
        /// Parses a comma-separated font entry whose position n gives its meaning: 0 visibility
        /// flag, 1 name, 2 size, 3 bold, 4 italic, 5 underline, 6 colour. It stores the flag in
        /// viewstyle[index] and rebuilds m_font[index] from whatever it read.
        /// </summary>
        private void SetFont(int index, String str)
        {
            String fontName = String.Empty;
            String fontColorValue = String.Empty;
            // The size starts from the existing font, so a missing size field keeps the current
            // size.
            float fontSize = m_font[index].Size;
            System.Drawing.FontStyle myStyle, myStyle1, myStyle2;
            myStyle2 = myStyle1 = myStyle = (System.Drawing.FontStyle)0;
            int n, viewValue ;
            n = viewValue = 0;
            // Blank fields are skipped but still advance n, so every field keeps its position. In
            // "1,,10" the empty name field leaves fontName empty while "10" is still read as the
            // size.
            foreach (string s in str.Split(','))
            {
                if (s.Trim() != String.Empty)
                {
                    if (n == 0) {
                        viewValue = int.Parse(s);
                    }
                    // Once the first field has been read, parsing stops unless it is 1. A hidden
                    // entry then only updates viewstyle, and the font is rebuilt with an empty
                    // name and the previous size.
                    if (viewValue != 1) {
                        break;
                    }
                    
                    if (n == 1) {
                        fontName = s;
                    }
                    else if (n == 2) { 
                        fontSize = float.Parse(s);
                    }
                    else if (n == 3) {
                        // A bold field of 90 leaves the bold bit clear, and any other number sets
                        // FontStyle.Bold (1). The italic field below uses the same 90 test for
                        // Italic (2).
                        myStyle = (System.Drawing.FontStyle)(int.Parse(s) == 90? (int)myStyle: 1);
                    }
                    else if (n == 4) {
                        myStyle1 = (System.Drawing.FontStyle)(int.Parse(s) == 90? (int)myStyle1: 2);
                    }
                    else if (n == 5) {
                        // The underline field works the other way: 0 leaves it off, and any other
                        // number sets FontStyle.Underline (4). The three bits are OR-ed together
                        // at the end.
                        myStyle2 = (System.Drawing.FontStyle)(int.Parse(s) == 0? (int)myStyle2: 4);
                    }
                    else if (n == 6)
                    {
                        // The field is expected to look like "Color [Red]". With valIndex 0, the
                        // substring starts at 7 with length 11-0-8=3, giving "Red", which is then
                        // looked up by name.
                        int valIndex = s.IndexOf("Color");
                        if (valIndex >= 0) {
                            fontColorValue = s.Substring(valIndex + 7, s.Length-valIndex-8);
                        }
                        // If "Color" is absent, fontColorValue stays empty and FromName receives
                        // that empty string.
                        m_forecolor[index] = System.Drawing.Color.FromName(fontColorValue);
                    }
                }
                n ++;
            }
            viewstyle[index] = viewValue;
            m_font[index] = new System.Drawing.Font(fontName, fontSize, myStyle|myStyle1|myStyle2);
        }

        // 表示 全て
        private void OnViewMode(int flag)
        {
            // ツリーや各viewに影響しないように、listViewだけ先に消す
            listView1.ClearListMap();
            // The list view is emptied before the mode is checked, so the list is cleared even
            // when the early return below is taken.
            listView1.ClearCurrentItems();
            listView1.Items.Clear();

            switch (flag)
            {
            // 全表示
            case 0:
                // Asking for the mode already active returns early, so the tree is not rebuilt.
                if (filemode == 0) {
                    return ;
                }
                filemode = 0;
                // Switching to all files parks the current search folder in hit_searchDir and
                // restores dataDir. The hit branch below puts hit_searchDir back, so both folders
                // survive repeated toggling.
                hit_searchDir = searchDir;
                searchDir = dataDir;
                全表示EToolStripMenuItem.Checked = true;
                ヒット表示HToolStripMenuItem.Checked = false;
                // In folder search mode, New items are enabled only in all-files view. The
                // parent-folder items are turned off here and on in hit view, but only when hit
                // results are merged into a folder other than dataDir.
                if (searchmode == 1)
                {
                    新規作成NToolStripMenuItem.Enabled = true;
                    新規作成NToolStripMenuItem1.Enabled = true;
                    // ヒットした項目をツリーノードに割り込ませている時は使用不可
                    if (! hit_searchDir.Equals(dataDir))
                    {
                        親フォルダBToolStripMenuItem.Enabled = false;
                        元親フォルダJToolStripMenuItem.Enabled = false;
                    }
                }
                break;
            // ヒット表示
            case 1:
                if (filemode == 1) {
                    return ;
                }
                filemode = 1;
                searchDir = hit_searchDir;
                全表示EToolStripMenuItem.Checked = false;
                ヒット表示HToolStripMenuItem.Checked = true;
                if (searchmode == 1)
                {
                    新規作成NToolStripMenuItem.Enabled = false;
                    新規作成NToolStripMenuItem1.Enabled = false;
                    if (! hit_searchDir.Equals(dataDir))
                    {
                        親フォルダBToolStripMenuItem.Enabled = true;
                        元親フォルダJToolStripMenuItem.Enabled = true;
                    }
                }
                break;
            }

            // Reached for flags 0 and 1 after a real switch, and for any other flag with filemode
            // unchanged. The tree is refreshed with the file total for the active mode.
            treeView1.ChangeView(true, totalfiles[filemode]);
        }
        
        // Namazuリスト保存形式
        private void SetSaveType(int index)
        {
            // The old value is kept so that list saving is enabled only when the format really
            // changes. Choosing the current format again leaves the save item as it is.
            int tValue = savetype;
            savetype = index;
            // Index 0 means text. Any other index checks the binary item, because the two checks
            // are kept opposite.
            テキストファイルTToolStripMenuItem.Checked = (index == 0) ? true : false;
            バイナリファイルBToolStripMenuItem.Checked = ! テキストファイルTToolStripMenuItem.Checked;
            // メニューを有効に
            if (savetype != tValue)
            {
                リスト保存SToolStripMenuItem.Enabled = true;
            }
        }

        
        //
        // 検索終了
        //
        private void CloseSearch()
        {
            // Search menu checks are cleared before the early return, so they are reset even when
            // nothing is open.
            UncheckMenuSearchItems();

            // 検索されていない時は終了
            if (sortedFileList.Count(0) < 1)
            {
                return ;
            }

            String[] titleStrs;
            String[] titleValues = {"Close Directory", "Close NMZ Index"};
            String[] titleValuesE = {"検索フォルダを閉じる", "Namazu インデックスを閉じる"};
            // org_lang 1 picks the English captions (titleValues), and any other value picks the
            // Japanese array, whatever the variable names suggest.
            if (org_lang == 1) {
                titleStrs = titleValues;
            }
            else {
                titleStrs = titleValuesE;
            }
            MessageBoxButtons btnButton = MessageBoxButtons.YesNo;
            MessageBoxIcon btnIcon = MessageBoxIcon.Question;
            String message = titleStrs[0];
            if (searchmode == 1) {
                // For a folder search the dialog names the first entry of the file pattern list
                // for the current datamode. For an index search it uses list 2, and otherwise the
                // generic caption.
                message = filecomboitems[datamode][0];
            }
            else if (searchmode == 2) { 
                message = filecomboitems[2][0];
            }
            if (org_lang == 1) {
                message = String.Format("Close {0}?", message);
            }
            else {
                message = String.Format("{0} を閉じますか？", message);
            }
            // 検索終了メッセージダイアログ表示
            DialogResult result = MessageBox.Show(message, titleStrs[searchmode-1], btnButton, btnIcon);
            // Any answer other than Yes leaves the search open and nothing is saved.
            if (result != DialogResult.Yes) {
                return ;
            }
            // saveflag ends as 0 if nothing was saved, 1 if a list save was started, and 2 if the
            // user cancelled.
            int saveflag;
            saveflag = 0;
            // ファイルリストの保存を問う
            if (searchmode == 1)
            {
                // The condition reduces to exportmode being 0 or nofilelist being true, in which
                // case the user is asked about exporting. Otherwise a background save starts only
                // if there are unsaved list changes, as shown by the enabled Save List item.
                if (exportmode == 0 || (exportmode != 0 && nofilelist)) {
                    saveflag = ExportFileList();
                }
                else if (リスト保存SToolStripMenuItem.Enabled) {
                    saveflag = 1;
                    StartSaveFileList();
                }
            }
            else if (searchmode == 2) {
                saveflag = SaveList(2);
            }
            // Cancelの時は検索を終了しない
            if (saveflag == 2) {
                // A cancel in the save prompt stops here, before searchmode is reset.
                return ;
            }
            // 一旦、履歴も含めて各配列をクリア
            searchmode = 0;
            // タイトルを更新
            this.Text = mainTitle[0];
            // Noテキストタブページへ回転させる
            SelectTabControl(1);
            検索終了QToolStripMenuItem.Checked = true;
            保存AToolStripMenuItem.Enabled = false;
            toolStripButton[2].Enabled = false;
            // プロパティと保存ファイル名、各画面名等を消去
            SetStripStatusLabel(1, "Statusbar");
            SetStripStatusLabel(2, "");
            SetStripStatusLabel(3, "");
            // When a save was started (flag 1) the data is not cleared here, since the save still
            // needs it.
            if (saveflag != 1) {
                ClearData(2);
            }
        }


        //
        // フォルダツリーのオン/オフ切替え
        //
        private void ToggleTreeCtrl(int flags)
        {
            // flags 1 updates only the root node menu text, flags 2 updates the property menu text
            // and then lays out the panes, and any other value updates both texts without touching
            // the layout.
            String prop_str, prop_str1;
            // プロパティのメニュー文字列の変更
            if (flags != 1) {   // フラグオプション(2)を含んでいたら、Visibleが逆になってしまうので。
                if (form2.Visible) {
                    prop_str = (org_lang == 1)?"Hide Tree &View Properties": "ツリー画面プロパティの非表示(&V)";
                    prop_str1 = (org_lang == 1)?"Hide &View Properties": "画面プロパティの非表示(&V)";
                }
                else {
                    prop_str = (org_lang == 1)?"Show Tree &View Properties": "ツリー画面プロパティの表示(&V)";
                    prop_str1 = (org_lang == 1)?"Show &View Properties": "画面プロパティの表示(&V)";
                }
                ツリープロパティPToolStripMenuItem.Text = prop_str;
                ツリープロパティPToolStripMenuItem1.Text = prop_str1;
            }
            String root_node_str;
            // フラグオプション(1)
            if (flags != 2) {
                // The caption offers the opposite of the current state: nodestyle 0 means the root
                // is shown, so the item offers to hide it.
                if (nodestyle == 0) {
                    root_node_str = (org_lang == 1)?"Hide Root &Node": "ルートノードの非表示(&N)";
                }
                else {
                    root_node_str = (org_lang == 1)?"Show Root &Node": "ルートノードの表示(&N)";
                }
                ルートノードNToolStripMenuItem.Text = root_node_str;
                return ;
            }
            if (form2.Visible)
            {
                // Showing form2 widens the left panel by form2's width and keeps the old position
                // so hiding can restore it. For example, sashpos 200 with a 150-pixel form2
                // becomes 350, with form2 at x=200.
                oldsashpos = sashpos;
                sashpos += form2.Width;
            }
            else
            {
                sashpos = oldsashpos;
            }
            // フレームの位置を調整
            splitContainer1.SplitterDistance = sashpos;
            int workWidth;
            // The tree keeps its earlier width either way. In the example it is 350-5-150=195 with
            // form2 shown, and 200-5=195 after hiding.
            workWidth = ! form2.Visible ? sashpos - 5 : sashpos - 5 - form2.Width;
            treeView1.Size = new System.Drawing.Size(workWidth, splitContainer1.Size.Height);
            form2.Location = new System.Drawing.Point(oldsashpos, 0);
            // form3が表示されているときはform3の位置を更新
            if (! form3.Visible) {
                // Without the view properties window the tab control fills the right panel. With
                // it, TogglePropertyGrid(1, …) recomputes the width to leave room for form3.
                tabControl1.Size = new System.Drawing.Size(splitContainer1.Panel2.Width, tabControl1.Size.Height);  // サイズ調整
                ResizeClientSize();
            }
            else { 
                TogglePropertyGrid(1, tabControl1.SelectedTab);
            }
        }

        // ルートライン
        private void ToggleRootLines(int flags)
        {
            string rootlinestr;
            // rootline 0 means lines are on, so the caption offers to hide them.
            if (rootline == 0) {
                rootlinestr = (org_lang == 1)?"Hide &Lines": "ラインの非表示(&L)";
            }
            else {
                rootlinestr = (org_lang == 1)?"Show &Lines": "ラインの表示(&L)";
            }
            ルートラインLToolStripMenuItem.Text = rootlinestr;

            // flags 0 applies the setting to the tree. Any other flag only flips the menu check.
            if (flags == 0) {
                treeView1.ShowLines = (rootline == 0) ? true : false;
            }
            else { 
                ルートラインLToolStripMenuItem.Checked = ! ルートラインLToolStripMenuItem.Checked;
            }
        }

        // ウィンドウ表示の逆
        public void UnSplit()
        {
            string str0 = String.Empty;
            
            // Collapsing keeps the width to restore in oldsashpos. When form2 is shown, oldsashpos
            // already holds the tree-only width and is kept instead of the widened sashpos.
            if (! splitContainer1.Panel1Collapsed)
            {
                str0 = (org_lang == 1)?"Show tree View &Window": "ツリー画面の表示(&W)";
                oldsashpos = (form2.Visible) ? oldsashpos : sashpos;
                // While collapsed, sashpos is 0, so SetWebComboBox measures the web area across
                // the full frame width.
                sashpos = 0;
                splitContainer1.Panel1Collapsed = true;
                // The tree properties item is disabled while the tree panel is hidden, and enabled
                // again when it comes back.
                ツリープロパティPToolStripMenuItem.Enabled = false;
            }
            else
            {
                str0 = (org_lang == 1)?"Hide Tree View &Window": "ツリー画面の非表示(&W)";
                sashpos = oldsashpos;
                splitContainer1.Panel1Collapsed = false;
                ツリープロパティPToolStripMenuItem.Enabled = true;
            }
            ウィンドウWToolStripMenuItem.Text = str0;
            
            // The panel change alters the space for the tabs, so the current view is relaid out.
            ResizeClientSize();
        }

        
        //
        // プロパティウィンドウ
        //
        private void TogglePropertyGrid(int flags, TabPage page)
        {
            string proptitle, proptitle1, proptitle2;
            // Only flags 2 toggles the window. Other flags just refresh the captions and, unless
            // flags is 0, the tab width.
            if (flags == 2)
            {
                if (form3.Visible)
                {
                    form3.Visible = false;
                    propertyGrid1.Visible = false;
                }
                else
                {
                    // Here org_lang 0 selects Japanese. The title adds quotes around the tab name
                    // only in the English form.
                    string lastTitle = (org_lang == 0) ? "画面のプロパティ": " view properties";
                    form3.Text = (org_lang == 0) ? tabControl1.SelectedTab.Text + lastTitle: "'" + tabControl1.SelectedTab.Text + "'" + lastTitle;
                    form3.Location = new System.Drawing.Point(splitContainer1.Panel2.Width - form3.Width, 0);
                    form3.Show();
                    form3.BringToFront();
                    // 対象オブジェクトを設定
                    if (page == (TabPage) tabPage1) {
                        propertyGrid1.SelectedObject = listView1;
                    }
                    else if (page == (TabPage) tabPage4) { 
                        propertyGrid1.SelectedObject = richTextBox1;
                    }
                    else if (page == (TabPage) tabPage5) { 
                        propertyGrid1.SelectedObject = pictureBox1;
                    }
                    else if (page == (TabPage) tabPage7) { 
                        propertyGrid1.SelectedObject = listView2;
                    }
                    else if (page == (TabPage) tabPage8) {
                        propertyGrid1.SelectedObject = listView3;
                    }
                    propertyGrid1.Visible = true;
                }
            }
            // プロパティのメニュー文字列の変更
            if (form3.Visible) {
                proptitle = (org_lang == 1)?string.Format("Hide '{0}' &View Properties", page.Text): string.Format("{0}画面プロパティの非表示(&V)", page.Text);
                proptitle1 = (org_lang == 1)?string.Format("Hide '{0}' View Properties", page.Text): string.Format("{0}画面プロパティの非表示", page.Text);
                proptitle2 = (org_lang == 1)?"Hide &View Properties": "画面プロパティの非表示(&V)";
            }
            else {
                proptitle = (org_lang == 1)?string.Format("Show '{0}' &View Properties", page.Text): string.Format("{0}画面プロパティの表示(&V)", page.Text);
                proptitle1 = (org_lang == 1)?string.Format("Show '{0}' View Properties", page.Text): string.Format("{0}画面プロパティの表示", page.Text);
                proptitle2 = (org_lang == 1)?"Show &View Properties": "画面プロパティの表示(&V)";
            }
            // The hex, browser and mind map tabs have no view properties, so their captions are
            // left unchanged.
            if (page != (TabPage) tabPage2
                && page != (TabPage) tabPage3
                && page != (TabPage) tabPage6
            ) {
                プロパティPToolStripMenuItem.Text = proptitle;
                toolStripButton[24].ToolTipText = proptitle1;
                // Each tab group has its own context menu item: the file list, the text and image
                // views, and the two keyword lists.
                if (page == (TabPage) tabPage1) {
                    プロパティPToolStripMenuItem2.Text = proptitle2;
                }
                else if (page == (TabPage) tabPage4 || page == (TabPage) tabPage5) {
                    プロパティPToolStripMenuItem3.Text = proptitle2;  
                }
                else if (page == (TabPage) tabPage7 || page == (TabPage) tabPage8) {
                    プロパティPToolStripMenuItem4.Text = proptitle2;
                }
            }
            // フラグオプション(0)
            if (flags == 0) {
                return;
            }
            
            // With the properties window shown, the tab control is narrowed by form3's width so
            // the window does not cover it.
            int workHWidth = !form3.Visible ? splitContainer1.Panel2.Width : splitContainer1.Panel2.Width - form3.Width;
            tabControl1.Size = new System.Drawing.Size(workHWidth, tabControl1.Size.Height);  // サイズ調整
            ResizeClientSize();
        }
        
        
        // ビュー部のリサイズ
        private void ResizeClientSize()
        {
            // Only the selected tab is laid out. Other tabs are handled when they are selected.
            TabPage nowPage = tabControl1.SelectedTab;
            // PictureBoxは自動スクロール
            if (nowPage == (TabPage) tabPage5) {
                // The image view scrolls itself, so redrawing is enough and the sizing below is
                // skipped.
                pictureBox1.DrawCanvas(0);
                return ;
            }
            // tabPage5 is sized to the current page, so the image view has the right size before
            // it is next shown.
            tabPage5.Size = tabControl1.SelectedTab.Size; // タブコントロール上のタブページのサイズ調整
            // WebComboBoxの位置調整
            if (nowPage == (TabPage) tabPage3) {
                SetWebComboBox(1);
            }
            // 16進ダンプビュー
            else if (nowPage == (TabPage) tabPage2)
            {
                // An empty hex grid turns auto-scroll off and resets the layout with
                // SetHexcodeViewLayout(0). With rows present, the page scrolls itself.
                if (dataGridView1.Rows.Count < 1) {
                    tabPage2.AutoScroll = false;
                    hexCodeView.SetHexcodeViewLayout(0);    
                }
                else {
                    tabPage2.AutoScroll = true;
                }
                panel1.Width = tabPage2.Width;
            }
        }

        /// <summary>
        /// Fits the search combo box to the toolbar panel. At or below 216 pixels it gets
        /// min_tcombowidth, and at or above the style-dependent border width it gets
        /// max_tcombowidth. In between it takes the leftover space.
        /// </summary>
        private void GetToolComboBoxWidth()
        {
            int width;
            int flexWidth = 0;
            int borderWidth;
            if (toolstyle != 2) {
                borderWidth = 415;
            }
            else {
                // The wider image-and-text toolbar styles need a larger border width: 430 when the
                // image is above the text, 446 otherwise.
                borderWidth = (bothmode == 0) ? 430 : 446;
            }

            if (toolStripPanel1.Width <= 216 + flexWidth) {
                width = min_tcombowidth;
            }
            else if (toolStripPanel1.Width > 216 + flexWidth && toolStripPanel1.Width < borderWidth + flexWidth) {
                // For example, a 400-pixel panel with a 100-pixel first combo box and a 23-pixel
                // button gives 400-0-100-23-20=257. flexWidth is 0, so it adds nothing.
                width = toolStripPanel1.Width - flexWidth - toolStripComboBox1.Width - toolStripButton[28].Width - 20;
            }
            else {
                width = max_tcombowidth;
            }
            toolStripComboBox2.Size = new System.Drawing.Size(width, 25);
            // Equal top and bottom margins centre the combo box vertically in toolStrip2, rounded
            // to whole pixels.
            toolStripComboBox2.Margin = new System.Windows.Forms.Padding(0, (int)Math.Round(((double)toolStrip2.Height - toolStripComboBox2.Height)/2), 0, (int)Math.Round(((double)toolStrip2.Height - toolStripComboBox2.Height)/2));
        }
        
        //
        // フォームのコンボボックスに文字列を設定
        //
        private void SetToolComboBox(int index, string str)
        {
            // Splits a comma list, trims each part and drops blank ones, so "*.txt, ,*.cs" stores
            // ["*.txt","*.cs"] in filecomboitems[index]. CloseSearch reads entry [0] of these
            // lists as its dialog caption.
            List<String> tmpItem = new List<String>();
            //
            //ファイルパターンリスト
            //
            foreach (string s in str.Split(','))
            {
                if (s.Trim() != String.Empty)
                {
                    tmpItem.Add(s.Trim());
                }
            }
            filecomboitems.SetValue(tmpItem, index);
        }

        //
        // ウェブコンボボックスの幅調節とアドレスボックスの表示ポジション計算用座標の計算
        //
        private void SetWebComboBox(int flags)
        {
            // The web area is the frame width minus the tree panel and 50 pixels. Width_2 and
            // Width_3 add 103 pixels of label, buttons and gaps to the minimum and maximum combo
            // widths.
            webwidth= framewidth - sashpos - 50;
            
            int Width_2 = 48 + min_wcombowidth + 46 + 9;
            int Width_3 = 48 + max_wcombowidth + 46 + 9;

            // ウィンドウが表示位置に入りきらない時はクライアント化しないようconbobox幅をmintextwidthより大きくしない
            if (Width_2 > webwidth) {
                w_combowidth = min_wcombowidth;
            }
            // ウィンドウの表示が可能、かつコンボボックスが一杯表示できる位置にあるならば、マウスによる位置調整は薄めに
            else if (Width_2 <= webwidth && Width_3 >= webwidth) {
                // For example, webwidth 500 with minimum 200 and maximum 400 gives Width_2 303 and
                // Width_3 503, so this middle range applies. The width is 500-136+32=396, and
                // combopos becomes (500-396)/2=52.
                w_combowidth = webwidth - 136 + 32;
            }
            // ウィンドウの幅にコンボボックスが完全に納まるならば、ウィンドウ幅の変化をコンボボックスの動きに反映させる
            else if (Width_3 < webwidth) {
                w_combowidth = max_wcombowidth;
            }
            combopos = (int)((webwidth - w_combowidth)/2f);
            // flags 0 only computes w_combowidth and combopos for later use, and moves no
            // controls.
            if (flags == 0) {
                return ;
            }
            // The label sits 3 pixels left of the combo box. The two buttons follow its right edge
            // with 3-pixel gaps.
            webLabel0.Location = new System.Drawing.Point(combopos - webLabel0.Size.Width - 3, webLabel0.Location.Y);
            webCombobox0.Location = new System.Drawing.Point(combopos, webCombobox0.Location.Y);
            webCombobox0.Size = new System.Drawing.Size(w_combowidth, webCombobox0.Size.Height);
            webButton0.Location = new System.Drawing.Point(combopos + w_combowidth + 3, webButton1.Location.Y);
            webButton1.Location = new System.Drawing.Point(combopos + w_combowidth + webButton0.Size.Width + 6, webButton0.Location.Y);
        }

        //
        // フォーム上のタブコントロールを指定したページに回転させる
        //
        private void SelectTabControl(int flags)
        {
            // Numbers 1 to 8 select tabPage1 to tabPage8.
            TabPage nextPage = null;
            
            switch (flags)
            {
            case 1:
                nextPage = tabPage1;
                break;
            case 2:
                nextPage = tabPage2;
                break;
            case 3:
                nextPage = tabPage3;
                break;
            case 4:
                nextPage = tabPage4;
                break;
            case 5:
                nextPage = tabPage5;
                break;
            case 6:
                nextPage = tabPage6;
                break;
            case 7:
                nextPage = tabPage7;
                break;
            case 8:
                nextPage = tabPage8;
                break;
            }

            // SelectedTab is assigned only when it differs, so reselecting the current tab raises
            // no selection change.
            if (tabControl1.SelectedTab != nextPage) { 
                tabControl1.SelectedTab = nextPage;
            }
            // The hex dump tab also focuses its text box and moves the caret to the start.
            if (flags == 2) {
                richTextBox2.Focus();
                richTextBox2.SelectionStart = 0; // 上へ戻す
            }
        }
        
        //
        // 保存メニューの切り替え
        //
        public void SetMenuSaveItems(TabPage page)
        {
            // Both save items start disabled and each tab branch turns on only what applies.
            // Unknown pages leave both off.
            保存AToolStripMenuItem.Enabled = false;
            上書保存SToolStripMenuItem.Enabled = false;
            
            // 16進ダンプ
            if (page == (TabPage) tabPage2)
            {
                // An index search (searchmode above 1) keeps saving disabled on every tab except
                // the image view, which has no such check.
                if (searchmode > 1) {
                    return ;
                }
                if (richTextBox2.TextLength > 0) {
                    保存AToolStripMenuItem.Enabled = true;
                }
                // Overwrite needs a file to write back to. For the hex view that is binaryFile,
                // and for the text and image views it is the last file they loaded.
                if (! binaryFile.Equals(String.Empty)) {
                    上書保存SToolStripMenuItem.Enabled = true;
                }
            }
            // ブラウザ
            else if (page == (TabPage) tabPage3)
            {
                if (searchmode > 1) {
                    return ;
                }
                // ドキュメントが空でないこと
                try {
                    // Reading DocumentText can throw. The empty catch then leaves Save disabled
                    // instead of failing the menu update.
                    if (webBrowser2.DocumentText != null && ! webBrowser2.DocumentText.Equals(String.Empty)) {
                        保存AToolStripMenuItem.Enabled = true;   
                    }
                }
                catch(Exception) {}
            }
            // テキストファイルビュー
            else if (page == (TabPage) tabPage4)
            {
                if (searchmode > 1) {
                    return ;
                }
                if (richTextBox1.TextLength > 0) {
                    保存AToolStripMenuItem.Enabled = true;
                }
                if (! richTextBox1.GetLastFile().Equals(String.Empty)) {
                    上書保存SToolStripMenuItem.Enabled = true;
                }
            }
            // イメージビュー
            else if (page == (TabPage) tabPage5)
            {
                if (pictureBox1.GetDisplayListCount() > 0) {
                    保存AToolStripMenuItem.Enabled = true;
                    if (! pictureBox1.GetLastFile().Equals(String.Empty)) {
                        上書保存SToolStripMenuItem.Enabled = true;
                    }
                }
            }
            // マインドマップ
            else if (page == (TabPage) tabPage6)
            {
                if (searchmode > 1) {
                    return ;
                }
                // ドキュメントが空でないこと
                try {
                    if (webBrowser1.DocumentText != null && ! webBrowser1.DocumentText.Equals(String.Empty)) {
                        保存AToolStripMenuItem.Enabled = true;   
                    }
                }
                catch(Exception) {}
            }
        }
        
        
        //
        // 編集メニューの切り替え。nextpageの確認
        // searchする時の初期化を除いて、if文が成立しない場合、そこを抜ける。
        // 各グループはif文の前半と後半で同じタブを示さなければならない。
        //
        public void SetMenuEditItems(TabPage page)
        {
            // Every item is reset before the tab checks: font, size and encoding default to
            // enabled and the rest to disabled. A branch that returns early leaves these defaults.
            元に戻すUToolStripMenuItem.Enabled = false;
            やり直しRToolStripMenuItem.Enabled = false;
            変更MToolStripMenuItem.Enabled = false;
            切取TToolStripMenuItem.Enabled = false;
            コピーCToolStripMenuItem.Enabled = false;
            貼付PToolStripMenuItem.Enabled = false;
            ごみ箱RToolStripMenuItem.Enabled = false;
            削除DToolStripMenuItem.Enabled = false;
            ショートカットSToolStripMenuItem.Enabled = false;
            すべて選択AToolStripMenuItem.Enabled = false;
            検索置換SToolStripMenuItem.Enabled = false;
            文字検索NToolStripMenuItem.Enabled  = false;
            フォントFToolStripMenuItem.Enabled = true;
            文字サイズSToolStripMenuItem.Enabled = true;
            エンコードEToolStripMenuItem.Enabled = true;
            ソースOToolStripMenuItem.Enabled = false;
            行切取TToolStripMenuItem.Enabled = false;
            行貼付PToolStripMenuItem.Enabled = false;
            行削除DToolStripMenuItem.Enabled = false;
            行挿入IToolStripMenuItem.Enabled = false;

            // ファイルリストビュー
            if (page == (TabPage) tabPage1) {
                // File list editing applies only to a folder search (searchmode 1).
                if (searchmode != 1)
                {
                    return ;
                }
                if (listView1.Items.Count > 0)
                {
                    // Rename follows whether the list view allows label editing.
                    変更MToolStripMenuItem.Enabled = listView1.LabelEdit;
                    コピーCToolStripMenuItem.Enabled = true;
                    ごみ箱RToolStripMenuItem.Enabled = true;
                    削除DToolStripMenuItem.Enabled = true;
                    すべて選択AToolStripMenuItem.Enabled = true;
                    // ショートカットが作成できるファイル、つまりexeファイルが選ばれているかチェック。選択しているのが複数(選択数が1以上)ならbreakする。
                    if (listView1.GetSelectedItem() != null && listView1.SelectedItems.Count == 1)
                    {
                        string nodeFullPath = System.IO.Path.Combine(currentDir, listView1.GetSelectedItem().Text);
                        if (System.IO.File.Exists(nodeFullPath) && ((System.IO.Path.GetExtension(nodeFullPath)).Equals(".exe")))
                        {
                            ショートカットSToolStripMenuItem.Enabled = true;
                        }
                    }
                }
                // Pasting needs file paths on the clipboard and a current folder to paste into.
                if (System.Windows.Forms.Clipboard.ContainsFileDropList() && currentDir != string.Empty) {
                    貼付PToolStripMenuItem.Enabled = true;
                }
            }
            // テキストボックス
            else if (page == (TabPage) tabPage2 || page == (TabPage) tabPage4)
            {
                // 16進ダンプビュー: finding edits nothing, so it is offered even while read-only
                if (page == (TabPage) tabPage2) {
                    // Finding is enabled whenever the hex grid has rows, before the read-only
                    // check, since searching changes nothing.
                    文字検索NToolStripMenuItem.Enabled = dataGridView1.Rows.Count > 0;
                }
                // When editHex is 0 the hex text box is read-only, so no edit items are enabled
                // for it.
                if (page == (TabPage) tabPage2 && editHex == 0) {
                    return ;
                }
                System.Windows.Forms.RichTextBox richTextBox = 
                    (page == (TabPage) tabPage2) ? richTextBox2 : richTextBox1;
                // Undo and redo are offered only in the text file view, and not while findAll is
                // set.
                if (page == (TabPage) tabPage4 && ! findAll) {
                    if (richTextBox.CanUndo) {
                        元に戻すUToolStripMenuItem.Enabled = true;
                    }
                    if (richTextBox.CanRedo) {
                        やり直しRToolStripMenuItem.Enabled = true;
                    }
                }
                if (richTextBox.SelectionLength > 0)
                {
                    切取TToolStripMenuItem.Enabled = true;
                    コピーCToolStripMenuItem.Enabled = true;
                    削除DToolStripMenuItem.Enabled = true;
                }
                if (System.Windows.Forms.Clipboard.ContainsText() ||
                    System.Windows.Forms.Clipboard.ContainsImage()
                ) {
                    貼付PToolStripMenuItem.Enabled = true;
                }
                // 選択済みなら不可
                if (richTextBox.TextLength > 0 && richTextBox.SelectionLength < richTextBox.TextLength)
                {
                    すべて選択AToolStripMenuItem.Enabled = true;
                }
                // A character offset of 0 means plain baseline text, so both the superscript and
                // subscript checks are cleared.
                if (richTextBox.SelectionCharOffset == 0) {
                    上付PToolStripMenuItem.Checked = false;
                    下付BToolStripMenuItem.Checked = false;   
                }
                // 検索置換
                if (page == (TabPage) tabPage4)
                {
                    検索置換SToolStripMenuItem.Enabled = true;
                    文字検索NToolStripMenuItem.Enabled = true;
                }
            } 
            // ブラウザビュー
            else if (page == (TabPage) tabPage3)
            {
                文字検索NToolStripMenuItem.Enabled = true;
                ソースOToolStripMenuItem.Enabled = true;
            }
            // ピクチャビュー
            else if (page == (TabPage) tabPage5)
            {
                // Undo is enabled when there are deleted image labels to bring back.
                if (pictureBox1.GetDelImageLabelCount() > 0) {
                    元に戻すUToolStripMenuItem.Enabled = true;
                }
                if (pictureBox1.IsImageOk())
                {
                    コピーCToolStripMenuItem.Enabled = true;
                    削除DToolStripMenuItem.Enabled = true;
                    すべて選択AToolStripMenuItem.Enabled = true;
                    // Cut is enabled only when the display list holds more than the network count,
                    // and either there are no network items or the item count is at least the
                    // network count.
                    if (pictureBox1.GetDisplayListCount() > pictureBox1.GetNetworkNum()) {
                        if (pictureBox1.GetNetworkNum() < 1 || pictureBox1.GetItemNum() >= pictureBox1.GetNetworkNum()) {
                            切取TToolStripMenuItem.Enabled = true;   
                        }
                    }
                    // ノードが存在しない時は文字属性変更不可
                    if (pictureBox1.GetNetworkNum() <= 0) {
                        フォントFToolStripMenuItem.Enabled = false;
                        文字サイズSToolStripMenuItem.Enabled = false;
                    }
                }
                if (System.Windows.Forms.Clipboard.ContainsImage()) {
                    貼付PToolStripMenuItem.Enabled = true;
                }
            }
            // WebBrowser
            else if (page == (TabPage) tabPage6)
            {
                // Webページが指定されていなければ
                if (webBrowser1.DocumentText == null || webBrowser1.DocumentText == string.Empty) {
                    フォントFToolStripMenuItem.Enabled = false;
                    文字サイズSToolStripMenuItem.Enabled = false;
                }
            }
            // ListView 2 or 3
            else if (page == (TabPage) tabPage7 || page == (TabPage) tabPage8)
            {
                // The keyword lists are editable only in index search (searchmode 2).
                if (searchmode != 2) {
                    return ;
                }
                行挿入IToolStripMenuItem.Enabled = true;
                // listId is 0 for tabPage7 and 1 for tabPage8. Both lists are queried through
                // listView2 with that id.
                int listId = (page == (TabPage) tabPage7) ? 0 : 1;
                System.Windows.Forms.ListView work_ListView = new System.Windows.Forms.ListView();
                if (page == (TabPage) tabPage7) {
                    work_ListView = listView2;
                }
                else {
                    work_ListView = listView3;
                }
                // The entry count must exceed listId, so list 0 needs at least one entry and list
                // 1 at least two, before the row items are enabled.
                if (listView2.GetKwdListMap(listId).Count > listId) {
                    変更MToolStripMenuItem.Enabled = work_ListView.LabelEdit;
                    コピーCToolStripMenuItem.Enabled = true;
                    行切取TToolStripMenuItem.Enabled = true;
                    行削除DToolStripMenuItem.Enabled = true;
                    すべて選択AToolStripMenuItem.Enabled = true;
                }
                // Undo is enabled when deleted lines exist. Line paste also needs CanPasteLine to
                // report true for the same list.
                if (listView2.GetDelKwdList(listId).Count > 0) {
                    元に戻すUToolStripMenuItem.Enabled = true;
                    if (listView2.CanPasteLine(listId)) {
                        行貼付PToolStripMenuItem.Enabled = true;   
                    }
                }
            }
        }
    }
}
