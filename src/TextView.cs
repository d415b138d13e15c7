/*
 * A RichTextBox that acts as Form1's text tab. The constructor wires its own mouse, key,
 * selection, link and drag-drop events. Each handler reads or sets static state on Form1, such as
 * startPos, findWord, overWrite[1], timer3 and the shared fonts, and then refreshes the form's
 * menus and toolbar. GetPosition turns a character index into the row, column and length shown in
 * the form's status bar, and most caret-moving paths end by calling it. AppendValue loads or
 * inserts text, RTF or file contents, SaveText writes the box to disk and records the path in
 * lastFile, and PreProcessMessage handles IME keystrokes for overwrite mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;

namespace CatchFileII
{
    public class TextView : RichTextBox
    {
        /// <summary>
        /// Must be a Form1, since every handler casts it to one and would throw otherwise.
        /// </summary>
        private Form myForm;

        private const int EM_SETTABSTOPS = 0x00CB;
        private const int WM_KEYDOWN = 0x0100;

        private const int VK_RETURN = 0x0D;
        private const int VK_BACK = 0x08;
        private const int VK_LEFT = 0x25;
        private const int VK_PROCESSKEY = 0xE5;

        private int currentCol;
        private int currentRow;
        /// <summary>
        /// Follows SelectionLength through SelectionChanged, and caret jumps reset it to 1;
        /// PreProcessMessage uses it to tell whether a selection existed when an IME key arrived.
        /// </summary>
        private int selectLength;
        /// <summary>
        /// Set by DragEnter when the dragged file contains a CR followed by LF; DragDrop then
        /// inserts the file's text instead of handling it as an image.
        /// </summary>
        private bool isText;
        /// <summary>
        /// Set when the IME reports key code 0xF4 and cleared at 0xF3 or when a selection is made
        /// in overwrite mode; IME Enter in overwrite mode deletes a character only while it is set.
        /// </summary>
        private bool inputTwobyte;
        /// <summary>
        /// Becomes false when an IME key arrives while a selection exists; IME Backspace in
        /// overwrite mode then undoes one extra step.
        /// </summary>
        private bool nonSelect;
        /// <summary>
        /// Set on a left-button press, so MouseUp updates the position only for presses that began
        /// in this box.
        /// </summary>
        private bool mouseDwn;

        [DllImport("User32.Dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(
        IntPtr hWnd,
        int msg,
        int wParam,
        int[] lParam);

        [DllImport("user32")]
        private static extern int GetDialogBaseUnits();

        [DllImport("imm32.dll")]
        private static extern uint ImmGetVirtualKey(IntPtr hWnd);

        /// <summary>
        /// Path last loaded or saved; empty means none, and SaveText then offers "txt" as the name.
        /// </summary>
        private string lastFile;

        public TextView(Form form)
        {
            myForm = form;
            selectLength = 1;
            mouseDwn = inputTwobyte = false;
            nonSelect = true;
            lastFile = string.Empty;

            // The handlers are attached here, so each instance wires them exactly once.
            this.TextChanged += (this.richTextBox1_TextChanged);
            this.SelectionChanged += (this.richTextBox1_SelectionChanged);
            this.MouseDown += (this.richTextBox1_MouseDown);
            this.MouseUp += (this.richTextBox1_MouseUp);
            this.KeyDown += (this.richTextBox1_KeyDown);
            this.KeyPress += (this.richTextBox1_KeyPress);
            this.LinkClicked += (this.richTextBox1_LinkClicked);
            this.DragEnter += (this.richTextBox1_DragEnter);
            this.DragDrop += (this.richTextBox1_DragDrop);
        }


        // EventHandler
        private void richTextBox1_MouseDown(object sender, MouseEventArgs e)
        {
            Form1 form1 = (Form1)myForm;
            // A click ends find mode, so later keys edit the text again.
            if (Form1.findWord)
            {
                Form1.findWord = false;
            }

            if (e.Button == MouseButtons.Left)
            {
                mouseDwn = true;

                // timer3 is armed in mode 3 at 100 ms only when not already running; GetPosition
                // stops it again.
                if (!form1.timer3.Enabled)
                {
                    Form1.timermode3 = 3;
                    form1.timer3.Interval = 100;
                    form1.timer3.Enabled = true;
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // The form fills the context menu for mode 1 before the strip is shown at the
                // click point.
                form1.SetContextMenuItems3(1);
                this.ContextMenuStrip.Show(this, new Point(e.X, e.Y));
            }
        }

        private void richTextBox1_MouseUp(object sender, MouseEventArgs e)
        {
            if (mouseDwn)
            {
                mouseDwn = false;
                // The character under the release point becomes Form1.startPos, and the status
                // line is updated for it.
                Form1.startPos = this.GetCharIndexFromPosition(new Point(e.X, e.Y));
                GetPosition(Form1.startPos);
            }
        }

        private void richTextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void richTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            Form1 form1 = (Form1)myForm;

            // In find mode each key starts out marked handled so it does not edit the text; the
            // arrow and Insert branches undo this and leave find mode.
            if (Form1.findWord)
            {
                e.Handled = true;
            }
            else
            {
                e.Handled = false;
            }


            if (e.KeyCode.Equals(Keys.Return) || e.KeyCode.Equals(Keys.Return))
            {
                // Return moves to the next match only in find mode and only when the find/replace
                // dialog's search box is not empty.
                if (Form1.findWord && !form1.freplaceDlg.textBox1.Text.Equals(string.Empty))
                {
                    form1.freplaceDlg.OnNext();
                }

            }
            else if (e.KeyCode.Equals(Keys.Down) || e.KeyCode.Equals(Keys.Left) || e.KeyCode.Equals(Keys.Right) || e.KeyCode.Equals(Keys.Up))
            {
                if (Form1.findWord)
                {
                    e.Handled = false;
                    Form1.findWord = false;
                }

                if (!form1.timer3.Enabled)
                {
                    Form1.timermode3 = 3;
                    form1.timer3.Interval = 100;
                    form1.timer3.Enabled = true;
                }

            }
            else if (e.KeyCode.Equals(Keys.PageUp))
            {
                // PageUp puts the caret at index 0 and scrolls there, rather than paging.
                this.SelectionStart = 0;
                this.ScrollToCaret();
                this.selectLength = 1;
                GetPosition(this.SelectionStart);

            }
            else if (e.KeyCode.Equals(Keys.PageDown))
            {
                // On an empty box, TextLength - 1 would be -1, so PageDown returns before anything
                // else, including the startPos update at the end.
                if (this.TextLength < 1)
                {
                    return;
                }
                this.SelectionStart = this.TextLength - 1;
                this.ScrollToCaret();
                this.selectLength = 1;
                GetPosition(this.SelectionStart);

            }
            else if (e.KeyCode.Equals(Keys.Insert))
            {
                if (Form1.findWord)
                {
                    e.Handled = false;
                    Form1.findWord = false;
                }

                // Insert toggles overwrite mode only when the box is editable; the status label is
                // refreshed either way.
                if (!this.ReadOnly)
                {
                    Form1.overWrite[1] = !Form1.overWrite[1];
                }

                form1.SetStripStatusLabel2();

            }
            else if (e.KeyCode.Equals(Keys.Tab))
            {
                // One tab stop every 4 dialog units, e.g. a low word of 8 gives 32; a single entry
                // repeats it across the line. These user32 calls exist only on Windows; elsewhere
                // the box keeps its own tab stops.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    int baseUnits = GetDialogBaseUnits() & 65535; // get the lo word of the result
                    int nTabStops = 1;
                    int[] lParam = new int[nTabStops];
                    lParam[0] = (int)((double)baseUnits * 4); // convert to pixels (an approximation is fine)
                    SendMessage(this.Handle, EM_SETTABSTOPS, nTabStops, lParam);
                }

                // The status line is refreshed after Tab; the tab stops above are reapplied on
                // each Tab press.
                GetPosition(this.SelectionStart);
            }

            // Outside find mode, every key that reaches this point copies the caret index into
            // startPos after the branch above has run.
            if (!Form1.findWord)
            {
                Form1.startPos = this.SelectionStart;
            }
        }

        private void richTextBox1_DragEnter(object sender, DragEventArgs e)
        {

            // Only text, RTF, file lists or a List<string> are accepted, and for those the form
            // decides the drop effect.
            if (!e.Data.GetDataPresent(DataFormats.Text, false) && !e.Data.GetDataPresent(DataFormats.Rtf, false) && !e.Data.GetDataPresent(DataFormats.FileDrop, false) && !e.Data.GetDataPresent("System.Collections.Generic.List<string>", false))
            {
                e.Effect = DragDropEffects.None;
            }
            else
            {
                Form1 form1 = (Form1)myForm;
                e.Effect = form1.GetDndEffects(e);
            }

            if (e.Data.GetDataPresent(DataFormats.FileDrop, false) || e.Data.GetDataPresent("System.Collections.Generic.List<string>", false))
            {
                string param = string.Empty;

                if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
                {
                    string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                    // Only the first dropped file is examined.
                    param = files[0];

                }
                else if (e.Data.GetDataPresent("System.Collections.Generic.List<string>", false))
                {
                    List<string> files = ((List<string>)e.Data.GetData("System.Collections.Generic.List<string>", false));
                    param = files[0];
                }

                if (param.Equals(string.Empty))
                {
                    return;
                }

                isText = false;

                // The dot is dropped and the rest lowercased, so "Notes.TXT" gives "txt". A name
                // without an extension keeps an empty ext, matches none of the excluded types
                // below, and is scanned.
                string ext = Path.GetExtension(param);
                if (!string.IsNullOrEmpty(ext))
                {
                    ext = ext.Substring(1).ToLower();
                }

                // Files with these image, document or archive extensions are never scanned and
                // stay non-text.
                if (!ext.Equals("png") && !ext.Equals("bmp") && !ext.Equals("jpeg") &&
                    !ext.Equals("jpg") && !ext.Equals("gif") && !ext.Equals("tif") &&
                    !ext.Equals("tiff") && !ext.Equals("exif") && !ext.Equals("wmf") &&
                    !ext.Equals("emf") && !ext.Equals("pdf") && !ext.Equals("xls") &&
                    !ext.Equals("doc") && !ext.Equals("ppt") && !ext.Equals("zip"))
                {
                    StreamReader sr = null;

                    try
                    {
                        sr = new StreamReader(param);
                        // x turns false right after a CR, and the file counts as text as soon as
                        // an LF follows it. For example, "a\r\nb" sets isText at the LF, while a
                        // file with only LF line ends stays non-text.
                        bool x = true;
                        while (sr.Peek() > -1)
                        {
                            int y = sr.Read();

                            if (!x && y == '\n')
                            {
                                isText = true;
                                break;
                            }

                            if (y == VK_RETURN)
                            {
                                x = false;
                            }
                            else
                            {
                                x = true;
                            }
                        }

                    }
                    catch (Exception)
                    {
                        // A file that cannot be opened or read counts as non-text.
                        isText = false;
                    }
                    finally
                    {
                        if (sr != null)
                        {
                            sr.Close();
                        }
                    }
                }

                if (isText)
                {
                    // For text files the built-in drop is switched off so DragDrop can insert the
                    // file contents itself; DragDrop switches it back on.
                    this.EnableAutoDragDrop = false;
                }
            }

        }

        private void richTextBox1_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false) || e.Data.GetDataPresent("System.Collections.Generic.List<string>", false))
            {
                string param = string.Empty;

                if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
                {
                    string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                    param = files[0];

                }
                else if (e.Data.GetDataPresent("System.Collections.Generic.List<string>", false))
                {
                    List<string> files = ((List<string>)e.Data.GetData("System.Collections.Generic.List<string>", false));
                    param = files[0];
                }

                Form1 form1 = (Form1)myForm;
                DragDropEffects dwEffect = form1.GetDndEffects(e);


                if (isText)
                {
                    // The drop point arrives in screen coordinates and is converted to a character
                    // index, which AppendValue later uses as the caret position.
                    Point p = this.PointToClient(new Point(e.X, e.Y));
                    Form1.startPos = this.GetCharIndexFromPosition(p);

                    // Move replaces the whole text with the file (mode 4), and Copy puts it in
                    // place of the current selection (mode 5); any other effect inserts nothing.
                    if (dwEffect == DragDropEffects.Move)
                    {
                        AppendValue(4, param);
                    }
                    else if (dwEffect == DragDropEffects.Copy)
                    {
                        AppendValue(5, param);
                    }

                    this.EnableAutoDragDrop = true;
                    return;
                }

                e.Effect = DragDropEffects.None;

                FileInfo fi = new FileInfo(param);
                // A name without an extension gives an empty ext and matches no image type.
                string ext = fi.Extension.Length > 0 ? fi.Extension.Substring(1).ToLower() : string.Empty;

                // Images are pasted through the clipboard: the previous clipboard object is saved,
                // the bitmap is placed and pasted, then the saved object is put back if there was
                // one.
                if (ext.Equals("png") || ext.Equals("bmp") || ext.Equals("jpeg") || ext.Equals("jpg") || ext.Equals("gif") || ext.Equals("tif") || ext.Equals("tiff") || ext.Equals("exif") || ext.Equals("wmf") || ext.Equals("emf"))
                {
                    object obj = GetDataFromClipboard();
                    Bitmap bm = new Bitmap(param);
                    this.SetDataToClipboard(bm);

                    Paste();

                    if (obj != null)
                    {
                        this.SetDataToClipboard(obj);
                    }
                }
            }

        }

        private void richTextBox1_SelectionChanged(object sender, EventArgs e)
        {
            Form1 form1 = (Form1)myForm;

            // A selection in overwrite mode clears inputTwobyte, so the next IME Enter does not
            // delete a character.
            selectLength = this.SelectionLength;

            if (selectLength > 0 && Form1.overWrite[1])
            {
                inputTwobyte = false;
            }

            // The selection's font and colors are copied to Form1's shared style fields, which
            // ChangeTextFont later applies back.
            Form1.s_font = this.SelectionFont;
            Form1.s_forecolor = this.SelectionColor;
            Form1.s_backcolor = this.SelectionBackColor;

            form1.SetMenuEditItems(form1.tabPage4);
            form1.SetToolbarItems(form1.tabPage4);
        }

        private void richTextBox1_TextChanged(object sender, EventArgs e)
        {
            Form1 form1 = (Form1)myForm;

            form1.SetToolbarItems(form1.tabPage4);
            form1.SetMenuViewItems(form1.tabPage4);
            form1.SetMenuEditItems(form1.tabPage4);
        }

        private void richTextBox1_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            Uri uri;
            // Only absolute URIs that are neither file nor UNC paths are opened through the shell;
            // any other link is ignored.
            if (Uri.TryCreate(e.LinkText, UriKind.Absolute, out uri) && !uri.IsFile && !uri.IsUnc)
            {
                System.Diagnostics.Process.Start(uri.AbsoluteUri);
            }
        }


        public void GetPosition(int po)
        {
            Form1 form1 = (Form1)myForm;

            // Stopping timer3 here ends the polling that mouse clicks, arrow keys and IME Enter or
            // Backspace start.
            if (form1.timer3.Enabled)
            {
                form1.timer3.Enabled = false;
            }
            string str = this.Text;
            int rm = 0;

            // rm counts the newlines before po, so Len excludes them. For example, text "ab\ncd"
            // with po 4 gives rm 1, row 2, col 2 and Len 3.
            int a = 0;
            int b = str.IndexOf('\n', a);

            while (b > -1 && b < po)
            {
                a = b + 1;
                rm += 1;
                b = str.IndexOf('\n', a);
            }


            currentRow = this.GetLineFromCharIndex(po);
            currentCol = po - this.GetFirstCharIndexFromLine(currentRow);

            // The text goes to status slot 2 through the form's delegate, using Invoke.
            form1.Invoke(form1.demoDelegate2, new Object[] { 2, string.Format("row: {0}  col: {1}  Len: {2}", currentRow + 1, currentCol + 1, po - rm) });
        }


        // 文字列の装飾
        public void ChangeTextFont()
        {
            // With a selection, the shared style is applied to it and the box's own font and
            // colors are stored in Form1's per-menu arrays; without one, the box takes its
            // defaults back from those arrays.
            if (this.SelectionLength > 0)
            {
                this.SelectionFont = (Font)Form1.s_font.Clone();
                this.SelectionColor = Form1.s_forecolor;
                this.SelectionBackColor = Form1.s_backcolor;

                Form1.m_font[(int)Form1.Menu.Text] = (Font)this.Font.Clone();
                Form1.m_forecolor[(int)Form1.Menu.Text] = this.ForeColor;
                Form1.m_backcolor[(int)Form1.Menu.Tool] = this.BackColor;
            }
            else
            {
                this.Font = (Font)Form1.m_font[(int)Form1.Menu.Text].Clone();
                this.ForeColor = Form1.m_forecolor[(int)Form1.Menu.Text];
                this.BackColor = Form1.m_backcolor[(int)Form1.Menu.Tool];
            }
        }

        public void ChangeIndent(int flags)
        {
            // The step is the selection font's size in points used as pixels, so a 12 pt font
            // moves the indent by 12 per call.
            int indentSize = (int)this.SelectionFont.SizeInPoints;

            // Flag 0 widens and flag 1 narrows; each does nothing once the indent is within one
            // step of the control's Right or Left coordinate, and other flags do nothing.
            if (flags == 0 && this.SelectionIndent <= this.Right - indentSize)
            {
                this.SelectionIndent += indentSize;	// インデントを拡張
                return;
            }
            else if (flags == 1 && this.SelectionIndent >= this.Left + indentSize)
            {
                this.SelectionIndent -= indentSize;	// インデントを縮小
            }
        }

        public void CharOffset(int flags)
        {
            // The height is read from the selection font before it changes. Flag 0 restores the
            // baseline and the box's font, flag 1 raises the text by half that height, and any
            // other value lowers it.
            int height = SelectionFont.Height;
            if (flags == 0)
            {
                this.SelectionCharOffset = 0;
                this.SelectionFont = this.Font;
            }
            else
            {
                // Shifted text uses the box's font at 70%, so 10 pt becomes 7 pt.
                float fSize = this.Font.Size * 0.70f;

                if (flags == 1)
                {
                    this.SelectionCharOffset = height / 2;	// 上付文字に変更
                }
                else
                {
                    this.SelectionCharOffset = -(height / 2);	// 下付文字に変更
                }

                //更にフォントを小さく
                this.SelectionFont = new Font(this.Font.Name, fSize, this.Font.Style);
            }
        }


        public void SaveText(int index)
        {
            Form1 form1 = (Form1)myForm;
            string s;

            // An empty box only shows a warning, in English when org_lang is 1 and in Japanese
            // otherwise.
            if (this.Text.Equals(""))
            {
                s = (Form1.org_lang == 1) ? "No text available." : "保存するテキストがありません。";
                System.Windows.Forms.MessageBox.Show(s, (Form1.org_lang == 1) ? "Error" : "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string title;
            const string ALLORG = "txt";
            // Index 0 asks to overwrite lastFile, or "txt" when none, and continues only on Yes.
            // Index 1 asks the form for a path, and an empty answer cancels. Any other index
            // writes straight to filename.
            string filename = (lastFile == string.Empty) ? ALLORG : lastFile;

            if (index == 0)
            {
                title = (Form1.org_lang == 1) ? "Overwrite" : "上書き保存";
                s = (Form1.org_lang == 1) ? string.Format("Overwrite on {0}?\n", filename) : string.Format("{0} に上書き保存しますか？\n", filename);
                DialogResult result = System.Windows.Forms.MessageBox.Show(s, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result != DialogResult.Yes)
                {
                    return;
                }
            }
            else if (index == 1)
            {
                title = (Form1.org_lang == 1) ? "Export Text" : "テキストの保存";
                filename = form1.ExportViewData(0, filename, title);

                if (filename.Length == 0)
                {
                    return;
                }
            }

            try
            {
                // A ".rtf" path keeps formatting; any other path is written line by line as plain
                // text in the form's selected encoding.
                if (Path.GetExtension(filename).ToLower().Equals(".rtf"))
                {
                    this.SaveFile(filename, RichTextBoxStreamType.RichText);
                }
                else
                {
                    StreamWriter sw = new StreamWriter(filename, false, form1.GetTextEncoding(Form1.charEncode[1]));

                    foreach (string str in this.Lines)
                    {
                        sw.WriteLine(str);
                    }
                    sw.Close();
                }
                // lastFile changes only after the write succeeds.
                lastFile = filename;

                // In searchmode 1 the saved file is passed to the tree view.
                if (Form1.searchmode == 1)
                {
                    form1.treeView1.NewFile(filename);
                }

                s = (Form1.org_lang == 1) ? "Text" : "テキスト";
                form1.Invoke(form1.demoDelegate2, new Object[] { 1, string.Format("Successfully exported '{0}' view to {1}.", s, filename) });
            }
            catch (IOException e)
            {
                // IOException messages go to status slot 1, and the save-menu refresh below still
                // runs.
                form1.Invoke(form1.demoDelegate2, new Object[] { 1, e.Message });
            }

            form1.SetMenuSaveItems(form1.tabPage4);
        }

        public void AppendValue(int flags, string str)
        {
            Form1 form1 = (Form1)myForm;
            // The toolbar is refreshed for the text tab, and the tab is brought forward unless
            // hideText is set.
            form1.setToolbarDelegate.Invoke(form1.tabPage4);

            if (!Form1.hideText)
            {
                form1.Invoke(form1.selectTabDelegate, new Object[] { (int)Form1.Page.TEXT });
            }

            // Flag 1 replaces the text with str and forgets lastFile, 2 appends str and scrolls to
            // it, 3 pastes str as RTF, 4 replaces the text with file str, and 5 inserts that file
            // at the selection.
            if (flags == 1)
            {
                this.Clear();
                this.Text = str;
                lastFile = string.Empty;
                Form1.startPos = 0;
            }
            else if (flags == 2)
            {
                this.AppendText(str);
                this.ScrollToCaret();
            }
            else if (flags == 3)
            {
                // The clipboard object is saved before the RTF paste and restored afterwards, even
                // when the paste throws.
                object obj = GetDataFromClipboard();

                try
                {
                    Clipboard.SetData(DataFormats.Rtf, str);
                    Paste();
                    Clipboard.Clear();
                    Form1.startPos = 0;
                }
                catch (System.Exception)
                {
                    ;
                }

                SetDataToClipboard(obj);
            }
            else if (flags > 3)
            {
                // Lowercased with its dot, so "A.RTF" gives ".rtf", which selects RTF parsing
                // below.
                string extension = Path.GetExtension(str) != string.Empty ? Path.GetExtension(str).ToLower() : string.Empty;

                try
                {
                    // The file is read with the form's selected encoding, and any error is
                    // reported in status slot 1.
                    StreamReader sr = new StreamReader(str, form1.GetTextEncoding(Form1.charEncode[1]));
                    string s = sr.ReadToEnd();
                    sr.Close();

                    if (flags == 4)
                    {
                        Clear();
                        if (extension.Equals(".rtf"))
                        {
                            Rtf = s;
                        }
                        else
                        {
                            Text = s;
                        }
                        lastFile = str;
                        Form1.startPos = 0;
                    }
                    else if (flags == 5)
                    {
                        if (extension.Equals(".rtf"))
                        {
                            SelectedRtf = s;
                        }
                        else
                        {
                            SelectedText = s;
                        }

                    }
                }
                catch (Exception e)
                {
                    form1.Invoke(form1.demoDelegate2, new Object[] { 1, e.Message });
                }
            }

            // Every mode ends by moving the caret to startPos, which modes 1, 3 and 4 reset to 0,
            // and by refreshing the status and save menus.
            this.SelectionStart = Form1.startPos;
            this.selectLength = 1;
            this.GetPosition(this.SelectionStart);
            form1.SetMenuSaveItems(form1.tabPage4);
        }

        private object GetDataFromClipboard()
        {
            IDataObject idata = null;

            try
            {
                // A failed clipboard read is swallowed and returns null.
                idata = Clipboard.GetDataObject();
            }
            catch (System.Exception)
            {
                ;
            }

            // Only the last listed format of the old clipboard is kept, so restoring it can lose
            // other formats; a failed read leaves idata null and nothing is kept.
            if (idata == null)
            {
                return null;
            }
            String[] formats = idata.GetFormats();
            object obj = (formats.Length > 0) ? idata.GetData(formats[formats.Length - 1]) : null;
            return obj;
        }

        private void SetDataToClipboard(Object obj)
        {
            try
            {
                // Errors while setting the clipboard are ignored, so the caller goes on either
                // way.
                Clipboard.SetDataObject(obj);
            }
            catch (System.Exception)
            {
                ;
            }
        }


        public void ClearLastText()
        {
            lastFile = string.Empty;
        }

        public string GetLastFile()
        {
            return lastFile;
        }

        public override bool PreProcessMessage(ref Message msg)
        {
            int wm = msg.Msg;

            // Only key-down messages that the IME marks as processing keys are handled here, and
            // the real key is then asked from the IME.
            if (wm.Equals(WM_KEYDOWN))
            {
                if (msg.WParam.ToInt32().Equals(VK_PROCESSKEY))
                {
                    Form1 form1 = (Form1)myForm;

                    // A selection that exists when the IME key arrives makes a later overwrite
                    // Backspace undo one extra step.
                    if (selectLength > 0)
                    {
                        nonSelect = false;
                    }

                    int code = (int)ImmGetVirtualKey(this.Handle);

                    if (code.Equals(VK_RETURN))
                    {
                        if (!form1.timer3.Enabled)
                        {
                            Form1.timermode3 = 3;
                            form1.timer3.Interval = 100;
                            form1.timer3.Enabled = true;
                        }

                        // In overwrite mode with two-byte input, Enter deletes the one character
                        // after the caret, unless that character is a newline.
                        if (Form1.overWrite[1])
                        {
                            if (inputTwobyte)
                            {
                                if (this.SelectionLength < 1)
                                {
                                    this.SelectionLength = 1;
                                    if (this.SelectedText.Equals("\n"))
                                    {
                                        this.DeselectAll();
                                    }
                                }
                                if (this.SelectionLength == 1)
                                {
                                    SelectedText = string.Empty;
                                }
                            }

                            nonSelect = true;
                        }
                    }

                    else if (code.Equals(VK_BACK))
                    {
                        if (!form1.timer3.Enabled)
                        {
                            Form1.timermode3 = 3;
                            form1.timer3.Interval = 100;
                            form1.timer3.Enabled = true;
                        }

                        // In overwrite mode, Backspace undoes two steps, or three when a selection
                        // existed, and returns true so the base handling never sees the key.
                        if (Form1.overWrite[1])
                        {
                            this.Undo();
                            this.Undo();
                            if (!nonSelect)
                            {
                                this.Undo();
                            }
                            nonSelect = true;
                            return true;
                        }
                    }
                    else
                    {
                        // Any other IME key stops timer3.
                        if (form1.timer3.Enabled)
                        {
                            form1.timer3.Enabled = false;
                        }
                    }


                    // Key code 0xF4 turns inputTwobyte on and 0xF3 turns it off; an IME left arrow
                    // is consumed by returning true.
                    if (code == 0xF4)
                    {
                        inputTwobyte = true;
                    }
                    else if (code == 0xF3)
                    {
                        inputTwobyte = false;
                    }
                    else if (code.Equals(VK_LEFT))
                    {
                        return true;
                    }
                }
            }

            // Messages not consumed above get the standard RichTextBox handling.
            return base.PreProcessMessage(ref msg);
        }
    }
}
