/*
 * Shows one folder of a file index in a ListView and carries out rename, clipboard copy,
 * drag-and-drop copy or move, deletion, sorting and export against that index. Rows come from
 * listmap, a name-keyed map of string rows, and are shown in the order kept by currentitems. The
 * index itself lives in the owning form's sortedFileList: list 0 holds each folder's file names,
 * and list 1 is a filtered copy that UpdateFileListMap1 rebuilds from list 0. Listing runs
 * GetListItems, ShowFileList, SortCurrentItems and SetItems, which call ArrangeList or MakeIcons
 * and then ReportView. Rename, drag-and-drop and delete stop the form's watcher before touching
 * disk and restart it on currentDir afterwards.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace CatchFileII
{
    /// <summary>
    /// Rows in listmap have a fixed layout by index. Index 0 is the name. Index 1 is the size in
    /// KB, or for folders a folder code that equals its image index. Index 2 is the type. Indexes 3
    /// to 5 are the modified, created and accessed times as tick strings. ArrangeList appends the
    /// small-image index at 6, and MakeIcons sets 6 and appends the large-image index at 7. Much of
    /// the class tests Count &lt; 7 or Count &lt; 8 to see which of these a row still lacks.
    /// </summary>
    public class FileList : System.Windows.Forms.ListView
    {
        /// <summary>
        /// Both delegates let work on other threads reach this control. showListDelegate runs
        /// ShowFileList when GetIcons finishes on its worker thread. progDlgDelegate steps or
        /// closes the progress dialog that SaveFileList shows on exit.
        /// </summary>
        private delegate void ProgDlgDelegate(object flags);
        private delegate void ShowListDelegate(string dir);
        private System.Windows.Forms.Form myForm;
        /// <summary>
        /// Side in pixels of the large icons and picture thumbnails. InitImageList sets it to 64,
        /// and ArrangeList and MakeIcons draw into squares of this size.
        /// </summary>
        private int normalsize;
        /// <summary>
        /// Display position of the column last sorted on. SortFileList flips the direction when the
        /// same position is chosen again, and ShowFileList resets it to the position of the Name
        /// column.
        /// </summary>
        private int sortColumn;
        private bool sortAscending;
        /// <summary>
        /// Set once the drag ghost has been erased after the cursor left the main window, so
        /// QueryContinueDrag erases it only once per exit. DragEnter clears it again.
        /// </summary>
        private bool dragLeave;
        /// <summary>
        /// Localized type text that SetListMapItem stores at row index 2 for folders. Comparing a
        /// row's type with it is how ArrangeList, MakeIcons, SortCurrentItems, GetFileList and
        /// ShowMessageDlg tell folders from files.
        /// </summary>
        private string folderName;
        /// <summary>
        /// Maps each display position to an index of the Columns collection. RearrangeColomun
        /// permutes it when a header is dragged, and InitReportViewCols resets it to 0..5. Its
        /// length stays six even when time columns are hidden.
        /// </summary>
        private int[] currentcol;
        /// <summary>
        /// Holds one digit character for each hidden column index (3, 4 or 5). Callers test
        /// i.ToString() against it with IndexOfAny, which works because every column index is a
        /// single digit.
        /// </summary>
        private char[] unexistColNum;
        private string[] headername;
        /// <summary>
        /// Names of the visible columns in display order. SortFileList and CheckViewSortItems read
        /// it at sortColumn.
        /// </summary>
        private string[] currentColName;
        /// <summary>
        /// Row names in display order. SetItems inserts row i at position i, so after a rebuild
        /// index i here is ListView row i. RenameFile, ShowItem and RemoveListItem keep it aligned
        /// when they change single rows.
        /// </summary>
        private List<string> currentitems;
        /// <summary>
        /// Maps each destination folder to the file names that ReadWriteFolder gathers for a folder
        /// drop, and IsFolderMoved consumes it. It stays null until ClearMdMap creates it, so
        /// ClearMdMap must run before each ReadWriteFolder.
        /// </summary>
        private SortedList<string, List<string>> m_mdmap;
        /// <summary>
        /// Row data keyed by item name. SortedList keeps its keys sorted, so removing a key and
        /// adding it back puts it at the same index. SetItems and ShowItem rely on this while they
        /// walk a copied array of values.
        /// </summary>
        private SortedList<string, List<string>> listmap;
        /// <summary>
        /// Slot 0 holds small icons and slot 1 large ones. Both start with the same eight keys
        /// added in the same order, so indexes 0 to 7 name the same picture in either list.
        /// </summary>
        private ImageList[] imageList;
        private ListViewItem selectedItem;
        private View viewtype;
        /// <summary>
        /// Effect that the form chooses when a drag starts or enters. OnDragging reuses it on each
        /// move, and OnDnd drops only when it is exactly Copy or Move.
        /// </summary>
        private DragDropEffects dndEffect;
        /// <summary>
        /// Cursor position during a drag, in this control's client coordinates. StartDrag sets it
        /// at the press point, OnDragging updates it, and EraseDragImage invalidates the ghost
        /// around it.
        /// </summary>
        private Point dragPos;
        private MyProgressDlg progressDlg;
        private ShowListDelegate showListDelegate;
        private ProgDlgDelegate progDlgDelegate;
        /// <summary>
        /// A new shell operation object is created for every copy, move or recycle request, and
        /// this field keeps the last one.
        /// </summary>
        private ShellFileOperation.ShellFileOperation shell;
        
        /// <summary>
        /// The form must be a Form1. Nearly every method casts myForm to Form1 and uses its tree
        /// view, its index, its static state and the delegates it invokes.
        /// </summary>
        public FileList(System.Windows.Forms.Form form)
        {
            this.myForm = form;
            // org_lang 1 picks English text and any other value picks Japanese. headername has to
            // be filled before InitReportViewCols, which builds the header from it.
            this.headername = Form1.org_lang == 1
                ? new string[] { "Name", "Size", "Type",
                                   "Date Modified", "Date Created", "Date Accessed" }
                : new string[] { "名前", "サイズ", "種類",
                                   "更新日時", "作成日時", "アクセス日時" };
            this.folderName = Form1.org_lang == 1
                ? "File Folder" : "ファイルフォルダ";
            this.dragLeave = false;
            this.viewtype = View.Details;
            this.currentitems = new List<string>();
            this.listmap = new SortedList<string, List<string>>();
            this.showListDelegate = new ShowListDelegate(ShowFileList);
            this.progDlgDelegate = new ProgDlgDelegate(ShowProgressDlg);
            // Both slots must exist before InitImageList creates and fills them.
            this.imageList = new ImageList[2];
            this.InitReportViewCols();
            this.InitImageList();
            this.MouseDoubleClick
                += new MouseEventHandler(listView1_MouseDoubleClick);
            this.MouseDown
                += new MouseEventHandler(listView1_MouseDown);
            this.ColumnClick
                += new ColumnClickEventHandler(listView1_ColumnClick);
            this.ColumnReordered
                += new ColumnReorderedEventHandler(listView1_ColumnReordered);
            this.BeforeLabelEdit
                += new LabelEditEventHandler(listView1_BeforeLabelEdit);
            this.AfterLabelEdit
                += new LabelEditEventHandler(listView1_AfterLabelEdit);
            this.ItemDrag
                += new ItemDragEventHandler(listView1_ItemDrag);
            this.DragOver
                += new DragEventHandler(listView1_DragOver);
            this.GiveFeedback
                += new GiveFeedbackEventHandler(listView1_GiveFeedback);
            this.DragEnter
                += new DragEventHandler(listView1_DragEnter);
            this.DragDrop
                += new DragEventHandler(listView1_DragDrop);
            this.QueryContinueDrag
                += new QueryContinueDragEventHandler(listView1_QueryContinueDrag);
            this.ItemSelectionChanged
                += new ListViewItemSelectionChangedEventHandler(
                    listView1_ItemSelectionChanged);
        }

        #region initializing methods

        /// <summary>
        /// Rebuilds the header from Form1.timemode, which selects which of the three time columns
        /// to hide, and shows only the View menu items of the visible time columns. It also resets
        /// currentcol, so any earlier header drag is forgotten.
        /// </summary>
        public void InitReportViewCols()
        {
            Form1 form = (Form1)this.myForm;
            this.currentcol = new int[] { 0, 1, 2, 3, 4, 5 };
            form.更新日時MToolStripMenuItem.Visible = true;
            form.作成日時CToolStripMenuItem.Visible = true;
            form.アクセス日時AToolStripMenuItem.Visible = true;

            // The number of hidden columns is timemode/3 rounded up: 0 gives 0, 1 to 3 give 1, 4
            // to 6 give 2, and 7 gives 3. This matches how many slots each case below fills.
            int unexistItemCount = (int)Math.Ceiling(Form1.timemode / 3.0);
            int[] item = new int[unexistItemCount];

            // Cases 1 to 3 hide one of accessed (5), created (4) or modified (3). Cases 4 to 6
            // hide two of them, and case 7 hides all three. Each case also hides the menu item of
            // every column it removes.
            switch (Form1.timemode)
            {
                case 1:
                    item[0] = 5;
                    form.アクセス日時AToolStripMenuItem.Visible = false;
                    break;
                case 2:
                    item[0] = 4;
                    form.作成日時CToolStripMenuItem.Visible = false;
                    break;
                case 3:
                    item[0] = 3;
                    form.更新日時MToolStripMenuItem.Visible = false;
                    break;
                case 4:
                    item[0] = 4;
                    item[1] = 5;
                    form.作成日時CToolStripMenuItem.Visible = false;
                    form.アクセス日時AToolStripMenuItem.Visible = false;
                    break;
                case 5:
                    item[0] = 3;
                    item[1] = 5;
                    form.更新日時MToolStripMenuItem.Visible = false;
                    form.アクセス日時AToolStripMenuItem.Visible = false;
                    break;
                case 6:
                    item[0] = 3;
                    item[1] = 4;
                    form.更新日時MToolStripMenuItem.Visible = false;
                    form.作成日時CToolStripMenuItem.Visible = false;
                    break;
                case 7:
                    item[0] = 3;
                    item[1] = 4;
                    item[2] = 5;
                    form.更新日時MToolStripMenuItem.Visible = false;
                    form.作成日時CToolStripMenuItem.Visible = false;
                    form.アクセス日時AToolStripMenuItem.Visible = false;
                    break;
            }
            this.unexistColNum = new char[unexistItemCount];
            for (int i = 0; i < unexistItemCount; i++)
            {
                // Keeps the digit of each hidden index, so 5 becomes '5'. This is the form that
                // the IndexOfAny test below and the one in ReportView expect.
                char[] c = item[i].ToString().ToCharArray();
                this.unexistColNum[i] = c[0];
            }

            // For example, timemode 4 hides 4 and 5 and leaves four headers: Name, Size, Type and
            // Date Modified.
            ColumnHeader[] header
                = new ColumnHeader[ 6 - unexistItemCount ];
            // Default widths follow headername order, so each header keeps the width of its own
            // data column whichever columns are hidden.
            int[] wd = new int[] { 170, 70, 90, 120, 120, 120 };
            this.currentColName = new string[6 - unexistItemCount];
            int j = 0;
            for (int i = 0; i < this.headername.Length; i++)
            {
                if (i.ToString().IndexOfAny(this.unexistColNum) == -1)
                {
                    header[j] = new ColumnHeader();
                    header[j].Text = headername[i];
                    header[j].Width = wd[i];
                    // Alignment follows display position. Position 1 (Size) is right-aligned,
                    // positions after 2 (the time columns) are centred, and Name and Type are
                    // left-aligned. The first three columns are never hidden, so position and data
                    // index agree for them.
                    if (j == 1)
                        header[j].TextAlign = HorizontalAlignment.Right;
                    else if (j > 2)
                        header[j].TextAlign = HorizontalAlignment.Center;
                    else
                        header[j].TextAlign = HorizontalAlignment.Left;
                    this.currentColName[j] = this.headername[i];
                    j++;
                }
            }
            // Clearing before AddRange replaces any existing header. View is forced to Details
            // because this method builds only the report header.
            this.Columns.Clear();
            this.View = View.Details;
            this.HeaderStyle = ColumnHeaderStyle.Clickable;
            this.AllowColumnReorder = true;
            this.Columns.AddRange(header);
        }

        /// <summary>
        /// Fills both image lists from the form's resources under fixed keys. On NT with a major
        /// version above 5 it uses one set of folder pictures, and otherwise the resource names
        /// ending in XP. The drive, file and unknown pictures are the same in both sets.
        /// </summary>
        public void InitImageList()
        {
            for (int i = 0; i < this.imageList.Length; i++)
                this.imageList[i] = new System.Windows.Forms.ImageList();

            Form1 form = (Form1)this.myForm;
            // 64 also sizes the icons and thumbnails that ArrangeList and MakeIcons add later.
            this.normalsize = 64;
            try
            {
                OperatingSystem os = System.Environment.OSVersion;

                if (os.Platform.Equals(PlatformID.Win32NT)
                    && os.Version.Major > 5)
                {
                    // The order of these Add calls fixes the indexes: FolderNew 0, Folder 1,
                    // FolderRemoved 2, Hd 3, HdNew 4, File 5, FileRemoved 6 and unKnown 7.
                    // SetListMapItem, ReportView, GetItemImageType, OnDnd and the default of 7 in
                    // ShowItem and SetItems depend on these numbers.
                    this.imageList[0].Images.Add("FolderNew",
                        ((System.Drawing.Image)(form.resources.GetObject("icon06.Image"))));
                    this.imageList[0].Images.Add("Folder",
                        ((System.Drawing.Image)(form.resources.GetObject("icon03.Image"))));
                    this.imageList[0].Images.Add("FolderRemoved",
                        ((System.Drawing.Image)(form.resources.GetObject("icon07.Image"))));
                    this.imageList[0].Images.Add("Hd",
                        ((System.Drawing.Image)(form.resources.GetObject("hd0.Image"))));
                    this.imageList[0].Images.Add("HdNew",
                        ((System.Drawing.Image)(form.resources.GetObject("hdnew0.Image"))));
                    this.imageList[0].Images.Add("File",
                        ((System.Drawing.Image)(form.resources.GetObject("icon01.Image"))));
                    this.imageList[0].Images.Add("FileRemoved",
                        ((System.Drawing.Image)(form.resources.GetObject("icon00.Image"))));
                    this.imageList[0].Images.Add("unKnown",
                        ((System.Drawing.Image)(form.resources.GetObject("unknown0.Image"))));

                    // Only the large list gets an explicit size here. The small list keeps the
                    // ImageList default.
                    this.imageList[1].ImageSize
                        = new System.Drawing.Size(normalsize, normalsize);
                    this.imageList[1].Images.Add("FolderNew",
                        ((System.Drawing.Image)(form.resources.GetObject("icon6.Image"))));
                    this.imageList[1].Images.Add("Folder",
                        ((System.Drawing.Image)(form.resources.GetObject("icon3.Image"))));
                    this.imageList[1].Images.Add("FolderRemoved",
                        ((System.Drawing.Image)(form.resources.GetObject("icon7.Image"))));
                    this.imageList[1].Images.Add("Hd",
                        ((System.Drawing.Image)(form.resources.GetObject("hd.Image"))));
                    this.imageList[1].Images.Add("HdNew",
                        ((System.Drawing.Image)(form.resources.GetObject("hdnew.Image"))));
                    this.imageList[1].Images.Add("File",
                        ((System.Drawing.Image)(form.resources.GetObject("icon1.Image"))));
                    this.imageList[1].Images.Add("FileRemoved",
                        ((System.Drawing.Image)(form.resources.GetObject("icon0.Image"))));
                    this.imageList[1].Images.Add("unKnown",
                        ((System.Drawing.Image)(form.resources.GetObject("unknown.Image"))));
                }
                else
                {
                    this.imageList[0].Images.Add("FolderNew",
                        ((System.Drawing.Image)(form.resources.GetObject("icon06XP.Image"))));
                    this.imageList[0].Images.Add("Folder",
                        ((System.Drawing.Image)(form.resources.GetObject("icon03XP.Image"))));
                    this.imageList[0].Images.Add("FolderRemoved",
                        ((System.Drawing.Image)(form.resources.GetObject("icon07XP.Image"))));
                    this.imageList[0].Images.Add("Hd",
                        ((System.Drawing.Image)(form.resources.GetObject("hd0.Image"))));
                    this.imageList[0].Images.Add("HdNew",
                        ((System.Drawing.Image)(form.resources.GetObject("hdnew0.Image"))));
                    this.imageList[0].Images.Add("File",
                        ((System.Drawing.Image)(form.resources.GetObject("icon01.Image"))));
                    this.imageList[0].Images.Add("FileRemoved",
                        ((System.Drawing.Image)(form.resources.GetObject("icon00.Image"))));
                    this.imageList[0].Images.Add("unKnown",
                        ((System.Drawing.Image)(form.resources.GetObject("unknown0.Image"))));

                    this.imageList[1].Images.Add("FolderNew",
                        ((System.Drawing.Image)(form.resources.GetObject("icon6XP.Image"))));
                    this.imageList[1].Images.Add("Folder",
                        ((System.Drawing.Image)(form.resources.GetObject("icon3XP.Image"))));
                    this.imageList[1].Images.Add("FolderRemoved",
                        ((System.Drawing.Image)(form.resources.GetObject("icon7XP.Image"))));
                    this.imageList[1].Images.Add("Hd",
                        ((System.Drawing.Image)(form.resources.GetObject("hd.Image"))));
                    this.imageList[1].Images.Add("HdNew",
                        ((System.Drawing.Image)(form.resources.GetObject("hdnew.Image"))));
                    this.imageList[1].Images.Add("File",
                        ((System.Drawing.Image)(form.resources.GetObject("icon1.Image"))));
                    this.imageList[1].Images.Add("FileRemoved",
                        ((System.Drawing.Image)(form.resources.GetObject("icon0.Image"))));
                    this.imageList[1].Images.Add("unKnown",
                        ((System.Drawing.Image)(form.resources.GetObject("unknown.Image"))));
                }
                // The lists are attached to the control only after every Add has run. An exception
                // from any resource lookup is caught below and skips this assignment.
                this.SmallImageList = imageList[0];
                this.LargeImageList = imageList[1];
            }
            catch (System.Exception) {}
        }       
        #endregion
    
        #region event handlers
        /// <summary>
        /// Opens the double-clicked row through LoadFile with flag 1. A file is therefore opened
        /// without the ViewUnknown check that OpenFile's flag 0 requests.
        /// </summary>
        private void listView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Form1.skipchange = true;
            if (this.Items.Count > 0)
            {
                ListViewHitTestInfo info = this.HitTest(e.Location);
                // HitTest returns a null Item when the click is not on a row, and nothing opens.
                string str = (info.Item != null) ? info.Item.Text : string.Empty;
                if (str != string.Empty)
                {
                    // An empty currentDir means the list shows only the search root row. The root
                    // itself is then opened by passing searchDir with an empty name.
                    string this_dir = Form1.currentDir;
                    if (this_dir == string.Empty)
                    {
                        this_dir = Form1.searchDir;
                        str = string.Empty;
                    }
                    this.LoadFile(1, this_dir, str);
                }
            }
        }

        /// <summary>
        /// Remembers the row under the pointer, which is null on empty space, and clears the tree's
        /// selection. The form then sets up its file menu items for that row and mouse button.
        /// </summary>
        private void listView1_MouseDown(object sender, MouseEventArgs e)
        {
            ListViewHitTestInfo info = this.HitTest(e.Location);
            this.selectedItem = info.Item;

            Form1 form = (Form1)this.myForm;
            form.treeView1.SetSelection(null);
            form.SetMenuFileItems(this.selectedItem, e.Button);
        }

        private void listView1_ColumnClick(object sender,
                                            ColumnClickEventArgs e)
        {
            // e.Column indexes the Columns collection. flag true means SortFileList takes it as it
            // is and refreshes the View menu check after sorting.
            this.SortFileList(e.Column, true);
        }

        private void listView1_ColumnReordered(object sender,
                                        ColumnReorderedEventArgs e)
        {
            this.RearrangeColomun(e.OldDisplayIndex, e.NewDisplayIndex);
        }

        /// <summary>
        /// Renaming is allowed only in searchmode 1. While the editor is open, the Delete shortcut
        /// is taken off the delete menu item so that the key edits the label text. AfterLabelEdit
        /// puts the shortcut back.
        /// </summary>
        private void listView1_BeforeLabelEdit(object sender,
                                        LabelEditEventArgs e)
        {
            if (Form1.searchmode != 1)
            {
                e.CancelEdit = true;
                return;
            }
            Form1 form = (Form1)this.myForm;
            form.削除DToolStripMenuItem.ShortcutKeys = Keys.None;
        }

        private void listView1_AfterLabelEdit(object sender,
                                        LabelEditEventArgs e)
        {
            Form1 form = (Form1)this.myForm;
            form.削除DToolStripMenuItem.ShortcutKeys = Keys.Delete;
            // The label is null when the edit was cancelled, so only a typed label goes on to
            // validation and renaming.
            if (e.Label != null)
                EndLabelEdit(e);
        }

        private void listView1_ItemSelectionChanged(object sender,
                                        ListViewItemSelectionChangedEventArgs e)
        {
            this.SetSelectedItem(e.Item);
        }

        private void listView1_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Dragging rows out of the list is offered only in searchmode 1.
            if (Form1.searchmode != 1)
                return;
            // Mono raises ItemDrag again from the mouse moves it handles during a drag; a second
            // start would end the drag's state (dragsrc, the ghost bitmap) under the first.
            if (Form1.dragsrc != 0)
                return;
            StartDrag((ListViewItem)e.Item);
        }

        private void listView1_DragOver(object sender, DragEventArgs e)
        {
            OnDragging(e);
        }

        /// <summary>
        /// For a drag that started in this application (dragsrc not 0), the tree's ghost is erased,
        /// and the ghost's anchor point and drawing surface move to this control. A drag from
        /// outside clears dragsrcDir, so OnDragging and DropFilesOnList see no source folder.
        /// </summary>
        private void listView1_DragEnter(object sender, DragEventArgs e)
        {
            if (Form1.dragsrc != 0)
            {
                Form1 form = (Form1)this.myForm;
                form.treeView1.EraseDragImage();
                Form1.dragEndPos
                    = this.PointToClient(new Point(e.X, e.Y));
                Form1.dragGfx = System.Drawing.Graphics.FromHwnd(this.Handle);
            }
            else
                Form1.dragsrcDir = string.Empty;
            // dragEnter makes the next OnDragging stop the watcher and ask the form for the effect
            // again.
            this.dragLeave = false;
            Form1.dragEnter = true;
            OnDragging(e);
        }

        /// <summary>
        /// Only an effect that includes Move shows the normal arrow. Every other effect, Copy
        /// included, shows the No cursor.
        /// </summary>
        private void listView1_GiveFeedback(object sender,
                                            GiveFeedbackEventArgs e)
        {
            if ((e.Effect & DragDropEffects.Move) == DragDropEffects.Move)
                Cursor.Current = Cursors.Default;
            else
                Cursor.Current = Cursors.No;
        }

        private void listView1_DragDrop(object sender, DragEventArgs e)
        {
            OnDnd(e);
        }

        /// <summary>
        /// Runs on each step of a drag begun here and handles the cursor leaving the main window.
        /// </summary>
        private void listView1_QueryContinueDrag(object sender,
                                                QueryContinueDragEventArgs e)
        {
            ListView lv = (ListView)sender;
            if (lv != null)
            {
                Form form = lv.FindForm();
                // DesktopBounds is measured from the working area, while Cursor.Position is in
                // screen coordinates. StartDrag therefore stores the working-area origin in
                // offSet, and it is subtracted here before the bounds test.
                if (Cursor.Position.X - Form1.offSet.X >= form.DesktopBounds.Left
                    && Cursor.Position.X - Form1.offSet.X <= form.DesktopBounds.Right
                    && Cursor.Position.Y - Form1.offSet.Y >= form.DesktopBounds.Top
                    && Cursor.Position.Y - Form1.offSet.Y <= form.DesktopBounds.Bottom)
                {
                    // nop
                }
                else
                {
                    // The ghost is painted on this control, so it is erased once when the pointer
                    // leaves the window.
                    if (!this.dragLeave)
                    {
                        this.EraseDragImage();
                        this.dragLeave = true;
                    }
                    // A drop outside the window in copy mode changes nothing in the index, so the
                    // dragged list is cleared. In move mode, dragout is set and timer3 is started
                    // with a 2000 ms interval and timermode3 1, unless it is already running.
                    // DragOut in this class turns timer3 off when it runs.
                    if (e.Action == DragAction.Drop)
                    {
                        if (Form1.moveFile == 0)
                        {
                            Form1.draglist.Clear();
                        }
                        else
                        {
                            Form1 form1 = (Form1)this.myForm;
                            Form1.dragout = true;
                            if (!form1.timer3.Enabled)
                            {
                                Form1.timermode3 = 1;
                                form1.timer3.Interval = 2000;
                                form1.timer3.Enabled = true;
                            }
                        }
                    }
                }
            }
        }

        private void listView1_DragLeave(object sender, EventArgs e)
        {
            this.EraseDragImage();
            this.GetSelectedItem().Selected = false;
        }

        #endregion

        #region listview operation methods

        /// <summary>
        /// Moves one entry of currentcol from display position oldcol to newcol, shifts the entries
        /// between them, and then rebuilds currentColName from the header texts. Moving 0 to 2 in
        /// [0,1,2,3] gives [1,2,0,3], and moving 2 to 0 gives [2,0,1,3]. Equal positions leave
        /// currentcol unchanged.
        /// </summary>
        private void RearrangeColomun(int oldcol, int newcol)
        {
            // The copy is taken first so that every read below sees the order before the move.
            int[] ic = (int[])this.currentcol.Clone();
            for (int i = 0; i < this.currentcol.Length; i++)
            {
                if (newcol < oldcol)
                {
                    if (i < newcol || i > oldcol)
                        this.currentcol[i] = ic[i];
                    else if (i == newcol)
                        this.currentcol[i] = ic[oldcol];
                    else if (i > newcol && i <= oldcol)
                        this.currentcol[i] = ic[i - 1];
                }
                else if (newcol > oldcol)
                {
                    if (i < oldcol || i > newcol)
                        this.currentcol[i] = ic[i];
                    if (i >= oldcol && i < newcol)
                        this.currentcol[i] = ic[i + 1];
                    else if (i == newcol)
                        this.currentcol[i] = ic[oldcol];
                }
            }
            int j = 0;
            // Columns keeps creation order whatever the display order, so strary[k] is the text of
            // column k. currentcol then picks the name shown at each position.
            string[] strary = new string[Columns.Count];
            foreach (ColumnHeader h in Columns)
            {
                strary[j] = h.Text;
                j++;
            }
            this.currentColName = new string[strary.Length];
            for (int i = 0; i < strary.Length; i++)
                this.currentColName[i] = strary[this.currentcol[i]];
        }

        /// <summary>
        /// Switches the view type and rebuilds the rows from listmap in currentitems order.
        /// </summary>
        public void RecreateFileList(View view)
        {
            // This is captured before Items.Clear, which would always leave zero rows.
            bool noItem = (this.Items.Count > 0) ? false : true;
            this.Items.Clear();
            this.View = view;
            this.viewtype = view;
            bool b = (this.viewtype == View.Details) ? true : false;
            Form1 form = (Form1)this.myForm;
            // Page setup, print preview, print, and toolbar buttons 3 and 4 are enabled only in
            // Details view.
            form.ページ設定UToolStripMenuItem.Enabled = b;
            form.印刷プレビューVToolStripMenuItem.Enabled = b;
            form.印刷PToolStripMenuItem.Enabled = b;
            form.toolStripButton[3].Enabled = b;
            form.toolStripButton[4].Enabled = b;
            // Details view needs the header again. Rebuilding it also resets any column reorder.
            if (this.viewtype == View.Details)
                this.InitReportViewCols();
            // Nothing is rebuilt when no data is loaded or no rows were shown before the switch.
            if (this.listmap.Count < 1 || noItem)
                return;

            // The old row reference belonged to the rows that were just cleared.
            this.selectedItem = null;
            this.SetItems();
        }

        /// <summary>
        /// Opens the selected row. A file goes through LoadFile with flag 0, which first asks the
        /// tree's ViewUnknown. A folder is opened by selecting and activating it in the tree.
        /// </summary>
        public void OpenFile()
        {
            Form1 form = (Form1)this.myForm;
            if (this.selectedItem == null)
            {
                string msg = (Form1.org_lang == 1)
                    ? "Choose a file or folder to load \non 'File' view window."
                    : "オープンするファイル又はフォルダを\nファイル画面で選択して下さい。";
                MessageBox.Show(msg, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            string item0;
            string this_dir
                = (Form1.currentDir != string.Empty)
                ? Form1.currentDir : Form1.searchDir;
            // The search root row, and any row naming the folder itself, open the folder by
            // passing an empty name.
            if (Form1.currentDir == string.Empty
                || this.selectedItem.Text.Equals(this_dir))
                item0 = string.Empty;
            else
                item0 = this.selectedItem.Text;
            LoadFile(0, this_dir, item0);
        }

        /// <summary>
        /// Path.Combine with an empty name gives dir itself, so callers open a folder by passing an
        /// empty str. A path that exists as neither file nor folder produces an error message.
        /// </summary>
        public void LoadFile(int flag, string dir, string str)
        {
            Form1 form = (Form1)this.myForm;
            string path = Path.Combine(dir, str);
            if (File.Exists(path))
            {
                // Flag 0 lets ViewUnknown veto the file. Any result other than 1 returns here
                // before skipchange is reset.
                int i = 1;
                if (flag == 0)
                    i = form.treeView1.ViewUnknown(str);
                if (i == 1)
                    form.treeView1.FileSelected(dir, str);
                else
                    return;
            }
            else if (Directory.Exists(path))
            {
                // The folder's tree node is selected first when it is not already selected, and
                // then ActivateItem shows the folder.
                TreeNode node = form.treeView1.GetItemId(path);
                if (node != null && !node.IsSelected)
                    form.treeView1.SetSelection(node);
                form.treeView1.ActivateItem(true, true, path);
            }
            else
            {
                string msg
                    = (Form1.org_lang == 1)
                    ? string.Format("{0} not exist!", path)
                    : string.Format("{0} は見つかりません。", path);
                MessageBox.Show(msg,
                    (Form1.org_lang == 1) ? "Error" : "エラー",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // This reset pairs with the true that the double-click handler sets before calling
            // here.
            Form1.skipchange = false;
        }

        /// <summary>
        /// Starts an in-place rename of the selected row after CanRename0 confirms that the path
        /// exists and is not a drive root.
        /// </summary>
        public void BeginLabelEdit()
        {
            if (this.selectedItem == null)
            {
                string msg = (Form1.org_lang == 1)
                    ? "Choose a file or folder to rename \non 'File' view window."
                    : "名前を変更するファイル又はフォルダを\nファイル画面で選択して下さい。";
                System.Windows.Forms.MessageBox.Show(msg, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            string oldtext = selectedItem.Text;
            Form1 form = (Form1)this.myForm;
            // The parent folder for the rename is currentDir, or the parent of searchDir when the
            // list shows only the search root row.
            string str
                = (Form1.currentDir != string.Empty)
                ? Form1.currentDir
                : form.GetParentDir(Form1.searchDir);
            if (this.CanRename0(str, oldtext))
            {
                this.selectedItem.BeginEdit();
                KeyPressEventArgs kp = new KeyPressEventArgs('\r');
                kp.KeyChar = '\r';
                kp.Handled = true;
            }
       }

        /// <summary>
        /// Validates the typed name and hands the rename to RenameFile. Each rejection sets
        /// CancelEdit and calls BeginEdit again, so the editor reopens until a valid name or the
        /// same name is entered.
        /// </summary>
        private void EndLabelEdit(LabelEditEventArgs e)
        {
            Form1 form = (Form1)this.myForm;
            ListViewItem item = Items[e.Item];
            if (e.Label.Length > 0)
            {
                // '?' and '*' are added to the platform's invalid file-name characters, so both
                // are always rejected.
                char[] invalid = Path.GetInvalidFileNameChars();
                char[] c = new char[invalid.Length+2];
                for (int i = 0; i < invalid.Length; i++)
                    c[i] = invalid[i];
                c[invalid.Length] = '?';
                c[invalid.Length+1] = '*';
                if (e.Label.IndexOfAny(c) >= 0)
                {
                    string msg = (Form1.org_lang == 1)
                        ? "\\ / : * ? \" < > |\nare invalid characters."
                        : "ファイル名には次の文字等は使えません。\n"
                        + "　　　\\ / : * ? \" < > |";
                    MessageBox.Show(msg,
                        (Form1.org_lang==1) ? "Error" : "エラー",
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    e.CancelEdit = true;
                    item.BeginEdit();
                    return;
                }
                string str = (Form1.currentDir != string.Empty)
                    ? Form1.currentDir
                    : form.GetParentDir(Form1.searchDir);

                // An unchanged name ends the edit without touching the disk.
                if (item.Text.Equals(e.Label))
                    return;
                if (!this.CanRename1(str, e.Label))
                {
                    e.CancelEdit = true;
                    item.BeginEdit();
                    return;
                }
                if (!this.CanRename2(str, item.Text, e.Label))
                {
                    e.CancelEdit = true;
                    item.BeginEdit();
                    return;
                }
                string newitem = e.Label;
                e.CancelEdit = false;
                // Images 0 to 4 are folder and drive rows. For a file row in filemode 1 with a
                // filter active, the new name is checked against the filter.
                int imageIndex = item.ImageIndex;
                if (imageIndex != 0 && imageIndex != 1
                    && imageIndex != 2 && imageIndex != 4 && imageIndex != 3
                    && Form1.filemode == 1
                    && !form.IsAllFilesSelected())
                {
                    // b is true when searchtarget is 0, or when the parent folder's title does not
                    // match. With searchtarget 1 and searchexpress 0, the ordinary matcher is
                    // applied to the title; in every other case the regular one is.
                    bool b = ( Form1.searchtarget == 0
                        || ( ( Form1.searchtarget == 1
                        && Form1.searchexpress == 0 )
                        ? !form.IsOrdinaryHit(form.treeView1.GetNodeTitle(str))
                        : !form.IsRegularHit(form.treeView1.GetNodeTitle(str)) ) );
                    if (b)
                    {
                        // A new name that does not match sets CancelEdit, but RenameFile below
                        // still renames the file on disk. With cancel true, it then removes the
                        // file from the list and tree because the file no longer fits the filter.
                        bool b2 = ( Form1.searchexpress == 0 )
                            ? form.IsOrdinaryHit(e.Label)
                            : form.IsRegularHit(e.Label);
                        if (!b2)
                            e.CancelEdit = true;
                    }
                }
                this.RenameFile(e.CancelEdit, 0, str, item.Text, newitem);
            }
            else
            {
                string msg = (Form1.org_lang == 1)
                    ? "The label cannot be blank. Enter name."
                    : "名前を入力して下さい。";
                System.Windows.Forms.MessageBox.Show(msg,
                    (Form1.org_lang == 1) ? "Error" : "エラー",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                e.CancelEdit = true;
                item.BeginEdit();
            }
        }

        /// <summary>
        /// Returns false, after a message, for a drive root whose name ends in ":\" (for example
        /// C:\), or for a name that exists as neither a file nor a folder in str.
        /// </summary>
        public bool CanRename0(string str, string itemname)
        {
            Form1 form = (Form1)this.myForm;
            bool b = true;
            string path = Path.Combine(str, itemname);
            
            if (itemname.EndsWith(":\\"))
            {
                string msg = (Form1.org_lang ==1)
                    ? string.Format("Can't rename {0}.", itemname)
                    : string.Format("{0} の名前は変更できません。", itemname);
                MessageBox.Show(msg, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                b = false;
            }
            else if (!File.Exists(path) && !Directory.Exists(path))
            {
                string msg = (Form1.org_lang == 1)
                    ? string.Format("Can't rename.\n {0} not exist.", itemname)
                    : string.Format("名前を変更できません。\n{0} はありません。", itemname);
                MessageBox.Show(msg,
                    (Form1.org_lang == 1) ? "Error" : "エラー",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                b = false;
            }
            return b;
        }

        /// <summary>
        /// Returns false, after a message, when a file or folder with the new name already exists
        /// in str.
        /// </summary>
        public bool CanRename1(string str, string newname)
        {
            Form1 form = (Form1)this.myForm;
            bool b = true;
            string path = Path.Combine(str, newname);
            if (File.Exists(path) || Directory.Exists(path))
            {
                string msg = (Form1.org_lang == 1)
                    ? string.Format("Can't rename to {0} that already exists. ", newname)
                        + "Please try again."
                    : string.Format("名前を変更できません。{0} は既に存在します。", newname)
                        + "別の名前を指定して下さい。";
                MessageBox.Show(msg,
                    (Form1.org_lang == 1) ? "Error" : "エラー",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                b = false;
            }
            return b;
        }
        
        /// <summary>
        /// Asks before a file's extension changes, and returns false only when the user answers No.
        /// Folders and unchanged extensions pass. The comparison is case-sensitive, so changing
        /// .TXT to .txt also asks.
        /// </summary>
        public bool CanRename2(string str, string oldname, string newname)
        {
            Form1 form = (Form1)this.myForm;
            bool b = true;
            string oldfile = Path.Combine(str, oldname);
            string newfile = Path.Combine(str, newname);
            string oldext = Path.GetExtension(oldfile);
            string newext = Path.GetExtension(newfile);
            if (File.Exists(oldfile) && !oldext.Equals(newext))
            {
                string title = (Form1.org_lang == 1)
                    ? "Rename File" : "名前の変更";
                string msg = (Form1.org_lang == 1)
                    ? "If the extension of the file is changed, the file might not be loaded.\n\nChange file name anyway?"
                    : "拡張子を変更すると、ファイルが使えなくなる可能性があります。\n\n変更しますか?";
                DialogResult result = MessageBox.Show(msg, title,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                    b = false;
            }
            return b;
        }

        /// <summary>
        /// Renames oldname to newname inside parentdir on disk when index is below 2, then updates
        /// the tree node, the list row, listmap, currentitems and the form's index. An index of 2
        /// or more skips the disk move and only updates the bookkeeping. index 0 also sets the tree
        /// node's text.
        /// </summary>
        public void RenameFile(bool cancel, int index, string parentdir,
                                string oldname, string newname)
        {
            bool subdirhit = true;
            Form1 form = (Form1)this.myForm;
            // The watcher is stopped so the rename's own file events are not picked up. Both exits
            // below restart it.
            form.Invoke(form.stopWatcherDelegate);
            string oldpath = Path.Combine(parentdir, oldname);
            string newpath = Path.Combine(parentdir, newname);
            // The item is treated as a folder unless its tree node or list row shows a file image.
            int folderimage = 1;
            TreeNode node = form.treeView1.GetItemId(oldpath);
            if (index < 2)
            {
                try
                {
                    // Directory.Move also renames files. On a failure the method returns early
                    // after restarting the watcher.
                    Directory.Move(oldpath, newpath);
                }
                catch (Exception e)
                {
                    form.Invoke(form.demoDelegate2, 1, e.Message);
                    form.Invoke(form.startWatcherDelegate, Form1.currentDir);
                    return;
                }
            }
            // The tree node is replaced by a new one at the same position, keyed by the new full
            // path and keeping its images. GetItemImageType with flag 0 classes the tree image as
            // folder (1) or file (0).
            if (node != null)
            {
                int imageindex = node.ImageIndex;
                int selectedindex = node.SelectedImageIndex;
                TreeNodeCollection nodes = node.Parent.Nodes;
                int removeindex = nodes.IndexOf(node);
                nodes.Remove(node);
                node = nodes.Insert(removeindex, newpath, newname);
                node.ImageIndex = imageindex;
                node.SelectedImageIndex = selectedindex;
                folderimage = this.GetItemImageType(0, imageindex);
            }

            int listviewindex = -1;
            ListViewItem listviewitem = null;
            List<string> oldlist = new List<string>();
            string showparentdir = Form1.currentDir;
            string parentdir0 = string.Empty;
            
            // parentdir0 stays empty when the renamed item is the search root, which is shown
            // while currentDir is empty. The same-folder test below then matches only in that root
            // view.
            if (!Form1.searchDir.Equals(oldpath))
                parentdir0 = parentdir;
            
            if (showparentdir.Equals(parentdir0))
            {
                // The row keeps its data list, and only the name at index 0 is swapped. The key is
                // removed now and added back under the new name only if the item still belongs in
                // the list.
                if (this.listmap.ContainsKey(oldname))
                {
                    int i = this.listmap.IndexOfKey(oldname);
                    List<string>[] lsary
                        = new List<string>[this.listmap.Count];
                    this.listmap.Values.CopyTo(lsary, 0);
                    oldlist = lsary[i];
                    oldlist.Remove(oldname);
                    oldlist.Insert(0, newname);
                    this.listmap.Remove(oldname);
                }

                // The name leaves currentitems, and its position is remembered so it can be
                // reinserted at the same place. The shown row is retitled, and its image decides
                // whether the item is a file or a folder.
                if (this.currentitems.Contains(oldname))
                {
                    listviewindex = this.currentitems.IndexOf(oldname);
                    this.currentitems.Remove(oldname);
                    listviewitem = this.Items[listviewindex];
                    listviewitem.Text = newname;
                    folderimage
                        = this.GetItemImageType(1, listviewitem.ImageIndex);
                }
                if (index == 0 && node != null)
                    node.Text = newname;
            }

            // For a file, the parent's entry in list 0 gets the new name. If list 1 has entries,
            // it is rebuilt for the parent. The file stays listed only when the filter check in
            // EndLabelEdit did not cancel. Folders go to RenameSubdir instead.
            if (folderimage == 0)
            {
                int i = form.sortedFileList.IndexOfKey(0, parentdir);
                List<string> newlist = new List<string>();
                List<string>[] lsary
                    = form.sortedFileList.GetValues(0);
                newlist = lsary[i];
                if (newlist.Contains(oldname))
                    newlist.Remove(oldname);
                if (!newlist.Contains(newname))
                    newlist.Add(newname);
                // The entry is removed and added again with the edited list.
                form.sortedFileList.RemoveAt(0, i);
                form.sortedFileList.Add(0, parentdir, newlist);
                List<string> dirlist = new List<string>();

                if (form.sortedFileList.Count(1) > 0)
                {
                    Form1.targetDir = parentdir;
                    dirlist.Add(parentdir);
                    this.UpdateFileListMap1(false, parentdir, dirlist);
                }
                subdirhit = (cancel) ? false : true;
            }
            else if (folderimage == 1) //サブフォルダ含めてリネーム処理
                subdirhit = RenameSubdir(parentdir, oldname, newname);
            
            // If the item is kept, listmap gets the row under the new name and currentitems gets
            // the name back at its old position.
            if (subdirhit)
            {
                if (showparentdir.Equals(parentdir0))
                {
                    if (this.listmap.ContainsKey(newname))
                        this.listmap.Remove(newname);
                    this.listmap.Add(newname, oldlist);
                    if (listviewindex >= 0)
                        this.currentitems.Insert(listviewindex, newname);
                }
            }
            else
            {
                // If the item is not kept, the row and tree node go. The parent's folder images
                // are reset when it has no files left, and the total is recomputed from list
                // filemode.
                if (showparentdir.Equals(parentdir0))
                    this.Items.Remove(listviewitem);
                node = form.treeView1.GetItemId(newpath);
                if (node != null)
                    form.treeView1.RemoveTreeItem(newpath);
                node = form.treeView1.GetItemId(parentdir);
                if (node != null)
                {
                    bool b = form.treeView1.HasLeaf(parentdir);
                    if (!b)
                        form.treeView1.SetFolderImages(parentdir, "", "");
                }
                long l = GetTotalFileSize(Form1.filemode);
                form.treeView1.RenameRootNode(l);
                Form1.totalfiles[Form1.filemode] = l;
            }
            // The stored root paths follow the rename when one of them was the renamed path
            // itself.
            if (Form1.searchDir.Equals(oldpath))
                Form1.searchDir = newpath;
            if (Form1.hit_searchDir.Equals(oldpath))
                Form1.hit_searchDir = newpath;
            if (Form1.dataDir.Equals(oldpath))
                Form1.dataDir = newpath;
            // When the renamed item's parent is not the shown folder, the list is reloaded for it.
            // An empty parentdir0 reloads the root view.
            if (!showparentdir.Equals(parentdir0))
                this.GetListItems(parentdir0);
            form.Invoke(form.startWatcherDelegate, Form1.currentDir);
            form.リスト保存SToolStripMenuItem1.Enabled = false;
        }

        /// <summary>
        /// Moves every list 0 key equal to or below oldpath0 to the matching path under newpath0,
        /// updating tree nodes, expand state and stored dates. It then rebuilds list 1 and, in
        /// filemode 1, the tree's file children. It returns whether the folder or any file in the
        /// moved subtree matches the filter; with filemode 0 or all files selected, the result is
        /// true from the start.
        /// </summary>
        private bool RenameSubdir(string parentdir, string oldtext,
                                    string newtext)
        {
            Form1 form = (Form1)this.myForm;
            string oldpath0 = Path.Combine(parentdir, oldtext);
            string newpath0 = Path.Combine(parentdir, newtext);
            bool subdirhit = (Form1.filemode == 0 || form.IsAllFilesSelected());
            //パスの配列を走査してファイルパスと新ディレクトリパスの置換を行い、完了したらリストを
            //読み込んで完了したパスを除いたリストを作り、パスが終わるまで繰り返す
            List<string> oldD = new List<string>();
            List<string> newD = new List<string>();
            // oldSep is the old path in its separator form, used to tell descendants apart from
            // siblings that merely share the prefix.
            string oldSep = form.GetFolderWithSep(oldpath0);
            string[] keys = form.sortedFileList.GetKeys(0);
            List<string>[] lsary = form.sortedFileList.GetValues(0);
            if (form.sortedFileList.ContainsKey(0, oldpath0))
            {
                int i = form.sortedFileList.IndexOfKey(0, oldpath0);
                // Keys are sorted, so the descendants follow oldpath0. The scan ends at the first
                // key that no longer contains it. A sibling such as C:\a b contains C:\a but not
                // its separator form, so the second test skips it without ending the scan.
                for (int j = i; j < keys.Length; j++)
                {
                    if (!keys[j].Equals(oldpath0) && !(keys[j].Contains(oldpath0)))
                        break;
                    if (keys[j].Equals(oldpath0) || keys[j].Contains(oldSep))
                    {
                        oldD.Add(keys[j]);
                        // Replace swaps the old root for the new one, so C:\old\sub becomes
                        // C:\new\sub.
                        string newD0 = keys[j].Replace(oldpath0, newpath0);
                        // Once any folder title or file name has matched, later keys are no longer
                        // tested.
                        if (!subdirhit)
                        {
                            subdirhit = ( Form1.searchexpress == 0 )
                                ? form.IsOrdinaryHit(form.treeView1.GetNodeTitle(newD0))
                                : form.IsRegularHit(form.treeView1.GetNodeTitle(newD0));
                            if (!subdirhit)
                            {
                                for (int k = 0; k < lsary[j].Count; k++)
                                {
                                    subdirhit = ( Form1.searchexpress == 0 )
                                        ? form.IsOrdinaryHit(lsary[j][k])
                                        : form.IsRegularHit(lsary[j][k]);
                                    if (subdirhit)
                                        break;
                                }
                            }
                        }
                        // The tree node is rebuilt under the new key, and its files are added
                        // again as children with the File image (5) and selected image 10.
                        TreeNode node = form.treeView1.GetItemId(keys[j]);
                        if (node != null)
                        {
                            int imageindex = node.ImageIndex;
                            int selectedindex = node.SelectedImageIndex;
                            TreeNodeCollection nodes = node.Parent.Nodes;
                            int removeindex = nodes.IndexOf(node);
                            nodes.Remove(node);
                            node = nodes.Insert(removeindex,
                                            newD0, form.treeView1.GetNodeTitle(newD0));
                            node.ImageIndex = imageindex;
                            node.SelectedImageIndex = selectedindex;

                            TreeNodeCollection subnodes = node.Nodes;
                            List<string> files = lsary[j];
                            for (int l = 0; l < files.Count; l++)
                            {
                                string file = files[l];
                                TreeNode nd = subnodes.Add(Path.Combine(newD0, file), file);
                                nd.ImageIndex = 5;
                                nd.SelectedImageIndex = 10;
                            }
                        }
                        newD.Add(newD0);
                        // Expanded state is kept by path, so it moves to the new key.
                        if (form.treeView1.IsExpand(0, keys[j]))
                        {
                            form.treeView1.RemoveExpandList(0, keys[j]);
                            form.treeView1.SetExpandList(0, newD0);
                        }
                    }
                }
            }
            // In the second pass, each old key's file list and stored date move to the new key,
            // replacing any entry already there.
            for (int i = 0; i < oldD.Count; i++)
            {
                if (form.sortedFileList.ContainsKey(0, oldD[i]))
                {
                    int j = form.sortedFileList.IndexOfKey(0, oldD[i]);
                    // Values are fetched again on each round because the previous round changed
                    // the list.
                    lsary = form.sortedFileList.GetValues(0);
                    form.sortedFileList.RemoveAt(0, j);
                    if (form.sortedFileList.ContainsKey(0, newD[i]))
                        form.sortedFileList.Remove(0, newD[i]);
                    form.sortedFileList.Add(0, newD[i], lsary[j]);
                }
                if (form.sortedFileList.GetDateList().ContainsKey(oldD[i]))
                {
                    int j = form.sortedFileList.GetDateList().IndexOfKey(oldD[i]);
                    long l = form.sortedFileList.GetDateList()[oldD[i]];
                    form.sortedFileList.RemoveDateItemAt(j);
                    if (form.sortedFileList.GetDateList().ContainsKey(newD[i]))
                        form.sortedFileList.RemoveDateItem(newD[i]);
                    form.sortedFileList.AddDateList(newD[i], l);
                }
            }
            // list 1 is rebuilt from the parent, or from the new path when the renamed folder is
            // the search root. searchDir still holds the old path here, because RenameFile updates
            // it only after this method returns.
            if (form.sortedFileList.Count(1) > 0)
            {
                parentdir = Form1.searchDir.Equals(oldpath0)
                            ? newpath0 : parentdir;
                this.UpdateFileListMap1(false, parentdir, new List<string>());
                if (Form1.filemode == 1)
                {
                    if (Form1.targetDir.Equals(oldpath0))
                        Form1.targetDir = newpath0;
                    // In filemode 1 with a hit, the renamed folder's file children are synced.
                    // Every file is shown when the new folder name matches; otherwise only
                    // matching files stay and the others are removed.
                    if (subdirhit)
                    {
                        TreeNode node = form.treeView1.GetItemId(newpath0);
                        if (node != null)
                        {
                            lsary = form.sortedFileList.GetValues(0);
                            int m = form.sortedFileList.IndexOfKey(0, newpath0);
                            for (int l = 0; l < lsary[m].Count; l++)
                            {
                                string file = lsary[m][l];
                                string subpath = Path.Combine(newpath0, file);
                                TreeNode subnode
                                    = form.treeView1.GetItemId(subpath);
                                if (Form1.searchexpress == 0)
                                {
                                    if (form.IsOrdinaryHit(newtext))
                                    {
                                        if (subnode == null)
                                            form.treeView1.AppendFileItems(
                                                            node, subpath, file);
                                    }
                                    else if (form.IsOrdinaryHit(file))
                                    {
                                        if (subnode == null)
                                            form.treeView1.AppendFileItems(
                                                            node, subpath, file);
                                    }
                                    else
                                    {
                                        if (subnode != null)
                                            node.Nodes.Remove(subnode);
                                    }
                                }
                                else
                                {
                                    if (form.IsRegularHit(newtext))
                                    {
                                        if (subnode == null)
                                            form.treeView1.AppendFileItems(
                                                            node, subpath, file);
                                    }
                                    else if (form.IsRegularHit(file))
                                    {
                                        if (subnode == null)
                                            form.treeView1.AppendFileItems(
                                                            node, subpath, file);
                                    }
                                    else
                                    {
                                        if (subnode != null)
                                            node.Nodes.Remove(subnode);
                                    }
                                }
                            }
                            form.treeView1.SetFolderImages("", "", newpath0);
                        }
                    }
                }
            }
            return subdirhit;
        }

        /// <summary>
        /// Collects the full paths of the selected rows and puts them on the clipboard through
        /// CopyFile. Each path that no longer exists is reported and left out.
        /// </summary>
        public void SelectCopyFile()
        {
            Form1 form = (Form1)this.myForm;
            // A selected-items collection built over this control gives the current selection.
            ListView.SelectedListViewItemCollection items
                = new ListView.SelectedListViewItemCollection(this);
            if (items.Count < 1)
            {
                string msg = (Form1.org_lang == 1)
                    ? "Choose file(s) and/or folder(s) to copy \non 'File' view window."
                    : "コピーするファイル（and/or フォルダ）を\nファイル画面で選択して下さい。";
                MessageBox.Show(msg, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            string this_dir
                = (Form1.currentDir != string.Empty)
                ? Form1.currentDir : Form1.searchDir;

            List<string> files = new List<string>();
            
            foreach (ListViewItem item in items)
            {
                string parentdir;
                // In the root view, or for a row naming the folder itself, the path is the folder.
                if (Form1.currentDir == string.Empty
                    || item.Text.Equals(this_dir))
                    parentdir = this_dir;
                else
                    parentdir = Path.Combine(this_dir, item.Text);
                if (File.Exists(parentdir) || Directory.Exists(parentdir))
                    files.Add(parentdir);
                else
                {
                    string msg = (Form1.org_lang == 1)
                        ? string.Format("{0} not exist.", parentdir)
                        : string.Format("{0} は見つかりません。", parentdir);
                    MessageBox.Show(msg,
                        (Form1.org_lang == 1) ? "Error" : "エラー",
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            // When nothing is left to copy, this is reported on the status line.
            if (files.Count > 0)
                this.CopyFile(files);
            else
                form.Invoke(form.demoDelegate2, 1, "Copy Aborted");
        }

        /// <summary>
        /// Puts the paths on the clipboard as a file-drop list and reports how many files and
        /// folders there were. Paths that exist as neither are still added but counted as neither.
        /// </summary>
        public void CopyFile(List<string> filenames)
        {
            Form1 form = (Form1)this.myForm;
            StringCollection filecol = new StringCollection();
            int filecount = 0, foldercount = 0;
            for (int i = 0; i < filenames.Count; i++)
            {
                string str = filenames[i];
                if (File.Exists(str))
                    filecount++;
                else if (Directory.Exists(str))
                    foldercount++;
                filecol.Add(str);
            }
            try
            {
                Clipboard.SetFileDropList(filecol);
                // A plural s is added only for counts above 1, so one file and three folders read
                // "1 File and 3 folders".
                form.Invoke(form.demoDelegate2, 1,
                    string.Format("{0} File{1} and {2} folder{3} were copied to the clipboard",
                        filecount, (filecount <= 1) ? "" : "s",
                        foldercount, (foldercount <= 1) ? "" : "s"));
                // Toolbar button 7 is enabled only after the clipboard accepts the list.
                form.toolStripButton[7].Enabled = true;
            }
            catch (Exception e)
            {
                form.Invoke(form.demoDelegate2, 1, e.Message);
            }
        }

        /// <summary>
        /// Creates a .lnk next to an .exe through the Windows Script Host COM object. Other
        /// targets, and names ending in upper-case .EXE, are ignored.
        /// </summary>
        public void MakeShortcut(string targetpath)
        {
            // An empty argument means the selected row in currentDir, which then requires a
            // selected row.
            if (targetpath.Equals(string.Empty))
                targetpath = Path.Combine(Form1.currentDir, this.selectedItem.Text);
            if (!Path.GetExtension(targetpath).Equals(".exe"))
                return;
            // The link keeps the full name, so app.exe gets app.exe.lnk in the same folder.
            string lnkname = targetpath + ".lnk";
            
            IWshRuntimeLibrary.IWshShell shell = null;
            IWshRuntimeLibrary.IWshShortcut shortcut = null;
            try
            {
                shell = new IWshRuntimeLibrary.WshShellClass();
                shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(lnkname);
                shortcut.TargetPath = targetpath;
                shortcut.WorkingDirectory = Path.GetDirectoryName(targetpath);
                shortcut.WindowStyle = 1; // 通常サイズ
                shortcut.Description = Path.GetFileName(targetpath) + "を開く";
                shortcut.Save();
            }
            finally
            {
                // Both COM wrappers are released even when creating or saving the link throws.
                if (shortcut != null && Marshal.IsComObject(shortcut))
                    Marshal.ReleaseComObject(shortcut);
                if (shell != null && Marshal.IsComObject(shell))
                    Marshal.ReleaseComObject(shell);
            }
        }

        /// <summary>
        /// Merges names into a folder's list 0 entry, creating the entry if needed, and then
        /// rebuilds list 1 for that folder. For example, [a.txt] merged with [a.txt, b.txt] becomes
        /// [a.txt, b.txt], with no duplicates.
        /// </summary>
        public void AddFileListMap(string m_dir, List<string> filelist)
        {
            Form1 form = (Form1)this.myForm;
            // An empty list 0 means no index is loaded, so nothing is recorded.
            if (form.sortedFileList.Count(0) < 1)
                return;
            bool update = false;
            List<string> filelist0 = new List<string>();
            if (!form.sortedFileList.ContainsKey(0, m_dir))
            {
                form.sortedFileList.Add(0, m_dir, filelist0);
                update = true;
            }
            List<string>[] lsary = form.sortedFileList.GetValues(0);
            int i = form.sortedFileList.IndexOfKey(0, m_dir);
            filelist0 = lsary[i];

            for (int j = 0; j < filelist.Count; j++)
            {
                if (!filelist0.Contains(filelist[j]))
                {
                    filelist0.Add(filelist[j]);
                    update = true;
                }
            }
            
            // The entry is removed and added back only when it changed.
            if (update)
            {
                form.sortedFileList.RemoveAt(0, i);
                form.sortedFileList.Add(0, m_dir, filelist0);
            }
            this.UpdateFileListMap1(false, m_dir, new List<string>());
        }

        /// <summary>
        /// Removes the given names from str's entry in list 0 and, when list 1 has entries, from
        /// list 1 too. A list without str is skipped, and an entry is rewritten only when a name
        /// was actually removed.
        /// </summary>
        public void RemoveFileListMap(string str, List<string> filelist)
        {
            Form1 form = (Form1)this.myForm;
            int k = ( form.sortedFileList.Count(1) > 0 ) ? 2 : 1;
            for (int i = 0; i < k; i++) // 0 or (0 and 1)
            {
                bool b = false;
                if (form.sortedFileList.ContainsKey(i, str))
                {
                    int j = form.sortedFileList.IndexOfKey(i, str);
                    List<string>[] ary = form.sortedFileList.GetValues(i);
                    List<string> filelist0 = new List<string>();
                    filelist0 = ary[j];
                    for (int m = 0; m < filelist.Count; m++)
                    {
                        string file = filelist[m];
                        if (filelist0.Contains(file))
                        {
                            filelist0.Remove(file);
                            b = true;
                        }
                    }
                    if (b)
                    {
                        form.sortedFileList.RemoveAt(i, j);
                        form.sortedFileList.Add(i, str, filelist0);
                    }
                }
            }
        }

        /// <summary>
        /// Checks for a name clash before a file is dropped. It returns 0 for none, 1 for a file of
        /// that name on disk or in the parent's index entry, and 2 for a folder of that name, after
        /// a message. DropFilesOnList carries on for 0 and 1 and skips the file for 2.
        /// </summary>
        public int IsFileExist(string parent, string fileout)
        {
            Form1 form = (Form1)this.myForm;
            string filearg = Path.Combine(parent, fileout);
            int num = 0;
            if (File.Exists(filearg))
                num = 1;
            else if (Directory.Exists(filearg))
            {
                string movestr;
                if (Form1.moveFile == 1)
                    movestr = (Form1.org_lang == 1)
                        ? "move" : "移動";
                else
                    movestr = (Form1.org_lang == 1)
                        ? "copy" : "コピー";
                string msg = (Form1.org_lang == 1)
                    ? string.Format("Since a folder '{0}' already exists ", fileout)
                        + string.Format("it failed to {0} the file to {1}.", movestr, parent)
                    : string.Format("{0} フォルダには\n{1} と同名のフォルダ", parent, fileout)
                        + string.Format("があるため, {0}できません。\n", movestr);
                MessageBox.Show(msg,
                    (Form1.org_lang == 1) ? "Error" : "エラー",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                num = 2; // フォルダがある場合はファイル移動しない
            }
            else if (form.sortedFileList.ContainsKey(Form1.filemode, parent))
            {
                int i = form.sortedFileList.IndexOfKey(Form1.filemode, parent);
                List<string>[] ary = form.sortedFileList.GetValues(Form1.filemode);
                if (ary[i].Contains(fileout))
                    num = 1;
            }
            return num;
        }

        /// <summary>
        /// Returns true only in move mode when the source file is gone, which counts as a completed
        /// move and is recorded through MoveFile. Copy mode always returns false.
        /// </summary>
        public bool IsFileMoved(string drgfile)
        {
            bool hasMoved = false;
            if (Form1.moveFile == 1 && !File.Exists(drgfile))
            {
                hasMoved = true;
                this.MoveFile(drgfile);
            }
            return hasMoved;
        }

        /// <summary>
        /// Removes a moved file from the shown list, listmap and the tree. When the drag came from
        /// outside (dragsrc 0), the total for filemode goes up unless the parent's entry already
        /// lists the name.
        /// </summary>
        private void MoveFile(string drgfile)
        {
            Form1 form = (Form1)this.myForm;
            form.Invoke(form.demoDelegate2, 1,
                string.Format("Now making sure whether {0} has been moved.", drgfile));
            string parent = form.GetParentDir(drgfile);
            string drgname = Path.GetFileName(drgfile);
            if (Form1.currentDir.Equals(parent))
            {
                ListViewItem item = this.FindItemWithText(drgname);
                if (item != null)
                    item.Remove();
                if (this.listmap.ContainsKey(drgname))
                    this.listmap.Remove(drgname);
            }
            form.treeView1.RemoveTreeItem(drgfile);
            if (Form1.dragsrc == 0)
            {
                bool b = false;
                if (form.sortedFileList.ContainsKey(Form1.filemode,
                                            form.GetParentDir(drgfile)))
                {
                    int i = form.sortedFileList.IndexOfKey(Form1.filemode,
                                                    form.GetParentDir(drgfile));
                    List<string>[] ary
                        = form.sortedFileList.GetValues(Form1.filemode);
                    if (ary[i].Contains(form.treeView1.GetNodeTitle(drgfile)))
                        b = true;
                }
                if (!b)
                    Form1.totalfiles[Form1.filemode]++;
            }
            form.Invoke(form.demoDelegate2, 1, "");
        }

        /// <summary>
        /// The folder counterpart of IsFileExist. It returns 0 for no clash, 1 when the folder
        /// exists on disk or as a key of list filemode, and 2 when a file of that name exists,
        /// after a message. DropFilesOnList skips the folder on 2.
        /// </summary>
        public int IsFolderExist(string dirout)
        {
            int ret = 0;
            if (Directory.Exists(dirout))
                ret = 1;
            else if (File.Exists(dirout))
            {
                string name = Path.GetFileName(dirout);
                string str = Path.GetDirectoryName(dirout);
                string movestr;
                if (Form1.moveFile == 1)
                    movestr = (Form1.org_lang == 1)
                        ? "move" : "移動";
                else
                    movestr = (Form1.org_lang == 1)
                        ? "copy" : "コピー";
                string msg = (Form1.org_lang == 1)
                    ? string.Format("Since a file '{0}' already exists ", name)
                        + string.Format("it failed to {0} the folder to {1}.", movestr, str)
                    : string.Format("{0} フォルダには\n{1} と同名のファイル", str, name)
                        + string.Format("があるため, {0}できません。\n", movestr);
                MessageBox.Show(msg,
                    (Form1.org_lang == 1) ? "Error" : "エラー",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ret = 2; // ファイルがある場合はフォルダ移動しない
            }
            else
            {
                Form1 form = (Form1)this.myForm;
                if (form.sortedFileList.ContainsKey(Form1.filemode, dirout))
                    ret = 1;
            }
            return ret;
        }

        /// <summary>
        /// Walks drgdir recursively and records, under each destination folder path, the names of
        /// the files it will hold. Child destinations are sep plus the subfolder name, where sep is
        /// dirout in separator form. m_mdmap must exist (see ClearMdMap), and its Add throws on a
        /// destination seen twice.
        /// </summary>
        public bool ReadWriteFolder(bool hasleaf, string drgdir, string dirout)
        {
            Form1 form = (Form1)this.myForm;
            List<string> subdirlist = new List<string>();
            List<string> outdirlist = new List<string>();
            List<string> outfilelist = new List<string>();
            string sep = form.GetFolderWithSep(dirout);
            try
            {
                string[] files = Directory.GetFiles(drgdir);
                for (int i = 0; i < files.Length; i++)
                {
                    if (hasleaf == false)
                        hasleaf = true;
                    outfilelist.Add(files[i].Substring(drgdir.Length + 1));
                }
            }
            catch (Exception e)
            {
                // A folder that cannot be read is reported on the status line and recorded with
                // whatever was collected before the failure.
                form.Invoke(form.demoDelegate2, 1, e.Message);
            }
            try
            {
                string[] subdirs = Directory.GetDirectories(drgdir);
                for (int i = 0; i < subdirs.Length; i++)
                {
                    subdirlist.Add(subdirs[i]);
                    outdirlist.Add(sep + subdirs[i].Substring(drgdir.Length + 1));
                }
            }
            catch (Exception e)
            {
                form.Invoke(form.demoDelegate2, 1, e.Message);
            }
            this.m_mdmap.Add(dirout, outfilelist);

            // The returned flag is true when the caller passed true or drgdir itself holds a file.
            // The recursive calls' results are not used.
            for (int i = 0; i < subdirlist.Count; i++)
                this.ReadWriteFolder(hasleaf, subdirlist[i], outdirlist[i]);
            return hasleaf;
        }

        /// <summary>
        /// After a folder copy or move, walks m_mdmap from its last key to its first, maps each
        /// destination back to its source, checks which files left the source, and rewrites both
        /// sides in list 0. It returns true when the dragged source folder no longer exists.
        /// </summary>
        public bool IsFolderMoved(string drgdir, string dirout)
        {
            Form1 form = (Form1)this.myForm;
            form.Invoke(form.demoDelegate2, 1,
                          "Now data processing... Wait a while.");
            List<string> inlist = new List<string>();
            List<string> outlist = new List<string>();
            List<string> movelist = new List<string>();
            string[] moldkeys = new string[this.m_mdmap.Count];
            this.m_mdmap.Keys.CopyTo(moldkeys, 0);
            List<string>[] mvlsary
                = new List<string>[this.m_mdmap.Count];
            this.m_mdmap.Values.CopyTo(mvlsary, 0);
            for (int i = (this.m_mdmap.Count - 1); i >= 0; i--)
            {
                string oldfolder = moldkeys[i];
                movelist.Add(oldfolder);
                // newfolder is the source folder: drgdir replaces dirout in the destination key.
                string newfolder = oldfolder.Replace(dirout, drgdir);
                string oldsep = form.GetFolderWithSep(newfolder);
                inlist = mvlsary[i];
                List<string> filelist = new List<string>();
                for (int j = 0; j < inlist.Count; j++)
                {
                    string file = inlist[j];
                    bool b = this.IsFileMoved(Path.Combine(newfolder, file));
                    // Copy mode lists every file on both sides. Move mode lists the moved files at
                    // the destination and the remaining ones at the source.
                    if (Form1.moveFile == 0
                        || (Form1.moveFile == 1 && b != false))
                        filelist.Add(file);
                    if (Form1.moveFile == 0
                        || (Form1.moveFile == 1 && b == false))
                        outlist.Add(file);
                }

                if (form.sortedFileList.ContainsKey(0, moldkeys[i]))
                {
                    if (inlist.Count > 0)
                    {
                        for (int j = (inlist.Count - 1); j >= 0; j--)
                        {
                            string file = inlist[j];
                            filelist.Insert(0, file);
                        }
                    }
                }
                // In move mode, the source entry is removed and added back with the files left
                // behind. It is dropped for good only when nothing was left, the scan found no
                // nested key, and the folder is gone from disk. Its tree node, child ids and
                // expand state in both lists then go too.
                if (Form1.moveFile == 1)
                {
                    bool b = false;
                    if (form.sortedFileList.ContainsKey(0, newfolder))
                    {
                        int j = form.sortedFileList.IndexOfKey(0, newfolder);
                        for (int k = j; k < moldkeys.Length; k++)
                        {
                            if (!moldkeys[k].Equals(newfolder)
                                && !moldkeys[k].Contains(newfolder))
                                break;
                            if (moldkeys[k].Contains(oldsep)
                                && !moldkeys[k].Equals(newfolder))
                            {
                                b = true;
                                break;
                            }
                        }
                        form.sortedFileList.RemoveAt(0, j);
                        if (b || outlist.Count > 0)
                            form.sortedFileList.Add(0, newfolder, outlist);
                        else
                        {
                            TreeNode nd = form.treeView1.GetItemId(newfolder);
                            if (!Directory.Exists(newfolder))
                            {
                                if (nd != null)
                                {
                                    nd.Nodes.Clear();
                                    // Mono's TreeView.Nodes.Remove takes top-level nodes only.
                                    nd.Remove();
                                }
                                form.treeView1.RemoveChildItemId(newfolder);
                                int kl
                                    = ( form.sortedFileList.Count(1) > 0 ) ? 2 : 1;
                                for (int m = 0; m < kl; m++)
                                    form.treeView1.RemoveExpandList(
                                                        m, newfolder);
                            }
                            else
                                form.sortedFileList.Add(0, newfolder, outlist);
                        }
                    }
                }
                // The entry for the destination key is replaced with the file list built above.
                if(form.sortedFileList.ContainsKey(0, moldkeys[i]))
                    form.sortedFileList.Remove(0, moldkeys[i]);
                form.sortedFileList.Add(0, moldkeys[i], filelist);
                inlist = new List<string>();
                filelist = new List<string>();
                outlist = new List<string>();
            }
            bool b0 = false;
            string oldParent = form.GetParentDir(drgdir);
            string title = form.treeView1.GetNodeTitle(drgdir);
            // A source folder that no longer exists was moved. Its row leaves the list when the
            // list shows its parent.
            if (!Directory.Exists(drgdir))
            {
                b0 = true;
                if (Form1.currentDir.Equals(oldParent))
                {
                    ListViewItem item = this.FindItemWithText(title);
                    if (item != null)
                        item.Remove();
                }
            }
            if (Form1.moveFile == 1)
            {
                // After a move, the source folder and everything under it are also removed from
                // list 1.
                if (b0 && form.sortedFileList.ContainsKey(1, drgdir))
                {
                    string oldpathsep = form.GetFolderWithSep(drgdir);
                    string[] keys = form.sortedFileList.GetKeys(1);
                    int j = form.sortedFileList.IndexOfKey(1, drgdir);
                    for (int i = j; i < keys.Length; i++)
                    {
                        if (!keys[i].Equals(drgdir) && !keys[i].Contains(drgdir))
                            break;
                        if (keys[i].Equals(drgdir) || keys[i].Contains(oldpathsep))
                            inlist.Add(keys[i]);
                    }
                    for (int i = 0; i < inlist.Count; i++)
                        form.sortedFileList.Remove(1, inlist[i]);
                }
            }
            // movelist holds every destination key, so list 1 is rebuilt under dirout to include
            // them.
            this.UpdateFileListMap1(false, dirout, movelist);
            form.Invoke(form.demoDelegate2, 1, "");
            return b0;
        }

        /// <summary>
        /// Builds the drag ghost from the selected rows, stores the shared drag state on Form1 and
        /// runs the drag. DoDragDrop blocks until the drop or the cancel.
        /// </summary>
        private void StartDrag(ListViewItem dragitem)
        {
            Form1 form = (Form1)this.myForm;
            Rectangle screenRectangle = SystemInformation.WorkingArea;
            // The working-area origin, which QueryContinueDrag uses to compare screen positions
            // with DesktopBounds.
            Form1.offSet = screenRectangle.Location;
            string this_Dir = (Form1.currentDir != string.Empty)
                ? Form1.currentDir : Form1.searchDir;
            List<String> dragfiles = new List<string>();
            this.dragPos = this.PointToClient(Control.MousePosition);
            ListView.SelectedListViewItemCollection sitem
                        = new ListView.SelectedListViewItemCollection(this);
            Form1.selCollection = sitem.Count;
            // Small views get one image per selected row. LargeIcon and Tile show only the grabbed
            // row, and OnDragging draws the selection count on it.
            int n = ( this.viewtype != View.LargeIcon && this.viewtype != View.Tile )
                ? Form1.selCollection : 1;
            Image[] dragImages = new Image[n];
            Rectangle[] dragRects = new Rectangle[n];
            string[] dragStrs = new string[n];
            Graphics gfx = System.Drawing.Graphics.FromHwnd(this.Handle);
            int xMin = this.Right;
            int yMin = this.Bottom;
            int cnt = 0;
            foreach (ListViewItem item in sitem)
            {
                string path;
                if (Form1.currentDir == string.Empty || item.Text.Equals(this_Dir))
                    path = this_Dir;
                else
                    path = Path.Combine(this_Dir, item.Text);
                if (File.Exists(path) || Directory.Exists(path))
                {
                    dragfiles.Add(path);
                    if (this.viewtype != View.LargeIcon && this.viewtype != View.Tile)
                        dragImages[cnt] =
                                    this.imageList[0].Images[item.ImageIndex];
                    else
                    {
                        // In the large views, rows other than the grabbed one are skipped, so only
                        // slot 0 is filled.
                        if (!item.Equals(dragitem))
                            continue;
                        dragImages[cnt] =
                                    this.imageList[1].Images[item.ImageIndex];
                    }
                    SizeF textsize = new SizeF(0, 0);
                    if (this.viewtype != View.Tile)
                    {
                        dragStrs[cnt] = item.Text;
                        textsize = gfx.MeasureString(item.Text, this.Font);
                    }
                    else
                    {
                        string str0 = string.Empty;
                        foreach (ListViewItem.ListViewSubItem si in item.SubItems)
                        {
                            if (si.Text == string.Empty)
                                continue;
                            str0 += si.Text + "\n";
                            if (textsize.Width < gfx.MeasureString(item.Text, this.Font).Width)
                                textsize = gfx.MeasureString(item.Text, this.Font);
                        }
                        dragStrs[cnt] = str0.Substring(0, str0.Length-2);
                    }
                    // Small views size the rectangle to the text width plus 20, the same value
                    // passed to SetDragImage. Large views use the whole item bounds.
                    dragRects[cnt] = ( this.viewtype != View.LargeIcon
                                        && this.viewtype != View.Tile )
                                        ? new Rectangle(item.Bounds.Left, item.Bounds.Top,
                                                    (int)textsize.Width + 20, item.Bounds.Height)
                                        : new Rectangle(item.Bounds.Left, item.Bounds.Top,
                                                    item.Bounds.Width, item.Bounds.Height);
                    // xMin and yMin track the top-left corner over all the row rectangles.
                    if (cnt == 0)
                    {
                        xMin = dragRects[0].X;
                        yMin = dragRects[0].Y;
                    }
                    else
                    {
                        xMin = (xMin < dragRects[cnt].X) ? xMin : dragRects[cnt].X;
                        yMin = (yMin < dragRects[cnt].Y) ? yMin : dragRects[cnt].Y;
                    }
                    cnt++;
                }
                else
                {
                    string msg = (Form1.org_lang == 1)
                        ? string.Format("{0} not exist!", path)
                        : string.Format("{0} は見つかりません。", path);
                    MessageBox.Show(msg);
                }
            }
            gfx.Dispose();
            // If none of the selected paths exists, no drag starts.
            if (dragfiles.Count < 1)
                return;
            Form1.startDrag = true;
            // dragsrc 2 marks a drag started in this list. DropFilesOnList and MoveFile branch on
            // it, and it is set back to 0 after the drag.
            Form1.dragsrc = 2;
            Form1.dragsrcDir
                        = form.GetParentDir(dragfiles[0]);
            Form1.draglist = dragfiles;
            // The FileDrop format lets other programs receive the paths too.
            DataObject data
                = new DataObject(DataFormats.FileDrop, dragfiles.ToArray());
            form.SetDragImage(dragImages, dragRects,
                                    dragStrs, 20, this.Font);
            
            Form1.dragEndPos = this.dragPos;
            Form1.dragGfx
                        = System.Drawing.Graphics.FromHwnd(this.Handle);
            // These are the offsets from the cursor to the ghost's top-left corner; the ghost is
            // drawn at the cursor minus them.
            Form1.dragXmin = this.dragPos.X - xMin;
            // The vertical offset uses the top of the row under the press point, and is 0 when
            // there is no row there.
            ListViewItem item0 = GetItemAt(this.dragPos.X, this.dragPos.Y);
            if (item0 != null)
                Form1.dragYmin = item0.Bounds.Top - yMin;
            else
                Form1.dragYmin = 0;
            this.DoDragDrop(data, DragDropEffects.All);
            
            // Runs once the drag ends, whether by drop or cancel.
            // Mono's ListView keeps the item pressed for the drag until its own mouse-up, which the
            // drop target took: the next press would focus that item by its old (maybe gone) index.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                object items = typeof(ListView).GetField("item_control",
                    BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this);
                items.GetType().GetMethod("ResetMouseState",
                    BindingFlags.Instance | BindingFlags.NonPublic).Invoke(items, null);
            }
            // Cleared after DoDragDrop returns, so a later ItemDrag can start a new drag. The
            // ghost bitmap and drawing surface are disposed last.
            Form1.dragsrc = 0;
            this.EraseDragImage();
            form.treeView1.EraseDragImage();
            Form1.dragBmp.Dispose();
            Form1.dragGfx.Dispose();
        }
        /// <summary>
        /// Invalidates the ghost's last rectangle with a 3-pixel margin on each side. Form1.dragBmp
        /// must still exist when this runs.
        /// </summary>
        public void EraseDragImage()
        {
            Rectangle dragEndrect = new Rectangle(
                    this.dragPos.X - Form1.dragXmin - 3,
                    this.dragPos.Y - Form1.dragYmin - 3,
                    Form1.dragBmp.Width + 6, Form1.dragBmp.Height + 6);
            this.Invalidate(dragEndrect);
        }

        /// <summary>
        /// Handles each drag move over the list. It picks the drop effect and highlights a folder
        /// row under the cursor, and for drags started in this application it erases and redraws
        /// the semi-transparent ghost.
        /// </summary>
        private void OnDragging(DragEventArgs e)
        {
            Form1 form = (Form1)this.myForm;

            this.dragPos = this.PointToClient(new Point(e.X, e.Y));
            // For drags from here, moves under 3 pixels on both axes, such as (100,50) to
            // (102,51), return at once without any update.
            if (Form1.dragsrc != 0)
            {
                if (Math.Abs(this.dragPos.X - Form1.dragEndPos.X) < 3
                    && Math.Abs(this.dragPos.Y - Form1.dragEndPos.Y) < 3)
                    return;
            }
            // On the first call after StartDrag or DragEnter, the watcher stops and the form picks
            // the effect, which is kept in dndEffect for later moves.
            if (Form1.startDrag || Form1.dragEnter)
            {
                form.Invoke(form.stopWatcherDelegate);
                this.dndEffect = form.GetDndEffects(e);
                Form1.dragEnter = false;
                if (Form1.startDrag)
                {
                    // ﾄﾞﾗｯｸﾞｲﾒｰｼﾞの消去を防ぐための任意数を足す 2011/12/12
                    if (Form1.dragsrc == 2
                        && this.dragPos.Y < Form1.dragEndPos.Y
                        && Form1.dragYmin != 0)
                        Form1.dragYmin += 10;
                    Form1.startDrag = false;
                }
            }
            if (this.selectedItem != null)
                this.selectedItem.Selected = false;
            // No drop is allowed into the root view, and no move into the folder the drag came
            // from.
            if (Form1.currentDir == string.Empty || (Form1.moveFile == 1 && Form1.dragsrcDir.Equals(Form1.currentDir)))
                e.Effect = DragDropEffects.None;
            else
                e.Effect = this.dndEffect;
            ListViewItem item = GetItemAt(this.dragPos.X, this.dragPos.Y);
            string destdir = string.Empty;
            // In the root view the only row is the search root, so the target is searchDir.
            if (item != null)
            {
                destdir = (Form1.currentDir != string.Empty)
                    ? Path.Combine(Form1.currentDir, item.Text)
                    : Form1.searchDir;
            }
            this.Focus();
            // A row that is an existing folder other than the source folder allows the drop onto
            // it and is highlighted. Directory.Exists is false for the empty string, so empty
            // space never qualifies.
            if (Directory.Exists(destdir) && !Form1.dragsrcDir.Equals(destdir))
            {
                e.Effect = this.dndEffect;
                item.Selected = true;
            }
            // Drags from outside have no ghost to draw.
            if (Form1.dragsrc == 0)
                return;
            Rectangle dragEndrect = new Rectangle(
                    Form1.dragEndPos.X - Form1.dragXmin - 3,
                    Form1.dragEndPos.Y - Form1.dragYmin - 3,
                    Form1.dragBmp.Width + 6, Form1.dragBmp.Height + 6);
            // d1 is the lowest row bottom: the last row's bottom in most views, or the maximum
            // over all rows in List view, where rows run in columns.
            int d1 = 0;
            if (this.Items.Count > 0)
            {
                if (this.viewtype != View.List)
                {
                    Rectangle itemRectangle
                        = this.Items[this.Items.Count-1].Bounds;
                    d1 = itemRectangle.Bottom;
                }
                else
                {
                    foreach (ListViewItem it in this.Items)
                    {
                        if (d1 < it.Bounds.Bottom)
                            d1 = it.Bounds.Bottom;
                    }
                }
            }
            // Over the rows, the old ghost area is invalidated and repainted at once. Below them,
            // it is filled with the background colour directly.
            if ((this.dragPos.Y - Form1.dragYmin) <= d1)
            {
                this.Invalidate(dragEndrect);
                this.Update();
            }
            else
            {
                Form1.dragGfx.FillRectangle(
                    new SolidBrush(this.BackColor), dragEndrect);
            }
            // At the top edge, or within 5 pixels of the tab page's bottom, the ghost is not
            // redrawn and dragEndPos keeps its old value.
            if (this.dragPos.Y <= 0
                || this.dragPos.Y >= form.tabPage1.Height - 5)
                return;
            Form1.dragEndPos = this.dragPos;
            // The ColorMatrix keeps the colours and scales alpha to 0.7, so the ghost is drawn 70%
            // opaque.
            ColorMatrix cmx = new ColorMatrix();
            cmx.Matrix00 = cmx.Matrix11 = cmx.Matrix22 = 1.0F;
            cmx.Matrix33 = 0.7F;
            ImageAttributes imageAttr = new ImageAttributes();
            imageAttr.SetColorMatrix(cmx);
            Form1.dragGfx.DrawImage(Form1.dragBmp,
                new Rectangle(this.dragPos.X - Form1.dragXmin,
                                this.dragPos.Y - Form1.dragYmin,
                                Form1.dragBmp.Width, Form1.dragBmp.Height),
                0, 0, Form1.dragBmp.Width, Form1.dragBmp.Height,
                GraphicsUnit.Pixel, imageAttr);
            //リストビューが大アイコン・タイルの場合は個数をドラック中に
            //表示する。 2012/08/11
            if (viewtype == View.LargeIcon || viewtype == View.Tile)
            {
                if (Form1.selCollection > 1)
                {
                    Form1.dragGfx.DrawString(Form1.selCollection.ToString(),
                                    new Font(this.Font.FontFamily, 14, FontStyle.Bold),
                                    new SolidBrush(Color.Black),
                                    this.dragPos.X - Form1.dragXmin + (int)(Form1.dragBmp.Width / 2),
                                    this.dragPos.Y - Form1.dragYmin + (int)(Form1.dragBmp.Height / 2));
                }
            }
            // DoEvents lets the invalidated area repaint while the drag loop runs.
            Application.DoEvents();
        }

        /// <summary>
        /// Works out the drop target and the dropped paths, then hands over to DropFilesOnList when
        /// the effect is Copy or Move.
        /// </summary>
        private void OnDnd(DragEventArgs e)
        {
            bool target_exist = false;
            Point pt0 = new Point(e.X, e.Y);
            Point pt1 = this.PointToClient(pt0);
            ListViewItem item = this.GetItemAt(pt1.X, pt1.Y);
            if (item != null)
            {
                Form1 form = (Form1)this.myForm;
                string destdir = (Form1.currentDir != string.Empty)
                    ? Path.Combine(Form1.currentDir, item.Text)
                    : Form1.searchDir;
                // A row with image 2 (FolderRemoved) whose folder is gone stops the drop with a
                // message.
                if (Directory.Exists(destdir))
                    target_exist = true;
                else if (item.ImageIndex == 2)
                {
                    string msg = (Form1.org_lang == 1)
                        ? string.Format("Can't move because {0} not exist.", destdir)
                        : string.Format("{0} は見つからないため移動できません。", destdir);
                    MessageBox.Show(msg,
                        (Form1.org_lang == 1) ? "Error" : "エラー",
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }
            List<string> filenames = new List<string>();
            // Paths arrive either as a List<string> registered under its type name or as a
            // FileDrop string array.
            if (e.Data.GetDataPresent("System.Collections.Generic.List<string>", false))
                filenames = (List<string>)e.Data.GetData("System.Collections.Generic.List<string>", false);
            else if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                string[] files
                    = (string[])e.Data.GetData(DataFormats.FileDrop);
                for (int i = 0; i < files.Length; i++)
                    filenames.Add(files[i]);
            }
            if (this.dndEffect == DragDropEffects.Copy
                || this.dndEffect == DragDropEffects.Move)
            {
                // selectedItem carries the target row into DropFilesOnList. Null means the shown
                // folder is the target.
                if (target_exist)
                    this.selectedItem = item;
                else
                    this.selectedItem = null;
                this.DropFilesOnList(filenames);
            }
        }

        /// <summary>
        /// Copies or moves each dropped path into the current folder or the selected subfolder
        /// (a selected file row leaves the current folder) through the shell, then updates the
        /// index, the tree and the list. It stops at the first path when the target folder is
        /// missing or when moving into the source folder.
        /// </summary>
        public void DropFilesOnList(List<string> filenames)
        {
            Form1.skipchange = true;
            Form1 form = (Form1)this.myForm;
            string dirArg
                = (Form1.currentDir != string.Empty)
                ? Form1.currentDir : Form1.searchDir;
            // The selected row becomes the target only in a real folder view, and only when it is
            // not a file.
            if (this.selectedItem != null && Directory.Exists(dirArg)
                && Form1.currentDir != string.Empty
                && !File.Exists(Path.Combine(dirArg, this.selectedItem.Text)))
                dirArg = Path.Combine(dirArg, this.selectedItem.Text);
            TreeNode dirnode = form.treeView1.GetItemId(dirArg);
            // The tree selection follows the target folder.
            if (dirnode != null && dirnode != form.treeView1.GetSelection())
                form.treeView1.SetSelection(dirnode);
            string drgParent = string.Empty;
            string drgfile, subdir, dirout;
            TreeNode node = null;
            List<string> sfList = new List<string>();
            List<string> dfList = new List<string>();
            int fcount = 0, dcount = 0;
            for (int i = 0; i < filenames.Count; i++)
            {
                bool hit = false;
                drgfile = filenames[i];
                subdir = string.Empty;
                
                // For folders, subdir is the path in separator form. It is used below to refuse
                // dropping a folder into its own subtree.
                if (Directory.Exists(drgfile))
                    subdir = form.GetFolderWithSep(drgfile);
                drgParent = form.GetParentDir(drgfile);

                // dragitem is the name after the parent. C:\ with C:\a.txt gives a.txt, and C:\d
                // with C:\d\a.txt also gives a.txt.
                string dragitem = ( drgParent.EndsWith("\\") )
                                ? drgfile.Substring(drgParent.Length)
                                : drgfile.Substring(drgParent.Length + 1);
                // A missing target ends the whole loop.
                if (!Directory.Exists(dirArg))
                    break;
                // Same folder: a move stops the loop, with a message unless the drag came from
                // this list. A copy gets a new name from RenameToCopy.
                if (dirArg.Equals(drgParent))
                {
                    if (Form1.moveFile == 1)
                    {
                        if (Form1.dragsrc != 2)
                        {
                            string msg = (Form1.org_lang == 1)
                                ? string.Format("Can't move to {0}, the identical folder.", dirArg)
                                : string.Format("{0} には移動できません。送り側と受け側のフォルダが同じです。", dirArg);
                            MessageBox.Show(msg,
                                (Form1.org_lang == 1) ? "Error" : "エラー",
                                MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        Form1.dragsrc = 0;
                        break;
                    }
                    dragitem = form.treeView1.RenameToCopy(dirArg, dragitem);
                }
                else if (dirArg.Equals(drgfile))
                {
                    // Dropping a folder onto itself is refused, for this path only.
                    string movestr;
                    if (Form1.moveFile == 1)
                        movestr = (Form1.org_lang == 1)
                            ? "move" : "移動";
                    else
                        movestr = (Form1.org_lang == 1)
                            ? "copy" : "コピー";
                    string msg = (Form1.org_lang == 1)
                        ? string.Format("Can't {0} {1} to the identical folder", movestr, dragitem)
                        : string.Format("{0} を{1}できません。送り側と受け側のフォルダが同じです。", dragitem, movestr);
                    MessageBox.Show(msg,
                        (Form1.org_lang == 1) ? "Error" : "エラー",
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    hit = true;
                }
                else if (subdir != string.Empty && dirArg.Contains(subdir))
                {
                    // A folder dropped into its own subtree is refused, for this path only.
                    string msg = (Form1.org_lang == 1)
                        ? string.Format("Can't move {0} here.", drgfile)
                        : string.Format("{0} はここには移動できません", drgfile);
                    MessageBox.Show(msg,
                        (Form1.org_lang == 1) ? "Error" : "エラー",
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    hit = true;
                }
                // dirout is where the item will land.
                dirout = Path.Combine(dirArg, dragitem);
                if (!hit)
                {
                    // The target's tree branch is activated when it is not yet expanded.
                    if (!form.treeView1.IsExpand(Form1.filemode, dirArg))
                        form.treeView1.ActivateItem(false, false, dirArg);
                    if (Directory.Exists(drgfile))
                    {
                        int foldflag = this.IsFolderExist(dirout);
                        // A folder goes ahead unless a file of that name blocks it (2). An
                        // existing folder of that name (1) is merged into.
                        if (foldflag <= 1)
                        {
                            // ClearMdMap must run before ReadWriteFolder records the destination's
                            // file lists. b1 is true when the source folder itself holds files.
                            this.ClearMdMap();
                            bool b1 = this.ReadWriteFolder(false, drgfile, dirout);
                            this.shell
                                = new ShellFileOperation.ShellFileOperation();
                            // The source path is passed with two trailing NUL characters, the
                            // terminator of a shell path list.
                            this.shell.Operation(this.Handle, Form1.moveFile,
                                                    drgfile + "\0\0", dirArg, drgParent);
                            bool b2 = true;
                            // In filemode 1 with a filter, the index is updated only if the folder
                            // or something in it matches.
                            if (Form1.filemode == 1 && !form.IsAllFilesSelected())
                                b2 = this.IsFolderHit(drgfile);
                            if (b2)
                            {
                                bool bl = this.IsFolderMoved(drgfile, dirout);
                                node = form.treeView1.GetItemId(dirout);
                                // A new destination gets a tree node. After a move into an
                                // existing folder, that node is collapsed and its child ids and
                                // expand state are cleared.
                                if (node == null)
                                    form.treeView1.AppendFolderItems(0, dirnode, b1, dirout, dragitem);
                                else
                                {
                                    if (Form1.moveFile == 1 && foldflag == 1)
                                    {
                                        if (bl)
                                        {
                                            if (node.IsExpanded)
                                                node.Collapse();
                                            form.treeView1.RemoveChildItemId(dirout);
                                            int j
                                                = (form.sortedFileList.Count(1) > 0) ? 2 : 1;
                                            for (int k = 0; k < j; k++)
                                                form.treeView1.RemoveExpandList(k, dirout);
                                        }
                                    }
                                }
                                // Adds or refreshes the destination folder's row and selects it.
                                this.SetListMapItem((b1) ? 1 : 0, dirArg, dragitem);
                                this.ShowItem(dragitem);
                                // A folder is counted only for a copy or a completed move.
                                if (Form1.moveFile == 0
                                    || (Form1.moveFile == 1 && bl != false))
                                {
                                    dcount++;
                                    if (Form1.dragsrc != 0)
                                        form.treeView1.SetFolderImages(drgParent,
                                                                        dirArg, dirout);
                                    else
                                        form.treeView1.SetFolderImages("",
                                                                        dirArg, dirout);
                                }
                            }
                        }
                    }
                    else if (File.Exists(drgfile))
                    {
                        // A file goes ahead unless a folder of that name blocks it (2).
                        int fileflag = this.IsFileExist(dirArg, dragitem);
                        if (fileflag <= 1)
                        {
                            this.shell
                                = new ShellFileOperation.ShellFileOperation();
                            this.shell.Operation(this.Handle, Form1.moveFile,
                                                    drgfile + "\0\0", dirArg, drgParent);
                            bool b = this.IsFileMoved(drgfile);
                            // Copy counts every file. Move counts only files gone from the source,
                            // and these are also queued for removal from the source entry.
                            if (Form1.moveFile == 0
                                || (Form1.moveFile == 1 && b != false))
                            {
                                sfList.Add(dragitem);
                                if (Form1.moveFile == 1)
                                    dfList.Add(dragitem);
                                fcount++;
                            }
                        }
                    }
                }
            }
            // After the loop, the index, tree and list are refreshed once if anything landed.
            if (fcount > 0 || dcount > 0)
            {
                form.Invoke(form.demoDelegate2, 1,
                    string.Format("{0} File{1} and {2} folder{3} were dropped on {4}",
                                fcount, (fcount <= 1) ? "" : "s",
                                dcount, (dcount <= 1) ? "" : "s", dirArg));
                if (fcount > 0)
                {
                    this.AddFileListMap(dirArg, sfList);
                    if (Form1.moveFile == 1)
                        this.RemoveFileListMap(drgParent, dfList);
                    
                    if (Form1.dragsrc != 0)
                        form.treeView1.SetFolderImages(drgParent, dirArg, "");
                    else
                        form.treeView1.SetFolderImages("", dirArg, "");
                }

                // A drop on the search root shows the root view again.
                if (dirArg.Equals(Form1.searchDir))
                {
                    Form1.currentDir = string.Empty;
                    this.GetListItems(string.Empty);
                }
                else
                    this.GetListItems(dirArg);

                // Each dropped file's tree node is rebuilt. In filemode 1 with a filter, it is
                // added back only when it matches, using the same test as EndLabelEdit.
                for (int i = 0; i < sfList.Count; i++)
                {
                    bool b = true;
                    drgfile = sfList[i];
                    dirout = Path.Combine(dirArg,drgfile);
                    node = form.treeView1.GetItemId(dirout);
                    if (node != null)
                        form.treeView1.RemoveTreeItem(dirout);
                    else if (Form1.filemode == 1 && !form.IsAllFilesSelected())
                    {
                        bool hit = (Form1.searchtarget == 0
                                || ( ( Form1.searchtarget == 1
                                && Form1.searchexpress == 0 )
                                ? !form.IsOrdinaryHit(form.treeView1.GetNodeTitle(dirArg))
                                : !form.IsRegularHit(form.treeView1.GetNodeTitle(dirArg)) ) );
                        if (hit) 
                            b = (Form1.searchexpress == 0)
                                ? form.IsOrdinaryHit(drgfile)
                                : form.IsRegularHit(drgfile);
                    }
                    if (b)
                        form.treeView1.AppendFileItems(form.treeView1.GetItemId(dirArg),
                                                        dirout, drgfile);
                }
                // The total is recomputed from the index rather than adjusted.
                Form1.totalfiles[Form1.filemode] = GetTotalFileSize(Form1.filemode);
                form.treeView1.RenameRootNode(Form1.totalfiles[Form1.filemode]);
                form.リスト保存SToolStripMenuItem.Enabled = true;
            }
            // Drag state is cleared and the watcher restarted, whatever happened above.
            Form1.dragsrc = 0;
            Form1.dragsrcDir = string.Empty;
            Form1.skipchange = false;
            form.Invoke(form.startWatcherDelegate, Form1.currentDir);
        }

        /// <summary>
        /// Updates the index after paths in draglist were dragged out of the window in move mode.
        /// Folders gone from disk lose their whole subtree in list 0, files gone from disk are
        /// removed from the source entry, and the totals fall accordingly.
        /// </summary>
        public void DragOut()
        {
            Form1 form = (Form1)this.myForm;
            if (form.timer3.Enabled)
                form.timer3.Enabled = false;
            List<string> filelist = new List<string>();
            bool b = false;
            for (int i = 0; i < Form1.draglist.Count; i++)
            {
                string drag = Form1.draglist[i];
                // A key in list 0 is a folder, and only a folder that no longer exists is removed.
                if (form.sortedFileList.ContainsKey(0, drag))
                {
                    if(!Directory.Exists(drag))
                    {
                        b = true;
                        form.treeView1.RemoveTreeItem(drag);
                        string[] keys = form.sortedFileList.GetKeys(0);
                        List<string>[] lsary = form.sortedFileList.GetValues(0);
                        int j = form.sortedFileList.IndexOfKey(0, drag);
                        // Keys from the folder onward are scanned while they contain its path.
                        // Those equal to it or under its separator form are removed, and their
                        // file counts are subtracted from the total.
                        for (int k = j; k < keys.Length; k++)
                        {
                            if (!keys[k].Equals(drag)
                                && !keys[k].Contains(drag))
                                break;
                            if (keys[k].Equals(drag)
                                || keys[k].Contains(form.GetFolderWithSep(drag)))
                            {
                                Form1.totalfiles[Form1.filemode] -= lsary[k].Count;
                                form.sortedFileList.Remove(0, keys[k]);
                            }
                        }
                        this.UpdateFileListMap1(false, drag,
                                                new List<string>());
                        // If the source folder is shown, its row goes. If the shown folder is the
                        // one that was moved, the view moves up a level.
                        if (Form1.currentDir.Equals(Form1.dragsrcDir))
                        {
                            string title = form.treeView1.GetNodeTitle(drag);
                            ListViewItem item = this.FindItemWithText(title);
                            if (item != null)
                                this.RemoveListItem(item, title);
                        }
                        else if (drag.Equals(Form1.currentDir))
                            form.UpperDir();
                    }
                }
                else if (!File.Exists(drag))
                {
                    // A non-folder path that no longer exists was a moved file.
                    b = true;
                    this.MoveFile(drag);
                    filelist.Add((Form1.dragsrcDir.EndsWith("\\"))
                                ? drag.Substring(Form1.dragsrcDir.Length)
                                : drag.Substring(Form1.dragsrcDir.Length + 1)); //末字はSepを付けたりつけなかったり
                    Form1.totalfiles[Form1.filemode]--;
                }
            }
            if (filelist.Count > 0)
                this.RemoveFileListMap(Form1.dragsrcDir, filelist);
            if (b)
            {
                // When something changed, the source folder's images are refreshed, the folder is
                // shown, and the root node's total is updated.
                form.treeView1.SetFolderImages(Form1.dragsrcDir, "", "");
                if(!Form1.currentDir.Equals(Form1.dragsrcDir))
                    form.treeView1.ActivateItem(true, true, Form1.dragsrcDir);
                form.treeView1.RenameRootNode(Form1.totalfiles[Form1.filemode]);
            }
            Form1.dragsrc = 0;
            Form1.dragsrcDir = string.Empty;
            // The drag list is emptied and the drag state cleared for the next drag.
            Form1.draglist.Clear();
            form.Invoke(form.startWatcherDelegate, Form1.currentDir);
        }
        #endregion

        #region FileList methods

        /// <summary>
        /// Builds or rebuilds the ListView row for one listmap entry and selects it. str must
        /// already be a listmap key, which callers ensure with SetListMapItem. An existing row is
        /// replaced in place; a new one is appended, and its name is added to currentitems.
        /// </summary>
        public void ShowItem(string str)
        {
            bool isAddedNow = false;
            int i = -1;
            foreach (ListViewItem item in this.Items)
            {
                if (item.Text.Equals(str))
                {
                    i = item.Index;
                    break;
                }
            }
            if (i < 0)
            {
                i = this.Items.Count;
                this.currentitems.Add(str);
            }
            else
                isAddedNow = true;

            List<string> tmplist = new List<string>();
            List<string>[] lsary = new List<string>[this.listmap.Count];
            this.listmap.Values.CopyTo(lsary, 0);

            int j = this.listmap.IndexOfKey(str);
            tmplist = lsary[j];
            // Large views need the large index (8 entries) from MakeIcons. Other views need the
            // small index at 6 from ArrangeList.
            if ((this.viewtype == View.LargeIcon || viewtype == View.Tile) && tmplist.Count < 8)
                tmplist = this.MakeIcons(str, tmplist);
            else
                tmplist = this.ArrangeList(tmplist);

            this.View = this.viewtype;
            // 7 is the unKnown image, used when the stored index is missing or does not parse.
            int imageindex = 7;
            try
            {
                if ((viewtype != View.LargeIcon && viewtype != View.Tile) && tmplist.Count > 6)
                    imageindex = int.Parse(tmplist[6]);
                else if (tmplist.Count > 7 && tmplist[7] != string.Empty && tmplist[7] != null)
                    imageindex = int.Parse(tmplist[7]);
            }
            catch (Exception) {}
            if (viewtype == View.Details || viewtype == View.Tile)
                this.ReportView(i, imageindex, tmplist);
            else
                this.Items.Insert(i, tmplist[0], imageindex);

            // The new row went in at i, which pushed the old one to i+1.
            if (isAddedNow)
                this.Items.RemoveAt(i+1);
            if (lsary[j].Count < 7)
            {
                this.listmap.RemoveAt(j);
                this.listmap.Add(str, tmplist);
            }
            ListViewItem lsvitem = this.Items[i];
            lsvitem.Selected = true;
        }

        /// <summary>
        /// Loads the list for a folder. An empty argument rebuilds the root view, whose only row is
        /// the search root.
        /// </summary>
        public void GetListItems(string this_dir)
        {
            Form1 form = (Form1)this.myForm;
            if (this_dir == string.Empty)
            {
                this.listmap.Clear();
                this.currentitems.Clear();
                string m_dir = string.Empty;
                string m_append = Form1.searchDir;
                bool hasleaf = form.treeView1.HasLeaf(m_append);
                // A search root that does not end in a separator is stored under its node title
                // with its parent folder. A drive root such as C:\ keeps its full path as the name
                // and has an empty parent.
                if (!m_append.EndsWith("\\"))
                {
                    m_dir = form.GetParentDir(m_append);
                    m_append = form.treeView1.GetNodeTitle(m_append);
                }
                this.SetListMapItem((hasleaf) ? 1 : 0, m_dir, m_append);
                if (Form1.currentDir == string.Empty)
                    this_dir = Form1.searchDir;
            }
            if (this_dir != string.Empty)
            {
                // ExpandFolderItem gets true as its second argument only when the branch is not
                // yet expanded.
                if ( !form.treeView1.IsExpand(Form1.filemode, this_dir) )
                    form.treeView1.ExpandFolderItem(this_dir, true, true);
                else
                    form.treeView1.ExpandFolderItem(this_dir, false, true);
            }
            // ShowFileList fills the rows, and then FollowShowList updates the status line, tab,
            // menus and toolbar.
            this.ShowFileList(this_dir);
            this.FollowShowList(this_dir);
        }

        /// <summary>
        /// Sets currentDir and rebuilds the rows in the previous sort order, then resets the sort
        /// to the Name column, ascending.
        /// </summary>
        public void ShowFileList(string this_dir)
        {
            Form1 form = (Form1)this.myForm;
            form.Invoke(form.stopWatcherDelegate);
            Form1.currentDir = this_dir;
            // This sort uses the old sortColumn and direction; the reset below affects only the
            // next sort.
            this.SortCurrentItems(this.sortColumn);
            this.sortAscending = true;
            for (int i = 0; i < this.currentColName.Length; i++)
            {
                if (this.currentColName[i] == this.headername[0])
                {
                    this.sortColumn = i;
                    break;
                }
            }
            this.CheckViewSortItems();
            
            // Outside searchmode 1, or for an empty folder argument, the watcher stays stopped.
            if (Form1.searchmode != 1)
                return;
            if (this_dir != string.Empty)
                form.Invoke(form.startWatcherDelegate, this_dir);
        }

        /// <summary>
        /// All four updates go through the form's Invoke, so this method can run on a worker
        /// thread.
        /// </summary>
        public void FollowShowList(string this_dir)
        {
            Form1 form = (Form1)this.myForm;
            form.Invoke(form.demoDelegate2, 1,
                string.Format("Current path is {0}", this_dir));
            form.Invoke(form.selectTabDelegate, 1);
            form.Invoke(form.setMenuViewDelegate, form.tabPage1);
            form.Invoke(form.setToolbarDelegate, form.tabPage1);
        }

        /// <summary>
        /// Builds the six-field row for one item and stores it in listmap, replacing any row with
        /// that name. hasleaf 0 or 1 means a folder without or with files, and 2 means a file.
        /// </summary>
        public void SetListMapItem(int hasleaf, string m_dir, string m_append)
        {
            List<string> list = new List<string>();
            DateTime[] dt = new DateTime[3];
            string[] filedata = new string[6];
            string path = Path.Combine(m_dir, m_append);
            filedata[ 0 ] = m_append;
            if (hasleaf < 2) //hasleaf=0 or 1 flder
            {
                filedata[ 2 ] = this.folderName;
                if (Directory.Exists(path))
                {
                    int hasleaf1;
                    // The folder code at index 1 equals its image index: 1 Folder or 0 FolderNew,
                    // 3 Hd or 4 HdNew for a name ending in a separator, and 2 FolderRemoved when
                    // the folder is gone.
                    if (filedata[ 0 ].EndsWith("\\"))
                        hasleaf1 = (hasleaf == 1) ? 3 : 4;
                    else
                        hasleaf1 = (hasleaf == 1) ? 1 : 0;
                    filedata[ 1 ] = hasleaf1.ToString();
                    dt[ 0 ] = Directory.GetLastWriteTime(path);
                    dt[ 1 ] = Directory.GetCreationTime(path);
                    dt[ 2 ] = Directory.GetLastAccessTime(path);
                    // Times are stored as tick strings, which ReportView and GetFileList turn back
                    // into text.
                    for (int i = 0; i < dt.Length; i++)
                        filedata[ 3 + i ] = dt[ i ].Ticks.ToString();
                }
                else
                {
                    int hasleaf1 = 2;
                    filedata[ 1 ] = hasleaf1.ToString();
                    for (int j = 3; j < filedata.Length; j++)
                        filedata[ j ] = "0";
                }
            }
            else if (hasleaf == 2) //file
            {
                // The type is the text after the last dot, so report.v2.PDF gives PDF. A name
                // without a dot gives an empty type.
                int n = filedata[0].LastIndexOf('.');
                if (n >= 0)
                    filedata[2] = filedata[0].Substring(n + 1);
                else
                    filedata[2] = string.Empty;
                if (File.Exists(path))
                {
                    FileInfo fi = new FileInfo(path);
                    // The size is bytes divided by 1000, with a minimum of 1: 0 bytes shows 1 and
                    // 2600 bytes shows 3.
                    double d = fi.Length / 1000.0;
                    if (d < 1.0)
                        d = 1.0;
                    filedata[1] = d.ToString("F0");
                    dt[ 0 ] = File.GetLastWriteTime(path);
                    dt[ 1 ] = File.GetCreationTime(path);
                    dt[ 2 ] = File.GetLastAccessTime(path);
                    for (int i = 0; i < dt.Length; i++)
                        filedata[ 3 + i ] = dt[ i ].Ticks.ToString();
                }
                else
                {
                    // A missing file gets 0 for its size and times. ArrangeList treats size 0
                    // together with modified 0 as FileRemoved.
                    for (int j = 1; j < filedata.Length; j++)
                    {
                        if (j != 2)
                            filedata[ j ] = "0";
                    }
                }
            }
            for (int i = 0; i < filedata.Length; i++)
                list.Add(filedata[i]);
            
            if (this.listmap.ContainsKey(m_append))
                this.listmap.Remove(m_append);
            this.listmap.Add(m_append, list);
        }

        /// <summary>
        /// Returns false and starts a background refresh of str when its index entry looks stale.
        /// True means no refresh was started.
        /// </summary>
        public bool IsUpdated(string str)
        {
            Form1 form = (Form1)this.myForm;
            bool b = true;
            int i = form.sortedFileList.IndexOfKey(Form1.filemode, str);
            TreeNode node = form.treeView1.GetItemId(str);
            int j = 0;
            // j is the tree node's image index. Image 0 counts as stale at once.
            if (node != null)
                j = node.ImageIndex;
            if (i >= 0)
            {
                try
                {
                    int k = form.sortedFileList.GetDateList().IndexOfKey(str);
                    if (j == 0)
                        b = false;
                    else if (Directory.Exists(str) && k >= 0)
                    {
                        long[] dltimes = form.sortedFileList.GetDateValues();
                        long l = DateTime.Now.Ticks;
                        // A stored time at or after the current time also counts as stale.
                        if (l <= dltimes[k])
                            b = false;
                        else
                        {
                            string[] fileout = Directory.GetFiles(str);
                            for (int m = 0; m < fileout.Length; m++)
                            {
                                // Files are compared by access time against the stored time. Files
                                // newer than it mark the folder stale. The index file itself (the
                                // first list entry, if any) and the excluded name are skipped.
                                if (!fileout[m].ToUpper().Equals("C:\\AUTOEXEC.BAT")
                                    && Form1.filecomboitems[1].IndexOf(fileout[m]) != 0)
                                {
                                    DateTime dt
                                        = File.GetLastAccessTime(fileout[m]);
                                    if (dt.Ticks > dltimes[k])
                                    {
                                        b = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors are reported, and the result stays as it was.
                    form.Invoke(form.demoDelegate2, 1, e.Message);
                }
            }
            if (!b)
            {
                // targetDir tells the refresh thread which folder to reread. The new thread
                // replaces Form1.currentThread.
                Form1.targetDir = str;
                UpdateFileList fl = new UpdateFileList(form);
                Form1.currentThread = new Thread(new ParameterizedThreadStart(fl.ThreadProc));
                Form1.currentThread.Start(0);
            }
            return b;
        }
        /// <summary>
        /// Builds the visible cells for one row and inserts the row at position id.
        /// </summary>
        private void ReportView(int id, int imageindex, List<string> list)
        {
            // Rounds timemode/3 up, as InitReportViewCols does, so only timemode 0 leaves no
            // column out. Example: timemode 2 gives 1.
            int i = (int)Math.Ceiling(Form1.timemode / 3.0);
            List<string> tmplist = new List<string>();
            
            for (int j = 0; j < 6; j++)
            {
                // With nothing hidden, unexistColNum is empty and IndexOfAny returns -1, so every
                // column passes.
                if (i <= 0 || j.ToString().IndexOfAny(this.unexistColNum) < 0)
                {
                    string str = list[j];
                    // Size is blank for folder and drive images 0 to 4, and shown as n KB
                    // otherwise.
                    if (j == 1) //file size
                    {
                        if (imageindex == 1 || imageindex == 0
                                || imageindex == 2
                                || imageindex == 3 || imageindex == 4)
                            str = string.Empty;
                        else
                            str = string.Format("{0} KB", str);
                    }
                    else if (j >= 3) //time
                    {
                        // A tick string goes through FromBinary and the "u" format, yyyy-MM-dd
                        // HH:mm:ssZ. Dashes become slashes and the text is cut before the last
                        // colon, leaving yyyy/MM/dd HH:mm. Replace keeps the length, so the index
                        // taken from the original still fits. Zero shows blank.
                        long l = long.Parse(str);
                        if (l != 0)
                        {
                            str = DateTime.FromBinary(l).ToString("u");
                            str = str.Replace("-", "/").Substring(0, str.LastIndexOf(':'));
                        }
                        else
                            str = string.Empty;
                    }
                    tmplist.Add(str);
                }
            }
            // The array length matches the visible column count from the same rounding.
            string[] s = new string[ 6 - i ];
            tmplist.CopyTo(s, 0);
            ListViewItem item = new ListViewItem(s, imageindex);
            this.Items.Insert(id, item);
        }

        /// <summary>
        /// Returns 1 for folder-like images and 0 for files. Images 0 to 4 are folders or drives
        /// with either flag. With flags 0, used for tree images, 8 and 9 also count as folders.
        /// </summary>
        public int GetItemImageType(int flags, int image)
        {
            int n = 1;
            if (image != 1 && image != 2 && image != 0 && image != 3 && image != 4)
            {
                if (flags == 1)
                    n = 0;
                else if (image != 9 && image != 8)
                    n = 0;
            }
            return n;
        }

        /// <summary>
        /// Maps an extension, ignoring case, to a localized type description. An empty extension
        /// gives plain File, and an unlisted one gives its upper-case form followed by File, so md
        /// gives MD File.
        /// </summary>
        public string GetFileType(string str)
        {
            string s;
            if (str.ToLower().Equals("txt"))
                s = (Form1.org_lang == 1)
                    ? "Text Document" : "テキスト 文書";
            else if (str.ToLower().Equals("bat"))
                s = (Form1.org_lang == 1)
                    ? "MS-DOS Batch File" : "MS-DOS バッチファイル";
            else if (str.ToLower().Equals("ini"))
                s = (Form1.org_lang == 1)
                    ? "Configuration Settings" : "構成設定";
            else if (str.ToLower().Equals("pdf"))
                s = (Form1.org_lang == 1)
                    ? "Adobe Acrobat Document" : "Adobe Acrobat 文書";
            else if (str.ToLower().Equals("rtf"))
                s = (Form1.org_lang == 1)
                    ? "Rich Text Document" : "リッチテキスト";
            else if (str.ToLower().Equals("doc") || str.ToLower().Equals("docx"))
                s = (Form1.org_lang == 1)
                    ? "Microsoft Word Document" : "Microsoft Word 文書";
            else if (str.ToLower().Equals("ppt") || str.ToLower().Equals("pptx"))
                s = (Form1.org_lang == 1)
                    ? "Microsoft PowerPoint File" : "Microsoft PowerPoint 文書";
            else if (str.ToLower().Equals("xls") || str.ToLower().Equals("xlsx"))
                s = (Form1.org_lang == 1)
                    ? "Microsoft Excel File" : "Microsoft Excel ファイル";
            else if (str.ToLower().Equals("htm") || str.ToLower().Equals("html"))
                s = (Form1.org_lang == 1)
                    ? "HTML Document" : "HTML 文書";
            else if (str == string.Empty)
                s = (Form1.org_lang == 1)
                    ? "File" : "ファイル";
            else if (str.ToLower().Equals("zip"))
                s = (Form1.org_lang == 1)
                    ? "Compressed(zipped) Folder" : "圧縮(zip) フォルダ";
            else if (str.ToLower().Equals("lzh") || str.ToLower().Equals("tgz"))
                s = (Form1.org_lang == 1)
                    ? "Archive File" : "Archive ファイル";
            else if (str.ToLower().Equals("dll"))
                s = (Form1.org_lang == 1)
                    ? "Extended Application" : "拡張アプリケーション";
            else if (str.ToLower().Equals("exe"))
                s = (Form1.org_lang == 1)
                    ? "Application" : "アプリケーション";
            else if (str.ToLower().Equals("lnk"))
                s = (Form1.org_lang == 1)
                    ? "Short Cut" : "ショートカット";
            else if (str.ToLower().Equals("bmp") || str.ToLower().Equals("gif")
                        || str.ToLower().Equals("jpeg") || str.ToLower().Equals("jpg")
                        || str.ToLower().Equals("exif") || str.ToLower().Equals("tif")
                        || str.ToLower().Equals("tiff") || str.ToLower().Equals("wmf")
                        || str.ToLower().Equals("emf") || str.ToLower().Equals("png"))
                s = (Form1.org_lang == 1)
                    ? string.Format("{0} Image", str.ToUpper())
                    : string.Format("{0} イメージ", str.ToUpper());
            else if (str.ToLower().Equals("psd"))
                s = (Form1.org_lang == 1)
                    ? "Adobe Acrobat Image" : "Adobe Acrobat イメージ";
            else if (str.ToLower().Equals("ico"))
                s = (Form1.org_lang == 1)
                    ? "Icon" : "アイコン";
            else if (str.ToLower().Equals("wav") || str.ToLower().Equals("mp2")
                     || str.ToLower().Equals("mp3") || str.ToLower().Equals("m4a"))
                s = (Form1.org_lang == 1)
                    ? string.Format("{0} Audio File", str.ToUpper())
                    : string.Format("{0} オーディオファイル", str.ToUpper());
            else
                s = (Form1.org_lang == 1)
                    ? string.Format("{0} File", str.ToUpper())
                    : string.Format("{0} ファイル", str.ToUpper());
            return s;
        }

        /// <summary>
        /// Fills the ListView from listmap in currentitems order, first adding any image-index
        /// fields the rows still lack. listmap must not be empty, because the first row is read to
        /// decide the path.
        /// </summary>
        private void SetItems()
        {
            Form1 form = (Form1)this.myForm;
            form.Cursor = Cursors.WaitCursor;
            List<string>[] lsary = new List<string>[this.listmap.Count];
            this.listmap.Values.CopyTo(lsary, 0);

            if (this.viewtype == View.LargeIcon || viewtype == View.Tile)
            {
                // In the large views, if the first row lacks a large index, the work goes to
                // GetIcons on a worker thread, which calls ShowFileList when done. This call
                // returns at once.
                if (lsary[0].Count < 8)
                {
                    form.Invoke(form.demoDelegate2, 1, "'Make Icon' thread starts. Wait a while...");
                    Form1.currentThread = new Thread(this.GetIcons);
                    Form1.currentThread.Start();
                    return;
                }
            }
            int imageindex = 7;

            int m = 0;
            for (int i = 0; i < currentitems.Count; i++)
            {
                string m_file = currentitems[i];
                if (this.listmap.ContainsKey(m_file))
                {
                    int j = this.listmap.IndexOfKey(m_file);
                    if ((this.viewtype != View.LargeIcon) && (this.viewtype != View.Tile))
                    {
                        if (lsary[j].Count < 7)
                        {
                            // Progress steps at each tenth of the names; with 50 names, at 0, 5,
                            // 10 and so on up to 45.
                            if (i >= currentitems.Count * m / 10)
                            {
                                form.Invoke(form.progDelegate, 1);
                                m++;
                            }
                            // Re-adding the same key puts it back at index j, so the lsary indexes
                            // stay valid during the loop.
                            this.listmap.RemoveAt(j);
                            this.listmap.Add(m_file, this.ArrangeList(lsary[j]));
                        }
                    }
                    else if (lsary[j].Count < 8)
                    {
                        this.listmap.RemoveAt(j);
                        this.listmap.Add(m_file, this.MakeIcons(m_file, lsary[j]));
                    }
                }
            }

            // Values are copied again because the first pass replaced some rows.
            lsary = new List<string>[this.listmap.Count];
            this.listmap.Values.CopyTo(lsary, 0);
            for (int i = 0; i < currentitems.Count; i++)
            {
                string m_file = currentitems[i];
                if (this.listmap.ContainsKey(m_file))
                {
                    int j = this.listmap.IndexOfKey(m_file);
                    imageindex = 7;
                    try
                    {
                        if ((viewtype != View.LargeIcon) && (viewtype != View.Tile))
                            imageindex = int.Parse(lsary[j][6]);
                        else if (lsary[j].Count > 7 && lsary[j][7] != string.Empty && lsary[j][7] != null)
                            imageindex = int.Parse(lsary[j][7]);
                    }
                    catch (Exception) { }
                    // Each row is inserted at position i, matching currentitems.
                    if (viewtype == View.Details || viewtype == View.Tile)
                        this.ReportView(i, imageindex, lsary[j]);
                    else
                        this.Items.Add(lsary[j][0], imageindex);
                }
            }
            form.Cursor = Cursors.Default;
            // Progress code 2 ends the progress display.
            form.Invoke(form.progDelegate, 2);
        }

        /// <summary>
        /// Appends the small image index at row index 6, loading and caching icons as needed. For
        /// files it also replaces the extension at index 2 with its description. Rows that already
        /// have 7 fields are returned unchanged.
        /// </summary>
        private List<string> ArrangeList(List<string> list)
        {
            string path = list[1];
            string itemtype = list[2];
            string key = string.Empty;
            int imageindex = 0;
            // Folders use their stored folder code, which equals the image index.
            if (itemtype.Equals(this.folderName))
                imageindex = int.Parse(path);
            else
            {
                if (list.Count < 7)
                {
                    Form1 form = (Form1)this.myForm;
                    string name = list[0];
                    list.Remove(itemtype);
                    list.Insert(2, this.GetFileType(itemtype));
                    name = Path.Combine((Form1.currentDir != string.Empty)
                        ? Form1.currentDir : Form1.searchDir, name);

                    // Size 0 together with modified 0 marks a file that SetListMapItem could not
                    // find.
                    if (path == "0" && list[3] == "0")
                    {
                        key = "FileRemoved";
                        imageindex = 6;
                    }
                    else if (File.Exists(name))
                    {
                        // Executables, shortcuts and icon files get their own icon keyed by full
                        // path. Everything else shares one icon per lower-case extension, so a.TXT
                        // uses txt.
                        if (itemtype.Equals("exe") || itemtype.Equals("lnk") || itemtype.Equals("ico"))
                            key = name;
                        else
                        {
                            key = Path.GetExtension(name).ToLower();
                            if (!string.IsNullOrEmpty(key))
                                key = key.Substring(1);
                        }
                        try
                        {
                            if (key == string.Empty || key == null)
                                key = "unKnown";
                            else if( !imageList[0].Images.ContainsKey(key) )
                            {
                                // A missing associated icon falls back to the system logo. bmp
                                // uses a built-in bitmap, and an extraction failure maps the file
                                // to unKnown.
                                System.Drawing.Icon icon
                                            = System.Drawing.SystemIcons.WinLogo;
                                if (!key.Equals("bmp"))
                                {
                                    try
                                    {
                                        icon = System.Drawing.Icon.ExtractAssociatedIcon(name);
                                        if (icon == null)
                                            icon = System.Drawing.SystemIcons.WinLogo;
                                        imageList[0].Images.Add(key, icon);
                                    }
                                    catch (System.Exception)
                                    {
                                        key = "unKnown";
                                    }
                                }
                                else
                                    imageList[0].Images.Add(key,
                                        ((System.Drawing.Image)(form.resources.GetObject("bitmap0.Image"))));

                                // Picture file types skip the large icon here because MakeIcons
                                // draws a thumbnail per file.
                                if (!itemtype.Equals("png") && !itemtype.Equals("bmp")
                                    && !itemtype.Equals("jpeg") && !itemtype.Equals("jpg")
                                    && !itemtype.Equals("gif") && !itemtype.Equals("tif")
                                    && !itemtype.Equals("tiff") && !itemtype.Equals("exif")
                                    && !itemtype.Equals("wmf") && !itemtype.Equals("emf"))
                                {
                                    try
                                    {
                                        if (!imageList[1].Images.ContainsKey(key))
                                        {
                                            //縮小に使う
                                            Image.GetThumbnailImageAbort callback = null;
                                            System.Drawing.Image img
                                                = icon.ToBitmap().GetThumbnailImage(normalsize, normalsize, callback, IntPtr.Zero);
                                            if (img != null)
                                            {
                                                Bitmap bmp
                                                        = new System.Drawing.Bitmap(normalsize, normalsize);
                                                Graphics g = Graphics.FromImage(bmp);
                                                g.InterpolationMode
                                                  = InterpolationMode.HighQualityBicubic;
                                                // The icon is drawn at three-quarter size with
                                                // one-eighth margins: on 64 pixels, that is 48
                                                // pixels offset by 8.
                                                g.DrawImage(img, new Rectangle(normalsize / 8, normalsize / 8,
                                                                        normalsize * 3 / 4, normalsize * 3 / 4));
                                                g.Dispose();
                                                imageList[1].Images.Add(key, (Image)bmp.Clone());
                                                bmp.Dispose();
                                            }
                                        }
                                    }
                                    catch (System.Exception) { }
                                }
                            }
                        }
                        catch (System.Exception) { }
                        // IndexOfKey gives -1 when the key was never added.
                        imageindex = imageList[0].Images.IndexOfKey(key);
                    }
                }
            }
            if (list.Count < 7)
                list.Add(imageindex.ToString());

            return list;
        }

        /// <summary>
        /// Runs on the worker thread that SetItems starts. Each current name gets a large index
        /// through MakeIcons, or a placeholder row with both indexes 7 (unKnown) when it has no
        /// row. The list is then shown through the UI thread.
        /// </summary>
        private void GetIcons()
        {
            Form1 form = (Form1)this.myForm;
            List<string> tmplist = new List<string>();

            int m = 0;
            for (int i = 0; i < currentitems.Count; i++)
            {
                if (i >= currentitems.Count * m / 10)
                {
                    form.Invoke(form.progDelegate, 1);
                    m++;
                }
                string m_file = currentitems[i];
                if (this.listmap.ContainsKey(m_file))
                {
                    tmplist = this.listmap[m_file];
                    tmplist = this.MakeIcons(m_file, tmplist);
                    this.listmap.Remove(m_file);
                }
                else
                {
                    tmplist = new List<string>();
                    tmplist.Add(m_file);
                    for (int j = 0; j < 5; j++)
                        tmplist.Add("");
                    int lp = 7;
                    tmplist.Add(lp.ToString());
                    tmplist.Add(lp.ToString());
                }
                // Each row is added back under its name with the fields MakeIcons returned.
                this.listmap.Add(m_file, tmplist);
            }
            form.Invoke(form.progDelegate, 2);
            form.Invoke(form.demoDelegate2, 1, "");
            this.Invoke(this.showListDelegate, Form1.currentDir);
        }

        /// <summary>
        /// Returns the row with two image indexes, small at 6 and large at 7, replacing any earlier
        /// ones. When a lookup fails, the field keeps the text unKnown, which parsing callers turn
        /// into image 7.
        /// </summary>
        private List<string> MakeIcons(string m_file, List<string> list)
        {
            Form1 form = (Form1)this.myForm;
            string itemtype = list[2];
            m_file = Path.Combine((Form1.currentDir == string.Empty)
                                ? Form1.searchDir : Form1.currentDir, m_file);
            string normal = "unKnown";
            string large = "unKnown";
            // Folders use their folder code for both.
            if (itemtype.Equals(this.folderName))
            {
                normal = list[1];
                large = normal;
            }
            else
            {
                if (list.Count < 7)
                    list = this.ArrangeList(list);
                if (list.Count > 6)
                    normal = list[6];
                if (list.Count > 7)
                    large = list[7];
                try
                {
                    // A missing file gets 6 (FileRemoved) in both lists.
                    if (list[1] == "0" && list[3] == "0")
                    {
                        int prs = 6;
                        normal = large = prs.ToString();
                    }
                    else if (itemtype != string.Empty)
                    {
                        // From here the extension comes from the name at index 0, since index 2
                        // may already hold the description.
                        itemtype = list[0];
                        string b = (itemtype.Contains(".")) ? itemtype.Substring(itemtype.LastIndexOf('.') + 1) : "unKnown";
                        if (b.ToLower().Equals("png") || b.ToLower().Equals("bmp")
                            || b.ToLower().Equals("jpeg") || b.ToLower().Equals("jpg")
                            || b.ToLower().Equals("gif") || b.ToLower().Equals("tif")
                            || b.ToLower().Equals("tiff") || b.ToLower().Equals("exif")
                            || b.ToLower().Equals("wmf") || b.ToLower().Equals("emf"))
                        {
                            // Picture files get a thumbnail keyed by full path, made only once.
                            if (this.imageList[1].Images.ContainsKey(m_file))
                            {
                                int l = this.imageList[1].Images.IndexOfKey(m_file);
                                large = l.ToString();
                            }
                            else
                            {
                                Image img = Image.FromFile(m_file);
                                // The picture is scaled to fit the square while keeping its aspect
                                // ratio, then centred: a 200×100 picture on 64 pixels gives 64×32
                                // drawn at (0,16).
                                float ratX = (float)this.normalsize / img.Width;
                                float ratY = (float)this.normalsize / img.Height;
                                float minRat = Math.Min(ratX, ratY);
                                ratX = img.Width * minRat;
                                ratY = img.Height * minRat;
                                Bitmap bmp = new Bitmap(normalsize, normalsize);
                                Graphics g = Graphics.FromImage(bmp);
                                g.FillRectangle(new SolidBrush(this.BackColor), 0, 0, normalsize, normalsize);
                                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                                g.DrawImage(img, (normalsize-ratX)/2.0f, (normalsize-ratY)/2.0f, ratX, ratY);
                                g.Dispose();
                                img.Dispose();
                                this.imageList[1].Images.Add(m_file, (Image)bmp);
                                int n = this.imageList[1].Images.IndexOfKey(m_file);
                                large = n.ToString();
                            }
                        }
                        else if (b.ToLower().Equals("exe") || b.ToLower().Equals("lnk") || b.ToLower().Equals("ico"))
                        {
                            // These use the per-file icon that ArrangeList added under the full
                            // path. Other files use the icon shared by their extension.
                            int n = imageList[1].Images.IndexOfKey(m_file);
                            large = n.ToString();
                        }
                        else
                        {
                            int n = imageList[1].Images.IndexOfKey(b);
                            large = n.ToString();
                        }
                    }
                    else
                    {
                        int imageindex = this.imageList[1].Images.IndexOfKey("unKnown");
                        large = imageindex.ToString();
                    }
                }
                catch (Exception) { }
            }
            try
            {
                // Everything from index 6 on is dropped before the two indexes are appended, so
                // repeated calls do not grow the row.
                list.RemoveRange(6, list.Count - 6);
            }
            catch (Exception) { }
            list.Add(normal);
            list.Add(large);
            return list;
        }

        /// <summary>
        /// Empties both lists, the eight base images included, so stored indexes stop naming the
        /// same pictures until the lists are filled again.
        /// </summary>
        public void ClearImageList()
        {
            for (int i = 0; i < this.imageList.Length; i++)
                this.imageList[i].Images.Clear();
        }
        
        /// <summary>
        /// Sorts the list by a column. Clicking the same column twice flips the order. flag false
        /// means colorg counts all six columns and is shifted back over the hidden time columns.
        /// </summary>
        public void SortFileList(int colorg, bool flag)
        {
            //ファイル一覧が出ていない時はソートしない
            if (this.listmap.Count < 1)
                return;
            int p = 0;
            int e = colorg;
            if (!flag)
            {
                // Each hidden time column (unexistColNum, from InitReportViewCols) before colorg
                // moves it one display column left.
                foreach (char c in this.unexistColNum)
                    if (c - '0' < colorg)
                        e--;
            }
            // p is the display position showing data column e. If no position holds it, p stays 0.
            for (int i = 0; i < this.currentcol.Length; i++)
            {
                if (e == this.currentcol[i])
                {
                    p = i;
                    break;
                }
            }
            // Choosing the same position again flips the order; any other position starts
            // ascending.
            this.sortAscending = (p == this.sortColumn) ? !this.sortAscending : true;
            this.sortColumn = p;
            // Details view sorts the shown rows with ListViewItemComparer. Other views rebuild
            // through SortCurrentItems, which uses colorg as a row field index.
            if (this.viewtype == View.Details)
            {
                SortOrder order = (this.sortAscending) ? SortOrder.Ascending : SortOrder.Descending;
                // Setting the sorter sorts the rows at once. The row texts are then read into
                // currentitems, and the sorter is removed so that later inserts keep their places.
                this.ListViewItemSorter = new ListViewItemComparer(e, order);
                this.currentitems.Clear();
                foreach (ListViewItem item in this.Items)
                    this.currentitems.Add(item.Text);
                this.ListViewItemSorter = null;
            }
            else
                this.SortCurrentItems(colorg);
            // Only header clicks (flag true) refresh the View menu check.
            if (flag)
                this.CheckViewSortItems();
            Form1 form = (Form1)this.myForm;
            string str = (this.sortAscending) ? "ascending" : "descending";
            form.Invoke(form.demoDelegate2, 1,
                string.Format("Sorted on '{0}' in {1} order.", this.currentColName[p], str));
        }

        /// <summary>
        /// Rebuilds currentitems in sorted order and refills the rows through SetItems. Details
        /// view only takes listmap key order or its reverse, leaving column sorts to SortFileList.
        /// </summary>
        private void SortCurrentItems(int col)
        {
            this.Items.Clear();
            this.currentitems.Clear();
            List<string>[] lsary = new List<string>[this.listmap.Count];
            this.listmap.Values.CopyTo(lsary, 0);

            if (this.View != View.Details)
            {
                ArrayList sortAry = new ArrayList();
                List<string> strlist = new List<string>();
                List<int> intlist = new List<int>();
                for (int i = 0; i < lsary.Length; i++)
                {
                    string str = lsary[i][col];
                    // Size (field 1) sorts as a number after non-digits are stripped, with folders
                    // counted as 0. Other fields sort as strings with ArrayList's default
                    // comparer.
                    if (col != 1)
                    {
                        strlist.Add(str);
                        sortAry.Add(str);
                    }
                    else
                    {
                        int n;
                        if (this.folderName.Equals(lsary[i][2]))
                            n = 0;
                        else
                        {
                            str = Regex.Replace(str, @"\D+", "");
                            n = int.Parse(str);
                        }
                        intlist.Add(n);
                        sortAry.Add(n);
                    }
                }
                // Each sorted value is mapped back to the first unused row holding it, or the last
                // when descending, and that slot is marked as used so that equal values map to
                // different rows. Sizes [5,0,5] give rows 1, 0, 2 ascending and 2, 0, 1
                // descending.
                sortAry.Sort();
                if (this.sortAscending)
                {
                    for (int i = 0; i < sortAry.Count; i++)
                    {
                        int j;
                        if (col != 1)
                        {
                            j = strlist.IndexOf((string)sortAry[i]);
                            strlist.RemoveAt(j);
                            strlist.Insert(j, "@@@");
                        }
                        else
                        {
                            j = intlist.IndexOf((int)sortAry[i]);
                            intlist.RemoveAt(j);
                            intlist.Insert(j, -1);
                        }
                        this.currentitems.Add(lsary[j][0]);
                    }
                }
                else
                {
                    for (int i = sortAry.Count - 1; i >= 0; i--)
                    {
                        int j;
                        if (col != 1)
                        {
                            j = strlist.LastIndexOf((string)sortAry[i]);
                            strlist.RemoveAt(j);
                            strlist.Insert(j, "@@@");
                        }
                        else
                        {
                            j = intlist.LastIndexOf((int)sortAry[i]);
                            intlist.RemoveAt(j);
                            intlist.Insert(j, -1);
                        }
                        this.currentitems.Add(lsary[j][0]);
                    }
                }
            }
            else //DetailView
            {
                if (this.sortAscending)
                {
                    for (int i = 0; i < lsary.Length; i++)
                        this.currentitems.Add(lsary[i][0]);
                }
                else
                {
                    for (int i = lsary.Length - 1; i >= 0; i--)
                        this.currentitems.Add(lsary[i][0]);
                }
            }
            // SetItems runs only when there are names, because it reads the first row.
            if (this.currentitems.Count > 0)
               this.SetItems();
        }
        
        /// <summary>
        /// Turns the sorted display position into the data column index 0 to 5 by matching names,
        /// and lets the form check that View menu entry.
        /// </summary>
        private void CheckViewSortItems()
        {
            Form1 form = (Form1)this.myForm;
            int p = 0;
            for (int i = 0; i < this.headername.Length; i++)
            {
                if (this.currentColName[this.sortColumn]
                     == this.headername[i])
                {
                    p = i;
                    break;
                }
            }
            form.Invoke(form.checkViewSortDelegate, p);
        }

        /// <summary>
        /// Deletes the selected rows. flags 0 sends them to the recycle bin through the shell and
        /// then lets DeleteFile update the index. Other flags delete permanently inside DeleteFile,
        /// with a confirmation per item.
        /// </summary>
        public void RemoveFile(int flags)
        {
            Form1 form = (Form1)this.myForm;
            if (Form1.searchmode != 1)
                return;
            ListView.SelectedListViewItemCollection items
                = new ListView.SelectedListViewItemCollection(this);

            if (items.Count < 1)
            {
                string msg = (Form1.org_lang == 1)
                    ? "Choose file(s) and/or folder(s) to delete \non 'File' view window."
                    : "削除するファイル（and/or フォルダ）を\nファイル画面で選択して下さい。";
                MessageBox.Show(msg, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            List<string> dellist = new List<string>();
            string this_dir = (Form1.currentDir != string.Empty)
                            ? Form1.currentDir : Form1.searchDir;
            // dellist[0] is the shown folder, and the selected paths follow it.
            dellist.Add(this_dir);
            string parentdir;
            string files = string.Empty;
            foreach (ListViewItem item in items)
            {
                if (Form1.currentDir == string.Empty
                    || item.Text.Equals(this_dir))
                    parentdir = this_dir;
                else
                    parentdir = Path.Combine(this_dir, item.Text);
                // The shell list is NUL-separated, with one more NUL added at the end.
                if (flags == 0)
                    files += parentdir + "\0";
                dellist.Add(parentdir);
            }

            form.Invoke(form.stopWatcherDelegate);
            // b true (flags 0) puts DeleteFile in recycle mode, where paths gone from disk count
            // as removed.
            bool b = (flags == 0) ? true : false;
            if (b)
            {
                this.shell = new ShellFileOperation.ShellFileOperation();
                this.shell.Operation(this.Handle, 2, files + "\0", "", "");
            }
            this.DeleteFile(dellist, b);
            // Toolbar buttons 6 and 8 are turned off once the list is empty.
            if (this.Items.Count < 1)
            {
                form.toolStripButton[6].Enabled = false;
                form.toolStripButton[8].Enabled = false;
            }
        }

        /// <summary>
        /// Removes each path after dellist[0] from disk (in recycle mode the shell has already
        /// run), from the tree, from the list and from both index lists. Files edit the shown
        /// folder's entries directly. Folders are gathered in oldlist together with the names
        /// removed from each subfolder, and are handled after the loop.
        /// </summary>
        public void DeleteFile(List<string> dellist, bool recycle)
        {
            Form1 form = (Form1)this.myForm;
            try
            {
                Form1.skipchange = true;
                SortedList<string, List<string>> oldlist
                    = new SortedList<string, List<string>>();
                //ファイルリストマップの単データは全置換、複数データは該当するデータのみ
                //マップから置換えるため、それをするためのテンポラリマップ
                string parentdir = dellist[0];
                // stlist[i] is the shown folder's entry in list i, or an empty list when it has
                // none. File removals edit it, and it is written back at the end.
                List<string>[] stlist = new List<string>[2]; //original file list param
                int maxind = (form.sortedFileList.Count(1) > 0) ? 2 : 1;
                // Keys and values are copied before any change, so the scans below read the state
                // on entry.
                List<string[]> keys = new List<string[]>();
                List<List<string>[]> values = new List<List<string>[]>();
                for (int i = 0; i < maxind; i++)
                {
                    string[] kstr = form.sortedFileList.GetKeys(i);
                    keys.Add(kstr);
                    List<string>[] lsary = form.sortedFileList.GetValues(i);
                    values.Add(lsary);
                    int n = form.sortedFileList.IndexOfKey(i, parentdir);
                    stlist[i] = (n < 0) ? new List<string>() : values[i][ n ];
                }

                bool updhasleaf = false;
                bool subsubdirhit = false;
                bool dontdeleteall = false;
                uint testcount = 0;
                string delsep = string.Empty;
                ListViewItem lsitm = new ListViewItem();
                lsitm = null;

                for (int j = 1; j < dellist.Count; j++)
                {
                    int listviewindex = -1;
                    int imageindex = -1;
                    string dirArg = dellist[j];
                    delsep = form.treeView1.GetNodeTitle(dirArg);
                    int orderflag = 0;
                    // The item's image comes from its list row when the parent is shown, and
                    // otherwise from its tree node.
                    if (Form1.currentDir.Equals(parentdir))
                    {
                        orderflag = 1;
                        lsitm = this.FindItemWithText(delsep);
                        if (lsitm != null)
                        {
                            listviewindex = lsitm.Index;
                            imageindex = lsitm.ImageIndex;
                        }
                    }
                    else
                    {
                        orderflag = 0;
                        listviewindex = 0;
                        TreeNode node = form.treeView1.GetItemId(dirArg);
                        if (node != null)
                            imageindex = node.ImageIndex;
                    }
                    // flag 1 is a file and flag 2 a folder or drive. Flag 3 covers list images 3
                    // and 6 and tree images outside the other sets, and its dialog asks about
                    // removal from the file list. For flag 3, subsubdirhit is true when the name
                    // is in the folder's file list, and the item is then handled like a file.
                    int flag = 0;
                    if (orderflag == 0)
                    {
                        if (imageindex == 1 || imageindex == 0 || imageindex == 8 || imageindex == 9 || imageindex == 3)
                            flag = 2;
                        else if (imageindex == 5 || imageindex == 10 || (imageindex > 4 && imageindex != 6 && imageindex != 11))
                        {
                            flag = 1;
                        }
                        else
                        {
                            flag = 3;
                            subsubdirhit = (stlist[0].Contains(delsep)) ? true : false;
                        }
                    }
                    else
                    {
                        if (imageindex == 3 || imageindex == 6)
                        {
                            flag = 3;
                            subsubdirhit = (stlist[0].Contains(delsep)) ? true : false;
                        }
                        else if (imageindex <= 4)
                            flag = 2;
                        else
                            flag = 1;
                    }

                    // Drive roots are never deleted permanently.
                    if (!recycle && dirArg.EndsWith(":\\"))
                    {
                        string msg = (Form1.org_lang == 1)
                            ? string.Format("Can't remove {0}.", dirArg)
                            : string.Format("{0} は削除できません。", dirArg);
                        MessageBox.Show(msg, "",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        continue;
                    }

                    if (!recycle)
                    {
                        //リサイクル指定なしかつ、指示が「つづく」の場合、警告文を表示
                        if (!dontdeleteall)
                        {
                            // ShowMessageDlg returns 1 to delete, 0 to delete this and the rest
                            // without asking, 2 to skip, and 3 to stop.
                            int n = this.ShowMessageDlg(flag, delsep);
                            if (n == 0)
                                dontdeleteall = true;
                            else if (n == 2)
                            {
                                form.Invoke(form.demoDelegate2, 1,
                                                string.Format("Removal of {0} skipped", dirArg));
                                continue;
                            }
                            else if (n == 3)
                            {
                                form.Invoke(form.demoDelegate2, 1,
                                                    string.Format("Removal of {0} cancelled", dirArg));
                                break;
                            }
                        }
                    }

                    if (flag == 1 || (flag == 3 && subsubdirhit))
                    {
                        if (flag == 1)
                        {
                            // In recycle mode, a file counts as removed when it is gone from disk.
                            // Otherwise CanRemove gates File.Delete, and testcount 0 means go
                            // ahead.
                            if (recycle)
                                testcount = (!File.Exists(dirArg)) ? 0U : 1U;
                            else
                            {
                                testcount = (CanRemove(dirArg)) ? 0U : 1U;
                                if (testcount <= 0U)
                                {
                                    try
                                    {
                                        File.Delete(dirArg);
                                    }
                                    catch (Exception e)
                                    {
                                        form.Invoke(form.demoDelegate2, 1, e.Message);
                                    }
                                }
                            }
                        }
                        else if (flag == 3 && subsubdirhit)
                            testcount = (recycle) ? 1U : 0U;
                        // On success, the tree item and the shown row are removed. The name is
                        // dropped from the folder's stored lists when listviewindex is set, which
                        // happens for a found row and always when the folder is not shown.
                        if (testcount == 0U)
                        {
                            updhasleaf = true;
                            //リストマップ・表示リストは置換えるので
                            //それに伴って削除するのはツリービューアイテムのみ
                            form.treeView1.RemoveTreeItem(dirArg);
                            if (Form1.currentDir.Equals(parentdir))
                                this.RemoveListItem(lsitm, delsep);
                            form.Invoke(form.demoDelegate2, 1, string.Format("{0} removed", dirArg));
                        }
                        else
                        {
                            listviewindex = -1;
                            if (!recycle)
                            {
                                form.Invoke(form.demoDelegate2, 1, string.Format("Can't remove {0}", dirArg));
                            }
                        }

                        if (listviewindex >= 0)
                        {
                            Form1.totalfiles[Form1.filemode]--;
                            //リストマップ・表示リストを置換える
                            for (int i = 0; i < maxind; i++)
                            {
                                if (stlist[i].Contains(delsep))
                                    stlist[i].Remove(delsep);
                            }
                        }
                    }
                    else if (flag == 2 || (flag == 3 && !subsubdirhit))
                    {
                        // Folders are handled here; in recycle mode, only those the shell removed.
                        // Every key from the folder down is scanned.
                        if (!recycle || !Directory.Exists(dirArg))
                        {
                            string delsep0 = form.GetFolderWithSep(dirArg);
                            int n = form.sortedFileList.IndexOfKey(Form1.filemode, dirArg);
                            for (int i = n; i < form.sortedFileList.Count(Form1.filemode); i++)
                            {
                                string str4 = keys[Form1.filemode][i];
                                if (!str4.Equals(dirArg) && !str4.Contains(dirArg))
                                    break;
                                else if (str4.Equals(dirArg) || str4.Contains(delsep0))
                                {
                                    List<string> list0 = new List<string>();
                                    List<string> list1 = new List<string>();
                                    list0 = values[Form1.filemode][i];
                                    // flag 2 deletes each file it can and records the deleted
                                    // names. flag 3 records the whole list.
                                    if (flag == 2)
                                    {
                                        for (int k = 0; k < list0.Count; k++)
                                        {
                                            string file = Path.Combine(str4, list0[k]);
                                            if (recycle && !File.Exists(file))
                                                list1.Add(list0[k]);
                                            else
                                            {
                                                if (CanRemove(file))
                                                {
                                                    try
                                                    {
                                                        File.Delete(file);
                                                        list1.Add(list0[k]);
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        form.Invoke(form.demoDelegate2, 1, e.Message);
                                                    }
                                                }
                                                else
                                                    Form1.totalfiles[Form1.filemode]++;
                                            }
                                        }
                                    }
                                    else if (flag == 3 && !subsubdirhit)
                                        list1 = list0;
                                    // oldlist maps each folder to the names taken out of it.
                                    oldlist.Add(str4, list1);
                                }
                            }
                        }
                    }
                }

                // The shown folder's edited lists are written back.
                if (updhasleaf)
                {
                    for (int i = 0; i < maxind; i++)
                    {
                        if (form.sortedFileList.ContainsKey(i, parentdir))
                        {
                            form.sortedFileList.Remove(i, parentdir);
                            form.sortedFileList.Add(i, parentdir, stlist[i]);
                        }
                    }
                }
                if (oldlist.Count > 0)
                {
                    string[] oldarray = new string[oldlist.Count];
                    oldlist.Keys.CopyTo(oldarray, 0);
                    List<string>[] lsary
                        = new List<string>[oldlist.Count];
                    oldlist.Values.CopyTo(lsary, 0);
                    
                    if (!recycle)
                    {
                        // Folders are deleted from the last key to the first, so subfolders, which
                        // sort after their parent, go before it. Directory.Delete is not
                        // recursive, so a folder still holding files fails and is reported.
                        for (int j = oldarray.Length - 1; j >= 0; j--)
                        {
                            string dirArg = oldarray[j];
                            if (Directory.Exists(dirArg))
                            {
                                try
                                {
                                    Directory.Delete(dirArg);
                                }
                                catch (Exception e)
                                {
                                    form.Invoke(form.demoDelegate2, 1, e.Message);
                                }
                            }
                        }
                    }
                    List<string> list0 = new List<string>();
                    List<string> list1 = new List<string>();
                    List<List<string>[]> valstckall = new List<List<string>[]>();
                    for (int j = 0; j < maxind; j++)
                    {
                        List<string>[] valstck = form.sortedFileList.GetValues(j);
                        valstckall.Add(valstck);
                    }

                    //リストマップ・表示リストを置換えるので
                    //それに伴って削除はファイルリストのみ
                    for (int j = oldarray.Length - 1; j >= 0; j--)
                    {
                        // Each folder's entry loses the recorded names whose files are gone, and
                        // the tree items, totals and shown rows follow.
                        string file = oldarray[j];
                        list0 = lsary[j];
                        for (int i = 0; i < maxind; i++)
                        {
                            if (form.sortedFileList.ContainsKey(i, file))
                            {
                                int n = form.sortedFileList.IndexOfKey(i, file);
                                list1 = valstckall[i][n];
                                form.sortedFileList.Remove(i, file);
                                if (list0.Count > 0)
                                {
                                    for (int m = 0; m < list0.Count; m++)
                                    {
                                        string sfile = list0[m];
                                        string delfile = Path.Combine(file, sfile);
                                        if (!File.Exists(delfile))
                                        {
                                            updhasleaf = true;
                                            form.treeView1.RemoveTreeItem(delfile);
                                            if (i == Form1.filemode)
                                            {
                                                Form1.totalfiles[Form1.filemode]--;
                                                if (Form1.currentDir.Equals(file))
                                                {
                                                    lsitm = this.FindItemWithText(sfile);
                                                    if (lsitm != null)
                                                        this.RemoveListItem(lsitm, sfile);
                                                }
                                            }
                                            if (list1.Contains(sfile))
                                                list1.Remove(sfile);
                                        }
                                    }
                                }
                                // The entry is added back. Then, in list filemode, a folder gone
                                // from disk loses its tree node, row and key, while one that
                                // remains is shown again with fresh data.
                                form.sortedFileList.Add(i, file, list1);
                                if (i == Form1.filemode)
                                {
                                    if (updhasleaf && !file.Equals(parentdir))
                                        form.treeView1.SetFolderImages(file, "", "");
                                    bool flag = true;
                                    string umoto = form.GetParentDir(file);
                                    if (Form1.currentDir.Equals(umoto))
                                    {
                                        delsep = form.treeView1.GetNodeTitle(file);
                                        lsitm = this.FindItemWithText(delsep);
                                        flag = false;
                                    }
                                    if (!Directory.Exists(file))
                                    {
                                        form.treeView1.RemoveTreeItem(file);
                                        if (!flag && lsitm != null)
                                            this.RemoveListItem(lsitm, delsep);
                                        if (form.sortedFileList.ContainsKey(i, file))
                                            form.sortedFileList.Remove(i, file);
                                        if (!recycle)
                                            form.Invoke(form.demoDelegate2, 1,
                                                        string.Format("{0} removed", file));
                                    }
                                    else
                                    {
                                        if (!flag && lsitm != null)
                                        {
                                            bool hashLeaf = form.treeView1.HasLeaf(file);
                                            this.SetListMapItem((hashLeaf) ? 1 : 0,
                                                                    Path.GetDirectoryName(file), delsep);
                                            this.ShowItem(delsep);
                                        }
                                        form.Invoke(form.demoDelegate2, 1,
                                            string.Format("Can't remove {0}", file));
                                    }
                                }
                            }
                        }
                    }
                }
                // After any change, the shown folder is reloaded if needed, and the folder images,
                // the total and the save menu item are refreshed.
                if (updhasleaf)
                {
                    if (!Form1.currentDir.Equals(parentdir))
                        this.GetListItems(parentdir);
                    form.treeView1.SetFolderImages(parentdir, "", "");
                    form.treeView1.RenameRootNode(Form1.totalfiles[Form1.filemode]);
                    form.リスト保存SToolStripMenuItem.Enabled = true;
                }
                form.Invoke(form.startWatcherDelegate, Form1.currentDir);
                Form1.skipchange = false;
            }
            catch (Exception e)
            {
                form.Invoke(form.demoDelegate2, 1, e.Message);
            }
        }

        /// <summary>
        /// Returns false for a missing file. It also returns false, after a message, for a file
        /// whose attribute set is exactly ReadOnly.
        /// </summary>
        private bool CanRemove(string file)
        {
            Form1 form = (Form1)this.myForm;
            if (!File.Exists(file))
                return false;
            bool b = true;
            FileInfo info = new FileInfo(file);
            if (info.Attributes == FileAttributes.ReadOnly)
            {
                string msg = (Form1.org_lang == 1)
                    ? string.Format("Failed to delete read-only {0}.", file)
                    : string.Format("{0} は読み取り専用のため削除できません。\n", file);
                MessageBox.Show(msg, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                b = false;
            }
            return b;
        }

        /// <summary>
        /// Removes the name from listmap and currentitems and removes the row itself. A null row
        /// only clears the two lists.
        /// </summary>
        private void RemoveListItem(ListViewItem delitem, string itemtext)
        {
            if (this.listmap.ContainsKey(itemtext))
                this.listmap.Remove(itemtext);
            if (this.currentitems.Contains(itemtext))
                this.currentitems.Remove(itemtext);
            if (delitem != null)
                this.Items.Remove(delitem);
        }

        /// <summary>
        /// Asks how to delete one item and returns 1 for Yes, 2 for No (skip), 0 for Ignore (this
        /// item and the rest without asking) or 3 for Cancel (stop). type 1 is a file, 2 a folder's
        /// files, and 3 a removal from the file list.
        /// </summary>
        private int ShowMessageDlg(int type, string str)
        {
            Form1 form = (Form1)this.myForm;
            string msg1 = (Form1.org_lang == 1)
                ? "Once removed, it can't be recovered.\n\n"
                : "一度削除すると戻せません。\n\nよろしいですか？";
            string medmsg = string.Empty;
            
            if( type == 1 )
            {
                medmsg = (Form1.org_lang == 1)
                        ? string.Format("{0}Remove {1}?", msg1, str)
                        : string.Format("{0} を削除します。\n{1}", str, msg1);
            }
            else if( type == 2 )
            {
                string filestr;
                // In filemode 0 the file pattern shown is *, and otherwise it is the first entry
                // of filecomboitems[3].
                if(Form1.filemode == 0)
                    filestr = "*";
                else
                    filestr = Form1.filecomboitems[3][0];
                medmsg = (Form1.org_lang == 1)
                        ? string.Format("{0}Remove all '{1}' files in {2} and all the specified files in its\nsubfolders if exist?",
                                            msg1, filestr, str)
                        : string.Format("{0} 中のファイル ({1}) を全て削除します。\n（下位ディレクトリがある場合はそれに含まれる同様ファイルも削除します。）\n{2}",
                                            str, filestr, msg1);
            }
            else if( type == 3 )
            {
                medmsg = (Form1.org_lang == 1)
                        ? string.Format("Remove {0} from the file list?", str)
                        : string.Format("{0} をリストから削除します。\n\nよろしいですか？",
                                            str);
            }
            int result = 0;
            RemoveFileDlg dlg = new RemoveFileDlg(medmsg);
            DialogResult dresult = dlg.ShowDialog();
            switch (dresult)
            {
                case System.Windows.Forms.DialogResult.Yes:
                    result = 1;
                    break;
                case System.Windows.Forms.DialogResult.No:
                    result = 2;
                    break;
                case System.Windows.Forms.DialogResult.Ignore:
                    result = 0;
                    // For types 1 and 2, Ignore first counts the selected rows from this item on,
                    // telling folders from files by their type field, and asks to confirm the bulk
                    // delete. No opens the per-item dialog again.
                    if (type != 3)
                    {
                        int ndir = 0, nfile = 0;
                        bool flag = true;
                        ListView.ListViewItemCollection lvitems = this.Items;
                        List<string>[] lsary = new List<string>[this.listmap.Count];
                        this.listmap.Values.CopyTo(lsary, 0);
                        foreach (ListViewItem item in lvitems)
                        {
                            if (item.Text.Equals(str))
                                flag = false;
                            if (!flag)
                            {
                                if (item.Selected)
                                {
                                    for (int i = 0; i < lsary.Length; i++)
                                    {
                                        string s = lsary[i][0];
                                        if (s.Equals(item.Text))
                                        {
                                            if (lsary[i].Contains(this.folderName))
                                                ndir++;
                                            else
                                                nfile++;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        string filestr = Form1.filecomboitems[3][0];
                        if (ndir == 0)
                        {
                            medmsg = (Form1.org_lang == 1)
                                ? string.Format("{0}Remove {1} '{2}' files all at once?\n",
                                                    msg1, nfile, filestr)
                                : string.Format("{0} 個のファイル ({1}) を一括削除します。\n{2}",
                                                    nfile, filestr, msg1);
                        }
                        else if (nfile == 0)
                        {
                            medmsg = (Form1.org_lang == 1)
                                ? string.Format("{0}Remove all '{1}' files in ", msg1, filestr)
                                + string.Format("{0} subfolder(s) all at once?\n", ndir)
                                : string.Format("{0} 個のフォルダ中のファイル ({1}) を", ndir, filestr)
                                + string.Format("一括削除します。\n{0}", msg1);
                        }
                        else
                        {
                            medmsg = (Form1.org_lang == 1)
                                ? string.Format("{0}Remove {1} '{2}' files and the specified ", msg1, nfile, filestr)
                                + string.Format("files in {0} subfolder(s) all at once?\n", ndir)
                                : string.Format("{0} 個のファイル ({1}) 及び {2} 個の", nfile, filestr, ndir)
                                + string.Format("サブフォルダ中のファイル ({0}) を一括削除します。\n{1}", filestr, msg1);
                        }
                        string title = (Form1.org_lang == 1)
                            ? "Remove Files All at Once" : "ファイルの一括削除";
                        DialogResult dr = MessageBox.Show(medmsg, title,
                                                      MessageBoxButtons.YesNo,
                                                      MessageBoxIcon.Question);
                        switch (dr)
                        {
                            case DialogResult.No:
                                result = this.ShowMessageDlg(type, str);
                                break;
                        }
                    }
                    break;
                case System.Windows.Forms.DialogResult.Cancel:
                    result = 3;
                    break;
            }
            dlg.Close();
            return result;
        }

        /// <summary>
        /// Sums the number of names in every entry of the given list, which is a count of files
        /// rather than bytes.
        /// </summary>
        public int GetTotalFileSize(int index)
        {
            Form1 form = (Form1)this.myForm;
            int tsize = 0;
            List<string>[] lsary = form.sortedFileList.GetValues(index);
            for (int i = 0; i < lsary.Length; i++)
                tsize += lsary[i].Count;
            return tsize;
        }

        /// <summary>
        /// Returns true when the folder's title matches the filter. Otherwise it scans list 1 from
        /// dir through its subfolders for a matching subfolder title (when searchtarget is not 0)
        /// or file name (when searchtarget is below 2). The scan ends at the first hit or at the
        /// first key outside the subtree.
        /// </summary>
        public bool IsFolderHit(string dir)
        {
            Form1 form = (Form1)this.myForm;
            if ((Form1.searchexpress == 0)
                ? form.IsOrdinaryHit(form.treeView1.GetNodeTitle(dir))
                : form.IsRegularHit(form.treeView1.GetNodeTitle(dir)))
                return true;

            string this_dir = form.GetFolderWithSep(dir);
            bool hit = false;
            
            if (form.sortedFileList.ContainsKey(1, dir) && form.sortedFileList.Get(1).ContainsKey(dir))
            {
                string[] keys = form.sortedFileList.GetKeys(1);
                List<string>[] ary
                    = form.sortedFileList.GetValues(1);
                int j = form.sortedFileList.IndexOfKey(1, dir);
                for (int i = j; i < keys.Length; i++)
                {
                    if (hit || !keys[i].Equals(dir)
                        && !keys[i].Contains(dir))
                        break;
                    if (keys[i].Equals(dir)
                        || keys[i].Contains(this_dir))
                    {
                        if (Form1.searchtarget != 0)
                        {
                            hit = (Form1.searchexpress == 0)
                                ? form.IsOrdinaryHit(form.treeView1.GetNodeTitle(keys[i]))
                                : form.IsRegularHit(form.treeView1.GetNodeTitle(keys[i]));
                        }
                        if (!hit && Form1.searchtarget < 2)
                        {
                            for (int k = 0; k < ary[i].Count; k++)
                            {
                                hit = (Form1.searchexpress == 0)
                                    ? form.IsOrdinaryHit(ary[i][k])
                                    : form.IsRegularHit(ary[i][k]);
                                if (hit)
                                    break;
                            }
                        }
                    }
                }
            }
            return hit;
        }

        //ツリービューから再取得してリストマップを入れ替える
        public int UpdateFileListMap1(bool count, string this_dir, List<string> dirlist0)
        {
            // Rebuilds list 1 for the subtree at this_dir from list 0 with the current filter.
            // When count is true it returns a tally of the changed entries. It does nothing when
            // list 1 is empty.
            Form1 form = (Form1)this.myForm;
            if (form.sortedFileList.Count(1) < 1)
                return 0;

            string this_Sep = form.GetFolderWithSep(this_dir);
            int m;
            int ndir = 0;
            string[] a0 = form.sortedFileList.GetKeys(1);
            List<string>[] lsary
                = form.sortedFileList.GetValues(1);
            // Works on a copy of list 1, which is stored back with Set at the end.
            SortedList<string, List<string>> tcsrt
                = new SortedList<string, List<string>>();
            int i;
            for (i = 0; i < a0.Length; i++)
                tcsrt.Add(a0[ i ], lsary[ i ]);
            List<string> dirlist = new List<string>();
            List<string> dirlist1 = new List<string>();
            List<string> dirlist2 = new List<string>();
            //カレントディレクトリ下部（ホストツリービュー・ドラッグ先フォルダ等）
            //のリストマップを削除
            if (form.sortedFileList.ContainsKey(1, this_dir))
            {
                // Old entries for this_dir and its subfolders are removed. With count, each one
                // adds its file count, or 1 when it is empty.
                m = form.sortedFileList.IndexOfKey(1, this_dir);
                for (i = m; i < a0.Length; i++)
                {
                    if (!a0[i].Equals(this_dir) && !a0[i].Contains(this_dir))
                        break;
                    if (a0[ i ].Equals(this_dir) || a0[ i ].Contains(this_Sep))
                    {
                        dirlist.Add(a0[i]);
                        if (count)
                        {
                            int c1 = (lsary[i].Count == 0) ? 1 : lsary[i].Count;
                            ndir += c1;
                        }
                    }
                }
                for (i = 0; i < dirlist.Count; i++)
                    tcsrt.Remove(dirlist[i]);
            }

            int loopcnt0 = 0;
            int n = Form1.searchtarget;
            string[] loopkeys = form.sortedFileList.GetKeys(0);
            List<string>[] loopvalues = form.sortedFileList.GetValues(0);
            m = form.sortedFileList.IndexOfKey(0, this_dir);
            for (i = m; m >= 0 && i < loopkeys.Length; i++)
            {
                if (!loopkeys[ i ].Equals(this_dir) && !loopkeys[ i ].Contains(this_dir))
                    break;
                if (loopkeys[i].Equals(this_dir) || loopkeys[i].Contains(this_Sep))
                {
                    // With all files selected, the entry is copied as it is. Otherwise,
                    // searchtarget 0 or 1 keeps the matching file names when any match, and 1 or 2
                    // keeps the whole entry when the folder title matches; when both apply, the
                    // second wins.
                    dirlist = loopvalues[i];
                    if (form.IsAllFilesSelected())
                    {
                        if (tcsrt.ContainsKey(loopkeys[ i ]))
                            tcsrt.Remove(loopkeys[ i ]);
                        tcsrt.Add(loopkeys[ i ], dirlist);
                    }
                    else
                    {
                        if (n == 0 || n == 1)
                        {
                            if (dirlist.Count > 0)
                            {
                                if (Form1.searchexpress == 0)
                                    dirlist = form.OrdinaryHitList(dirlist);
                                else
                                    dirlist = form.RegularHitList(dirlist);
                            }
                            if (dirlist.Count > 0)
                            {
                                if (tcsrt.ContainsKey(loopkeys[ i ]))
                                    tcsrt.Remove(loopkeys[ i ]);
                                tcsrt.Add(loopkeys[ i ], dirlist);
                            }
                        }
                        if (n == 1 || n == 2)
                        {
                            bool b = (Form1.searchexpress == 0)
                                    ? form.IsOrdinaryHit(form.treeView1.GetNodeTitle(loopkeys[ i ]))
                                    : form.IsRegularHit(form.treeView1.GetNodeTitle(loopkeys[ i ]));
                            if (b)
                            {
                                if (tcsrt.ContainsKey(loopkeys[ i ]))
                                    tcsrt.Remove(loopkeys[ i ]);
                                tcsrt.Add(loopkeys[ i ], loopvalues[ i ]); 
                            }
                        }
                    }
                    // With count, ndir grows by the size difference between the new and old entry,
                    // or, for entries of equal size, by the old names missing from the new one.
                    if (count)
                    {
                        dirlist1 = new List<string>();
                        dirlist2 = new List<string>();
                        if (tcsrt.ContainsKey(loopkeys[i]))
                            dirlist1 = dirlist;
                        if (form.sortedFileList.ContainsKey(1, loopkeys[i]))
                            dirlist2 = lsary[form.sortedFileList.IndexOfKey(1, loopkeys[i])];
                        if (dirlist1.Count != dirlist2.Count)
                            ndir += Math.Abs(dirlist1.Count - dirlist2.Count);
                        else if (dirlist1.Count > 0 && dirlist2.Count > 0)
                        {
                            for (int j = 0; j < dirlist2.Count; j++)
                            {
                                if (!dirlist1.Contains(dirlist2[j]))
                                    ndir++;
                            }
                        }
                    }
                }
                // Progress steps about nine times over the keys from m onward.
                if (i >= ((loopkeys.Length - m) * loopcnt0 / 9))
                {
                    form.Invoke(form.progDelegate, 1);
                    loopcnt0++;
                }
            }

            // Extra folders from dirlist0 are added through the tree, each with an empty list if
            // it is missing.
            if (dirlist0.Count > 0)
            {
                dirlist1 = form.treeView1.AddSubdirList(1, this_dir, dirlist0, tcsrt);
                for (int j = 0; j < dirlist1.Count; j++)
                {
                    if (!tcsrt.ContainsKey(dirlist1[ j ]))
                        tcsrt.Add(dirlist1[ j ], new List<string>());
                }
            }
            // this_dir always gets an entry, even an empty one, unless it is targetDir.
            if (!this_dir.Equals(Form1.targetDir) && !tcsrt.ContainsKey(this_dir))
                tcsrt.Add(this_dir, new List<string>());
            form.sortedFileList.Set(1, tcsrt);
            
            form.Invoke(form.progDelegate, 2);           
            return ndir;
        }

        /// <summary>
        /// Returns text cells for as many rows as the list shows, taken from listmap in key order:
        /// name, size and type, then the three times. A folder's size is a full-width space, file
        /// names over 36 characters are cut to 36 followed by two dots, and zero times become a
        /// full-width space.
        /// </summary>
        public List<string>[] GetFileList()
        {
            List<string>[] ary = new List<string>[this.Items.Count];
            //リストマップから各リスト画面に表示している項目を取り出す
            List<string>[] tmplist = new List<string>[this.listmap.Count];
            this.listmap.Values.CopyTo(tmplist, 0);
            // listmap must hold at least as many rows as the ListView shows.
            for (int i = 0; i < this.Items.Count; i++)
            {
                List<string> s = new List<string>();
                string typemoji = tmplist[i][2];
                for (int j = 0; j < tmplist[i].Count; j++)
                {
                    string str = tmplist[i][j];
                    if (typemoji.Equals(folderName))
                    {
                        if (j == 0 || j == 2)
                            s.Add(string.Format("{0}", str));
                        else if (j == 1)
                            s.Add("\u3000");
                    }
                    else
                    {
                        if (j == 0)
                        {
                            if (str.Length > 36)
                                s.Add(string.Format("{0}..", str.Substring(0, 36)));
                            else
                                s.Add(str);
                        }
                        else if (j == 1)
                            s.Add(string.Format("{0} KB", str));
                        else if (j == 2)
                            s.Add(string.Format("{0}", str));
                    }
                    if (j > 2 && j < 6)
                    {
                        long l = long.Parse(str);
                        if (l != 0)
                        {
                            // The same time formatting as in ReportView, giving yyyy/MM/dd HH:mm.
                            str = DateTime.FromBinary(l).ToString("u");
                            str = str.Replace("-", "/").Substring(0, str.LastIndexOf(':'));
                        }
                        else
                            str = "\u3000";
                        s.Add(str);
                    }
                }
                ary.SetValue(s, i);
            }
            return ary;
        }

        /// <summary>
        /// Writes list 0 to the file named by filecomboitems[1][0]. The output is a #rootDir# line
        /// with dataDir, then for each folder a #path#ticks line followed by its file names, and
        /// finally ## and #endOfData#. savetype 0 writes Shift_JIS text; any other value gzips the
        /// same lines.
        /// </summary>
        public void SaveFileList()
        {
            Form1 form = (Form1)this.myForm;
            // On exit, a separate thread shows a modal progress dialog, and the 100 ms sleep gives
            // it time to appear before the first step. Otherwise the form's own progress display
            // is used.
            if (Form1.exitApp)
            {
                Thread t = new Thread(new ParameterizedThreadStart(this.ShowProgressDlg));
                t.Start(0);
                Thread.Sleep(100);
                this.Invoke(this.progDlgDelegate, 1);
            }
            else
                form.Invoke(form.progDelegate, 1);
            string fname = Form1.filecomboitems[1][0];
            string rootpath = string.Format("#rootDir#{0}", Form1.dataDir);
            List<byte> bytelist = new List<byte>();
            Encoding encode = Encoding.GetEncoding("Shift_JIS");
            try
            {
                // The writer is opened even for the gzip format, which truncates the file. The
                // gzip stream later writes into that empty file.
                StreamWriter sw = new StreamWriter(fname, false, encode);
                
                if (Form1.savetype != 0)
                {
                    rootpath += "\n";
                    byte[] rtbytes = encode.GetBytes(rootpath);
                    for (int j = 0; j < rtbytes.Length; j++)
                        bytelist.Add(rtbytes[j]);
                }

                int loopcnt = 1;
                int lscount = form.sortedFileList.Count(0);
                string[] keys = form.sortedFileList.GetKeys(0);
                List<string>[] ary
                    = form.sortedFileList.GetValues(0);
                try
                {
                    if (Form1.savetype == 0) //txt
                        sw.WriteLine(rootpath);
                    for (int j = 0; j < keys.Length; j++)
                    {
                        long l;
                        // Timestamp precedence: the folder's own stored date (looked up by its
                        // key), then the folder's access time, then a fixed 1970 fallback.
                        if (form.sortedFileList.GetDateList().ContainsKey(keys[j]))
                            l = form.sortedFileList.GetDateList()[keys[j]];
                        else if (Directory.Exists(keys[j]))
                            l = Directory.GetLastAccessTime(keys[j]).Ticks;
                        else
                            l = new DateTime(1970, 1, 1, 0, 0, 0, 0).Ticks;
                        rootpath = string.Format("#{0}#{1}", keys[j], l);

                        // Progress steps at each ninth of the folders; with 90 folders, at 10, 20
                        // and so on up to 80.
                        if (j >= lscount * loopcnt / 9)
                        {
                            if( Form1.exitApp )
                                this.Invoke(this.progDlgDelegate, 1);
                            else
                                form.Invoke(form.progDelegate, 1);
                            loopcnt++;
                        }
                        if (Form1.savetype == 0)
                            sw.WriteLine(rootpath);
                        else
                        {
                            rootpath += "\n";
                            byte[] rtbytes = encode.GetBytes(rootpath);
                            for (int k = 0; k < rtbytes.Length; k++)
                                bytelist.Add(rtbytes[k]);
                        }
                        for (int k = 0; k < ary[j].Count; k++)
                        {
                            rootpath = ary[j][k];
                            if (Form1.savetype == 0)
                                sw.WriteLine(rootpath);
                            else
                            {
                                rootpath += "\n";
                                byte[] rtbytes = encode.GetBytes(rootpath);
                                for (int m = 0; m < rtbytes.Length; m++)
                                    bytelist.Add(rtbytes[m]);
                            }
                        }
                    }
                    rootpath = "##\n#endOfData#";
                    if (Form1.savetype == 0)
                        sw.WriteLine(rootpath);
                    else
                    {
                        rootpath += "\n";
                        byte[] rtbytes = encode.GetBytes(rootpath);
                        for (int j = 0; j < rtbytes.Length; j++)
                            bytelist.Add(rtbytes[j]);
                    }

                    if (!Form1.exitApp)
                    {
                        form.Invoke(form.demoDelegate2, 1,
                                        string.Format("Successfully exported the present index to {0}.", fname));
                    }
                }
                catch (Exception e)
                {
                    if (!Form1.exitApp)
                        form.Invoke(form.demoDelegate2, 1, e.Message);
                }
                finally
                {
                    sw.Close();
                }
            }
            catch (ThreadAbortException)
            {
                // The runtime raises ThreadAbortException again at the end of this catch block, so
                // after an abort the steps below do not run.
                if (!Form1.exitApp)
                {
                    form.Invoke(form.demoDelegate2, 1,
                                            "'Save File List' thread aborted.");
                }
            }
            if (Form1.savetype != 0)
            {
                byte [] bx = new byte[bytelist.Count];
                bytelist.CopyTo(bx);
                // OpenOrCreate writes from the start of the file that the writer emptied.
                FileStream fs = new FileStream(fname, FileMode.OpenOrCreate);
                GZipStream gstream
                                = new GZipStream(fs, CompressionMode.Compress);
                try
                {
                    gstream.Write(bx, 0, bx.Length);
                }
                catch( Exception e )
                {
                    if (!Form1.exitApp)
                        form.Invoke(form.demoDelegate2, 1, e.Message);
                }
                finally
                {
                    gstream.Close();
                }
            }
            if( Form1.exitApp )
                this.Invoke(this.progDlgDelegate, 2);
            else
                form.Invoke(form.progDelegate, 2);
            // endSaveDelegate is invoked once the save ends, whether or not writing succeeded.
            form.Invoke(form.endSaveDelegate);
        }

        /// <summary>
        /// flags 0 creates and shows the modal dialog, blocking the calling thread until the dialog
        /// closes. 1 steps the bar, and any other value resets the bar and closes the dialog.
        /// </summary>
        private void ShowProgressDlg(object flags)
        {
            if((int)flags == 0)
            {
                string title = (Form1.org_lang == 1)
                    ? "CatchFIleII/Export FileList"
                    : "CatchFIleII/ファイルリスト保存";
                string msg = (Form1.org_lang == 1)
                    ? "Now exporting file list. Wait a while..."
                    : "ファイルリストを保存しています。しばらくお待ち下さい...\n";

                Form1 form = (Form1)this.myForm;
                Icon icon = (Icon)form.resources.GetObject("$this.Icon");
                this.progressDlg = new MyProgressDlg(title, msg, icon);
                this.progressDlg.ShowDialog();
            }
            else if ((int)flags == 1)
                this.progressDlg.progressBar1.PerformStep();
            else
            {
                this.progressDlg.progressBar1.Value = 0;
                this.progressDlg.Close();
            }
        }

        public void SetSelectedItem(ListViewItem item)
        {
            this.selectedItem = item;
        }

        public ListViewItem GetSelectedItem()
        {
            return this.selectedItem;
        }

        public void ClearListMap()
        {
            this.listmap.Clear();
        }

        public void ClearCurrentItems()
        {
            this.currentitems.Clear();
        }

        /// <summary>
        /// Creates a fresh map. It must run before ReadWriteFolder, which adds to it.
        /// </summary>
        public void ClearMdMap()
        {
            this.m_mdmap = new System.Collections.Generic.SortedList<string, System.Collections.Generic.List<string>>();
        }

        public int[] GetCurrentCol()
        {
            return this.currentcol;
        }

        public string[] GetColName()
        {
            return this.currentColName;
        }

        /// <summary>
        /// Returns the live map, so callers' changes affect the shown rows.
        /// </summary>
        public SortedList<string, List<string>> GetListMap()
        {
            return this.listmap;
        }

        public List<string> GetCurrentItems()
        {
            return this.currentitems;
        }

        /// <summary>
        /// The old list is emptied before the field takes list0, so a caller still holding the old
        /// list from GetCurrentItems sees it empty.
        /// </summary>
        public void SetCurrentItems(List<string> list0)
        {
            this.currentitems.Clear();
            this.currentitems = list0;
        }

        public View GetViewType()
        {
            return this.viewtype;
        }

        public string[] GetHeaderName()
        {
            return this.headername;
        }
        #endregion
    }
}
