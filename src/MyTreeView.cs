/*
 * Builds a file tree from the main form's per-mode file list (sortedFileList) and drives the
 * form's list view, viewers and shell file operations from it. Every node is keyed by a full path,
 * or by the synthetic root title. GetItemId finds a node with Nodes.Find, and GetItemPath turns a
 * node back into a path by prefixing rootpath or dropping the root title. ActivateItem and
 * ExpandFolderItem fill folders lazily from the file list and record expanded folders per file
 * mode in expandlist, which ExpandTreeNode replays after CreateFileTreeCtrl rebuilds the tree.
 * Drag and drop runs through StartDrag, OnDragging and OnDnd on Form1's static drag fields, and
 * DropFilesOnTree does the copy or move before SetFolderImages refreshes folder icons.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Resources;
using System.ComponentModel;
using System.Drawing.Imaging;
using SusieCSharp;
using ShellFileOperation;

namespace CatchFileII
{
  /// <summary>
  /// Every method casts the owning form to Form1, so the control works only when constructed with a
  /// Form1 instance.
  /// </summary>
  public class MyTreeView : TreeView
  {
    /// <summary>
    /// Owning form, kept as Form and cast to Form1 wherever its list view, delegates, resources or
    /// file list are needed.
    /// </summary>
    private Form myForm;
    /// <summary>
    /// Text of the synthetic root, "Files(n)" or its Japanese form, where n is the file total. When
    /// nodestyle is 0 it is also the root's key. Many handlers compare node text with it to refuse
    /// edits, drops and removal on the root.
    /// </summary>
    private string rootnodetitle;
    /// <summary>
    /// Prefix GetItemPath puts in front of a node's FullPath. After CreateFileTreeCtrl it is empty
    /// for nodestyle 0 or a drive root, and otherwise the parent of searchDir. ActivateItem later
    /// sets it to the directory name of searchDir, which is null for a drive root.
    /// </summary>
    private string rootpath;
    /// <summary>
    /// Name of the file last passed to ViewUnknown; GetFileName hands it out.
    /// </summary>
    private string m_filename;
    /// <summary>
    /// This class's own record of the selection, separate from TreeView.SelectedNode. SetSelection
    /// sets both, while SelectedItemPath sets only this one and only for non-root nodes. The drag
    /// code changes SelectedNode without touching it, and NewFolder and DropFilesOnTree read it.
    /// </summary>
    private TreeNode selectedNode;
    private TreeNode rootNode;
    /// <summary>
    /// Effect chosen by Form1.GetDndEffects on the first OnDragging call of a drag; OnDnd goes on
    /// only when it is Copy or Move.
    /// </summary>
    private DragDropEffects dndEffect;
    /// <summary>
    /// Indices follow insertion order: 0 FolderNew, 1 Folder, 2 FolderRemoved, 3 Hd, 4 HdNew, 5
    /// File, 6 FileRemoved, 7 unKnown, 8 FolderOpened, 9 FolderSelected, 10 FileSelected, 11 MyCon.
    /// Every numeric ImageIndex in this class relies on this order.
    /// </summary>
    private ImageList imagelist;
    /// <summary>
    /// Two lists of paths whose folders have been filled, indexed by Form1.filemode. A filemode
    /// other than 0 or 1 would throw IndexOutOfRangeException here.
    /// </summary>
    private List<string>[] expandlist;
    /// <summary>
    /// Lower-case extensions without the dot that LoadFile sends to the picture box.
    /// </summary>
    private List<string> imageFiles;
    /// <summary>
    /// Last drag point in client coordinates; EraseDragImage invalidates the area around it.
    /// </summary>
    private Point dragPos;
    /// <summary>
    /// Replaced with a new ShellFileOperation before each copy, move or recycle.
    /// </summary>
    private ShellFileOperation.ShellFileOperation shell;

    public MyTreeView(Form form)
    {
      myForm = form;
      // A rootline value of 0 turns the connecting lines on, and any other value turns them off.
      ShowLines = (Form1.rootline == 0) ? true : false;
      // FullPath (GetItemPath) joins the node texts with the host's folder separator.
      PathSeparator = Path.DirectorySeparatorChar.ToString();

      // myForm must already be assigned here, because CreateImageList reads the Form1 resource
      // manager.
      CreateImageList();
      GetImageFiles();

      // One slot per file mode, matching the expandlist[Form1.filemode] lookups throughout the
      // class.
      expandlist = new List<string>[2];
      for( int i = 0; i < expandlist.Length; i++ ){
        expandlist[i] = new List<string>();
      }

      // All handlers are wired to this control's own events, so the drag handlers fire whether the
      // drag starts here or enters from the list view or another application.
      NodeMouseClick += new TreeNodeMouseClickEventHandler( treeView1_NodeMouseClick );
      NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler( treeView1_NodeMouseDoubleClick );
      BeforeLabelEdit += new NodeLabelEditEventHandler( treeView1_BeforeLabelEdit );
      AfterLabelEdit += new NodeLabelEditEventHandler( treeView1_AfterLabelEdit );

      QueryContinueDrag += new QueryContinueDragEventHandler( treeView1_QueryContinueDrag );
      GiveFeedback += new GiveFeedbackEventHandler( treeView1_GiveFeedback );

      DragDrop += new DragEventHandler( treeView1_DragDrop );
      DragOver += new DragEventHandler( treeView1_DragOver );
      DragEnter += new DragEventHandler( treeView1_DragEnter );
      DragLeave += new EventHandler( treeView1_DragLeave );

      ItemDrag += new ItemDragEventHandler( treeView1_ItemDrag );
    }

    // ====================
    // MyTreeView();
    //   CreateImageList
    // ====================
    private void CreateImageList()
    {
      // Images come from the main form's resource manager.
      Form1 form = (Form1)this.myForm;
      imagelist = new ImageList();
      // All icons are shown at 16x16, so larger resource images are scaled down.
      imagelist.ImageSize = new Size( 16, 16 );

      // Any exception ends image loading silently: images added before it stay and later ones are
      // absent.
      try{
        OperatingSystem osInfo  = System.Environment.OSVersion;
        // Windows NT with a major version above 5 gets the first icon set. Every other case,
        // including non-NT platforms such as Mono on Unix, gets the XP-suffixed folder and MyCon
        // images. Both branches add the same twelve names in the same order, so the numeric
        // indices mean the same thing in either case.
        if( osInfo.Platform.Equals( PlatformID.Win32NT ) && osInfo.Version.Major > 5 ){
          imagelist.Images.Add( "FolderNew"    , (Image)form.resources.GetObject("icon06.Image") );  // 黄
          imagelist.Images.Add( "Folder"       , (Image)form.resources.GetObject("icon03.Image") );  // 灰
          imagelist.Images.Add( "FolderRemoved", (Image)form.resources.GetObject("icon07.Image") );  // 灰X
          imagelist.Images.Add( "Hd"           , (Image)form.resources.GetObject("hd0.Image")    );  // HD
          imagelist.Images.Add( "HdNew"        , (Image)form.resources.GetObject("hdnew0.Image") );  // HDNEW
          imagelist.Images.Add( "File"         , (Image)form.resources.GetObject("icon001.Image") ); // 白
          imagelist.Images.Add( "FileRemoved"  , (Image)form.resources.GetObject("icon000.Image") ); // 白X
          imagelist.Images.Add( "unKnown"      , (Image)form.resources.GetObject("unknown0.Image") );// 白?
          imagelist.Images.Add( "FolderOpened" , (Image)form.resources.GetObject("icon04.Image") );  // 青
          imagelist.Images.Add( "FolderSelected",(Image)form.resources.GetObject("icon05XP.Image") );// 赤
          imagelist.Images.Add( "FileSelected" , (Image)form.resources.GetObject("icon002.Image") );  // 黒
          imagelist.Images.Add( "MyCon"        , (Image)form.resources.GetObject("mycon0.Image") );
        }
        else {
          imagelist.Images.Add( "FolderNew"    , (Image)form.resources.GetObject("icon06XP.Image") );  // 黄XP
          imagelist.Images.Add( "Folder"       , (Image)form.resources.GetObject("icon03XP.Image") );  // 灰XP
          imagelist.Images.Add( "FolderRemoved", (Image)form.resources.GetObject("icon07XP.Image") );  // 灰X-XP
          imagelist.Images.Add( "Hd"           , (Image)form.resources.GetObject("hd0.Image")      );  // HD
          imagelist.Images.Add( "HdNew"        , (Image)form.resources.GetObject("hdnew0.Image")   );  // HDNEW
          imagelist.Images.Add( "File"         , (Image)form.resources.GetObject("icon001.Image")  );  // 白XP
          imagelist.Images.Add( "FileRemoved"  , (Image)form.resources.GetObject("icon000.Image")  );  // 白X-XP
          imagelist.Images.Add( "unKnown"      , (Image)form.resources.GetObject("unknown0.Image") );  // 白?XP
          imagelist.Images.Add( "FolderOpened" , (Image)form.resources.GetObject("icon04XP.Image") );  // 青XP
          imagelist.Images.Add( "FolderSelected",(Image)form.resources.GetObject("icon05XP.Image") );  // 赤XP
          imagelist.Images.Add( "FileSelected" , (Image)form.resources.GetObject("icon002.Image") );   // 黒
          imagelist.Images.Add( "MyCon"        , (Image)form.resources.GetObject("mycon0XP.Image") );
        }
      }
      catch( System.Exception ){}
    }

    // =============
    // CreateTreeView();
    //   GetImageFiles
    // =============
    private void GetImageFiles()
    {
      // Rebuilt on each call. The list starts with the Susie plugin extensions and then has the
      // built-in GDI+ formats appended.
      imageFiles = new List<string>();
      Susie susie = new Susie();
      // The filter alternates description and pattern fields separated by '|'. For example
      // "JPEG|*.jpg;*.jpeg|PI|*.pi" splits into four parts, and only the odd indices 1 and 3 are
      // read as patterns.
      string s = susie.Filter;
      if( !string.IsNullOrEmpty( s ) ){
        string[] tmpFilter = s.Split( '|' );
        for( int i = 1; i < tmpFilter.Length; i+=2 ){
          // Patterns mentioning zip or lzh are left out, so archives are not treated as pictures.
          if( !tmpFilter[i].ToLower().Contains( "zip" ) && !tmpFilter[i].ToLower().Contains( "lzh" ) ){
            string[] tmpExt;
            // The test looks at the whole filter string. A pattern with no ';' still yields a
            // single element when split, so the result matches the else branch.
            if( s.Contains( ";" ) ){
              tmpExt = tmpFilter[i].Split( ';' );
            }
            else {
              tmpExt = new string[] { tmpFilter[i] };
            }

            for( int j = 0; j < tmpExt.Length; j++ ){
              // Keeps the text after the last '.'; with no '.', LastIndexOf gives -1, so the whole
              // pattern is kept. For example "*.JPG" becomes "jpg".
              string ext = tmpExt[j].Substring( tmpExt[j].LastIndexOf('.')+1 );
              imageFiles.Add( ext.ToLower() );
            }
          }
        }
      }
      // Each built-in extension is appended only if the plugins did not supply it, so these
      // entries are not duplicated. Duplicates among the plugin extensions themselves are kept.
      if( !imageFiles.Contains( "png" ) ){
        imageFiles.Add( "png" );
      }
      if( !imageFiles.Contains( "bmp" ) ){
        imageFiles.Add( "bmp" );
      }
      if( !imageFiles.Contains( "jpeg" ) ){
        imageFiles.Add( "jpeg" );
      }
      if( !imageFiles.Contains( "jpg" ) ){
        imageFiles.Add( "jpg" );
      }
      if( !imageFiles.Contains( "gif" ) ){
        imageFiles.Add( "gif" );
      }
      if( !imageFiles.Contains( "tif" ) ){
        imageFiles.Add( "tif" );
      }
      if( !imageFiles.Contains( "tiff" ) ){
        imageFiles.Add( "tiff" );
      }
      if( !imageFiles.Contains( "exif" ) ){
        imageFiles.Add( "exif" );
      }
      if( !imageFiles.Contains( "ico" ) ){
        imageFiles.Add( "ico" );
      }
      if( !imageFiles.Contains( "emf" ) ){
        imageFiles.Add( "emf" );
      }
      if( !imageFiles.Contains( "wmf" ) ){
        imageFiles.Add( "wmf" );
      }
    }

    private void treeView1_NodeMouseClick( object sender, TreeNodeMouseClickEventArgs e )
    {
      // Nodes with empty text are ignored entirely.
      if( e.Node.Text.Equals( string.Empty ) ){
        return;
      }
      Form1 form = (Form1)this.myForm;

      // Both the control's SelectedNode and the private selectedNode are set, and the list view's
      // selection is cleared, so later menu commands act on this node.
      SelectedNode = e.Node;
      SetSelection( e.Node );
      form.listView1.SetSelectedItem( null );

      // フォルダ|ファイル名ノード選択時、右クリックメニュー作成
      // Made popup menu when the right mouse button is clicked.
      bool can_update = true;
      // With nodestyle 0 the root is the synthetic "Files(n)" node rather than a folder, so the
      // menu is built with can_update false for it.
      if( Form1.nodestyle == 0 ){
        can_update = ( e.Node.Text == GetRootNodeTitle() ) ? false : can_update;
      }

      // The menu is rebuilt for every click; SetTreeviewMenu gets the button to decide whether to
      // show it.
      form.SetTreeviewMenu( can_update, e.Node, e.Button );
    }

    // =================
    //  ノードのダブルクリックにより
    //  表示更新やファイルの起動を行う
    //  To update folder and/or to load file when a node was double clicked.
    //
    //  tvw <- treeView1_NodeMouseDoubleClick()
    // =================
    private void treeView1_NodeMouseDoubleClick( object sender, TreeNodeMouseClickEventArgs e )
    {
      // DropFilesOnTree sets skipchange for its whole run, so a double-click during a drop is
      // ignored.
      if( Form1.skipchange ){
        return;
      }
      // SelectedItemPath returns rootnodetitle for the root under nodestyle 0, which ActivateItem
      // maps to Form1.searchDir. For any other node it also records the node in selectedNode.
      ActivateItem( true, true, SelectedItemPath( e.Node ) );
    }

    // ラベルを編集可能にする前にトリガされる
    // Triggered before starting edit mode
    private void treeView1_BeforeLabelEdit( object sender, NodeLabelEditEventArgs e )
    {
      // Label editing is allowed only in searchmode 1; in every other mode the edit box never
      // opens.
      if( Form1.searchmode != 1 ){
        e.CancelEdit = true;
        return;
      }
      Form1 form = (Form1)this.myForm;
      form.削除DToolStripMenuItem.ShortcutKeys = Keys.None; // Deleteキー操作をListViewへ受け渡す
    }

    // ラベルの編集が終了するとトリガされる
    // Triggered after label editing is complete
    private void treeView1_AfterLabelEdit( object sender, NodeLabelEditEventArgs e )
    {
      Form1 form = (Form1)this.myForm;
      // Restored before any check, so the Delete shortcut comes back whether the edit is
      // committed, refused or cancelled.
      form.削除DToolStripMenuItem.ShortcutKeys = Keys.Delete; // Deleteキー操作を戻す

      // Escキー操作を検出するための処理
      if( e.Label != null ){
        // WinForms passes a null Label when the edit is cancelled or the text is unchanged, and
        // then no validation or rename runs.
        EndLabelEdit( e );
      }
    }

    // Drag&Dropの一部 DoDragDrop()の設定
    // Executes drag&drop for treeView1;
    //   DoDragDrop()
    private void treeView1_ItemDrag( object sender, ItemDragEventArgs e )
    {
      // A drag already running ignores it (see listView1_ItemDrag).
      if( Form1.dragsrc != 0 ) return;
      // The dragged item of a TreeView ItemDrag is the TreeNode under the mouse.
      StartDrag( (TreeNode) e.Item );
    }

    // Drag&Dropの一部 タスクバー上    Drop処理 drop handler
    private void treeView1_DragOver( object sender, DragEventArgs e )
    {
      OnDragging( e );
    }

    // Drag&Dropの一部 タスクバー)
    private void treeView1_DragEnter( object sender, DragEventArgs e )
    {
      // A nonzero dragsrc means this application started the drag (1 from the tree, 2 from the
      // list view). The list view's drag image is erased, the end position is reset and a Graphics
      // for this window is taken, so OnDragging draws the image here.
      if( Form1.dragsrc != 0 ){
        Form1 form = (Form1)this.myForm;
        form.listView1.EraseDragImage();
        Form1.dragEndPos = this.PointToClient( new Point( e.X, e.Y ) );
        Form1.dragGfx = Graphics.FromHwnd( this.Handle );
      }
      else {
        // A drag coming from outside has no source folder, so the same-folder checks in OnDragging
        // and DropFilesOnTree never match it.
        Form1.dragsrcDir = string.Empty;
      }
      Form1.dragEnter = true; // DragOver()へ制御移行のためのフラグ

      OnDragging( e );
    }

    // Drag&Dropの一部 Drag カーソルの外観を制御
    // Specifies whether drag cursor;
    //   called from DoDragDrop()
    private void treeView1_GiveFeedback( object sender, GiveFeedbackEventArgs e )
    {
      // Only the drag source gets this event. The arrow cursor appears only when the effect
      // includes Move; Copy alone or None shows the No cursor.
      if( ( e.Effect & DragDropEffects.Move ) == DragDropEffects.Move ){
        Cursor.Current = System.Windows.Forms.Cursors.Default;
      }
      else {
        Cursor.Current = System.Windows.Forms.Cursors.No;
      }
    }

    // Drag&Dropの一部 Drop処理 dataobject dropped
    private void treeView1_DragDrop( object sender, DragEventArgs e )
    {
      OnDnd( e );
    }

    // Drag&Dropの一部 Dragが作動しなくなったらここへ
    // Enter Drag donor's node (ListView1) into treeView1's node.
    // Under Mono a drag from this tree keeps its selection: Mono's TreeView goes on handling the
    // mouse moves of that drag and fails on an empty selection.
    private void treeView1_DragLeave( object sender, EventArgs e )
    {
        // Only an in-application drag has a drawn image to erase.
        if( Form1.dragsrc != 0 ){
          EraseDragImage();
        }
        // On Windows the selection is always cleared when the drag leaves; elsewhere it is cleared
        // unless the drag came from this tree.
        if( Form1.dragsrc != 1 || Environment.OSVersion.Platform == PlatformID.Win32NT ){
          SelectedNode = null;
        }
    }

    // Drag&Dropの一部 QueryContinueDragId  DoDragDrop() ループ中に呼ばれる
    // Called during DoDragDrop()
    private void treeView1_QueryContinueDrag( object sender, QueryContinueDragEventArgs e )
    {
      // The cast succeeds or throws, so tvw is never null past it.
      TreeView tvw = (TreeView)sender;
      if( tvw != null ){
        Form form = tvw.FindForm();
        // The mouse position, shifted by the working-area origin recorded in StartDrag, is
        // compared with the form's desktop bounds. The branch runs only while the pointer is
        // outside the window.
        if( Control.MousePosition.X - Form1.offSet.X < form.DesktopBounds.Left
         || Control.MousePosition.X - Form1.offSet.X > form.DesktopBounds.Right
         || Control.MousePosition.Y - Form1.offSet.Y < form.DesktopBounds.Top
         || Control.MousePosition.Y - Form1.offSet.Y > form.DesktopBounds.Bottom ){
          // Outside the window, a drag is cancelled unless searchmode is 1.
          if( Form1.searchmode != 1 ){
            e.Action = DragAction.Cancel;
          }
          // For a drop outside the window in copy mode (moveFile 0), the shared draglist is
          // cleared and the target handles the copy. In move mode, dragout is set and timer3 is
          // armed with timermode3 1 and a 2000 ms interval for the follow-up.
          if( e.Action == DragAction.Drop ){
            if( Form1.moveFile == 0 ){
              Form1.draglist.Clear();
              return;
            }

            Form1.dragout = true;
            Form1.timermode3 = 1;
            Form1 mainForm = (Form1)this.myForm;
            mainForm.timer3.Interval = 2000;
            mainForm.timer3.Enabled = true;
          }
        }
      }
    }

// --------------------------- Tree Drag n Drop routines

    // =========
    //  拡張子から画像ファイルを判断し、IDをキーに表示を更新する
    //  To update a folder represented the ID of specified node.
    //
    //  tvw <- treeView1_NodeMouseDoubleClick()
    // =========
    public void ActivateItem( bool update, bool showlist, string itemname )
    {
      // May be null when no node has itemname as its key.
      Form1 form = (Form1)this.myForm;
      TreeNode this_id = GetItemId( itemname );

      // ルートノードの場合はForm1.searchDirを取り直す
      // Gets opening directory as rootnode if rootnode was selected.
      if( itemname.Equals( rootnodetitle ) ){
        // The root stands for searchDir. If that folder exists, the root is filled once (only
        // while it has no children), recorded as expanded and expanded on screen.
        string this_dir = Form1.searchDir;
        if( Directory.Exists( this_dir ) ){
          string title = GetNodeTitle( this_dir );
          if( this_id.Nodes.Count == 0 ){
            AppendFolderItems( 0, this_id, HasLeaf( this_dir ), this_dir, title);
          }
          if( IsExpand( Form1.filemode, rootnodetitle ) == false ){
            SetExpandList( Form1.filemode, rootnodetitle );
          }
          // GetDirectoryName gives the parent, e.g. "C:\data\pics" becomes "C:\data". For a drive
          // root such as "C:\" it returns null, which GetItemPath treats like an empty prefix.
          rootpath = Path.GetDirectoryName( this_dir );
          if( rootNode.IsExpanded == false ){
            rootNode.Expand();
          }

          // With update requested the root only reloads the list view for the current directory
          // and stops. Otherwise activation continues with searchDir as the item.
          if( update ){
            form.listView1.GetListItems( Form1.currentDir );
            return;
          }

          itemname = this_dir;
          this_id = GetItemId( itemname );
        }
        // The status and progress updates go through Invoke, so they are posted on the form's
        // thread.
        form.Invoke( form.demoDelegate2, new object[]{ 1, "Rootnode selected" } );
        form.Invoke( form.progDelegate, new object[]{ 1 } );
      }

      if( Directory.Exists( itemname ) ){
        // In searchmode 1 without a forced update, the list view decides whether the folder has
        // changed.
        if( Form1.searchmode == 1 && update == false ){
          update = form.listView1.IsUpdated( itemname );
        }
        // searchmode 2 always refreshes. Nodes are rebuilt (appendtree true) when the folder has
        // no children yet or is not in the expand list; otherwise ExpandFolderItem runs with
        // appendtree false, which only refreshes list data and does so only when showlist is set.
        if( Form1.searchmode == 2 || update ){
          if( this_id.Nodes.Count == 0 || IsExpand( Form1.filemode, itemname ) == false ){
            ExpandFolderItem( itemname, true, showlist );
          }
          else {
            ExpandFolderItem( itemname, false, showlist );
          }
          if( showlist ){
            form.Invoke( form.demoDelegate2, new object[]{ 1, "Wait a while..." } );
            form.listView1.ShowFileList( itemname );
            form.listView1.FollowShowList( itemname );
          }
        }
      }
      else if( File.Exists( itemname ) ){
        // A file node is shown through its parent folder's path and its own file name.
        TreeNode node = this_id.Parent;
        FileSelected( GetItemPath( node ), Path.GetFileName( itemname ) );
      }
      else {
        // A path that is neither a folder nor a file gives a status line and an error box.
        // org_lang 1 selects the English text.
        form.Invoke( form.demoDelegate2, new object[]{ 1, string.Format( "{0} not exist.", itemname ) } );

        string msg = ( Form1.org_lang == 1 ) ? string.Format( "{0} not exist.", itemname )
                                             : string.Format( "{0} は見つかりません。", itemname );
        System.Windows.Forms.MessageBox.Show( msg, ( Form1.org_lang == 1 ) ? "Error" : "エラー",
                                              System.Windows.Forms.MessageBoxButtons.OK,
                                              System.Windows.Forms.MessageBoxIcon.Hand );
      }
    }

    // =========
    //  表示モードの変更
    //  To change tree mode.
    //
    //  cmb <- comboBox5_SelectedIndexChanged()
    // =========
    public void ChangeView( bool update, long num )
    {
      // Rebuilds the tree with num as the root's file count and activates the root. For nodestyle
      // 0, GetItemPath(rootNode) returns the title itself because FullPath contains no separator.
      CreateFileTreeCtrl( num );
      ActivateItem( update, true, GetItemPath( rootNode ) );

      TreeNodeCollection nodes = rootNode.Nodes; // -----<ルート直下のフォルダ & ファイルを処理>
      // Nothing more happens when activation produced no children under the root.
      if( nodes.Count < 1 ){
        return;
      }
      if( rootNode.IsExpanded == false ){
        rootNode.Expand();
      }
      // Without update, only the root is expanded; with update, the recorded expanded folders are
      // reopened below it.
      if( update == false ){
        return;
      }

      ExpandTreeNode( update, rootNode );
    }

    // =============================
    // Get expanded-list from registry,
    // then Update all nodes below as stored in accordance with list.
    //   ReadExpanded()
    //   ReadExpanded2()
    //   ここから下層のみ実行
    //   ReadExpanded3()
    // =============================
    private void ExpandTreeNode( bool update, TreeNode this_id )
    {
      // Walks children depth-first, descending only into those whose paths are in the expand list
      // for the current file mode. A child's own children are created before the recursion reaches
      // them.
      TreeNodeCollection nodes = this_id.Nodes;
      foreach( TreeNode node in nodes ){
        string item_path = GetItemPath( node );
        if( expandlist[Form1.filemode].Contains( item_path ) ){
          // With update, nodes are rebuilt without touching the list view; otherwise ActivateItem
          // refreshes the folder without showing the list.
          if( update ){
            ExpandFolderItem( item_path, true, false );
          }
          else {
            ActivateItem( update, false, item_path );
          }
          ExpandTreeNode( update, node );
        }
      }
    }

    // =========
    //  表示モードの変更
    //  To change tree mode.
    //
    //  cmb <- comboBox5_SelectedIndexChanged()
    // =========
    public void RenameRootNode( long num )
    {
      // Looks the root up by its title, which is its key when nodestyle is 0. If no node has that
      // key, nothing changes.
      TreeNode node = GetItemId( rootnodetitle );
      if( node == null ){
        return;
      }
      string tmp = rootnodetitle;
      // Each branch also assigns rootnodetitle inside the expression; the result is the same
      // string either way.
      rootnodetitle = (Form1.org_lang == 1) ? rootnodetitle = string.Format( "Files({0})", num )
                                            : rootnodetitle = string.Format( "ファイル({0})", num );
      node.Text = rootnodetitle;
      // The key is renamed too, so GetItemId(rootnodetitle) keeps finding the root.
      node.Name = rootnodetitle;
      // The expand-list entry moves from the old title to the new one and is inserted at the
      // front.
      RemoveExpandList( Form1.filemode, tmp );
      SetExpandList( Form1.filemode, rootnodetitle );
    }

    // =============
    // CreateTreeView();
    //   MakeTree();
    // =============
    /// <summary>
    /// 画面左に表示されているツリーをクリアします
    /// いわゆる初期化
    /// </summary>
    public void CreateFileTreeCtrl( long num )
    {
      Form1 form = (Form1)this.myForm;

      // Clears all nodes and the list view items before building the new root.
      Nodes.Clear();
      form.listView1.Items.Clear();
      rootnodetitle = ( Form1.org_lang == 1 ) ? string.Format( "Files({0})", num )
                                              : string.Format( "ファイル({0})", num );

      // nodestyle 0 uses the synthetic title as the root's path; otherwise the search directory is
      // the root.
      rootpath = ( Form1.nodestyle == 0 ) ? rootnodetitle : Form1.searchDir;
      // An empty search directory leaves the tree empty and returns before ImageList, rootNode and
      // the selection are assigned.
      if( rootpath == string.Empty ){ // このディレクトリが無い場合は登録しない
        return;
      }
      ImageList = imagelist;

      // With nodestyle 1 the root shows only the last segment, e.g. "pics" for "C:\data\pics",
      // while a drive such as "C:\" is shown whole.
      string title = ( Form1.nodestyle == 0 ) ? rootnodetitle : GetNodeTitle( rootpath );
      bool has_leaf = ( Form1.nodestyle == 0 ) ? true : HasLeaf( rootpath );
      int image_num;
      int selected_image_num;
      // Image indices follow the order in CreateImageList. 11 is MyCon; a path ending in "\" is a
      // drive (3 with files, 4 without); any other folder gets 1 with files or 0 without.
      if( rootpath.Equals( rootnodetitle ) ){
        image_num = selected_image_num = 11; // rendered in "Files(n)".
      }
      else if( rootpath.EndsWith( "\\" ) ){
        if( has_leaf ){
          image_num = selected_image_num = 3; // Hd
        }
        else {
          image_num = selected_image_num = 4; // HdNew
        }
      }
      else if( has_leaf ){
        image_num = selected_image_num = 1; // Folder
      }
      else {
        image_num = selected_image_num = 0; // FolderNew
      }

      // The key is rootpath (the title or searchDir) and the text is the title, so GetItemId finds
      // the root by that key.
      rootNode = Nodes.Add( rootpath, title );
      rootNode.ImageIndex = image_num;
      rootNode.SelectedImageIndex = selected_image_num;

      // From here on rootpath is the prefix GetItemPath adds. For example, with searchDir
      // "C:\data\pics" it becomes the parent, "C:\data" if GetParentDir returns that, and FullPath
      // "pics\2020" resolves to "C:\data\pics\2020". For drives and nodestyle 0 it is empty.
      if( rootpath.EndsWith( "\\" ) || ( Form1.nodestyle == 0 ) ){
        rootpath = "";
      }
      else {
        rootpath = form.GetParentDir( rootpath );
      }

      // A new tree has no selection, and the list view starts without a current folder.
      selectedNode = null;
      Form1.currentDir = string.Empty;
    }

    // ========
    // エクスプローラー風のノード表示用の文字作成
    //
    // 呼出先 CreateFileTreeCtrl()
    //        ExpandFolderItem()
    //        DropFilesOnTree()
    // ========
    public string GetNodeTitle( string m_dir )
    {
      Form1 form = (Form1)this.myForm;

      string this_title;
      // A drive path ending in "\" is used whole.
      if( m_dir.EndsWith( "\\" ) ){
        this_title = m_dir;
      }
      else {
        // Otherwise the parent folder, as returned by GetFolderWithSep, is cut off the front. If
        // that gives "C:\data\" for "C:\data\pics", the title is "pics".
        string parent_sep = form.GetFolderWithSep( form.GetParentDir( m_dir ) );
        this_title = m_dir.Substring( parent_sep.Length );
      }
      return this_title;
    }

    // ========
    // Checks if this folder has real file(s) or not.
    // ドライブ文字列取得できない場合は、現在のディレクトリに.net が自動的に補完する。
    // そのため現状ではドライブ文字列のみの場合、Directoryをそのまま返す。
    //
    // 呼出先 MakeTree() - 検索開始ディレクトリ設定時
    //        ExpandFolderItem()
    //        DropFilesOnTree()
    // ========
    public bool HasLeaf( string dirname )
    {
      Form1 form = (Form1)this.myForm;

      bool hasleaf = false;
      // Only a folder that is itself a key in the current mode's file list can have a leaf;
      // otherwise the result is false, even if deeper folders are keys.
      if( form.sortedFileList.ContainsKey( Form1.filemode, dirname ) ){
        string dirname_sep = form.GetFolderWithSep( dirname );
        string[] ownerfolder_keys = form.sortedFileList.GetKeys( Form1.filemode );
        List<string>[] listvalues = form.sortedFileList.GetValues( Form1.filemode );
        int index = form.sortedFileList.IndexOfKey( Form1.filemode, dirname );
        // The scan assumes keys under dirname follow it from its index, and stops at the first key
        // that neither equals nor contains dirname. A key like "C:\data2" merely contains
        // "C:\data", so it keeps the scan going without counting.
        for( int i = index; i < ownerfolder_keys.Length; i++ ){
          if( ownerfolder_keys[i].Equals( dirname ) == false &&
            ownerfolder_keys[i].Contains( dirname ) == false ){ break; }
          // The result is true as soon as the folder itself, or any key containing it plus
          // separator, has at least one file in its list.
          if( ownerfolder_keys[i].Equals( dirname ) ||
            ownerfolder_keys[i].Contains( dirname_sep ) ){
            if( listvalues[i].Count > 0 ){
              hasleaf = true;
              break;
            }
          }
        }
      }
      return hasleaf;
    }

    // ========
    // ファイルの新規作成
    // Executed when the new file was created.    
    //
    //   -> MakeMyFileSystemWatcher.filesystemwatcher1_Created_Deleted()
    // ========
    public void NewFile( string newFile )
    {
      Form1 form = (Form1)this.myForm;

      // ファイル作成先ディレクトリの検出と、無効な場合のエラーメッセージ
      string parent = form.GetParentDir( newFile );
      string datadir_sep = form.GetFolderWithSep( Form1.dataDir );
      if( parent.Equals( Form1.dataDir ) == false && parent.Contains( datadir_sep ) == false ){
        // 無効なディレクトリのため、とりあえずはキャンセルしている。
        // Currently cancel to invalid directory since FileSystemWatcher does't sense.
        return;
      }

      TreeNode parentId = GetItemId( parent );

      // フォルダと同じフォルダ名のファイル名を作成するとき
      // 拡張子をつけて登録した場合は先に登録されたフォルダは実行されないので、
      // エラーメッセージを出さない
      // 標準ではフォルダと同じ名前のファイルを作成するとFileSystemWatcherから削除通知は来ない。
      // しかし、ファイル名に拡張子をつけて作成した場合は、削除通知が来て
      // その直後に作成通知がくるようだ。
      // 従って前者だと、すでに同名ノードが存在することになるので、この先の作業はキャンセルする。
      // In case of deplication with folder's name, it isn't registered to the tree by executing NewFile(),
      // but the foloder is wiped out.
      // If deplicated filename with folder was created by adding an extention, 
      // folder name is also wiped, but filename isn't showed up. It trys to create that and a delete notice
      // was also sent, twice.
      // In standard case, filesystemwatecher dousn't occur wiped notice as adding extention, but if the folder
      // exists before adding extention, it send occur delete notice
      if( parentId != null && parentId.Nodes.ContainsKey( newFile ) ){
        return;
      }
      // Turns the full path into a name relative to its parent. "C:\data\a.txt" with parent
      // "C:\data" drops 8 characters plus the separator and gives "a.txt". With parent "C:\",
      // which already ends in the separator, only 3 characters are dropped.
      newFile = (parent.EndsWith( "\\" )) ? newFile.Substring( parent.Length ) : newFile.Substring( parent.Length+1 );

      List<string> itemList = new List<string>();
      itemList.Add( newFile );
      // The list map is updated first so that GetTotalFileSize below already counts the new file.
      form.listView1.AddFileListMap( parent, itemList );

      // ファイル名の登録
      long quantity = form.listView1.GetTotalFileSize( Form1.filemode );
      // The root is renamed only when the total actually changed.
      if( quantity != Form1.totalfiles[Form1.filemode] ){
        Form1.totalfiles[Form1.filemode] = quantity;
        RenameRootNode( quantity ); // Change rootnode's name as total nodes on treeview1
      }

      TreeNode newId = GetItemId( Path.Combine( parent, newFile ) );
      if( parentId != null ){
        // A parent not yet filled is expanded, which builds its nodes including the new one. If
        // the node already exists it only gets the File icon again; otherwise it is appended,
        // subject to the search filter.
        if( IsExpand( Form1.filemode, parent ) == false ){
          ExpandFolderItem( parent, true, true );
        }
        else if( newId != null ){
          SetFileImages( parentId, Path.Combine( parent, newFile ), newId );
        }
        else {
          bool is_hit = true;
          // In filemode 1, unless every file type is selected, the name must match the search.
          // searchexpress 0 uses the ordinary match, anything else the regular-expression match.
          if( Form1.filemode == 1 && form.IsAllFilesSelected() == false ){
            if( Form1.searchexpress == 0 ){
              is_hit = form.IsOrdinaryHit( newFile );
            }
            else {
              is_hit = form.IsRegularHit( newFile );
            }
          }
          if( is_hit ){
            AppendFileItems( parentId, Path.Combine( parent, newFile ), newFile );
          }
        }
        // The parent is passed as the destination folder, so it and its ancestors get icons that
        // reflect whether they now hold files.
        SetFolderImages( "", parent, "" );
      }

      // When the list view is showing the parent, the file is added there as an item of type 2,
      // the type used for files elsewhere in this class.
      if( parent.Equals( Form1.currentDir ) ){
        form.listView1.SetListMapItem( 2, parent, newFile );
        form.listView1.ShowItem( newFile );
      }
      // Any change to the file list enables this menu item.
      form.リスト保存SToolStripMenuItem.Enabled = true;
    }

    // ========
    // フォルダの新規作成
    // Executed when the new folder was created. 
    //
    // メニュー <- 新規作成NToolStripMenuItem_Click()
    // ========
    public void NewFolder()
    {
      Form1 form = (Form1)this.myForm;

      string msg;
      // The folder is created in the selected node, so there must be one.
      if( selectedNode == null ){
        msg = ( Form1.org_lang == 1 ) ? "Choose a directory." : "フォルダを作成するディレクトリを選んでください。";
        System.Windows.Forms.MessageBox.Show( msg, "",
                                              System.Windows.Forms.MessageBoxButtons.OK,
                                              System.Windows.Forms.MessageBoxIcon.Warning );
        return;
      }

      // Only folder and drive icons are accepted: 0, 1, 3, 4, 8 and 9. Removed folders (2) and any
      // file icon are refused.
      switch( selectedNode.ImageIndex ){
        case 1:  // Folder
        case 9:  // FolderSelected
        case 8:  // FolderOpened
        case 0:  // FolderNew
        case 3:  // Hd
        case 4:  // HdNew
          break;
        default:
          msg = (Form1.org_lang == 1) ? "Can't make a new folder here." : "ここにはフォルダを作成できません。";
          System.Windows.Forms.MessageBox.Show( msg, "",
                                                System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Warning );
          return;
      }

      // The file system watcher is stopped while the folder is created, and restarted at the end
      // with the current directory.
      Form1.newFolder = true; // ファイルシステム監視の一時停止
      form.Invoke( form.stopWatcherDelegate );

      string dir = SelectedItemPath( selectedNode );
      // The target is filled first if needed, and the list view is switched to it, so the new item
      // appears in the right folder.
      if( IsExpand( Form1.filemode, dir ) == false ){
        ExpandFolderItem( dir, true, true );
      }
      if( !Form1.currentDir.Equals( dir ) ){
        form.listView1.GetListItems( dir );
      }

      msg = ( Form1.org_lang == 1 ) ? "New Folder" : "新しいフォルダ";
      string newFolder = msg;
      string newPath;
      int i = 0;
      // Tries "New Folder", then "New Folder (1)", "New Folder (2)" and so on until a name is free
      // on disk; only existing directories count as taken.
      while( true ){
        newPath = Path.Combine( dir, newFolder );
        if( Directory.Exists( newPath ) == false ){ break; }
        i++;
        newFolder = string.Format( "{0} ({1})", msg, i );
      }
      List<string> itemList = new List<string>();
      DirectoryInfo directory = new DirectoryInfo( newPath );
      directory.Create();
      // The new folder gets an empty entry in the list map before it is shown as an item of type
      // 0, a folder without files.
      form.listView1.AddFileListMap( newPath, itemList );

      form.listView1.SetListMapItem( 0, dir, newFolder ); // itemの追加
      form.listView1.ShowItem( newFolder );

      // The last item in the list view is selected and its label editing is started, so the user
      // can type a name right away.
      int count = form.listView1.Items.Count;
      ListViewItem tmpItem = form.listView1.Items[count-1];
      tmpItem.Selected = true;

      form.listView1.BeginLabelEdit();

      // A tree node is added only if none exists yet. hasleaf false gives it the FolderNew icon.
      if( GetItemId( newPath ) == null ){
        AppendFolderItems( 0, selectedNode, false, newPath, newFolder );
      }

      Form1.newFolder = false; // ファイルシステム監視の再開
      form.Invoke( form.startWatcherDelegate, new object[]{ Form1.currentDir } );
      form.リスト保存SToolStripMenuItem.Enabled = true;
    }

    // ========
    // ファイル起動のトリガ部
    // To load the file.
    //
    //   メニュー <- mToolStripMenuItem_Click()
    // ========
    public void FileOpen()
    {
      Form1 form = (Form1)this.myForm;
      // Works on selectedNode, not on SelectedNode; LoadFile gets the folder and the name
      // separately.
      string sPath = GetItemPath( selectedNode );
      string sDir = Path.GetDirectoryName( sPath );
      string sName = Path.GetFileName( sPath );
      form.listView1.LoadFile( 0, sDir, sName );
    }

    // ========
    // ツリーから項目の削除
    // 
    //   -> MakeMyFileSystemWatcher.filesystemwatcher1_Created_Deleted()
    // ========
    public void RemoveFile( int flags )
    {
      Form1 form = (Form1)this.myForm;

      // Removal works only in searchmode 1, the same mode that allows label edits.
      if( Form1.searchmode != 1 ){
        return;
      }

      List<string> tmplist = new List<string>();
      string path = GetItemPath( selectedNode );
      // The synthetic root under nodestyle 0 cannot be removed.
      if( (Form1.nodestyle == 0) && path.Equals( rootnodetitle ) ){
        return;
      }
      else if( path.Equals( Form1.searchDir ) ){
        tmplist.Add( path );
      }
      else {
        tmplist.Add( form.GetParentDir( path ) );
      }
      tmplist.Add( path );

      // The watcher is stopped before the shell operation so the removal is handled through
      // DeleteFile below.
      form.Invoke( form.stopWatcherDelegate );

      // ごみ箱の有無 (flags 0 recycles, as in FileList.RemoveFile)
      bool hasTrash = ( flags == 0 ) ? true : false;
      if( hasTrash ){
        shell = new ShellFileOperation.ShellFileOperation();
        // Operation 2 is given the path followed by a NUL, and empty destination and source
        // folders.
        shell.Operation( this.Handle, 2, path + "\0", "", "" );
      }

      // DeleteFile receives the owner and the item, plus whether the recycle bin was used.
      form.listView1.DeleteFile( tmplist, hasTrash );
    }

// ------------------------- ツリー関連のラベル編集あれこれ

    // =============
    // Drag&Dropの一部 Initiates the Drag
    // Specifies treeNode to ready for carry and do drag&drop.
    // 
    // Calls from treeView1_ItemDrag()
    // =============
    private void StartDrag( TreeNode node )
    {
      // The dragged node becomes the control's selection, so OnDragging compares later nodes
      // against it.
      SelectedNode = node;

      Rectangle workingRect = SystemInformation.WorkingArea;
      // The working-area origin is stored so that QueryContinueDrag can compare the mouse with the
      // form's bounds.
      Form1.offSet = workingRect.Location;

      List<string> draglist = new List<string>();
      string path = GetItemPath( node );
      // Only an existing path is dragged; a vanished one gives a message and no drag.
      if( File.Exists( path ) || Directory.Exists( path ) ){
        draglist.Add( path );
      }
      else {
        string msg = ( Form1.org_lang == 1 ) ? string.Format( "{0} not exist!", path )
                                             : string.Format( "{0} は見つかりません。", path );
        System.Windows.Forms.MessageBox.Show( msg );
        return;
      }

      // Form1.Draggingがtrueの場合 ドラッグデータの作成と、ドラッグアンドドロップ操作の開始
      Form1 form = (Form1)this.myForm;
      Form1.startDrag = true; // DragOver()へ制御移行のフラグ
      // dragsrc 1 marks a drag from the tree, and dragsrcDir is the folder it comes from; both are
      // reset after DoDragDrop returns.
      Form1.dragsrc = 1;  // src.TreeView
      Form1.dragsrcDir = form.GetParentDir( draglist[0] );

      Form1.draglist = draglist;
      string[] filenames = new string[draglist.Count];
      for( int i = 0; i < draglist.Count; i++ ){
        filenames[i] = draglist[i];
      }
      // The FileDrop format lets other applications accept the drop as an ordinary file list.
      DataObject dataObj = new DataObject( DataFormats.FileDrop, filenames );

      Image[] dragimg = new Image[1];
      // The drag image is built from the node's own icon and text, with the rectangle widened by
      // Indent to leave room for the icon.
      dragimg[0] = imagelist.Images[node.ImageIndex];
      string[] dragtitle = new string[1];
      dragtitle[0] = node.Text;
      Rectangle[] dragrect = new Rectangle[1];
          dragrect[0] = new Rectangle( node.Bounds.Left, node.Bounds.Top, node.Bounds.Width+Indent, node.Bounds.Height );
      form.SetDragImage( dragimg, dragrect, dragtitle, Indent, Font );

      // dragXmin keeps the image at the same horizontal offset from the cursor as the node's left
      // edge had when the drag began.
      Form1.dragGfx = Graphics.FromHwnd( this.Handle );
      dragPos = this.PointToClient( Control.MousePosition );
      Form1.dragEndPos = dragPos;
      Form1.dragXmin = dragPos.X - node.Bounds.Left;
      Form1.dragYmin = 0;

      // DoDragDrop blocks until the drop or cancel. Everything after it runs once the drag has
      // ended: the drag state is reset, both drawn images are erased, and the shared bitmap and
      // Graphics are disposed.
      DoDragDrop( dataObj, DragDropEffects.All );
      Form1.dragsrc = 0;
      EraseDragImage();
      form.listView1.EraseDragImage();

      Form1.dragBmp.Dispose();
      Form1.dragGfx.Dispose();
    }

    // =============
    // Drag&Dropの一部
    // Executed in drag routine; called from OnDragging() and EraseDragImage().
    //
    // Clear a previous draging-image drawed on the screen (called from OnDragging, etc).
    //
    // 呼出元              tvw.DragOver()
    //                   StartDrag()
    //                    OnDragging()-EraseDragImage()
    //                   tvw.Leave()
    // =============
    public void EraseDragImage()
    {
      // Covers the image drawn at dragPos, which OnDragging places 10 pixels lower, with a 3-pixel
      // margin. For dragPos (100,50), dragXmin 20, dragYmin 0 and an 80x16 bitmap, the rectangle
      // is (77,57,86,22) around the drawn area (80,60,80,16).
      Rectangle rc = new Rectangle( dragPos.X-Form1.dragXmin-3, dragPos.Y-Form1.dragYmin+7,
                                    Form1.dragBmp.Width+6, Form1.dragBmp.Height+6 );
      this.Invalidate( rc );
    }

    // =============
    // Drag&Dropの一部 Drop
    // 
    // TreeView1 (Form1.dragsrc == 1) 内でのDrag移動処理部で制御。
    // TreeView1 (Form1.dragsrc == 1) と ListView1 (Form1.dragsrc == 2) の間もここで継続処理。
    // TreeView1 (Form1.dragsrc == 0) へ他からのDrag移動処理は、DropFilesOnTree() で、
    // TreeView1 (Form1.dragsrc == 1) から TreeView1 (Form1.dragsrc == 0) of other app.へのDrag移動処理は DragOut() で制御。
    // 
    // StartDrag() <- treeView1_ItemDrag() <- tvw.ItemDrag()
    // StartDrag() <- listView1_MouseMove() <- listView1.MouseMove()
    // DoDragDrop -  OnDragging() - treeView1_DragOver() <- tvw.DragOver()
    //                                                  <- tvw.DragEnter()
    //                                                  <- timer3.Tick()
    //            -  OnDnd() -  treeView1_DragDrop() <- tvw.DragDrop()
    //                                              <- listView1_DragDrop() <- listView1.DragDrop();
    //            -  OnTimer2() <- timer2.Tick();
    // OnTimer3() <- timer3.Tick();
    // 
    // 呼出元   : treeView1_DragOver() <- tvw.DragOver()   <----+
    //           treeView1_DragEnter() <- tvw.DragEnter()     |
    //           OnTimer3()            <- timer3.Tick()  -----+
    // 呼出したもの : EraseDragImage(), tvw.DoDragDrop()
    // =============
    private void OnDragging( DragEventArgs e )
    {
      Form1 form = (Form1)this.myForm;

      // 初回のStartDragまたはEnter、ListView(Form1.dragsrc=2) -> tvw(Form1.dragsrc=0)
      // 複数回呼出されないように制御 ---------------------------
      if( Form1.startDrag || Form1.dragEnter ){
        // This runs once per drag start or entry. The effect is fixed, the watcher is stopped
        // (DropFilesOnTree restarts it) and both flags are cleared.
        dndEffect = form.GetDndEffects( e );
        form.Invoke( form.stopWatcherDelegate );
        Form1.startDrag = false;
        Form1.dragEnter = false;
      }
      dragPos = this.PointToClient( new Point( e.X,e.Y ) );

      // カーソルがアイテムにあっているかの検証 -----------------
      TreeNode this_id = GetNodeAt( dragPos );
      // Over empty space, a move out of searchDir is refused. Otherwise the drop target becomes
      // the searchDir node.
      if( this_id == null ){
        if( Form1.moveFile == 1 && Form1.dragsrcDir.Equals( Form1.searchDir ) ){
          e.Effect = DragDropEffects.None; // Drop不能のカーソル形にする
        }
        else {
          e.Effect = dndEffect;
          SelectedNode = GetItemId( Form1.searchDir ); // 検索開始ディレクトリを選択して
        }
      }
      else {
        this.Focus();

        // ドロップ地点のノードが異なる場合にのみ実行
        if( (System.Object)this_id != (System.Object)SelectedNode ){
          bool dragok = true;
          SelectedNode = this_id;
          // The root, and in move mode the folder the items came from, are refused. So is any node
          // whose path is not an existing directory, including file nodes and removed folders.
          if( this_id.Text.Equals( GetRootNodeTitle() ) ||
            (Form1.moveFile == 1 && GetItemPath( this_id ).Equals( Form1.dragsrcDir ))
          ){
            SelectedNode = null; // カーソルはDrop不能の形にする
            dragok = false;
          }
          else if( Directory.Exists( GetItemPath( this_id ) ) == false ){
            SelectedNode = null; // カーソルはDrop不能の形にする
            dragok = false;
          }
          // Under Mono a drag from this tree keeps a selection (see treeView1_DragLeave): the
          // refused node stays selected.
          if( dragok == false && Form1.dragsrc == 1 && Environment.OSVersion.Platform != PlatformID.Win32NT ){
            SelectedNode = this_id;
          }
          if( dragok ){
            e.Effect = dndEffect;
          }
          else {
            e.Effect = DragDropEffects.None; // Drop不能のカーソル形にする
          }
        }
      }

      // タスクバートレイの利用などでツリー内を超えた地点にドラッグが移行した場合
      // ここより下は、ドラッグデータが作られないので無視
      if( Form1.dragsrc == 0 ){
        return;
      }

      // ドラッグ画像の消去と表示 -------------------------------
      if( Math.Abs( dragPos.X - Form1.dragEndPos.X ) < 3 ){
        if( Math.Abs( dragPos.Y - Form1.dragEndPos.Y ) < 3 ){
          return;
        }
      }

      // ドラッグ画像背後にtvwアイテムがある場合はtvwを更新。なければ消去のみ
      // Examine each coordinate of drag-image and update treeView1/ListView1's background.
      // Think lower load rather updating both tree and list.
      bool itemOnImage = false;
      // The image area is sampled every 10 pixels to learn whether any node lies under it; the
      // first hit ends both loops.
      for( int i = 0; i < Form1.dragBmp.Width;i+=10 ){
        for( int j = 0; j < Form1.dragBmp.Height;j+=10 ){
          this_id = GetNodeAt( dragPos.X-Form1.dragXmin+i, dragPos.Y-Form1.dragYmin+10+j );
          if( this_id != null ){
            itemOnImage = true;
            break;
          }
        }
        if( itemOnImage ){ break; }
      }
      System.Drawing.Rectangle dragRect = new Rectangle( Form1.dragEndPos.X-Form1.dragXmin, Form1.dragEndPos.Y-Form1.dragYmin+10,
                                                         Form1.dragBmp.Width, Form1.dragBmp.Height );
      // With nodes beneath, the old area is invalidated and repainted at once; otherwise it is
      // just filled with the background colour.
      if( itemOnImage ){
        this.Invalidate( dragRect ); // dragRect 領域無効化
        this.Update();
      }
      else {
        Form1.dragGfx.FillRectangle( new SolidBrush( this.BackColor ), dragRect );
      }

      // The new position becomes the area to clear on the next move.
      Form1.dragEndPos = dragPos;

      ColorMatrix cm = new ColorMatrix();
      cm.Matrix00 = 1; // Red scale factor
      cm.Matrix11 = 1; // Green scale factor
      cm.Matrix22 = 1; // Blue scale factor
      cm.Matrix33 = 0.7f; // alpha(透明度)
      // The colour matrix keeps the colours and scales alpha to 0.7, so the image is drawn
      // translucent.
      ImageAttributes ia = new ImageAttributes();
      ia.SetColorMatrix( cm );
      Form1.dragGfx.DrawImage( Form1.dragBmp, new Rectangle( dragPos.X-Form1.dragXmin, dragPos.Y-Form1.dragYmin+10,
                               Form1.dragBmp.Width, Form1.dragBmp.Height ),
                               0, 0, Form1.dragBmp.Width, Form1.dragBmp.Height,
                               GraphicsUnit.Pixel, ia );

      // The number of selected files is drawn at the image's middle only in LargeIcon or Tile
      // view, and only when more than one file is selected.
      if( form.listView1.View == View.LargeIcon || form.listView1.View == View.Tile ){
        if( Form1.selCollection > 1 ){
          // ドラッグ選択時の ファイルの数を半透明イメージ画像の上に描く
          // Display number of selected file considering translucent.
          Form1.dragGfx.DrawString( Form1.selCollection.ToString(),
                                    new Font( form.listView1.Font.FontFamily, 14, FontStyle.Bold ),
                                    new SolidBrush( Color.Black ),
                                    dragPos.X - Form1.dragXmin + (int)(Form1.dragBmp.Width/2),
                                    dragPos.Y - Form1.dragYmin + (int)(Form1.dragBmp.Height/2) );
        }
      }

      // DoEvents lets the invalidated areas repaint while the drag loop is running.
      System.Windows.Forms.Application.DoEvents();
    }

    // -------------------------
    // Drag&Dropの一部 Drop
    // Called from DragDrop().
    // -------------------------
    private void OnDnd( DragEventArgs e )
    {
      // The drop point is converted to client coordinates to find the target node.
      Point client_pos = this.PointToClient( new Point( e.X, e.Y ) );
      TreeNode this_id = GetNodeAt( client_pos );

      if( this_id != null ){
        SelectedNode = this_id;
        string this_dir = GetItemPath( this_id );
        // A drop on the root node is refused with a message.
        if( this_id.Text == GetRootNodeTitle() ){
          string msg = ( Form1.org_lang == 1 ) ? "Can't move file(s) and/or folder(s) on the root node\nDrop it (or them) on an existing destination folder."
                                               : "ルートノードにはファイル（and/or フォルダ）を移動できません。\n実在するフォルダにドロップして下さい。";
          System.Windows.Forms.MessageBox.Show( msg, ( Form1.org_lang == 1 ) ? "Error" : "エラー",
                                                System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Hand );
          return;
        }

        // A drop on a file node moves to its parent folder when that folder exists. A node with
        // the removed-folder icon (2) is kept, and DropFilesOnTree then refuses it.
        if( Directory.Exists( this_dir ) == false && this_id.ImageIndex != 2 ){  // 検索対象ディレクトリが不在マークでない時
          TreeNode parent_id = this_id.Parent;
          this_dir = GetItemPath( parent_id );
          if( Directory.Exists( this_dir ) ){
            this_id = parent_id;
          }
        }
      }

      else {
        // A drop on empty space targets searchDir, but only while its node is expanded.
        this_id = GetItemId( Form1.searchDir );
        if( this_id.IsExpanded == false ){
          string msg = ( Form1.org_lang == 1 ) ? "Can't move file(s) and/or folder(s) here\nNo destination directory is specified."
                                               : "ここにはファイル（and/or フォルダ）を移動できません。\n移動先のディレクトリが不明です。";
          System.Windows.Forms.MessageBox.Show( msg, ( Form1.org_lang == 1 ) ? "Error" : "エラー",
                                                System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Hand );
          return;
        }
      }

      List<string> filenames = new List<string>(); // IDataObject を Listにマッピングする
      // The List<string> format is checked first (the inline comment links it to the list view);
      // otherwise a FileDrop string array is copied into the list.
      if( e.Data.GetDataPresent( "System.Collections.Generic.List<string>", false ) ){
        filenames = (List<string>)e.Data.GetData( "System.Collections.Generic.List<string>", false );
      } // ListView1へのDropによる移動指示ならばtrue
      else if( e.Data.GetDataPresent( DataFormats.FileDrop, false ) ){
        string[] tmp_names = (string[])e.Data.GetData( DataFormats.FileDrop );
        for( int i = 0; i < tmp_names.Length; i++ ){
          filenames.Add( tmp_names[i] );
        }
      }

      if( filenames.Count > 0 ){
        // SetSelection makes the target node the selectedNode that DropFilesOnTree reads.
        if( dndEffect == System.Windows.Forms.DragDropEffects.Copy ||
            dndEffect == System.Windows.Forms.DragDropEffects.Move ){
          SetSelection( this_id );
          DropFilesOnTree( filenames ); // Dropによる移動&コピー
      } }
    }

    // -------------------------
    // Drag&Droppの一部
    // Executed in drag routine; called from OnDnd().
    // Copied node to tree (dstnode, rename there),
    // add a copied node to filelist (dstdir, rename, pass otherwise)
    // Compress folders nicely as required ( aka. 'HasLeaf' check )
    //
    // 移動&コピー本体　& ドラッグキャンセル時：反映処理 
    // エクスプローラウィンドウ -> ツリービューへのドラッグ
    //   ListView1            -> ListView1
    //   ListView1 &&ツリービュー ->            TreeView1
    //   ツリービュー          -> ListView1 -> TreeView1 ドラッグ - ドラッグキャンセル時、呼出
    // -------------------------
    public void DropFilesOnTree( List<string> filenames )
    {
      Form1 form = (Form1)this.myForm;

      // skipchange stays true until the end of this method, so double-clicks are ignored
      // meanwhile.
      Form1.skipchange = true; // 同じく、リスト部分の重複OFF

      // ドラッグ中は新規作成を禁止する
      form.新規作成NToolStripMenuItem.Enabled = false;

      // selectedNode ノードの選択とラベルの編集処理
      string dstdir = SelectedItemPath( selectedNode );
      string msg;
      // A target shown as removed, or no longer on disk, is refused. The drag state and skipchange
      // are reset and the watcher is restarted before returning.
      if( (selectedNode.ImageIndex == 2) || (Directory.Exists( dstdir )==false) ){ // Folder不在ならキャンセル
        msg = ( Form1.org_lang == 1 ) ? string.Format( "Can't move because {0} not exist.", dstdir )
                                      : string.Format( "{0} は見つからないため移動できません。", dstdir );
        System.Windows.Forms.MessageBox.Show( msg, ( Form1.org_lang == 1 ) ? "Error" : "エラー",
                                              System.Windows.Forms.MessageBoxButtons.OK,
                                              System.Windows.Forms.MessageBoxIcon.Hand );
        Form1.dragsrc = 0;
        Form1.dragsrcDir = string.Empty;
        Form1.skipchange = false;
        form.Invoke( form.startWatcherDelegate, new object[]{ Form1.currentDir } );
        return;
      }

      List<string> itemlist = new List<string>();
      List<string> deletelist = new List<string>();
      int imgnum, result;
      int i, j;
      // j counts the files added and qty_folder the folders; their sum decides whether the summary
      // steps below run.
      int qty_folder = j = 0;

      bool addable;
      string nodetitle;
      string parent = string.Empty;
      string dstpath;

      // 送り先がファイルリストになかったら、
      // この地点で送り先の親ディレクトリを呼びだしてリストを作成しておく
      // if new folder wasn't existing in filelist, 
      // register at this point for using from new folder.
      // The target folder gets an entry in the file list first, so that nodes added below find a
      // list to update.
      if( form.sortedFileList.ContainsKey( Form1.filemode, dstdir ) == false ){
        form.sortedFileList.Add( Form1.filemode, dstdir, new List<string>() );
      }
      // The destination's nodes are built without showing the list, so that nodes for dropped
      // items have a parent.
      if( IsExpand( Form1.filemode, dstdir ) == false ){
        ActivateItem( false, false, dstdir );
      }

      Cursor.Current = Cursors.WaitCursor;
      for( i = 0; i < filenames.Count; i++ ){
        string src = filenames[i];

        string srcdir = string.Empty;
        imgnum = 0;
        if( Directory.Exists( src ) ){
          srcdir = form.GetFolderWithSep( src );
          imgnum = 1;
        }
        // parent holds the source folder of the current item. After the loop it keeps the value of
        // the last item processed, which the summary steps use.
        parent = form.GetParentDir( src );

        nodetitle = GetNodeTitle( src );
        dstpath = Path.Combine( dstdir, nodetitle );

        // A folder cannot go into itself or into one of its own subfolders. For example, source
        // "C:\a" with target "C:\a\b" is refused because the target contains "C:\a\".
        if( srcdir != string.Empty && dstdir.Contains( srcdir ) ){  // Dropさせても無駄な親ディレクトリへのDropを制限する
          msg = ( Form1.org_lang == 1 ) ? string.Format( "Can't move {0} here.", src )
                                        : string.Format( "{0} はここには移動できません", src );
          System.Windows.Forms.MessageBox.Show( msg, ( Form1.org_lang == 1 ) ? "Error" : "エラー",
                                                System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Hand );
          continue;
        }

        // コピーで同じディレクトリへのDrag操作の検証
        if( dstdir.Equals( parent ) ){
          if( Form1.moveFile == 1 ){
            if( Form1.dragsrc != 1 ){  // Drag out to desktop etc.
              msg = ( Form1.org_lang == 1 ) ? string.Format( "Can't move to {0}, the identical folder.", dstdir )
                                            : string.Format( "{0} には移動できません。送り側と受け側のフォルダが同じです。", dstdir );
              System.Windows.Forms.MessageBox.Show( msg, ( Form1.org_lang == 1 ) ? "Error" : "エラー",
                                                    System.Windows.Forms.MessageBoxButtons.OK,
                                                    System.Windows.Forms.MessageBoxIcon.Hand );
            }
            Form1.dragsrc = 0;
            break;
          }
          nodetitle = RenameToCopy( dstdir, nodetitle );
          dstpath = Path.Combine( dstdir, nodetitle );
        }

        else if( dstdir.Equals( src )  ){ // Nodeをnode自体にDropさせてもエラーメッセージを表示する。
          string title;
          if( Form1.moveFile == 1 ){
            title = ( Form1.org_lang == 1 ) ? "move" : "移動";
          }
          else {
            title = ( Form1.org_lang == 1 ) ? "copy" : "コピー";
          }
          msg = ( Form1.org_lang == 1 ) ? string.Format( "Can't {0} {1} to the identical folder", title, nodetitle )
                                        : string.Format( "{0} を{1}できません。", nodetitle, title ) + "送り側と受け側のフォルダが同じです。";
          System.Windows.Forms.MessageBox.Show( msg, ( Form1.org_lang == 1 ) ? "Error" : "エラー",
                                                System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Hand );
          continue;
        }

        // --------ファイルの移動処理--------
        addable = true;
        if( imgnum == 0 ){ // src is a file
          // ドラッグコピー先フォルダに同名及び類似名ファイルが存在しないか確かめる
          result = form.listView1.IsFileExist( dstdir, nodetitle );
          if( result < 2 ){
            shell = new ShellFileOperation.ShellFileOperation();
            // moveFile is passed as the operation code. The source ends in two NULs, and the
            // destination and source folders follow.
            shell.Operation( this.Handle, Form1.moveFile, src + "\0\0", dstdir, parent );

            // After a move, the file is registered only if the list view reports it moved, and
            // only those files are queued for removal from the source's list.
            bool channeledtocopy = form.listView1.IsFileMoved( src );
            if( (Form1.moveFile != 1) || (channeledtocopy != false) ){

              itemlist.Add( nodetitle );

              // 送り側の移動ファイルがファイルリストになかったらメニューから削除させない
              if( Form1.moveFile == 1 ){
                if( channeledtocopy != false ){
                  deletelist.Add( nodetitle );
                }
              }

              // An existing destination node is removed and re-added below. A new name in filemode
              // 1 with a search filter is added only if the destination folder matches (when
              // searchtarget is nonzero) or the file name itself matches.
              TreeNode dstTn = GetItemId( dstpath );
              if( dstTn != null ){
                RemoveTreeItem( dstpath );
              }
              else if( Form1.filemode == 1 && form.IsAllFilesSelected() == false ){
                string searching = GetNodeTitle( dstdir );
                bool folder_hit = ( Form1.searchtarget != 0 ) &&
                                  ( ( Form1.searchexpress == 0 ) ? form.IsOrdinaryHit( searching ) : form.IsRegularHit( searching ) );
                if( folder_hit == false ){
                  addable = ( Form1.searchexpress == 0 ) ?
                            ( form.IsOrdinaryHit( nodetitle ) ) : ( form.IsRegularHit( nodetitle ) );
                }
              }
              if( addable ){
                AppendFileItems( GetItemId( dstdir ), dstpath, nodetitle );

                // ファイル数のカウンタ
                j++;
              }
            }
          }
        }
        else { // src is a folder

          result = form.listView1.IsFolderExist( dstpath );
          if( result < 2 ){ // Not yet available for copyed, moved as same name to the destination folder
            // The list view's folder map is cleared before ReadWriteFolder, which reads the source
            // and returns whether the folder has files.
            form.listView1.ClearMdMap(); // これをしていないと、どんどんリストが蓄積される
            bool hasleaf = form.listView1.ReadWriteFolder( false, src, dstpath );

            shell = new ShellFileOperation.ShellFileOperation();
            shell.Operation( this.Handle, Form1.moveFile, src + "\0\0", dstdir, parent );

            // 以下は、Form1.filemode == 1の時、フォルダ情報が記録されてない場合は無視する
            if( Form1.filemode == 1 && form.IsAllFilesSelected() == false ){
              // In filemode 1 with a search filter, only folders the list view reports as hits are
              // added.
              addable = form.listView1.IsFolderHit( src );
            }

            if( addable ){

              bool moved = form.listView1.IsFolderMoved( src, dstpath );
              // result 0 adds the folder node when absent, plus a list item when the destination
              // is on screen. result 1 in move mode rebuilds the node and rereads its files.
              // result 1 in copy mode appends the folder.
              if( result == 0 ){
                TreeNode dstTn = GetItemId( dstpath );
                if( dstTn == null ){
                  AppendFolderItems( 0, selectedNode, hasleaf, dstpath, nodetitle );
                }

                if( Form1.currentDir.Equals( dstdir ) ){
                  form.listView1.SetListMapItem( hasleaf ? 1 : 0, dstdir, nodetitle ); // itemListの追加
                  form.listView1.ShowItem( nodetitle );
                }
              }
              else if( result == 1 ){
                if( ( Form1.moveFile == 1 ) && ( moved != false ) ){ // ドラッグ－移動の場合

                  TreeNode dstTn = GetItemId( dstpath );
                  if( dstTn == null ){
                    // 移動先ディレクトリにノード自身がなければ、作りなおす
                    AppendFolderItems( 0, selectedNode, hasleaf, dstpath, nodetitle );
                    dstTn = GetItemId( dstpath );
                  }

                  if( dstTn.IsExpanded ){
                    dstTn.Collapse();
                  }

                  // Read from the current file list, which may have gained keys since the drop began.
                  List<string> list = form.sortedFileList.Get( Form1.filemode )[dstpath];
                  // The list view is refreshed only when it shows the moved folder or one of its
                  // subfolders.
                  bool viewUpdate = false;
                  string tgtdir = Form1.currentDir;
                  if( tgtdir.Equals( dstpath ) || tgtdir.Contains( form.GetFolderWithSep( dstpath ) ) ){
                    viewUpdate = true;
                  }
                  // appendtree false: only list data is updated here, not nodes.
                  ExpandFileItem( list, dstpath, dstTn, false, viewUpdate );
                  if( viewUpdate ){
                    form.listView1.ShowFileList( dstpath );
                    form.listView1.FollowShowList( dstpath );
                  }
                  // Expand entries under the moved folder, and then the folder itself, are
                  // dropped, so they are rebuilt on the next expansion. Mode 1's list is touched
                  // only when the mode 1 file list has keys.
                  RemoveChildItemId( dstpath );

                  // ディレクトリを移動した際に起きるshellTreeView上の障害をリセットする
                  int maxCount;
                  if( form.sortedFileList.Count(1) > 0 ){
                    maxCount = 2;
                  }
                  else {
                    maxCount = 1;
                  }
                  for( int k = 0; k < maxCount; k++ ){
                    RemoveExpandList( k, dstpath );
                  }
                }
                else if( Form1.moveFile == 0 ){
                  // ドラッグ－移動でない場合（複製時）
                  AppendFolderItems( 0, selectedNode, hasleaf, dstpath, nodetitle );
                }
              }

              // ディレクトリ操作の際でのImage操作
              SetFolderImages( parent, dstdir, dstpath );

              if( (Form1.moveFile == 0) || ((Form1.moveFile == 1) && (moved != false)) ){
                qty_folder++;
              }
            }
          }
        }
      }
      Cursor.Current = Cursors.Default;

      if( qty_folder > 0 || j > 0 ){
        // Files are added to the destination's list map in one batch. In move mode, the moved ones
        // are taken out of the source's list.
        if( 0 < j ){
          // 送り側が誰だろうと、受ける側が共通。
          // フォワードするのはリストだけ
          form.listView1.AddFileListMap( dstdir, itemlist );

          if( Form1.moveFile == 1 ){
            form.listView1.RemoveFileListMap( parent, deletelist );
          }

          SetFolderImages( parent, dstdir, "" );
        }

        // When the destination is on screen the list is reloaded. If it is searchDir, currentDir
        // is cleared and the list is reloaded with an empty folder name. Otherwise the destination
        // is activated and shown.
        if( Form1.currentDir.Equals( dstdir ) ){
          if( dstdir.Equals( Form1.searchDir ) ){
            Form1.currentDir = string.Empty;
            form.listView1.GetListItems( string.Empty );
          }
          else {
            form.listView1.GetListItems( dstdir );
          }
        }

        else {
          ActivateItem( false, true, dstdir );
        }

        // For example j 1 and qty_folder 2 read "1 File and 2 folders were dropped on ...".
        form.Invoke( form.demoDelegate2, new object[]{
          1,
          string.Format( "{0} File{1} and {2} folder{3} were dropped on {4}",
                         j, ( j <= 1 ) ? "" : "s",
                         qty_folder, ( qty_folder <= 1 ) ? "" : "s",
                         dstdir )
        } );

        // The total is recounted and the root title renamed to match.
        Form1.totalfiles[Form1.filemode] = form.listView1.GetTotalFileSize( Form1.filemode );
        this.RenameRootNode( Form1.totalfiles[Form1.filemode] );
        form.リスト保存SToolStripMenuItem.Enabled = true;
      }

      // Drag state and skipchange are reset on every path past the early refusal.
      Form1.dragsrc = 0;
      Form1.dragsrcDir = string.Empty;
      Form1.skipchange = false;
      // The watcher is started again here and on the early return above.
      form.Invoke( form.startWatcherDelegate, new object[]{ Form1.currentDir } );
    }

    // ドラッグ-ドロップ移動において、送り先にファイル・フォルダが存在する場合、ファイル名を自動修正してコピーする。
    // 
    // dstpath: 送り先のパス
    // nodetitle: VFSノードのタイトル（ファイルまたはフォルダ名）
    // 
    // 呼出先 DropFilesOnTree() 
    public string RenameToCopy( string dstparent, string nodetitle )
    {
      string copy = ( Form1.org_lang == 1 ) ? "copy" : "コピー";
      string s = ( Form1.org_lang == 1 ) ? " ~ " : " ～ ";
      // The first candidate is "copy ~ name". Because i is incremented before the next format, the
      // following ones are "copy (2) ~ name", "copy (3) ~ name" and so on; "(1)" never appears.
      string newname = copy + s + nodetitle;
      int i = 1;
      while( true ){

        string newpath = Path.Combine( dstparent, newname );
        // A name is free only when neither a file nor a folder with it exists in the destination.
        if( File.Exists( newpath ) == false && Directory.Exists( newpath ) == false ){  // 無ければ無効にしてrename終了
          break;
        }

        i++;  // 同名であれば :集計 
        newname = string.Format( "{0} ({1}){2}{3}", copy, i, s, nodetitle );
      }
      return newname;
    }

    // ========
    // ドラッグによる移動時に、送り先にファイルが存在する場合、アイコンを変更する。
    // 
    // 呼出もと  -> NewFile()
    // ========
    public void SetFileImages( TreeNode m_id, string dstfile, TreeNode this_id )
    {
      // Only this_id changes: any icon other than 5 becomes File (5), with FileSelected (10) when
      // selected.
      int icon = this_id.ImageIndex;
      if( icon != 5 ){ // File
        this_id.ImageIndex = 5;
        this_id.SelectedImageIndex = 10; // FileSelected
      }
    }

    // ========
    // ドラッグによる移動、コピー、削除のいずれかのときにトリガされて、
    // アイコンを変更する。
    //
    // 送り元：ファイルを削除した親フォルダの元にフォルダアイコンと、子フォルダ記録削除
    // 送り先：OriginalFileのない親ディレクトリの元にフォルダアイコンと、子フォルダがない場合の記録削除
    // ========
    public void SetFolderImages( string drgparent, string dstparent, string dstfile )
    {
      Form1 form = (Form1)this.myForm;

      TreeNode this_id;
      string parentFolderName;
      string dstfile_sep = form.GetFolderWithSep( dstfile );
      int image_num;
      bool hasleaf;

      // ファイル掃除・フォルダクリアーするか否かの標準は未設定
      bool[] detected = new bool[3]{ false, false, (dstfile == string.Empty) }; // drgparent, dstparent, file
      bool[] searched = new bool[3]{ (drgparent == string.Empty), (dstparent == string.Empty), (dstfile == string.Empty) };

      Cursor.Current = Cursors.WaitCursor;

      // アイコン変更対象のIDリストアップ開始
      // search id and key of array for expandlist[];
      //           dst folder ------- dst dir
      // src file ------- src folder
      // これらのIDのイメージを変更する            
      int i;
      string[] keylist = form.sortedFileList.GetKeys( Form1.filemode );
      // Keys are walked from last to first, and the walk stops once all three slots are searched.
      // Slots 0 and 1 are reset for each key, while slot 2 carries over.
      for( i = keylist.Length-1; i >= 0; i-- ){
        if( searched[0] && searched[1] && searched[2] ){ break; }
        detected[0] = detected[1] = false;

        parentFolderName = form.GetFolderWithSep( keylist[i] );

        // A key matters when it is one of the three paths or an ancestor of one. For example, with
        // drgparent "C:\a\b", key "C:\a" is an ancestor because "C:\a\b" contains "C:\a\".
        if( keylist[i].Equals( drgparent ) || drgparent.Contains( parentFolderName ) ||
            keylist[i].Equals( dstparent ) || dstparent.Contains( parentFolderName ) ||
           (dstfile != string.Empty && (keylist[i].Equals( dstfile ) || dstfile_sep.Contains( keylist[i] ))) ){
          if( searched[0] == false ){
            // An ancestor only marks its slot as detected; an exact match also marks it searched,
            // so later ancestors are ignored for that slot.
            if( drgparent.Contains( parentFolderName ) ){
              detected[0] = true;
            }
            else if( drgparent.Equals( keylist[i] ) ){
              detected[0] = searched[0] = true;
            }
          }
          if( searched[1] == false ){
            if( dstparent.Contains( parentFolderName ) ){
              detected[1] = true;
            }
            else if( dstparent.Equals( keylist[i] ) ){
              detected[1] = searched[1] = true;
            }
          }
          if( dstfile != string.Empty ){
            if( searched[2] == false ){
              if( keylist[i].Equals( dstfile ) || dstfile_sep.Contains( keylist[i] ) ){
                detected[2] = true;
            } }
            // Slot 2 is closed once a relevant key no longer equals or encloses the destination
            // item.
            if( detected[2] && keylist[i].Equals( dstfile )==false && dstfile_sep.Contains( keylist[i] )==false ){
              detected[2] = false;
              searched[2] = true;
          } }
          if( detected[0] || detected[1] || detected[2] ){

            // A missing node is created, under the root title node for searchDir or else under its
            // parent, with its icon already right, so the loop moves on.
            this_id = GetItemId( keylist[i] );
            hasleaf = HasLeaf( keylist[i] );

            // ノード（id）が無かったら作る
            if( this_id == null ){
              TreeNode tmp_id;
              if( keylist[i].Equals( Form1.searchDir ) ){
                tmp_id = GetItemId( rootnodetitle );
              }
              else {
                tmp_id = GetItemId( form.GetParentDir( keylist[i] ) );
              }
              AppendFolderItems( 0, tmp_id, hasleaf, keylist[i], GetNodeTitle( keylist[i] ) );
              continue;
            }

            image_num = this_id.ImageIndex;
            // Only icons 1 and 3 count as showing files. When HasLeaf agrees with the icon,
            // nothing is redrawn; an opened folder (8) is always redone.
            bool has_leaf_image = (image_num == 1) || (image_num == 3);
            if( hasleaf == has_leaf_image ){
              // イメージが変更されない場合は処理しない
              continue;
            }

            // For the exact source or destination folder, that folder and every following key
            // under it are redone, stopping at the first key not under it.
            if( keylist[i].Equals( drgparent ) || keylist[i].Equals( dstparent ) ){
              parentFolderName = form.GetFolderWithSep( keylist[i] );
              for( int j = i; j < keylist.Length; j++ ){
                if( keylist[j].Equals( keylist[i] ) == false && keylist[j].Contains( parentFolderName ) == false ){
                  break;
                }
                RearrangeFolderItems( keylist[j] );
              }
            }
            else {
              RearrangeFolderItems( keylist[i] );
            }

            if( detected[0] ){
              searched[0] = true;
            }
            if( detected[1] ){
              searched[1] = true;
            }
            if( detected[2] ){
              searched[2] = true;
          } } }
      }
      Cursor.Current = Cursors.Default;
    }

    // =========
    // Called from SetFolderImages().
    // 
    // 呼出先：SetFolderImages()
    // =========
    private void RearrangeFolderItems( string dirname )
    {
      Form1 form = (Form1)this.myForm;

      // フォルダ替えして検出しているため、Form1.sortedFileListの検出に依存しない
      string parent = form.GetParentDir( dirname );
      TreeNode parentTn;
      // searchDir's parent node is the root title node; any other folder's parent is looked up by
      // its parent path.
      if( dirname.Equals( Form1.searchDir ) ){
        parentTn = GetItemId( rootnodetitle );
      }
      else {
        parentTn = GetItemId( parent );
      }
      bool hasleaf = HasLeaf( dirname );

      TreeNode this_id = GetItemId( dirname );
      if( this_id == null ){
        AppendFolderItems( 0, parentTn, hasleaf, dirname, GetNodeTitle( dirname ) );
      }
      else {
        // A folder with files is shown opened (8) when expanded and closed (1) otherwise; without
        // files it is FolderNew (0).
        if( hasleaf ){
          if( this_id.IsExpanded ){
            this_id.ImageIndex = this_id.SelectedImageIndex = 8;  // FodlerGreen
          }
          else {
            this_id.ImageIndex = this_id.SelectedImageIndex = 1; // Folder
          }
        }
        else {
          this_id.ImageIndex = this_id.SelectedImageIndex = 0;  // FolderNew
      } }

      // ListView1も一緒に
      // Changes datas in list also.
      if( dirname.EndsWith( "\\" )==false && parent.Equals( Form1.currentDir ) ){
        form.listView1.SetListMapItem( ((hasleaf) ? 1 : 0), parent, GetNodeTitle( dirname ) );
        form.listView1.ShowItem( GetNodeTitle( dirname ) );
      }
    }

    // =============================
    // TreeviewのリネームをTreeView1から直接行わずにトリガを引く時に呼ばれる
    // Calls when triggers for renaming on TreeView1 were pulled.
    // 
    // 項目を選択すると編集可能にする。
    // メニュー <- 名前の変更MToolStripMenuItem_Click()
    // =============================
    public void BeginLabelEdit()
    {
      Form1 form = (Form1)this.myForm;
      TreeNode this_id = selectedNode;
      if( this_id == null ){
        return;
      }

      string name = this_id.Text;  // name of selected node.
      string parent = form.GetParentDir( GetItemPath( this_id ) );
      // The list view decides first whether this item may be renamed.
      if( form.listView1.CanRename0( parent, name ) == false ){
        return;
      }

      // The root (no parent) and a node already being edited are skipped. BeginEdit then raises
      // BeforeLabelEdit, which still requires searchmode 1.
      if(( this_id != null ) && (this_id.Parent != null) && !name.Equals( rootnodetitle ) && !this_id.IsEditing ){
        this_id.BeginEdit();
      }
    }

    // ========
    // TreeviewのラベルEditを終了する。
    //
    // 項目を選択して「名前の変更」を選ぶと、ラベルを編集可能にする。
    // 呼出し <- treeView1_AfterLabelEdit()
    // ========
    private void EndLabelEdit( NodeLabelEditEventArgs e )
    {
      Form1 form = (Form1)this.myForm;
      if( e.Label.Length > 0 ){
        // '?' and '*' are appended to the platform's invalid file name characters; a duplicate in
        // the array does not change what IndexOfAny finds.
        char[] invalidChars = Path.GetInvalidFileNameChars();
        char[] invalidFileNameChars = new char[invalidChars.Length+2];
        for( int i = 0; i < invalidChars.Length; i++ ){
          invalidFileNameChars[i] = invalidChars[i];
        }
        invalidFileNameChars[invalidChars.Length] = '?';
        invalidFileNameChars[invalidChars.Length+1] = '*';
        // An invalid name cancels the change, shows the rules and reopens the edit box.
        if( e.Label.IndexOfAny( invalidFileNameChars ) >= 0 ){
          e.CancelEdit = true;
          string msg = ( Form1.org_lang == 1 ) ? "\\ / : * ? \" < > |\n" + "are invalid characters."
                                               : "ファイル名には次の文字等は使えません。\n" + "　　　\\ / : * ? \" < > |";
          System.Windows.Forms.MessageBox.Show( msg, ( Form1.org_lang == 1 ) ? "Error" : "エラー",
                                                System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Hand );
          e.Node.BeginEdit();
          return;
        }
        string label = e.Label;
        string nodetext = e.Node.Text;
        string parent = form.GetParentDir( GetItemPath( e.Node ) );
        // An unchanged name just closes the editor without a rename.
        if( nodetext.Equals( label ) ){
          e.Node.EndEdit( true );
          e.CancelEdit = true;
          return;
        }

        // Each list-view check can refuse the name, and a refusal reopens the editor with the old
        // text.
        if( form.listView1.CanRename1( parent, label ) == false ){
          e.CancelEdit = true;
          e.Node.BeginEdit();
          return;
        }
        if( form.listView1.CanRename2( parent, nodetext, label ) == false ){
          e.CancelEdit = true;
          e.Node.BeginEdit();
          return;
        }
        // Leaving CancelEdit false keeps the typed text as the node's label.
        e.CancelEdit = false;

        bool skip = false;
        int icon = e.Node.ImageIndex;
        // File nodes (5 or 6) in filemode 1 with a search filter are flagged skip when neither the
        // folder nor the new name matches the search; RenameFile receives that flag.
        if( icon == 5 || icon == 6 ){
          if( Form1.filemode == 1 && form.IsAllFilesSelected() == false ){
            string searching = GetNodeTitle( parent );
            bool folder_hit = ( Form1.searchtarget != 0 ) &&
                              ( ( Form1.searchexpress == 0 ) ? form.IsOrdinaryHit( searching ) : form.IsRegularHit( searching ) );
            if( folder_hit == false ){
              bool is_hit = ( Form1.searchexpress == 0 ) ? form.IsOrdinaryHit( e.Label ) : form.IsRegularHit( e.Label );
              skip = ( is_hit==false ) ? true : false;
            }
        } }

        form.listView1.RenameFile( skip, 1, parent, nodetext, label );
      }
      else {
        string msg = ( Form1.org_lang == 1 ) ? "The label cannot be blank. Enter name." : "名前を入力して下さい。";
        System.Windows.Forms.MessageBox.Show( msg, ( Form1.org_lang == 1 ) ? "Error" : "エラー",
                                              System.Windows.Forms.MessageBoxButtons.OK,
                                              System.Windows.Forms.MessageBoxIcon.Hand );
        e.CancelEdit = true;
        e.Node.BeginEdit();
      }
    }

// ------------------------- ファイル操作・表示操作に関すること　(Low Level Interface)

    // ========
    // ノードのフルパスからアイテムのパスを取得する
    // Gets the item path from a node.
    // ========
    public string GetItemPath( TreeNode id )
    {
      // FullPath joins node texts with PathSeparator, so a drive node whose text already ends in
      // "\" yields "\\"; it is reduced to a single backslash.
      string items = id.FullPath;
      if( items.Contains( "\\\\" ) ){
        items = items.Replace( "\\\\", "\\" );
      }

      // Under nodestyle 0 the first segment, the root title, is dropped: "Files(12)\data\a.txt"
      // becomes "data\a.txt", and with rootpath "C:\" the result is "C:\data\a.txt". The root's
      // own FullPath has no separator, so IndexOf gives -1 and the title is kept whole.
      string itemname = ( Form1.nodestyle == 0 ) ? items.Substring( items.IndexOf( PathSeparator ) + 1 ) : items;
      if( itemname.Equals( rootnodetitle ) ){
        items = itemname;
      }
     else {
        // A null or empty rootpath, as for drive roots, leaves the path unprefixed.
        if( rootpath==null || rootpath==String.Empty ){
          items = itemname;
        } else {
          items = Path.Combine( rootpath, itemname );
      } }
      
      return items;
    }

    // --------------------------------------
    // 呼出もと   : btn2_Click()      -- シェル操作
    //          numericUpDown3_ValueChanged() リストからファイルを選択
    //          treeView1_NodeMouseClick() ツリーのファイル一覧からファイルを選択
    //          「起動」指示 button5, ExeMenu
    // 呼出したもの: btn5_click()
    // --------------------------------------
    public string SelectedItemPath( TreeNode id )
    {
      string items;
      TreeNode parentId = id.Parent;
        
      // A non-root node also becomes selectedNode. The root gives its title under nodestyle 0, or
      // rootpath combined with its text otherwise, and does not change selectedNode. Any other
      // parentless node gives an empty string.
      if( parentId != null ){
        this.selectedNode = id;
        items = GetItemPath( id );
      }
      else if( (System.Object)id == (System.Object)rootNode ){
        items = (Form1.nodestyle == 0) ? rootnodetitle : Path.Combine( rootpath, rootNode.Text );
      }
      else{
        items = string.Empty;
      }

      return items;
    }

    // ノードの情報を取得するためのアクセッサ
    // rootNodeを取得する方法
    public string GetRootNodeTitle(){ return rootnodetitle; }
    public string GetFileName(){ return m_filename; }
    public TreeNode GetRootNode(){ return rootNode; }
    public TreeNode GetSelection(){ return selectedNode; }
    /// <summary>
    /// Keeps the private selection and the control's SelectedNode in step.
    /// </summary>
    public void SetSelection( TreeNode id ){
      this.selectedNode = id;
      SelectedNode = id;
    }

    // ========
    // ImageViewルーチン
    //
    // 呼出しもと Form1_Load, timer2_Tick, Form1.ActivateItem, MyListView._LoadFile
    // ========
    public void FileSelected( string dirname, string filename )
    {
      // An empty folder or file name does nothing.
      if( dirname == string.Empty ||  filename == string.Empty ){
        return;
      }
      string msg;
      string parent = Path.Combine( dirname, filename );
      if( File.Exists( parent ) == false ){
        msg = ( Form1.org_lang == 1 ) ? string.Format( "{0} not exist.", filename )
                                      : string.Format( "{0} は見つかりません。", filename );
        System.Windows.Forms.MessageBox.Show( msg, ( Form1.org_lang == 1 ) ? "Error" : "エラー",
                                              System.Windows.Forms.MessageBoxButtons.OK,
                                              System.Windows.Forms.MessageBoxIcon.Hand );
        return;
      }

      Form1 form = (Form1)this.myForm;
      // LoadFile handles binary mode and the text, web, image and spreadsheet types from
      // preferences. When it does, nothing else runs here.
      if( LoadFile( dirname, filename ) ){
        return;
      }
   
      FileInfo finfo = new FileInfo( parent );
      string ext = finfo.Extension;
      // The extension is taken lower-case without its dot. A file without an extension gives ""
      // and falls to the general branch.
      if( !string.IsNullOrEmpty( ext ) ){
        ext = ext.Substring(1).ToLower();
      }
      // exe, lnk and bat run at once when exemode is 1. Otherwise Yes runs them, and No opens the
      // file-type dialog; after OK in that dialog, FileSelected is called again for the same file.
      if( ext.Equals( "exe" ) || ext.Equals( "lnk" ) || ext.Equals( "bat" ) ){
        if( Form1.exemode == 1 ){
          MyProcess na = new MyProcess( form );
          na.DoAsyncExec( parent, string.Empty );
        }
        else {
          string caption = ( Form1.org_lang == 1 ) ? "Exec File" : "実行ファイル";
          msg = ( Form1.org_lang == 1 ) ? string.Format( "Excute {0}?\n\n", filename ) : string.Format( "{0} を実行しますか？\n\n", filename );
          DialogResult answer = System.Windows.Forms.MessageBox.Show( msg, caption,
                                                                      System.Windows.Forms.MessageBoxButtons.YesNo,
                                                                      System.Windows.Forms.MessageBoxIcon.Question );
          if( answer == DialogResult.Yes ){
            MyProcess no = new MyProcess( form );
            no.DoAsyncExec( parent, string.Empty );
          }
          else if( answer == DialogResult.No ){
            int result = ViewUnknown( filename );
            if( result == 1 ){
              FileSelected( dirname, filename );
            }
            else {
              return;
      } } } }
      else {
        // Every other file is handed to MyProcess.DoAsyncExec with its path; a PDF still goes
        // through the conversion below as well.
        MyProcess na = new MyProcess( form );
        na.DoAsyncExec( parent, string.Empty );
      }

      // A PDF is also converted to HTML when pdftotext.exe lies in workDir. The output goes to
      // Dummy0.html in the PDF's own folder.
      if( ext.Equals( "pdf" ) && File.Exists( Path.Combine( Form1.workDir, "pdftotext.exe" ) ) ){
        form.RemoveDummy();
        string outputHtml = Path.Combine( dirname, "Dummy0.html" );
        form.SetDummyHtm( 0, outputHtml );

        form.ClearCmdOutput();

        string[] pdfparam = new string[]{ "pdftotext.exe",
                                          "-enc UTF-8 ",
                                          "-layout ",
                                          "-htmlmeta ",
                                          string.Format( "\"{0}\" ", parent ),
                                          string.Format( "\"{0}\"", outputHtml ) };
        // The arguments read -enc UTF-8 -layout -htmlmeta followed by the quoted input and output;
        // pdfparam[0] is the program, not an argument.
        string argument = pdfparam[1] + pdfparam[2] + pdfparam[3] + pdfparam[4] + pdfparam[5];

        MyProcess at = new MyProcess( form );
        at.DoExecWithRedirect( pdfparam[0], argument, 0 );

        // Waits up to three seconds for the output file; if the converter does not write it,
        // nothing is shown.
        for( int w = 0; w < 10; w++ ){
          if( File.Exists( outputHtml ) ){
            break;
          }
          Thread.Sleep(300);
        }

        // The page is shown on tab 3 only if the output file appeared.
        if( File.Exists( outputHtml ) ){
          form.webBrowser2.ClearPage();
          form.Invoke( form.selectTabDelegate, new object[]{ 3 } );
          form.webBrowser2.LoadPage( outputHtml );
        }
      }
      form.Invoke( form.demoDelegate2, new object[]{ 1, string.Format( "{0} selected", parent ) } );
    }
    // ========
    // テキスト表示ルーチン
    //
    // 呼出しもと FileSelected()
    // ========
    private bool LoadFile( string m_dir, string m_file )
    {
      Form1 form = (Form1)this.myForm;

      bool rc = false;
      string targetFile = Path.Combine( m_dir, m_file );

      // In retrievemode 4 every file goes to the hex viewer, whatever its type.
      if( Form1.retrievemode == 4 ){
        // バイナリ
        Form1.binaryFile = targetFile;
        form.StartHexview();
        rc = true;
      } 

      else {
        // The FileInfo is built from the bare name only to read its extension.
        FileInfo fi = new FileInfo( m_file );
        string fileext = (fi.Extension != string.Empty) ? fi.Extension.Substring(1).ToLower() : string.Empty;
        
        int status = -1;
        // テキスト
        for( int i = 0; i < 3; i++ ){
          List<string> list = new List<string>();
          string[] array = Form1.preferences[i].Split( ',' );
          for( int j = 0; j < array.Length; j++ ){
            list.Add( array[j] );
          }
          if( list.Contains( fileext ) ){
            status = i;
            list.Clear();
            break;
      } }

        // Status 1: html and htm go to the browser tab, extensions in imageFiles to the picture
        // box, and everything else to the rich text box.
        if( status == 1 ){

          // html
          if( fileext.Equals( "html" ) || fileext.Equals( "htm" ) ){
            form.RemoveDummy();
            form.webBrowser2.ClearPage();
            form.Invoke( form.selectTabDelegate, new object[]{ 3 } );
            form.webBrowser2.LoadPage( targetFile );
          } else if( imageFiles.Contains( fileext ) ) {
            form.pictureBox1.LoadImage( targetFile );
          } else {
            form.richTextBox1.AppendValue( 4, targetFile );
          }
          rc = true;
        }

        else if( status == 2 ){ 

          // spreadsheet
          string ss = string.Empty;
          // With several spreadsheet extensions, preferences 3 is a parallel list of programs. For
          // example, extensions "xls,ods" with programs "a.exe,b.exe" and extension "ods" give
          // index 1 and "b.exe".
          if( Form1.preferences[2].IndexOf( ',' ) > 0 ){
            // 拡張子別の場合
            string[] ssext = Form1.preferences[2].Split( ',' );
            List<string> extList = new List<string>();
            for( int i = 0; i < ssext.Length; i++ ){
              extList.Add( ssext[i] );
            }
            int pos = extList.IndexOf( fileext );
            ssext.Initialize();
            string[] value = Form1.preferences[3].Split( ',' );
            ss = value[pos];
          }
          else if( Form1.preferences[3].IndexOf( ',' ) > 0 ){
            // 拡張子別でない場合
            string[] value = Form1.preferences[3].Split( ',' );
            ss = value[0];
            Form1.preferences[3] = ss;
          }
          else {
            ss = Form1.preferences[3];

          }
          // The file path is quoted so paths with spaces reach the program as one argument.
          string arg = string.Format( "\"{0}\"", targetFile );
          MyProcess oa = new MyProcess( form );
          oa.DoAsyncExec( ss, arg );

          rc = true;
      } }
      if( rc ){
        form.Invoke( form.demoDelegate2, new object[]{ 1, string.Format( "{0} selected", targetFile ) } );
      }
      return rc;
    }

    // ========
    // 未対応ファイルを「編集Continue」へ移す。
    //
    // 呼出先 FileSelected()
    // ========
    public int ViewUnknown( string m_file )
    {
      Form1 form = (Form1)this.myForm;
      // The chosen file is remembered so GetFileName can report it while the dialog is open.
      m_filename = m_file;

      string caption = ( Form1.org_lang == 1 ) ? "How to load" : "ファイルの起動・表示";
      FileTypeDlg dlg = new FileTypeDlg( form );
      dlg.Text = caption;

      // 1 means OK, and FileSelected then tries the file again; any other dialog result gives 0.
      if( dlg.ShowDialog() == DialogResult.OK ){
        return 1;
      }
      else {
        return 0;
      }
    }

    // ========
    // ツリーから項目の削除
    // 
    // 呼出しもと：DropFilesOnTree()
    // ========
    public void RemoveTreeItem( string file )
    {
      // Removes the first node whose key is the given path, if any.
      TreeNode this_id = GetItemId( file );
      if( this_id != null ){
        this_id.Remove();
      }
    }

    // ========
    // ディレクトリのIDを取得する
    //
    // 呼出先 CreateFileTreeCtrl()
    //        ExpandFolderItem()
    //        GetItemPath()
    //        GetItemTitle()
    //        Form1_Load()
    // ========
    public TreeNode GetItemId( string this_dir )
    {
      TreeNode node = null;
      // Searches all levels by key. Keys are full paths for files and folders, or the root's own
      // key, so the first match stands for that path.
      TreeNode[] id = Nodes.Find( this_dir, true );
      if( id.Length > 0 ){
        node = id[0];
      }
      return node;
    }

    // ========
    // 選択したディレクトリのディレクトリ子孫IDテーブルを削除
    //
    // 呼出しもと：DropFilesOnTree()
    // ========
    public void RemoveChildItemId( string str )
    {
      Form1 form = (Form1)this.myForm;
      string dirname_sep = form.GetFolderWithSep( str );
      int maxCount;
      // Mode 1's list is trimmed only when the mode 1 file list has keys, as in DropFilesOnTree.
      if( form.sortedFileList.Count(1) > 0 ){
        maxCount = 2;
      }
      else {
        maxCount = 1;
      }
      for( int i = 0; i < maxCount; i++ ){
        List<string> list = new List<string>();
        for( int j = 0; j < expandlist[i].Count; j++ ){
          // Entries below the folder (containing its separator form) are dropped; the rest are
          // kept.
          if( expandlist[i][j].Contains( dirname_sep ) == false ){
            list.Add( expandlist[i][j] );
        } }
        // Each list is replaced by the filtered copy. The folder's own entry is kept, since only
        // paths containing it plus separator are dropped.
        expandlist.SetValue( list, i );
      }
    }

    // ========
    // ディレクトリが展開してあるか否かの検査
    //
    // 呼出しもと：Form1_Load()
    //             comboBox5_SelectedIndexChanged()
    //             ExpandFolderItems()
    //             ExpandWithQuick()
    // ========
    public bool IsExpand( int index, string str )
    {
      // Tells whether the folder has been filled for the given mode.
      bool rc = ( expandlist[index].Contains( str ) ) ? true : false;
      return rc;
    }

    // ========
    // ディレクトリが展開リストの呼び出しと消去
    //
    // 呼出しもと：Form1_Load()
    //             comboBox5_SelectedIndexChanged()
    //             ExpandFolderItems()
    //             ExpandWithQuick()
    // ========
    public void ClearExpandList( int index )
    {
      expandlist[index] = new List<string>();
    }

    public void SetExpandList( int index, string str )
    {
      // Paths are added at the front and never duplicated.
      if( expandlist[index].Contains( str )==false ){
        expandlist[index].Insert( 0, str );
      }
    }

    public void RemoveExpandList( int index, string str )
    {
      // Removes one occurrence of the path if it is there.
      if( expandlist[index].Contains( str ) ){
        expandlist[index].Remove( str );
      }
    }

    // ========
    //  指定ディレクトリ以下の親子孫ディレクトリを独自にIDリスト化（Array化）
    //  this_dir: 指定ディレクトリ
    //  dirlist:  指定ディレクトリと親子孫ディレクトリの配列
    //  
    //  呼出し先：ExpandFolderItem()
    // ========
    public List<string> GetSubdirList( string this_dir )
    {
      List<string> dirlist = new List<string>();
      // A missing folder gives a message and an empty list, so the caller processes nothing.
      if( Directory.Exists( this_dir )==false ){
        string msg = ( Form1.org_lang == 1 ) ? string.Format( "{0} not exist.", this_dir )
                                             : string.Format( "{0} は見つかりません。", this_dir );
        System.Windows.Forms.MessageBox.Show( msg, ( Form1.org_lang == 1 ) ? "Error" : "エラー",
                                              System.Windows.Forms.MessageBoxButtons.OK,
                                              System.Windows.Forms.MessageBoxIcon.Hand );
        return dirlist;
      }
      // The folder itself comes first, followed only by its immediate subfolders on disk.
      dirlist.Add( this_dir );

      string[] array = Directory.GetDirectories( this_dir );
      for( int i = 0; i < array.Length; i++ ){
        dirlist.Add( array[i] );
      }
      return dirlist;
    }

    // ========
    //  ディレクトリアイテムのノードを作成する前に
    //  ファイルリストのデータマップから隠れている子ディレクトリを
    //  見つけ出して、dirlistに挿入する作業をここで行う。
    // ========
    public List<string> AddSubdirList( int type, string this_dir, List<string> dirlist, System.Collections.Generic.SortedList<string,List<string>> m_map )
    {
      // Returns folders the tree needs but the map lacks: this_dir itself when unkeyed, and
      // unkeyed subfolders. Type 0 adds every unkeyed subfolder; any other type adds one only when
      // some key lies below it.
      Form1 form = (Form1)this.myForm;

      bool addable;
      string dir_sep;
      List<string> added = new List<string>();
      string[] m_key = new string[m_map.Count];

      m_map.Keys.CopyTo( m_key, 0 );
      if( m_map.ContainsKey( this_dir ) == false ){
        added.Add( this_dir );
      }
      for( int i = 0; i < dirlist.Count; i++ ){

        addable = true;
        string new_dir = dirlist[i];  // リストのN件目の要素

        if( m_map.ContainsKey( new_dir ) == false ){

          // m_mapにnew_dirが登録されていなければ処理を継続
          if( type == 0 ){
            addable = false;
          }
          else {
            dir_sep = form.GetFolderWithSep( new_dir );
            for( int j = 0; j < m_key.Length; j++ ){
              if( m_key[j].Contains( dir_sep ) ){
                addable = false;
                break;
              }
            }
          }
          if( (addable==false) && !added.Contains( new_dir ) ){
            added.Add( new_dir );
      } } }

      int counter = 0, hit = 0, loop = 0;
      int m_pos, k_pos;
      string child_sep = string.Empty;
      string name;
      string dirname = string.Empty;
      string listitem1 = form.GetFolderWithSep( this_dir );
      // Walks keys from this_dir's position while they equal or contain it. The progress bar is
      // stepped at each tenth of the key count; with 50 keys the steps come at hits 0, 5, 10 and
      // so on.
      if( m_map.ContainsKey( this_dir ) ){
        m_pos = m_map.IndexOfKey( this_dir );
        for( int i = m_pos; i < m_key.Length; i++ ){
          if( hit >= (m_key.Length*loop/10) ){
            form.Invoke( form.progDelegate, new object[]{ 1 } ); // progressBar1.Value++;
            loop++;
          };
          hit++;

          if( m_key[i].Equals( this_dir )==false && m_key[i].Contains( this_dir ) == false ){
            break;
          }
          // For each deeper key not already in dirlist, the loop grows its relative path segment
          // by segment. It stops at the first prefix that is a key in the map, a key in the mode 0
          // file list, or an existing folder. Example: this_dir "C:\d" and key "C:\d\x\y" give
          // "x\y"; if "C:\d\x" exists on disk it is added, since "x" differs from "x\y".
          if( m_key[i].Contains( listitem1 ) && m_key[i].Equals( this_dir ) == false ){
            dir_sep = m_key[i].Substring( listitem1.Length );
            dirname = listitem1 + dir_sep;
            // dirlistにdirnameを含まない場合かつaddedにdirnameを含まない場合のみ通過
            if( !dirlist.Contains( dirname ) ){
              k_pos  = dir_sep.IndexOf( '\\' );
              if( k_pos >= 0 ){
                name = dir_sep.Substring( 0, k_pos );
                while( true ){
                  dirname = listitem1 + name;
                  if( m_map.ContainsKey( dirname )==true || form.sortedFileList.ContainsKey( 0, dirname )==true || Directory.Exists(dirname) ){
                    break;
                  }
                  if( name.Length >= dir_sep.Length ){
                    name = dirname.Substring( listitem1.Length );
                    break;
                  }
                  if( string.IsNullOrEmpty( child_sep )==false ){
                    if( name.Contains( "\\" ) && name.Equals( child_sep.Substring( name.LastIndexOf( '\\' )-1 ) ) ){
                      child_sep = name.Substring( name.LastIndexOf( '\\' )-1 );
                      dirname = listitem1 + child_sep;
                      break;
                  } }
                  child_sep = name + "\\";
                  name = m_key[i].Substring( dirname.Length );
                  counter = name.IndexOf( '\\' );
                  if( counter < 0 ){
                    counter = name.Length;
                  }
                  k_pos += counter;
                  name = dir_sep.Substring( 0, k_pos+1 );
                } // end while()
                if( name.Equals( dir_sep )==false && added.Contains( dirname )==false ){
                  added.Add( dirname );
      } } } } } }
      // Progress is set to its end, value 2, before the list is returned.
      form.Invoke( form.progDelegate, new object[]{ 2 } ); // progressBar1.Value = progressBar1.Maximum;
      return added;
    }

    // ========
    // フォルダを展開し、子ディレクトリとファイルのノードを作成する
    // To expand a folder.
    //
    // this_dir: 展開するディレクトリ 
    // appendtree: この時点でidへノードを追加するか否か
    // uplist: 展開対象のディレクトリ直下に存在するフォルダとファイルをリストに反映するか
    //
    // 呼出元  MyTreeView.ActivateItem, MyTreeView.ExpandTreeNode
    // ========
    public void ExpandFolderItem( string this_dir, bool appendtree, bool uplist )
    {
      // A path with no node, or a folder missing on disk, expands nothing.
      TreeNode this_id = GetItemId( this_dir );
      if( this_id == null ){ // キー無しのIDに展開するとエラーストップするので
        return;
      }

      // 非存在Folderの展開を禁止する
      if( !Directory.Exists( this_dir ) ){
        string msg = ( Form1.org_lang == 1 ) ? string.Format( "{0} not exist.", this_dir )
                                             : string.Format( "{0} は見つかりません。", this_dir );
        System.Windows.Forms.MessageBox.Show( msg, ( Form1.org_lang == 1 ) ? "Error" : "エラー",
                                              System.Windows.Forms.MessageBoxButtons.OK,
                                              System.Windows.Forms.MessageBoxIcon.Hand );
        return;
      }

      // アイテムを追加する -----------------
      Form1 form = (Form1)this.myForm;

      string parent_sep = string.Empty;
      // A snapshot of the keys taken before any keys are added below; the keys are read again
      // after the additions.
      string[] ownerlist = form.sortedFileList.GetKeys( Form1.filemode ); // <-ファイルリストのデータ (LowLevel)
      List<string> childlist = new List<string>();
      List<string> dirlist = new List<string>();

      // 親子孫ディレクトリのリストアップ
      dirlist = GetSubdirList( this_dir );
      // Only on the first expansion in mode 0, folders found by AddSubdirList get an empty file
      // list entry when some key lies below them, so they appear as nodes. The folder is then
      // recorded as expanded.
      if( IsExpand( Form1.filemode, this_dir )==false ){

        // quick以外モードでは子孫ディレクトリを含めたリストを作成
        // AddSubdirList により、未記録のフォルダも補う。
        if( Form1.filemode == 0 ){  // <- single (Normal mode)
          childlist = AddSubdirList( Form1.filemode, this_dir, dirlist, form.sortedFileList.Get( Form1.filemode ) );
          for( int i = 0; i < childlist.Count; i++ ){
            string add_dir = childlist[i];
            if( form.sortedFileList.ContainsKey( Form1.filemode, add_dir )==false ){
              bool itemadd = true;
              parent_sep = form.GetFolderWithSep( add_dir );
              string parentdir = form.GetParentDir( add_dir );
              if( form.sortedFileList.ContainsKey( Form1.filemode, parentdir ) ){
                int pos1 = form.sortedFileList.IndexOfKey( Form1.filemode, parentdir );
                for( int j = pos1; j < ownerlist.Length; j++ ){
                  if( ownerlist[j].Equals( parentdir )==false && ownerlist[j].Contains( parentdir )==false ){
                    break;
                  }
                  if( ownerlist[j].Contains( parent_sep ) ){ // discode
                    itemadd = false;
                    break;
                  }
                }
                if( itemadd == false ){
                  form.sortedFileList.Add( Form1.filemode, add_dir, new List<string>() );
      } } } } }

        SetExpandList( Form1.filemode, this_dir );
      }

      // uplist starts the list view over for this folder. With neither uplist nor appendtree,
      // nothing further happens.
      if( uplist ){
        form.listView1.ClearListMap();
        form.listView1.ClearCurrentItems();
      }
      else if( appendtree == false ){
        return; // ディレクトリ先頭行からのファイルを検索より先に値を検索
      }

      // リストアップされた親子孫ディレクトリ一件づつ、
      // ファイルリストのkeyに一致するディレクトリを全検索し、その値を取得する。
      parent_sep = form.GetFolderWithSep( this_dir );
      bool hasleaf;
      TreeNode dirTn;
      string bfr;
      List<string> childdirlist = new List<string>();
      ownerlist = form.sortedFileList.GetKeys( Form1.filemode ); // <-ファイルリストのデータ (LowLevel)
      List<string>[] listvalues = form.sortedFileList.GetValues( Form1.filemode );
      Cursor.Current = Cursors.WaitCursor;
      this.BeginUpdate();
      // dirlist holds this_dir first and then its immediate subfolders on disk; only those that
      // are keys in the file list are processed.
      for( int i = 0; i < dirlist.Count; i++ ){ // dirlist要素数は1〜nまで、常に1以上のため、静的にforさせてよい
        string work = dirlist[i];
        if( form.sortedFileList.ContainsKey( Form1.filemode, work) ){ // Fileと無関係のディレクトリはスルー
          int pos2 = form.sortedFileList.IndexOfKey( Form1.filemode, work);

          // カーソルディレクトリと下層１件ディレクトリは特別扱い
          if( work.Equals( this_dir ) ){
            // The folder's own icon is refreshed only when its parent is found by path: opened (8)
            // with files, FolderNew (0) without.
            dirTn = GetItemId( form.GetParentDir( this_dir ) );
            if( dirTn != null ){
              // リストアップフォルダgetnotenodeImageIndexの変更
              hasleaf = ( listvalues[pos2].Count == 0 ) ? HasLeaf( this_dir ) : true;
              if( hasleaf ){
                this_id.ImageIndex = this_id.SelectedImageIndex = 8;  // FodlerGreen
              }
              else {
                this_id.ImageIndex = 0;  // FolderNew
                this_id.SelectedImageIndex = 0;  // FolderNew
            } }

            if( listvalues[pos2].Count > 0 ){
              childdirlist = listvalues[pos2];
              // In treemode 0 the file nodes are added now, before the subfolders. In treemode 1
              // or more they are added after the loop, and treemode above 1 adds no file nodes at
              // all.
              if( Form1.treemode == 0 ){
                ExpandFileItem( childdirlist, this_dir, this_id, appendtree, uplist );
            } }
          }

          // 現在のファイルリスト判定フォルダ配下のフォルダ
          // 表示するファイルがない場合、画像をモノクロにする
          else {
            // bfr is the subfolder's name relative to this_dir; it becomes a list item of type 1
            // when the subfolder has files, 0 otherwise.
            bfr = work.Substring( parent_sep.Length );
            hasleaf = ( listvalues[pos2].Count == 0 ) ? HasLeaf( work ) : true;
            TreeNode tmp_id = GetItemId( work );
            if( uplist ){
              form.listView1.SetListMapItem( hasleaf ? 1 : 0, this_dir, bfr ); // itemListの追加
            }
            if( appendtree ){
              if( tmp_id == null ){
                // A new empty subfolder still counts as having content when any key lies below it,
                // unless nofilelist is set.
                if( hasleaf==false && Form1.nofilelist == false ){

                  // このディレクトリが子ディレクトリを持たない場合かつNoFileList==falseの時は、子ディレクトリを探索する
                  string sep_child = form.GetFolderWithSep( work );
                  for( int j = pos2; j < ownerlist.Length; j++ ){
                    if( (ownerlist[j].Equals( work )==false) && ownerlist[j].Contains( work )==false ){
                      break;
                    }
                    if( ownerlist[j].Contains( sep_child ) ){
                      hasleaf = true;
                      break;
                    } } }
                AppendFolderItems( 0, this_id, hasleaf, work, bfr ); } 
              else {
                if( hasleaf ){
                  if( tmp_id.IsExpanded ){
                    tmp_id.ImageIndex = tmp_id.SelectedImageIndex = 8;  // FodlerGreen
                  }
                  else {
                    tmp_id.ImageIndex = tmp_id.SelectedImageIndex = 1;  // Folder
                  }
                }
                else {
                  tmp_id.ImageIndex = 0;  // FolderNew
                  tmp_id.SelectedImageIndex = 0;  // FolderNew
              } }
            }
          }
      } }

      if( (childdirlist.Count > 0) && (Form1.treemode >= 1) ){
        ExpandFileItem( childdirlist, this_dir, this_id, appendtree, uplist );
      }

      // A folder still shown as FolderNew or HdNew has its ancestors' icons redone, with it passed
      // as the drag source folder.
      if( (this_id.ImageIndex == 0) || (this_id.ImageIndex == 4) ){
        SetFolderImages( this_dir, "", "" ); // イメージの変更 親ディレクトリ.親ディレクトリ
      }
      

      Cursor.Current = Cursors.Default;
      this.EndUpdate();
      // Expanded after EndUpdate so the new children are painted once.
      this_id.Expand();
    }

    // ====
    // アイテムリストの作成だけ。
    //
    // 呼出先 ExpandFolderItem()
    // ====
    private void ExpandFileItem( List<string> list, string m_dir, TreeNode m_id, bool appendtree, bool uplist )
    {
      Form1 form = (Form1)this.myForm;

      Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
      this.BeginUpdate();
      for( int i = 0; i < list.Count; i++ ){
        string work = list[i];
        // Each name becomes a list item of type 2 in m_dir, and a node only when appendtree is set
        // and none exists yet.
        if( uplist ){
          form.listView1.SetListMapItem( 2, m_dir, work );
        }
        if( appendtree ){
          string m_file = Path.Combine( m_dir, work );
          TreeNode this_id = GetItemId( m_file );
          if( this_id == null ){
            AppendFileItems( m_id, m_file, work );
        } }
      }
      Cursor.Current = System.Windows.Forms.Cursors.Default;
      this.EndUpdate();
    }

    // ========
    // 検索結果のファイルを表示する
    //
    // nodetitle: file名
    // ========
    public void AppendFileItems( TreeNode m_id, string m_file, string nodetitle )
    {
      // treemode above 1 shows no file nodes.
      if( Form1.treemode > 1 ){ // ファイル一覧モデルでは本文表示しない
        return;
      }
      int normal, selected;
      // A file still on disk gets File/FileSelected (5/10); a vanished one gets FileRemoved (6) in
      // both states.
      if( File.Exists( m_file ) ){
        normal = 5;
        selected = 10;
      }
      else {
        normal = selected = 6;
      }
      // The key is the full path, so GetItemId can find the node later.
      TreeNode this_id = m_id.Nodes.Add( m_file, nodetitle );
      this_id.ImageIndex = normal;
      this_id.SelectedImageIndex = selected;
    }

    // ==================
    // ディレクトリ情報を作成する
    // ==================
    public void AppendFolderItems( int index, TreeNode m_id, bool hasleaf, string m_dir, string nodetitle )
    {
      // Adding a new node needs a parent node; index 0 without one does nothing.
      if( (index == 0) && (m_id == null) ){
        return;
      }

      int normal, selected;
      // Existing drives get 3 or 4 and existing folders 1 or 0, by whether they have files; a
      // missing folder gets FolderRemoved (2).
      if( Directory.Exists( m_dir ) ){
        if( m_dir.EndsWith( "\\" ) ){
          if( hasleaf ){
            normal = 3; // Hd
            selected = normal;
          }
          else {
            normal = 4; // HdNew
            selected = normal;
          }
        }
        else {
          if( hasleaf ){
            normal = 1; // Folder
            selected = normal;
          }
          else {
            normal = 0; // FolderNew
            selected = normal;
        } }
      }
      else {
        normal = selected = 2;  // Folder2
      }

      // Nodeを追加
      if( index == 0 ){ // アイテム新規登録
        // The lookup key is m_dir, the same key the node is added with below.
        TreeNode xnode = GetItemId( m_dir );
        // An existing node with this path as its key is left untouched, so the same folder is
        // never added twice.
        if( xnode != null ){
          return; // 既にNodeが存在していたら作成の必要はない。
        }
        TreeNode this_id = m_id.Nodes.Add( m_dir, nodetitle );
        this_id.ImageIndex = normal;
        this_id.SelectedImageIndex = selected;

        // Adding a child redraws the parent's icon, unless the parent is the root title or a
        // drive: opened (8) if it has files, FolderNew (0) otherwise.
        if( m_id.Text.Equals( rootnodetitle )==false && m_id.Text.EndsWith( "\\" )==false ){
          if( HasLeaf( GetItemPath( m_id ) ) ){ // 追加したときに、親ディレクトリのノード状態によって
                m_id.ImageIndex = 8; // FolderGreen
                m_id.SelectedImageIndex = 8; // FolderGreen              
          }
          else {
                m_id.ImageIndex = m_id.SelectedImageIndex = 0; // FolderNew
          }
        }
      }

      else { // if index = 1 //リネームによるノード切り替え登録
        // Any index other than 0 resets an existing node: its expand entry is dropped, and it is
        // collapsed and emptied so the next activation refills it. m_id is not used on this path.
        RemoveExpandList( Form1.filemode, m_dir );
        TreeNode this_id = GetItemId( m_dir );
        if( this_id != null ){
          // For the root the whole tree is rebuilt with the current file total.
          if( this_id != rootNode ){
            if( this_id.IsExpanded ){
              this_id.Collapse();
            }

            this_id.Nodes.Clear();

            this_id.ImageIndex = normal;
            this_id.SelectedImageIndex = selected;
          }
          else {
            // ルートノードのリネーム<フォルダ内ファイル数変更とレート1βの再実行
            CreateFileTreeCtrl( Form1.totalfiles[Form1.filemode] );
          }
        }
      }
    }
  }
}
