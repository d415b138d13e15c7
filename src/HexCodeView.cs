/*
 * Runs a two-pane hex view on the main form. One pane is a grid of two-digit hex cells and the
 * other is a rich text box showing the same bytes as characters; the handlers wired in the
 * constructor keep the two in step. The static fields startRow/startCol/endRow/endCol hold the
 * selection in grid cells, charPos holds the caret index in the text box, and vbarValue holds the
 * scroll offset to restore on the tab page. lineHeight and charWidth convert between pixels, text
 * indices and cells; both stay zero until SetHexcodeViewLayout(1) has measured them. Each edit (a
 * changed cell, a typed byte, composed input, Delete or Backspace) reads the bytes back out of the
 * cells into a new buffer, clears the grid and rebuilds both panes. The rebuild goes through
 * SetHexcodeViewLayout(2) and CreateDataGridView, which in turn calls AppendHexcodeValues.
 * ExportHexview writes the non-empty cells to a file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Text;

namespace CatchFileII
{
    /// <summary>
    /// Within this class the edited bytes live only in the grid cells, as two-digit upper-case hex
    /// strings, with string.Empty marking cells past the end of the data; every rebuild and the
    /// export read them back from there with Convert.ToByte(value, 16).
    /// </summary>
    public class HexCodeView
    {
        //-------------------------------------------------------
        // Fields
        //-------------------------------------------------------
        #region [Private fields]
        private Form myForm;
        /// <summary>
        /// Pixel distance between two consecutive lines of richTextBox2, measured in
        /// SetHexcodeViewLayout(1); it becomes the grid row height and the unit for turning rows
        /// into scroll offsets.
        /// </summary>
        private int lineHeight;
        /// <summary>
        /// The x pixel the caret tries to keep when moving up or down, so Up and Down probe the
        /// same column on the neighbouring line; GetCharPosition overwrites it as a side effect.
        /// </summary>
        private int orgPx;
        /// <summary>
        /// The selection in grid coordinates; start and end cells are both included, and the fields
        /// are static, so every instance and caller shares one selection.
        /// </summary>
        public static int startCol;
        public static int startRow;
        public static int endCol;
        public static int endRow;
        /// <summary>
        /// endRow as it was when an input-method key (Keys.ProcessKey) arrived;
        /// richTextBox2_TextChanged replaces rows from the caret line through this row with the
        /// composed text.
        /// </summary>
        public static int endRowOrg;
        /// <summary>
        /// Caret index into richTextBox2; each text line ends in a line break that has no cell, so
        /// indices and byte offsets differ by the number of lines before the caret.
        /// </summary>
        public static int charPos;
        /// <summary>
        /// Width in pixels of one character column of the text pane, label3's width divided by 16.
        /// </summary>
        public static int charWidth;
        /// <summary>
        /// Tab page scroll value that ResetScrollbarValue and CreateDataGridView put back after
        /// focus changes and rebuilds.
        /// </summary>
        public static int vbarValue;
        /// <summary>
        /// Set by Keys.ProcessKey and cleared on every other key, so only text produced by an input
        /// method makes TextChanged rebuild the data.
        /// </summary>
        private bool inputText;
        /// <summary>
        /// Armed by a left press on the grid and cleared on release; CellMouseDown and
        /// CellMouseMove act only while it is set.
        /// </summary>
        private bool mouseDwn;
        /// <summary>
        /// Cell value captured when an edit began; string.Empty means no edit is pending, and then
        /// CellValidating and CellEndEdit do nothing.
        /// </summary>
        private string editItem;
        private Font gridFont;          // the grid's font, lower than the view's (SetHexcodeViewLayout)
        /// <summary>
        /// Anchor cell of a mouse drag, with the column in X and the row in Y; it starts at (0,0).
        /// </summary>
        private Point orgCell;
        /// <summary>
        /// Mouse location of the press, used for the 4-pixel drag threshold.
        /// </summary>
        private Point orgPos;
        /// <summary>
        /// Last cell reached while dragging, so a move within the same cell changes nothing.
        /// </summary>
        private Point currentCell;
        #endregion
        //-------------------------------------------------------
        // Construction
        //-------------------------------------------------------
        #region [Constructors]

        public HexCodeView(Form form)
        {
            // Wires the view to Form1's grid and rich text box; the cast below throws
            // InvalidCastException for any form that is not a Form1.
            this.myForm = form;
            // The position fields are static, so each new view starts them from zero.
            vbarValue = endRow = endCol =
            startRow = startCol = endRowOrg = 0;
            this.inputText = false;
            this.editItem = string.Empty;
            Form1 myForm = (Form1)this.myForm;
            myForm.dataGridView1.MouseDown += new MouseEventHandler(this.dataGridView1_MouseDown);
            myForm.dataGridView1.CellMouseDown += new DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseDown); 
            myForm.dataGridView1.CellMouseUp += new DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseUp);
            myForm.dataGridView1.CellMouseMove += new DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseMove);
            myForm.dataGridView1.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dataGridView1_CellBeginEdit);
            myForm.dataGridView1.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            myForm.dataGridView1.CellValidating += new DataGridViewCellValidatingEventHandler(this.dataGridView1_CellValidating);
            myForm.dataGridView1.KeyDown += new KeyEventHandler(this.dataGridView1_KeyDown);
            myForm.richTextBox2.MouseDown += new MouseEventHandler(this.richTextBox2_MouseDown);
            myForm.richTextBox2.MouseWheel += new MouseEventHandler(this.richTextBox2_MouseWheel);
            myForm.richTextBox2.KeyDown += new KeyEventHandler(this.richTextBox2_KeyDown);
            myForm.richTextBox2.KeyPress += new KeyPressEventHandler(this.richTextBox2_KeyPress);
            myForm.richTextBox2.TextChanged += new EventHandler(this.richTextBox2_TextChanged);
            myForm.richTextBox2.SelectionChanged += new EventHandler(this.richTextBox2_SelectionChanged);
        }

        #endregion
        //-------------------------------------------------------
        // DataGridView events
        //-------------------------------------------------------
        #region [DataGridView_Events]

        private void dataGridView1_MouseDown(
            System.Object sender, System.Windows.Forms.MouseEventArgs e
            )
        {
            Form1 myForm = (Form1)this.myForm;
            // A right press prepares the context menu through SetContextMenuItems3(0); a left
            // press arms the drag state used by the cell handlers.
            if (e.Button == MouseButtons.Right)
            {
                myForm.SetContextMenuItems3(0);
            }
            else if (e.Button == MouseButtons.Left)
            {
                this.mouseDwn = true;
            }
        }

        /// <summary>
        /// Clears the drag flag, as dataGridView1_CellMouseUp does for releases over a cell.
        /// </summary>
        private void dataGridView1_MouseUp(
            System.Object sender, System.Windows.Forms.MouseEventArgs e
            )
        {
            this.mouseDwn = false;
        }

        private void dataGridView1_CellMouseDown(
            System.Object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e
            )
        {
            Form1 myForm = (Form1)this.myForm;
            // Runs only after a left press has set mouseDwn; the old cell selection is dropped and
            // MultiSelect turned off, so a click shows one cell.
            if (this.mouseDwn)
            {
                // Deselect all cells
                foreach (DataGridViewCell cell in myForm.dataGridView1.SelectedCells)
                {
                    cell.Selected = false;
                }
                myForm.dataGridView1.MultiSelect = false;
                // Mono begins the edit of a double-clicked cell before this event: its old value
                // is kept for CellValidating and CellEndEdit.
                if (!myForm.dataGridView1.IsCurrentCellInEditMode)
                    this.editItem = string.Empty;
                this.orgPos = e.Location;
                // Pressing the anchor cell again disarms the drag and only restores the scroll
                // position. Because orgCell starts at (0,0), the first click on the top-left cell
                // also takes this branch.
                if (this.orgCell.Equals(new Point(e.ColumnIndex, e.RowIndex)))
                {
                    this.mouseDwn = false;
                    this.ResetScrollbarValue();
                    return;
                }
                this.orgCell = new Point(e.ColumnIndex, e.RowIndex);
                // Maps the cell to a point in the text pane: the column times charWidth across and
                // the row times the row height down. For example, column 3, row 2 with charWidth 8
                // and height 16 gives (24, 32).
                Point pnt = new Point(e.ColumnIndex * charWidth, e.RowIndex * myForm.dataGridView1.RowTemplate.Height);
                charPos = myForm.richTextBox2.GetCharIndexFromPosition(pnt);
                this.orgPx = pnt.X;
                // With RichTextBox's focus
                myForm.richTextBox2.Focus();
                myForm.richTextBox2.SelectionLength = 0;
                myForm.richTextBox2.SelectionStart = charPos;
            }
        }

        private void dataGridView1_CellMouseUp(
            System.Object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e
            )
        {
            this.mouseDwn = false;
        }

        private void dataGridView1_CellMouseMove(
            System.Object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e
            )
        {
            if (!this.mouseDwn)
            {
                return;
            }
            Point p = e.Location;
            // Movements under 4 pixels on both axes are ignored, so a jittery click is not taken
            // for a drag.
            if (Math.Abs(p.X - this.orgPos.X) < 4 &&
                Math.Abs(p.Y - this.orgPos.Y) < 4)
            {
                return;
            }
            Form1 myForm = (Form1)this.myForm;
            this.ResetScrollbarValue();
            int col = e.ColumnIndex;
            int row = e.RowIndex;
            // Supress multiple triggering when the movement does not move outside the cell area
            if (!this.currentCell.Equals(new Point(col, row)))
            {
                this.currentCell = new Point(col, row);
                // Transfer focus to RichTextBox
                myForm.richTextBox2.Focus();
                // Both indices come from GetCharPosition, which also moves orgPx to the cell it
                // was given.
                int orgCharPos = this.GetCharPosition(this.orgCell.X, this.orgCell.Y);
                int newCharPos = this.GetCharPosition(col, row);
                // When dragging above the anchor row, the selection ends at the cell before the
                // anchor. That is the previous column, or the last column of the row above when
                // the anchor sits in column 0; an anchor at (0,0) keeps its own index. For
                // example, anchor index 20 and mouse index 10 give start 10 and length 20-1-10+1 =
                // 10.
                if (row < this.orgCell.Y)
                {
                    if (this.orgCell.X > 0)
                    {
                        orgCharPos = GetCharPosition(orgCell.X - 1, orgCell.Y);
                    }
                    else if (this.orgCell.Y > 0)
                    {
                        orgCharPos = GetCharPosition(myForm.dataGridView1.ColumnCount - 1, orgCell.Y - 1);
                    }
                    charPos = newCharPos;
                    myForm.richTextBox2.SelectionLength = orgCharPos - charPos + 1;
                    myForm.richTextBox2.SelectionStart = charPos;
                }
                else if (row > this.orgCell.Y)
                {
                    charPos = orgCharPos;
                    myForm.richTextBox2.SelectionLength = newCharPos - charPos + 1;
                    if (myForm.richTextBox2.SelectionStart != charPos)
                    {
                       myForm.richTextBox2.SelectionStart = charPos;
                    }
                }
                else
                {
                    // if 'col <= 0' the previous charpos is not changed.
                    if (col < this.orgCell.X)
                    {
                        if (this.orgCell.X > 0)
                        {
                            orgCharPos = GetCharPosition(this.orgCell.X - 1, this.orgCell.Y);
                        }
                        charPos = newCharPos;
                        myForm.richTextBox2.SelectionLength = orgCharPos - charPos + 1;
                        myForm.richTextBox2.SelectionStart = charPos;
                    }
                    else
                    {
                        charPos = orgCharPos;
                        myForm.richTextBox2.SelectionLength = newCharPos - charPos + 1;
                        if (myForm.richTextBox2.SelectionStart != charPos)
                        {
                            myForm.richTextBox2.SelectionStart = charPos;
                        }
                    }
                }
            }
        }

        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Arrow keys, Enter, Insert and PageUp/PageDown are turned into a target cell (scol,
            // srow) taken from the shared start cell. An empty grid ignores every key.
            Form1 myForm = (Form1)this.myForm;
            if (myForm.dataGridView1.RowCount < 1)
            {
                return;
            }
            // Re-enables MultiSelect, which a mouse click on the grid turned off.
            myForm.dataGridView1.MultiSelect = true;
            int srow = startRow;
            int scol = startCol;
            // Codes for ScrollVerticalBar2: 1 scrolls down to show endRow, and 3 scrolls up to
            // show startRow.
            int scrollLevel = 0;
            // e.Handled = true :: 'DataGridView' on 'Form1' overrides proccesing of arrow keys
            if (e.KeyCode.Equals(Keys.Down) ||
                e.KeyCode.Equals(Keys.Left) ||
                e.KeyCode.Equals(Keys.Right) ||
                e.KeyCode.Equals(Keys.Up))
            {
                e.Handled = true;
                if (e.KeyCode.Equals(Keys.Down))
                {
                    // Row == last row
                    if (startRow < myForm.dataGridView1.RowCount - 1)
                    {
                        srow = startRow + 1;
                    }
                    scrollLevel = 1;
                }
                else if (e.KeyCode.Equals(Keys.Up))
                {
                    // row == first row
                    if (startRow > 0)
                    {
                        srow = startRow - 1;
                    }
                    scrollLevel = 3;
                }
                else if (e.KeyCode.Equals(Keys.Right))
                {
                    // Right steps past the last column to column 0 of the next row; on the last
                    // cell of the last row it stays. For example, with 16 columns, (15, 2) becomes
                    // (0, 3).
                    scol = startCol + 1;
                    if (scol > myForm.dataGridView1.ColumnCount - 1)
                    {
                        if (startRow < myForm.dataGridView1.RowCount - 1)
                        {
                            // Row == last row
                            srow = startRow + 1;
                            scol = 0;
                        }
                        else
                        {
                            scol = startCol;
                        }
                    }
                    scrollLevel = 1;
                }
                else if (e.KeyCode.Equals(Keys.Left))
                {
                    // Left steps before column 0 to the last column of the row above; at (0, 0) it
                    // stays.
                    scol = startCol - 1; 
                    if (scol < 0)
                    {
                        // Row == first row
                        if (startRow > 0)
                        {
                            srow = startRow - 1;
                            scol = myForm.dataGridView1.ColumnCount - 1;
                        }
                        else
                        {
                            scol = 0;
                        }
                    }
                    scrollLevel = 3;
                }
            }
            else if (e.KeyCode.Equals(Keys.Return) || e.KeyCode.Equals(Keys.Return))
            {
                e.Handled = true;
                // Enter moves one cell right, wrapping to column 0 of the next row after the last
                // column. The last cell of the last row stays where it is.
                if (scol < myForm.dataGridView1.ColumnCount - 1 || srow < myForm.dataGridView1.RowCount - 1)
                {
                    srow = scol < myForm.dataGridView1.ColumnCount - 1 ? srow : srow + 1;
                    scol = scol + 1;
                    scol = (scol + myForm.dataGridView1.ColumnCount) % myForm.dataGridView1.ColumnCount;
                }
            }
            else if (e.KeyCode.Equals(Keys.Insert))
            {
                // The overwrite/insert toggle works only while editHex is 1; overWrite[0] is
                // shared form state, shown again by SetStripStatusLabel2.
                if (Form1.editHex == 1)
                {
                    Form1.overWrite[0] ^= true;
                    myForm.SetStripStatusLabel2();
                }
            }
            // PageUp, PageDown
            else if (e.KeyCode.Equals(Keys.Prior) || e.KeyCode.Equals(Keys.Next))
            {
                // PageUp and PageDown jump to the ends of the tab page's scroll range, and Handled
                // stops the grid's own paging.
                this.ScrollToTopOrBottom(e.KeyCode, 1);
                e.Handled = true;
            }
            // string.Empty represents null cells
            if ((string)myForm.dataGridView1[scol, srow].Value != string.Empty)
            {
                if (startCol != scol || startRow != srow)
                {
                    // Without Shift, the current cell and the shared selection collapse onto the
                    // target. With Shift, focus goes to the text box with the caret at the old
                    // start cell instead.
                    if (!e.Modifiers.Equals(Keys.ShiftKey) && !e.Modifiers.Equals(Keys.Shift))
                    {
                        // Any exception from setting CurrentCell is ignored; the shared position
                        // below is updated regardless.
                        try
                        {
                            myForm.dataGridView1.CurrentCell = myForm.dataGridView1[scol, srow];
                        }
                        catch (Exception)
                        {
                        }
                        startRow = endRow = srow;
                        startCol = endCol = scol;
                        // charPos
                        charPos = this.GetCharPosition(scol, srow);
                        if (scrollLevel > 0)
                        {
                            this.ScrollVerticalBar2(scrollLevel);
                        }
                    }
                    else
                    {
                        currentCell = new Point(startCol, startRow);
                        myForm.richTextBox2.Focus();
                        this.ResetScrollbarValue();
                        myForm.richTextBox2.SelectionStart = this.GetCharPosition(startCol, startRow);
                    }
                }
            }            
        }

        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Only acts during an edit that CellBeginEdit started.
            if (this.editItem == string.Empty)
            {
                return;
            }
            Form1 myForm = (Form1)this.myForm;
            string editText = e.FormattedValue.ToString();
            // Unchanged text cancels the edit and clears editItem, so CellEndEdit returns early
            // and no rebuild happens.
            if (editText.Equals(this.editItem))
            {
                myForm.dataGridView1.CancelEdit();
                e.Cancel = true;
                this.editItem = string.Empty;
            }
            // Any character outside 0-9, a-f and A-F reverts the cell and ends the edit, so
            // CellEndEdit receives only hex digits.
            char[] chrText = editText.ToCharArray();
            for (int i = 0; i < chrText.Length; i++)
            {
                if (chrText[i] < '0' || chrText[i] > '9')
                {
                    if (chrText[i] < 'a' || chrText[i] > 'f')
                    {
                        if (chrText[i] < 'A' || chrText[i] > 'F')                    
                        {
                            myForm.dataGridView1.CancelEdit();
                            e.Cancel = true;
                            this.editItem = string.Empty;
                            break;
                        }
                    }
                }
            }
        }

        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            Form1 myForm = (Form1)this.myForm;
            // Cells past the data (string.Empty) cannot be edited. Otherwise the shared selection
            // becomes this cell and its old value is saved in editItem.
            if ((string)myForm.dataGridView1[e.ColumnIndex, e.RowIndex].Value == string.Empty)
            {
                e.Cancel = true;
                return;
            }
            startCol = endCol = e.ColumnIndex;
            startRow = endRow = e.RowIndex;
            this.editItem = myForm.dataGridView1[e.ColumnIndex, e.RowIndex].Value.ToString();
        }

        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (this.editItem == string.Empty)
            {
                return;
            }
            Form1 myForm = (Form1)this.myForm;
            string editText;
            // Keeps the first two typed characters and pads a single one with the old value's
            // second digit. For example, old "3A" with typed "7" becomes "7A", and typed "1234"
            // becomes "12"; a null value counts as "00".
            if (myForm.dataGridView1[e.ColumnIndex, e.RowIndex].Value != null)
            {
                editText = myForm.dataGridView1[e.ColumnIndex, e.RowIndex].Value.ToString();
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < editText.Length; i++)
                {
                    if (i > 1)
                    {
                        break;
                    }
                    sb.Append(editText[i]);
                }
                if (sb.Length < 2)
                {
                    sb.Append(this.editItem[1]);
                }
                editText = sb.ToString();
            }
            else
            {
                editText = "00";
            }
            // Overwrite stores the edited value in the cell. Insert puts the old value back and
            // splices the new byte in front of it. The grid is rebuilt once the key or click that
            // ended the edit is done: Mono then goes on with a cell the rebuild would remove.
            if (Form1.overWrite[0])
            {
                // In overwrite mode the cell keeps the new value. The rebuild passes no extra
                // bytes and a negative shift, so RecreateDataGridView leaves the caret alone.
                myForm.dataGridView1[e.ColumnIndex, e.RowIndex].Value = editText;
                this.editItem = string.Empty;
                myForm.BeginInvoke(new MethodInvoker(delegate { this.RecreateDataGridView(0, null, -1); }));
            }
            else
            {
                // In insert mode the old value goes back into the cell. The new byte is passed as
                // extra data, placed before the cell CellBeginEdit recorded as startRow/startCol,
                // and the caret shift of 1 moves it past the new byte.
                myForm.dataGridView1[e.ColumnIndex, e.RowIndex].Value = this.editItem;
                this.editItem = string.Empty;
                // Base-16 parsing of at most two hex digits always fits a byte, since the largest
                // value is FF.
                byte[] buffer = {Convert.ToByte(editText,16)};
                myForm.BeginInvoke(new MethodInvoker(delegate { this.RecreateDataGridView(0, buffer, 1); }));
            }
        }

        #endregion
        //-------------------------------------------------------
        // RichTextBox events
        //-------------------------------------------------------
        #region [RichTextBox events]

        private void richTextBox2_MouseDown(
                object sender, System.Windows.Forms.MouseEventArgs e
                )
        {
            // Restores the scroll position first, then records the caret index and the click's x
            // for later Up/Down moves.
            Form1 myForm = (Form1)this.myForm;
            this.ResetScrollbarValue();
            if (e.Button == MouseButtons.Left)
            {
                charPos = myForm.richTextBox2.SelectionStart;
                this.orgPx = e.X;
                // With a selection, the selected text is recoloured with the view's fore colour on
                // the box's back colour; without one, the grid cell at the shared start is
                // selected. That cell must lie in the 16 columns and an existing row.
                if (myForm.richTextBox2.SelectionLength > 0)
                {
                    myForm.richTextBox2.SelectionColor = Form1.m_forecolor[2];
                    myForm.richTextBox2.SelectionBackColor = myForm.richTextBox2.BackColor;
                }
                else
                {
                    if (startCol >= 0 && startCol < 16 && startRow >= 0 && startRow < myForm.dataGridView1.RowCount)
                    {
                        myForm.dataGridView1[startCol, startRow].Selected = true;
                    }
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                myForm.SetContextMenuItems3(0);
            }
        }

        /// <summary>
        /// Every wheel event scrolls by one step whatever its size, and the direction comes only
        /// from the sign of Delta.
        /// </summary>
        private void richTextBox2_MouseWheel(object sender, MouseEventArgs e)
        {
            this.ScrollVerticalBar1(e.Delta);
        }

        private void richTextBox2_KeyDown(
            System.Object sender, System.Windows.Forms.KeyEventArgs e
            )
        {
            Form1 myForm = (Form1)this.myForm;
            // An empty text pane ignores keys.
            if (myForm.richTextBox2.TextLength < 1)
            {
                return;
            }
            // Any key other than ProcessKey cancels a pending input-method rebuild.
            this.inputText = false;
            int scrollLevel = 0;
            // e.Handled = false because 'RichTextBox' does not override arrow keys
            if (e.KeyCode.Equals(Keys.Down) ||
                e.KeyCode.Equals(Keys.Left) ||
                e.KeyCode.Equals(Keys.Right) ||
                e.KeyCode.Equals(Keys.Up))
            {
                // Arrow keys are not marked handled, so the box still moves its own caret. This
                // handler tracks where it lands in charPos, keeps startRow/endRow in step and
                // scrolls.
                Point pnt = Point.Empty;
                // An unshifted arrow with a selection collapses it. Right goes to the last
                // selected character, Down to one past the selection, and Up and Left keep its
                // start; orgPx is taken from that point.
                if (!e.Modifiers.Equals(Keys.ShiftKey) && 
                    !e.Modifiers.Equals(Keys.Shift) && 
                     myForm.richTextBox2.SelectionLength > 0)
                {
                    charPos = myForm.richTextBox2.SelectionStart;
                    if (e.KeyCode.Equals(Keys.Down) || e.KeyCode.Equals(Keys.Right))
                    {
                        charPos += (e.KeyCode.Equals(Keys.Right)) ? 
                                    myForm.richTextBox2.SelectionLength - 1 : myForm.richTextBox2.SelectionLength;
                        myForm.richTextBox2.SelectionStart = charPos;
                    }
                    
                    pnt = myForm.richTextBox2.GetPositionFromCharIndex(charPos);
                    this.orgPx = pnt.X;
                    myForm.richTextBox2.SelectionLength = 0;
                }
                if (e.KeyCode.Equals(Keys.Down))
                {
                    // Down probes one row height below the caret at the remembered x. For example,
                    // a caret at y 32 with height 16 probes (orgPx, 48).
                    if (myForm.richTextBox2.GetLineFromCharIndex(charPos) 
                                            < myForm.richTextBox2.Lines.Length)
                    {
                        pnt = myForm.richTextBox2.GetPositionFromCharIndex(charPos);
                        charPos = myForm.richTextBox2.GetCharIndexFromPosition(
                            new Point(this.orgPx, pnt.Y + myForm.dataGridView1.RowTemplate.Height));
                    }                       
                    // startRow and endRow move together and stop at the last grid row; Up below
                    // stops them at row 0.
                    if (endRow < myForm.dataGridView1.RowCount - 1)
                    {
                        startRow ++;
                        endRow ++;
                    }
                    scrollLevel = 1;
                }
                else if (e.KeyCode.Equals(Keys.Up))
                {
                    if (myForm.richTextBox2.GetLineFromCharIndex(charPos) > 0)
                    {
                        pnt = myForm.richTextBox2.GetPositionFromCharIndex(charPos);
                        charPos = myForm.richTextBox2.GetCharIndexFromPosition(
                            new Point(this.orgPx, pnt.Y - myForm.dataGridView1.RowTemplate.Height));
                    }
                    if (startRow > 0)
                    {
                        startRow--;
                        endRow--;
                    }
                    scrollLevel = 3;
                }
                else if (e.KeyCode.Equals(Keys.Left))
                {
                    if (charPos > 0)
                    {
                        charPos --;
                    }
                    scrollLevel = 3;
                }
                else if (e.KeyCode.Equals(Keys.Right))
                {
                    // At the last character, SelectionStart is stepped back one before the box's
                    // own Right handling, and the handler returns without scrolling.
                    if (charPos < myForm.richTextBox2.TextLength - 1)
                    {
                        charPos ++;
                    }
                    else
                    {
                        // This occures when character position is last position 
                        int sel = myForm.richTextBox2.SelectionStart;
                        myForm.richTextBox2.SelectionStart = sel - 1;
                        return;
                    }
                    scrollLevel = 1;
                }
                pnt = myForm.richTextBox2.GetPositionFromCharIndex(charPos);
                // The caret's x divided by charWidth gives its text column. 16 means the position
                // lies after the 16 character columns, on the line break. For example, x 128 with
                // charWidth 8 gives 16.
                int row = (int)(((float)pnt.X / (float) CatchFileII.HexCodeView.charWidth));
                // On a line break that is not the end of the text, the caret is placed there
                // without Shift. Left and Right then step one further, so the break itself is
                // never a resting place.
                if (row == 16 && charPos < myForm.richTextBox2.TextLength - 1)
                {
                    if (!e.Modifiers.Equals(Keys.Shift) && !e.Modifiers.Equals(Keys.ShiftKey))
                    {
                        myForm.richTextBox2.SelectionStart = charPos;
                    }
                    if (e.KeyCode.Equals(Keys.Left))
                    {
                        charPos --;                    
                        pnt = myForm.richTextBox2.GetPositionFromCharIndex(charPos);                        
                    }
                    else if (e.KeyCode.Equals(Keys.Right))
                    {
                        charPos ++;                                            
                        pnt = myForm.richTextBox2.GetPositionFromCharIndex(charPos);
                    }
                }
                // Horizontal moves refresh the remembered x; Down onto the final character also
                // pins the caret there.
                if (e.KeyCode.Equals(Keys.Left) || e.KeyCode.Equals(Keys.Right))
                {
                    this.orgPx = pnt.X;
                }
                else if (e.KeyCode.Equals(Keys.Down) && charPos == myForm.richTextBox2.TextLength - 1)
                {
                    this.orgPx = pnt.X;
                    myForm.richTextBox2.SelectionStart = charPos;
                }                
                if (scrollLevel > 0)
                {                    
                    this.ScrollVerticalBar2(scrollLevel);
                }
            }
            else
            {
                //-------------------------------------------------------
                // Delete key input
                //-------------------------------------------------------
                if (e.KeyCode.Equals(Keys.Delete))
                {
                    // Delete is always marked handled so the box never removes text on its own.
                    // With editHex 0 nothing is deleted; otherwise the cells from the start cell
                    // to the end cell are removed.
                    e.Handled = true;
                    if (Form1.editHex == 0)
                    {
                        return;
                    }
                    this.DeleteDataGridView();                    
                }
                //-------------------------------------------------------
                // Back space key input
                //-------------------------------------------------------
                else if (e.KeyCode.Equals(Keys.Back))
                {
                    // Backspace never reaches the box, and with editHex 0 or with the caret at
                    // index 0 nothing changes.
                    e.SuppressKeyPress = true;
                    if (Form1.editHex == 0)
                    {
                        return;
                    }
                    // Top of document
                    if (charPos < 1)
                    {
                        return;
                    }
                    // Backspace removes the cell before the caret. For example, with the caret at
                    // row 2, column 5, endCol becomes 4 and the previous character's column gives
                    // startCol 4, so cell (4, 2) goes. At column 0 the range moves to the row
                    // above with endCol set to ColumnCount; on the first row nothing happens.
                    endCol --;
                    if (startCol == 0)
                    {
                        // Top of document
                        if (startRow > 0)
                        {
                            startRow--;
                            if (endCol < 0)
                            {
                                endCol = myForm.dataGridView1.ColumnCount;
                                endRow --;
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                    charPos --;
                    Point pnt = myForm.richTextBox2.GetPositionFromCharIndex(charPos);
                    startCol = (int)(((float)pnt.X / (float) CatchFileII.HexCodeView.charWidth));
                    // Last Column
                    if (startCol == 0 &&
                        endRow == myForm.dataGridView1.RowCount - 1 && startRow > 0)
                    {
                        charPos --;
                        startRow--;
                        endRow--;
                        myForm.dataGridView1.RowCount -= 1;
                        startCol = endCol = myForm.dataGridView1.ColumnCount;
                    }
                    this.orgPx = pnt.X;
                    this.DeleteDataGridView();
                }
                //-------------------------------------------------------
                // Return
                //-------------------------------------------------------
                else if (e.KeyCode.Equals(Keys.Return) || e.KeyCode.Equals(Keys.Return))
                {
                    // Enter is swallowed, so no line break is ever typed into the text pane.
                    e.SuppressKeyPress = true;
                }
                else if (e.KeyCode.Equals(Keys.ProcessKey))
                {
                    // Input-method composition arrives as ProcessKey. The current endRow is kept
                    // and the next TextChanged rebuilds the bytes from the composed line.
                    endRowOrg = endRow;
                    //-------------------------------------------------------
                    // Specify input text range
                    //-------------------------------------------------------
                    this.inputText = true;                    
                }
                //-------------------------------------------------------
                // Insert
                //-------------------------------------------------------
                else if (e.KeyCode.Equals(Keys.Insert))
                {
                    // Same shared overwrite toggle as the grid's Insert key, again only while
                    // editHex is 1.
                    if (Form1.editHex == 1)
                    {
                        Form1.overWrite[0] ^= true;
                        myForm.SetStripStatusLabel2();
                    }
                }
                //-------------------------------------------------------
                // PageUp, PageDown
                //-------------------------------------------------------
                else if (e.KeyCode.Equals(Keys.Prior) || e.KeyCode.Equals(Keys.Next))
                {
                    this.ScrollToTopOrBottom(e.KeyCode, 2);
                    e.Handled = true;
                }
            }
        }

        private void richTextBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            // In read-only mode (editHex 0) typed characters go to the box unchanged; Backspace is
            // left to the KeyDown path.
            Form1 myForm = (Form1)this.myForm;
            if (Form1.editHex == 0)
            {
                return;
            }
            if (e.KeyChar.Equals('\b'))
            {
                return;
            }
            // Handled stops the box inserting the character. Instead its code becomes a byte of
            // the data, and the view is rebuilt from the cells.
            e.Handled = true;
            charPos = myForm.richTextBox2.SelectionStart;
            // Only single-byte key input can be inserted this way; characters above 0xFF are
            // refused.
            if (e.KeyChar > 0xFF)
            {
                return;
            }
            // The character code is the byte value, and the check above keeps it at most 0xFF. For
            // example, 'A' gives 0x41.
            byte[] buffer = {Convert.ToByte(e.KeyChar) };
            // With data present, the byte is inserted at the start cell and the caret advances
            // one. Flags 1 lets overwrite mode drop the byte at the start cell, so the typed byte
            // replaces it.
            if (myForm.dataGridView1.RowCount > 0)
            {
                this.RecreateDataGridView(1, buffer, 1);
            }
            else
            {
                    // Reset - DataGridView
                    this.SetHexcodeViewLayout(2);
                    // With no data, the view is built directly from this single byte.
                    myForm.richTextBox2.Clear();
                    this.CreateDataGridView(buffer);
                    myForm.richTextBox2.SelectionLength = 0;
                    myForm.richTextBox2.SelectionStart = charPos;
                    // A caret landing in column 0 is moved one further, the same step the other
                    // rebuilds take.
                    if (startCol == 0)
                    {
                        charPos ++;
                        myForm.richTextBox2.SelectionStart = charPos;
                    }
                    myForm.SetToolbarItems(myForm.tabPage2);
                    myForm.SetMenuEditItems(myForm.tabPage2);
            }
        }

        private void richTextBox2_TextChanged(System.Object sender, System.EventArgs e)
        {
            Form1 myForm = (Form1)this.myForm;
            // Only acts on the first change after an input-method key; clearing the flag keeps the
            // rebuild below from running twice.
            if (!this.inputText || myForm.richTextBox2.TextLength < 1)
            {
                return;
            }
            // Cleared first: rebuilding the text column below raises TextChanged again.
            this.inputText = false;
            string cutBefSel;
            int rowCount;
            int beginLine;
            if (myForm.dataGridView1.RowCount > 0)
            {
                rowCount = myForm.dataGridView1.RowCount;
                // When the caret sits at column 0, the composed text ended up on the previous
                // line, so that line is used; the first row has none before it.
                beginLine = startCol == 0 && startRow > 0 ? startRow - 1 : startRow;
                cutBefSel = myForm.richTextBox2.Lines[beginLine];
                // In overwrite mode, the character at the caret is removed from the line first.
                // For example, a line starting at index 34 with the caret at 39 loses its
                // character 5.
                if (Form1.overWrite[0])
                {
                    int unselFirstIndex = myForm.richTextBox2.GetFirstCharIndexFromLine(beginLine);
                    cutBefSel = cutBefSel.Remove(myForm.richTextBox2.SelectionStart - unselFirstIndex, 1);
                }
            }
            else
            {
                rowCount = 1;
                beginLine = startRow;
                cutBefSel = myForm.richTextBox2.Lines[beginLine];
            }
            // The edited line is re-encoded with the view's character encoding. Its bytes take the
            // place of rows beginLine through endRowOrg, and the cells of every other row are
            // copied as they are.
            System.Text.Encoding enc = myForm.GetTextEncoding(Form1.charEncode[0]);
            byte[] buffer = enc.GetBytes(cutBefSel);
            List<byte> scrapBuff = new List<byte>();
            for (int i = 0; i < rowCount; i++)
            {
                if (i >= beginLine && i <= endRowOrg)
                {
                    if (i == beginLine)
                    {
                        for (int j = 0; j < buffer.Length; j++)
                        {
                            scrapBuff.Add(buffer[j]);
                        }
                    }
                    continue;
                }
                for (int j = 0; j < myForm.dataGridView1.ColumnCount; j++)
                {
                    // This string.Empty means null
                    if ((string)myForm.dataGridView1[j, i].Value == string.Empty)
                    {
                        continue;
                    }
                    scrapBuff.Add(Convert.ToByte(myForm.dataGridView1[j, i].Value.ToString(), 16));
                }
            }
            buffer = new byte[scrapBuff.Count];
            for (int i = 0; i < scrapBuff.Count; i++)
            {
                buffer[i] = scrapBuff[i];
            }
            scrapBuff.Clear();
            // The caret index is saved before the grid and text are cleared and put back after the
            // rebuild.
            charPos = myForm.richTextBox2.SelectionStart;
            // Reset - DataGridView
            myForm.dataGridView1.Rows.Clear();
            this.SetHexcodeViewLayout(2);
            myForm.richTextBox2.Clear();
            this.CreateDataGridView(buffer);
            myForm.richTextBox2.SelectionLength = 0;
            myForm.richTextBox2.SelectionStart = charPos;
            if (startCol == 0)
            {
                charPos ++;
                myForm.richTextBox2.SelectionStart = charPos;
            }
            myForm.SetToolbarItems(myForm.tabPage2);
            myForm.SetMenuEditItems(myForm.tabPage2);
        }

        private void richTextBox2_SelectionChanged(System.Object sender, System.EventArgs e)
        {
            Form1 myForm = (Form1)this.myForm;
            // Mirrors the text selection into the grid and only runs when both panes hold data.
            // The old start and end rows are kept to decide which way to scroll.
            if (myForm.richTextBox2.TextLength > 0 && myForm.dataGridView1.RowCount > 0)
            {
                this.ResetScrollbarValue();
                // Keep the previous values
                int srow = startRow;
                int erow = endRow;
                Point pnt = myForm.richTextBox2.GetPositionFromCharIndex(myForm.richTextBox2.SelectionStart);
                startRow = myForm.richTextBox2.GetLineFromCharIndex(myForm.richTextBox2.SelectionStart);
                // Column from the caret's x; a position at or past ColumnCount is the line break
                // and counts as column 0 of the next row.
                startCol = (int)(((float)pnt.X / (float) CatchFileII.HexCodeView.charWidth));
                if (startCol >= myForm.dataGridView1.ColumnCount)
                {
                    startCol = 0;
                    startRow ++;
                }
                // The end cell comes from the index just after the selection. With a selection,
                // one column is taken off to reach the last selected one. For example, 4
                // characters from column 3 end at index column 7, so endCol is 6. A selection
                // ending at a line start gives endCol -1, and then no cell of endRow is selected.
                int charEnd = myForm.richTextBox2.SelectionStart + myForm.richTextBox2.SelectionLength;
                pnt = myForm.richTextBox2.GetPositionFromCharIndex(charEnd);
                endRow = myForm.richTextBox2.GetLineFromCharIndex(charEnd);
                endCol = (myForm.richTextBox2.SelectionLength > 0) ? 
                              ((int)(((float)pnt.X / (float) CatchFileII.HexCodeView.charWidth)) - 1):
                              ((int)(((float)pnt.X / (float)CatchFileII.HexCodeView.charWidth)));
                if (endCol >= myForm.dataGridView1.ColumnCount)
                {
                    endCol = 0;
                    endRow++;
                }
                myForm.dataGridView1.MultiSelect = true;
                foreach (DataGridViewCell cell in myForm.dataGridView1.SelectedCells)
                {
                    cell.Selected = false;
                }
                // Cells are selected row by row: the first row from startCol, the last row up to
                // endCol, full rows between, stopping at the last grid row.
                for (int r = startRow; r <= endRow; r++)
                {
                    if (r > myForm.dataGridView1.RowCount - 1)
                    {
                        break;
                    }
                    for (int c = 0; c < myForm.dataGridView1.ColumnCount; c++)
                    {
                        if (r == startRow && c < startCol)
                        {
                            continue;
                        }
                        if (r == endRow && c > endCol)
                        {
                            break;
                        }
                        myForm.dataGridView1[c, r].Selected = true;
                    }
                }
                // If the start moved down, scroll code 2 restores the remembered offset. If only
                // the end moved down, code 1 brings endRow into view, and if either moved up, code
                // 3 brings startRow into view.
                int scroll = 0;
                // Trace as far as possible the previous value
                if (srow < startRow)
                {
                    scroll = 2;
                }
                else if (erow < endRow)
                {
                    scroll = 1;
                }
                else if (srow > startRow || erow > endRow)
                {
                    scroll = 3;
                }
                if (scroll > 0)
                {
                    this.ScrollVerticalBar2(scroll);
                }
            }
        }
        #endregion
        //-------------------------------------------------------
        // Others
        //-------------------------------------------------------
        #region [Others]

        public void ScrollVerticalBar1(int delta)
        {
            // Any exception from the scroll properties is ignored.
            try
            {
                Form1 myForm = (Form1)this.myForm;
                if (!myForm.tabPage2.VerticalScroll.Visible)
                {
                    return;
                }
                // One step is a twentieth of the scrollable range. For example, Maximum 2100 with
                // a client height of 500 gives 80. Moves are clamped at Minimum and Maximum.
                myForm.tabPage2.VerticalScroll.SmallChange = (myForm.tabPage2.VerticalScroll.Maximum -
                                                       myForm.tabPage2.ClientSize.Height)/20;
                if (delta > 0)
                {
                    if (myForm.tabPage2.VerticalScroll.Value >= myForm.tabPage2.VerticalScroll.SmallChange)
                    {
                        myForm.tabPage2.VerticalScroll.Value -= myForm.tabPage2.VerticalScroll.SmallChange;
                    }
                    else
                    {
                        myForm.tabPage2.VerticalScroll.Value = myForm.tabPage2.VerticalScroll.Minimum;
                    }
                }
                else
                {
                    if (myForm.tabPage2.VerticalScroll.Value <=
                	        myForm.tabPage2.VerticalScroll.Maximum -
                	        myForm.tabPage2.VerticalScroll.SmallChange)
                    {
                        myForm.tabPage2.VerticalScroll.Value += myForm.tabPage2.VerticalScroll.SmallChange;
                    }
                    else
                    {
                        myForm.tabPage2.VerticalScroll.Value = myForm.tabPage2.VerticalScroll.Maximum;
                    }
                }
                // Recording the new offset keeps ResetScrollbarValue from snapping it back.
                CatchFileII.HexCodeView.vbarValue = myForm.tabPage2.VerticalScroll.Value;
            }
            catch(Exception)
            {                
            }             
        }

        /// <summary>
        /// Takes the codes used by the key and selection handlers: 1 scrolls down only, to show
        /// endRow; 2 restores vbarValue if the view is above it; 3 scrolls up only, to show
        /// startRow. Any exception is ignored.
        /// </summary>
        private void ScrollVerticalBar2(int scroll)
        {
            try
            {
                Form1 myForm = (Form1)this.myForm;
                if (scroll == 1)
                {
                    // The target offset puts the bottom of endRow at the bottom of the visible
                    // area, plus the header panel's height. For example, endRow 40, height 16,
                    // client 500 and panel 20 give 656 - 500 + 20 = 176; a lower value never moves
                    // the bar up.
                    int value = (endRow + 1) * lineHeight - myForm.tabPage2.ClientSize.Height + myForm.panel1.Size.Height;
                    value = value < myForm.tabPage2.VerticalScroll.Value ? myForm.tabPage2.VerticalScroll.Value : value;
                    // Scroll vertical bar down using mouse/keyboard input
                    if (myForm.tabPage2.VerticalScroll.Value < value)
                    {
                        myForm.tabPage2.VerticalScroll.Value = CatchFileII.HexCodeView.vbarValue = value;
                    }
                }
                else if (scroll == 2)
                {
                    // Scroll vertical bar down using mouse wheel
                    if (myForm.tabPage2.VerticalScroll.Value < CatchFileII.HexCodeView.vbarValue)
                    {
                        myForm.tabPage2.VerticalScroll.Value = CatchFileII.HexCodeView.vbarValue;
                    }
                }
                else if (scroll == 3)
                {
                    // Scroll vertical bar up using mouse/keyboard input
                    if (myForm.tabPage2.VerticalScroll.Value > (startRow + 1) * lineHeight)
                    {
                        myForm.tabPage2.VerticalScroll.Value = CatchFileII.HexCodeView.vbarValue = (startRow + 1) * lineHeight;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// PageUp (Keys.Prior) goes to Minimum and PageDown (Keys.Next) to Maximum; nothing happens
        /// without a visible vertical scrollbar.
        /// </summary>
        public void ScrollToTopOrBottom(Keys key, int flags)
        {
            Form1 myForm = (Form1)this.myForm;
            if (!myForm.tabPage2.VerticalScroll.Visible)
            {
                return;
            }
            if (key.Equals(Keys.Prior))
            {
                myForm.tabPage2.VerticalScroll.Value = myForm.tabPage2.VerticalScroll.Minimum;
                myForm.tabPage2.VerticalScroll.Value = myForm.tabPage2.VerticalScroll.Minimum;                
            }
            else if (key.Equals(Keys.Next))
            {
                myForm.tabPage2.VerticalScroll.Value = myForm.tabPage2.VerticalScroll.Maximum;
                myForm.tabPage2.VerticalScroll.Value = myForm.tabPage2.VerticalScroll.Maximum;                
            }
        }

        /// <summary>
        /// flags 0 only places the labels, grid and text box; any other value also applies the view
        /// font and colour. flags 1 also measures lineHeight and charWidth, and the grid font is
        /// then shrunk to fit a line when needed.
        /// </summary>
        public void SetHexcodeViewLayout(int flags)
        {
            Form1 myForm = (Form1)this.myForm;
            myForm.label1.Font = myForm.label3.Font = myForm.label2.Font = Form1.m_font[2];
            myForm.panel1.Height = myForm.label1.Bottom + 3; 
            // (Row, Col) is 16 * 16
            myForm.dataGridView1.RowHeadersWidth = myForm.label1.Right;
            myForm.label2.Location = new Point(myForm.dataGridView1.RowHeadersWidth, 3);
            myForm.dataGridView1.Width = myForm.label2.Right;
            myForm.dataGridView1.Location = new Point(myForm.dataGridView1.Location.X, myForm.panel1.Bottom);
            for (int i = 0; i < myForm.Column.Length; i++)
            {
                myForm.Column[i].Width = (int)(myForm.label2.Width / 16.0f);
            }
            myForm.label3.Location = new Point(myForm.label2.Right + 20, 3);
            // richTextBox2 width must be larger than label3 width
            myForm.richTextBox2.Width = myForm.label3.Width + (int)Form1.m_font[2].Size;
            // The text pane sits 22 pixels right of the grid and is wider than label3 by the
            // font's point size.
            myForm.richTextBox2.Location = new Point(myForm.dataGridView1.Right + 22, myForm.panel1.Bottom);
            if (flags == 0)
            {
                return;
            }
            myForm.dataGridViewCellStyle1.Font   = 
            myForm.dataGridViewCellStyle2.Font   = 
            myForm.richTextBox2.Font             = Form1.m_font[2];
            myForm.dataGridViewCellStyle1.ForeColor = 
            myForm.dataGridViewCellStyle2.ForeColor =
            myForm.richTextBox2.ForeColor =  Form1.m_forecolor[2];
            if (flags == 1)
            {
                // <charWidth> and <lineHeight> require the calculations using label font
                // Mono gives character positions only once the box's window exists, so it is made
                // here (Windows makes it when the position is asked for).
                IntPtr handle = myForm.richTextBox2.Handle;
                // Two copies of label3's text on two lines give the line spacing as the y
                // difference of their first characters. This overwrites the text pane, which
                // ChangeDataGridViewFont saves beforehand.
                myForm.richTextBox2.Text = myForm.label3.Text + "\n";
                myForm.richTextBox2.AppendText(myForm.label3.Text);
                Point p1 = myForm.richTextBox2.GetPositionFromCharIndex(0);
                int pos2 = myForm.richTextBox2.GetFirstCharIndexFromLine(1);
                Point p2 = myForm.richTextBox2.GetPositionFromCharIndex(pos2);
                this.lineHeight = p2.Y - p1.Y; // line spacing
                // Integer truncation of label3's width over 16. For example, 136 gives 8 and 140
                // gives 8 too.
                charWidth =  (int)(myForm.label3.Width/16.0f); // for Hex_code Grid Col Width
            }
            // Mono draws no cell text in a row lower than the font's line (less 4 pixels of the
            // cell's own): the grid's font is made small enough for a line of the text column,
            // once for each font of the view.
            float fontHeight = Form1.m_font[2].GetHeight();
            // The size is scaled by (lineHeight - 4) / font height, so a 12-point font 22 pixels
            // high on 20-pixel lines becomes 12 * 16 / 22, about 8.7 points. A new Font is made
            // only when size, name or style changed.
            if (fontHeight > this.lineHeight - 4)
            {
                float size = Form1.m_font[2].Size * (this.lineHeight - 4) / fontHeight;
                if (gridFont == null || gridFont.Size != size || gridFont.Name != Form1.m_font[2].Name || gridFont.Style != Form1.m_font[2].Style)
                    gridFont = new Font(Form1.m_font[2].Name, size, Form1.m_font[2].Style);
                myForm.dataGridViewCellStyle1.Font = myForm.dataGridViewCellStyle2.Font = gridFont;
            }
        }

        private void AppendHexcodeValues(byte[] buffer)
        {
            // Fills the grid rows from the raw bytes, sixteen offsets per header. It clears the
            // text pane, so CreateDataGridView sets the text afterwards.
            Form1 myForm = (Form1)this.myForm;
            int pos=0;
            int rowCount = 0;
            // One row per ColumnCount bytes, rounded up. For example, 35 bytes over 16 columns
            // give 3 rows.
            rowCount = (int)Math.Ceiling((double)buffer.Length / (double)myForm.dataGridView1.ColumnCount);
            // With the caret at the very end and the data filling whole rows, one more row is
            // added so there is a cell after the last byte. For example, 32 bytes give 3 rows; the
            // count is also never below endRow + 1.
            if (charPos == myForm.richTextBox2.TextLength && 
                buffer.Length % myForm.dataGridView1.ColumnCount == 0)
            {
                rowCount += 1;
            }     
            rowCount = rowCount < endRow + 1 ? endRow + 1 : rowCount;
            myForm.dataGridView1.Rows.Add(rowCount);
            // Grid and text pane get one more line of height than there are rows.
            myForm.dataGridView1.Height = 
            myForm.richTextBox2.Height  = this.lineHeight * (rowCount + 1); //< 1 line extra space
            myForm.richTextBox2.Clear();
            for (int i = 0; i < myForm.dataGridView1.RowCount; i++)
            {
                // The header is the row's offset, i * 16 in upper-case hex, left-padded with zeros
                // to eight digits. For example, row 26 gives "1A0" and then "000001A0".
                char[] zeroStr = new char[] 
                     {'0', '0', '0' , '0',
                      '0' , '0', '0', '0'};
                char[] rowValueStr = System.Convert.ToString(i * 16, 16).ToUpper().ToCharArray();
                for (int j = 0; j < zeroStr.Length; j++)
                {
                    if (j >= zeroStr.Length - rowValueStr.Length)
                    {
                        zeroStr[j] = rowValueStr[j - zeroStr.Length + rowValueStr.Length];
                    }
                }
                for (int j = 0; j < zeroStr.Length; j++)
                {
                    myForm.dataGridView1.Rows[i].HeaderCell.Value +=  zeroStr[j].ToString();
                }
                for (int j = 0; j < myForm.dataGridView1.ColumnCount; j++)
                {
                    // pos is the byte offset of the cell; cells past the data get string.Empty,
                    // which the other methods read as no data.
                    pos = i * myForm.dataGridView1.ColumnCount + j;
                    if (pos > buffer.Length - 1)
                    {
                        myForm.dataGridView1[j, i].Value = string.Empty;
                    }
                    else
                    {
                        // Bytes below 0x10 get a leading zero, so 0x0A shows as "0A".
                        StringBuilder strCode = new StringBuilder(2);
                        if (buffer[pos] < 0x10)
                        {
                            strCode.Append('0');
                        }
                        strCode.Append(System.Convert.ToString(buffer[pos], 16).ToUpper());
                        myForm.dataGridView1[j, i].Value = strCode.ToString();  
                    }
                }
                // Stops after the data once the rows kept for endRow are filled
                if (pos > buffer.Length - 1 && i >= endRow)
                {
                    break;
                }
            }
        }

        public void RecreateDataGridView(int flags, byte[] append, int shift)
        {
            // Rebuilds the view from the cells with startRow/startCol to endRow/endCol as the edit
            // range. Rows strictly between startRow and endRow are always dropped. With append,
            // the start cell takes the new bytes: on one row, the cells after it up to endCol are
            // dropped and the start cell itself is kept only when the text pane has no selection;
            // across rows, the rest of the start row and the end row up to endCol are dropped.
            Form1 myForm = (Form1)this.myForm;
            List<byte> scrapBuff = new List<byte>();
            for (int i = 0; i < myForm.dataGridView1.RowCount; i++)
            {
                // This value string.Empty means null 
                if (i > startRow && i < endRow)
                {
                    continue;
                }
                for (int j = 0; j < myForm.dataGridView1.ColumnCount; j++)
                {
                    // Not specifying select text area
                    if ((string)myForm.dataGridView1[j, i].Value == string.Empty && 
                        !(i == startRow && j <= startCol)) 
                    {
                        continue;
                    }                   
                    if (append != null)
                    {
                        if (startRow == endRow)
                        {
                            if (i == startRow && j == startCol)
                            {
                                for (int k = 0; k < append.Length; k++)
                                {
                                    scrapBuff.Add(append[k]);
                                }
                                if (myForm.richTextBox2.SelectionLength > 0 ||
                                   (string)myForm.dataGridView1[j, i].Value == string.Empty)
                                {
                                    continue;
                                }
                            }
                            else if (i == startRow && j > startCol && j <= endCol)
                            {                    
                                continue;
                            }
                        }
                        else
                        {
                            if (i == startRow)
                            {
                                if (j == startCol)
                                {
                                    for (int k = 0; k < append.Length; k++)
                                    {
                                        scrapBuff.Add(append[k]);
                                    }
                                    continue;
                                }
                                else if (j > startCol)
                                {
                                    continue;
                                }
                            }
                            else if (i == endRow)
                            {
                                if (j <= endCol)
                                {
                                    continue;
                                }
                            }
                        }
                    }
                    // Erase only a character where the 'Modifiers' is selection-text area
                    if (!(flags == 1 && Form1.overWrite[0] && i == startRow && j == startCol))
                    {
                        scrapBuff.Add(Convert.ToByte(myForm.dataGridView1[j, i].Value.ToString(), 16));
                    }
                }
            }
            byte[] buff = new byte[scrapBuff.Count];
            for (int i = 0; i < scrapBuff.Count; i++)
            {
                buff[i] = scrapBuff[i];
            }
            scrapBuff.Clear();
            // Reset - DataGridView
            myForm.dataGridView1.Rows.Clear();
            this.SetHexcodeViewLayout(2);
            this.CreateDataGridView(buff);
            // A negative shift leaves the caret alone. Otherwise charPos advances by shift and
            // then by the number of lines between startRow and its new line, one for each line
            // break passed; column 0 takes one more step.
            if (shift >= 0)
            {
                charPos += shift;
                int line = myForm.richTextBox2.GetLineFromCharIndex(charPos);
                charPos = charPos + line - startRow;
                myForm.richTextBox2.SelectionLength = 0;
                myForm.richTextBox2.SelectionStart = charPos;
                if (startCol == 0)
                {
                    charPos++;
                    myForm.richTextBox2.SelectionStart = charPos;
                }
                //---------------------------------------------------
                // Erorr occurs in the next index: startRow > dataGridView1.RowCount - 1
                // The cause is the method 'this.DeleteDataGridView()'
                // dataGridView1[something, -another]
                try
                {
                    // CurrentCell keeps startRow & startCol
                    myForm.dataGridView1.CurrentCell = myForm.dataGridView1[startCol, startRow];
                }
                catch (Exception)
                {                    
                }                
            }
            // The toolbar and Edit menu are refreshed for the hex tab after every rebuild.
            myForm.SetToolbarItems(myForm.tabPage2);
            myForm.SetMenuEditItems(myForm.tabPage2);
        }

        public void CreateDataGridView(byte[] buffer)
        {
            Form1 myForm = (Form1)this.myForm;
            // The whole buffer is decoded with the view's encoding, and the text pane is built
            // from that string, sixteen byte columns to a line.
            System.Text.Encoding enc = myForm.GetTextEncoding(Form1.charEncode[0]);
            MemoryStream ms = new MemoryStream(buffer);
            StreamReader sr = new StreamReader(ms, enc);
            string strHex = sr.ReadToEnd();            
            sr.Close();
            ms.Close();
            //-------------------------------------------------------
            // <datagridview1> cell rows height is changed because of setting default view (font size < 12 or>12)
            myForm.dataGridView1.RowTemplate.Height = this.lineHeight;
            List<string> retString = new List<string>();
            int bufferPos = 0;
            int count = 0;
            // The loop runs one past the last character so the per-encoding blocks can run at the
            // first index; the check below stops it before indexing strHex.
            for (int i = 0; i <= strHex.Length; i ++)
            {
                //---------------------------------------------------
                // if Charset encoding is set to Japanese, the line escape codes are removed
                if (CatchFileII.Form1.charEncode[0] == 2)
                    {
                        // For encoding 2, each occurrence of the three-byte sequence tested here
                        // at the current byte offset is shown as three dots, breaking the line
                        // after the sixteenth column.
                        if (bufferPos + 2 < buffer.Length && buffer[bufferPos] == 0x1b &&
                            (buffer[bufferPos + 1] == 0x24 || buffer[bufferPos + 1] == 0x28 ) && buffer[bufferPos + 2] == 0x42)
                        {
                            for (int c = 0; c < 3;c++)
                            {
                        retString.Add(".");
                        count++;
                        bufferPos++;
                        if (count > 15)
                        {
                            retString.Add("\n");
                            count = 0;
                        }
                    }
                }
                    }
                    //---------------------------------------------------
                    // if Charset encoding is set to Unicode bigEndian, the preceding 2 bytes are removed
                else if (CatchFileII.Form1.charEncode[0] == 4)
                {
                // For encoding 4, the bytes before the first character's encoded form is found are
                // shown as one dot each, so the text columns start at the same byte offset as the
                // grid.
                if (i == 0)
                {
                        byte[] bufTmp = enc.GetBytes(strHex[0].ToString());
                        for (int c = 0; c < buffer.Length; c ++)
                        {
                            bool isFirstChar = true;
                            for (int d = 0; d < bufTmp.Length;d ++)
                            {
                                // Past the end of the buffer the character does not match.
                                if (c + d >= buffer.Length || !bufTmp[d].Equals(buffer[c + d]))
                                {
                                    isFirstChar = false;
                                    break;
                                }
                            }
                            if (isFirstChar)
                            {
                                break;
                            }
                            retString.Add(".");
                            count++;
                            bufferPos ++;
                        }
                    }
                }
                //-------------------------------------------------------
                if (i > strHex.Length - 1)
                {
                    break;
                }
                byte[] buff = enc.GetBytes(strHex[i].ToString());
                // A character of one encoded byte fills one column, shown as a dot for 0x00-0x1F,
                // 0x7F and 0xFF. Any longer encoding counts as two columns and two bytes.
                if (buff.Length == 1)
                {
                    if (buff[0] >= 0x00 && buff[0] <= 0x1f || buff[0] == 0x7f || buff[0] == 0xff)
                    {
                        retString.Add(".");
                    }
                    else
                    {
                        retString.Add(strHex[i].ToString());
                    }
                    count++;
                    bufferPos++;
                }
                else
                {
                    // Under encoding 4, a multibyte character is shown as a dot followed by the
                    // character, with a line-break check between them.
                    if (CatchFileII.Form1.charEncode[0] == 4)
                    {
                        retString.Add(".");
                        count++;
                        bufferPos++;
                        if (count > 15)
                        {
                            retString.Add("\n");
                            count = 0;
                        }
                        // surrogate pairs N/A.
                        retString.Add(strHex[i].ToString());
                        count += 2;
                        bufferPos += 2;
                    }
                    else
                    {
                        retString.Add(strHex[i].ToString());
                        count += 2;
                        bufferPos += 2;
                    }
                }
                //-------------------------------------------------------
                if (count > 15)
                {
                    retString.Add("\n");
                    if (count > 16)
                    {
                        retString.Add(" ");
                        count = 1;
                    }
                    else
                    {
                        count = 0;
                    }
                }
            }
            strHex = string.Empty;
            for (int i = 0; i < retString.Count; i++)
            {
                strHex += retString[i];
            }
            // The grid is filled before the text is set, because AppendHexcodeValues clears the
            // text pane; the scroll step and remembered offset are then reapplied.
            this.AppendHexcodeValues(buffer);
            // Set appropriately <richTextBox2> cell rows height
            myForm.richTextBox2.Text = strHex;
            retString.Clear();
            if (myForm.tabPage2.VerticalScroll.Visible)
            {
                myForm.tabPage2.VerticalScroll.SmallChange = (myForm.tabPage2.VerticalScroll.Maximum -
                                                       myForm.tabPage2.ClientSize.Height)/20;
                myForm.tabPage2.VerticalScroll.Value = CatchFileII.HexCodeView.vbarValue;
            }
        }

        public void DeleteDataGridView()
        {
            // Removes the cells from startRow/startCol through endRow/endCol, dropping whole rows
            // between them. For example, on row 3 with startCol 2 and endCol 5, four bytes go. A
            // cell that fails to parse is skipped.
            Form1 myForm = (Form1)this.myForm;
            // Get cells text values in selected area
            List<byte> scrapBuff = new List<byte>();
            int rowCount = myForm.dataGridView1.RowCount;
            for (int i = 0; i < rowCount; i++)
            {
                if (i > startRow && i < endRow)
                {
                    continue;
                }
                for (int j = 0; j < myForm.dataGridView1.ColumnCount; j++)
                {
                    if ((string)myForm.dataGridView1[j, i].Value == string.Empty)
                    {
                        continue;
                    }
                    if (startRow == endRow)
                    {
                        if (i == startRow && j >= startCol && j <= endCol)
                        {
                            continue;
                        }
                    }
                    else
                    {                       
                        if (i == startRow && j >= startCol ||
                            i == endRow && j <= endCol)
                        {
                            continue;
                        }
                    }
                    try
                    {
                        scrapBuff.Add(Convert.ToByte(myForm.dataGridView1[j, i].Value.ToString(), 16));
                    }
                    catch (Exception)
                    {                        
                    }
                }
            }
            // If bytes remain, the view is rebuilt and the caret is put back at charPos. If none
            // remain, both panes are emptied and every shared position returns to zero, with the
            // remembered scroll at its minimum.
            if (scrapBuff.Count > 0)
            {
                byte[] buffer = new byte[scrapBuff.Count];
                for (int i = 0; i < scrapBuff.Count; i++) 
                {
                    buffer[i] = scrapBuff[i];
                }
                // Reset - DataGridView
                myForm.dataGridView1.Rows.Clear();
                this.SetHexcodeViewLayout(2);
                myForm.richTextBox2.Clear();
                this.CreateDataGridView(buffer);
                myForm.richTextBox2.SelectionLength = 0;
                myForm.richTextBox2.SelectionStart = charPos;
            }
            else
            {
                // Freed the resources 'DataGridView1'
                myForm.dataGridView1.Rows.Clear();
                myForm.richTextBox2.Clear();
                CatchFileII.HexCodeView.vbarValue = myForm.tabPage2.VerticalScroll.Minimum;
                CatchFileII.HexCodeView.charPos = 
                CatchFileII.HexCodeView.endRow =
                CatchFileII.HexCodeView.startRow = 
                CatchFileII.HexCodeView.endCol =
                CatchFileII.HexCodeView.startCol = 
                CatchFileII.HexCodeView.endRowOrg = 0;
            }
            scrapBuff.Clear();
        }

        /// <summary>
        /// flags 0 overwrites the opened file after confirmation. Any other value asks for a target
        /// through ExportViewData. Either way, a cell still being edited is committed first, and
        /// the bytes written are exactly the non-empty grid cells in order; the file is opened
        /// only once all of them are read.
        /// </summary>
        public void ExportHexview(int flags)
        {
            Form1 myForm = (Form1)this.myForm;
            string strDialTitle; 
            string strFileName;
            if (flags == 0)
            {
                // Dialog and message texts are English when org_lang is 1 and Japanese otherwise.
                strDialTitle = Form1.org_lang == 1 ? 
                               "Overwrite" : "上書き保存";
                strFileName = Form1.binaryFile;
                //---------------------------------------------------
                // Conform to overwrite
                string strMessage = Form1.org_lang == 1 ? 
                                    string.Format("Overwrite on {0}", strFileName) :
                                    string.Format("{0} に上書き保存しますか?", strFileName);
                DialogResult dlgResult = MessageBox.Show(strMessage, "", 
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dlgResult != DialogResult.Yes)
                {
                    return;
                }
            }
            else
            {                
                strDialTitle = Form1.org_lang == 1 ? 
                               "Export Data" : "保存";
            strFileName = myForm.ExportViewData(2, Form1.binaryFile, strDialTitle);
            if (strFileName.Equals(string.Empty))
            {
                return;
            }
            }
            // EndEdit raises CellEndEdit, which posts its rebuild with BeginInvoke; DoEvents runs
            // it, so the cells read below already hold the edited value.
            myForm.dataGridView1.EndEdit();
            Application.DoEvents();     // the rebuild that ends the edit
            try
            {
                myForm.GetTextEncoding(Form1.charEncode[0]);
                List<byte> scrapBuff = new List<byte>();
                for (int i = 0; i < myForm.dataGridView1.RowCount; i++)
                {
                    for (int j = 0; j < myForm.dataGridView1.ColumnCount; j++)
                    {
                        // Both null cells and past-the-data cells are skipped.
                        if (string.IsNullOrEmpty((string)myForm.dataGridView1[j, i].Value))
                        {
                            continue;
                        }
                        scrapBuff.Add(Convert.ToByte(myForm.dataGridView1[j, i].Value.ToString(), 16));
                    }
                }
                byte[] buffer = new byte[scrapBuff.Count];
                for (int i = 0; i < scrapBuff.Count; i++)
                {
                    buffer[i] = scrapBuff[i];
                }
                scrapBuff.Clear();
                // FileMode.Create creates the file or truncates an existing one before the bytes
                // are written.
                FileStream fs = new FileStream(strFileName, FileMode.Create, 
                                                        FileAccess.Write, FileShare.Write);
                fs.Write(buffer, 0, buffer.Length);
                fs.Close();
                string targetView = Form1.org_lang == 1 ? "HexCode" : "16進コード";
                // Success and any failure in reading the cells or writing the file are both
                // reported through demoDelegate2 with code 1, run on the form's thread by Invoke.
                myForm.Invoke(new CatchFileII.Form1.DemoDelegate(myForm.demoDelegate2), 
                              new object[]{1,
                                   string.Format("Successfully exported '{0}' view to {1}.", targetView, strFileName)}
                              );
            }
            catch (Exception e)
            {
                myForm.Invoke(new CatchFileII.Form1.DemoDelegate(myForm.demoDelegate2), new object[]{1, e.Message});
            }
        }

        #endregion
        //-------------------------------------------------------
        // Private methods
        //-------------------------------------------------------
        #region [Private methods]

        private int GetCharPosition(int col, int row)
        {
            // Maps a cell to its character index through the same pixel mapping as CellMouseDown,
            // and stores the cell's x in orgPx.
            Form1 myForm = (Form1)this.myForm;
            Point pnt = new Point(col * charWidth, row * myForm.dataGridView1.RowTemplate.Height);
            this.orgPx = pnt.X;
            return myForm.richTextBox2.GetCharIndexFromPosition(pnt);
        }

        #endregion
        //-------------------------------------------------------
        // Getter/Setter
        //-------------------------------------------------------
        #region [Getter/Setter]
        public void ChangeDataGridViewFont()
        {
                // Re-measures the layout for a new font. With no rows it only lays out and clears
                // the sample text the measurement leaves behind.
                Form1 myForm = (Form1)this.myForm;
                // to remember the values before resetting layout
                if (myForm.dataGridView1.RowCount < 1)
                {
                this.SetHexcodeViewLayout(1);
                    myForm.richTextBox2.Clear();
                return;
                }
                 // Position in the datagridview are remembered before resetting the layout
                DataGridViewRow[] oldRows = new DataGridViewRow[myForm.dataGridView1.Rows.Count];
                // The rows are copied out before clearing, re-added with the new line height, and
                // the saved text, caret and scroll offset are restored; any exception is ignored.
                // For example, 10 rows at height 18 give a grid 180 pixels high.
                myForm.dataGridView1.Rows.CopyTo(oldRows, 0);

                try
                {
                    // backup the current <richtextbox2> text
                    string rt2Text = myForm.richTextBox2.Text;
                    myForm.richTextBox2.Clear();
                    myForm.dataGridView1.Rows.Clear();
                    this.SetHexcodeViewLayout(1);
                    myForm.dataGridView1.RowTemplate.Height = this.lineHeight;
                    // Rows' height are subject to RowTemplate.height
                    myForm.dataGridView1.Height = this.lineHeight * oldRows.Length;
                    // reset height of each cell
                    for (int i = 0; i < oldRows.Length; i++)
                    {
                        oldRows[i].Height = this.lineHeight;
                        myForm.dataGridView1.Rows.Add(oldRows[i]);
                    }
                    myForm.richTextBox2.Text = rt2Text;
                    // Rows' height are subject to this rich text caption height
                    myForm.richTextBox2.Height = this.lineHeight * oldRows.Length;
                    myForm.richTextBox2.SelectionStart = charPos;
                    // Restore scrollbar position
                    myForm.tabPage2.VerticalScroll.Value = HexCodeView.vbarValue;
                }
                catch 
                {
                }
            }

        /// <summary>
        /// Puts the tab page back at vbarValue; most mouse and selection handlers call it first,
        /// and any exception is ignored.
        /// </summary>
        public void ResetScrollbarValue()
        {
            try
            {
                Form1 myForm = (Form1)this.myForm;
                if (myForm.tabPage2.VerticalScroll.Value != vbarValue)
                {
                    // To synchronize the scrollbar position
                    // Sometimes, the values do not coincide with 'myForm.tabPage2.VerticalScroll.Value'.
                    myForm.tabPage2.VerticalScroll.Value = vbarValue;
                    myForm.tabPage2.VerticalScroll.Value = vbarValue;
                }
            }
            catch
            {
            }
        }

        #endregion
	}
}
