/*
 * Declares the state of the application's main window as fields only, with no methods and no
 * initializers. Static fields are shared by every Form1 instance, and the public ones can be read
 * and written from other types as Form1.name. Instance fields hold the form's dialogs, delegate
 * handles, controls and menu items. Because nothing is initialized here, numbers start at 0, flags
 * at false and enums at their zero member. Every reference, array and string starts at null until
 * it is assigned.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Threading;
using System.IO;
using System.IO.Compression;
using System.Timers;
using System.Windows.Forms;
using IWshRuntimeLibrary;
using ShellFileOperation;

namespace CatchFileII
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Mode selectors are plain ints, not enums, so nothing limits their range. Until a value
		/// is assigned, each reads as 0, and code that branches on them sees 0 as the starting
		/// mode.
		/// </summary>
		public static int searchmode,newsearchmode,nmzSearchMode;
		public static int filemode,framemode,toolmode,nodestyle,rootline,tabmode;
		public static int treemode,timemode,timermode2,timermode3,exportmode,retrievemode,exemode,navimode;
		public static int findMode;
		/// <summary>
		/// Private instance fields: other types cannot see them, and each Form1 instance keeps its
		/// own copy, unlike the static fields around them.
		/// </summary>
		private int framewidth,frameheight;
		/// <summary>
		/// Two independent ints; writing sashpos does not change oldsashpos, so any comparison
		/// between them depends on who assigns each one and in what order.
		/// </summary>
		private int sashpos,oldsashpos;
		/// <summary>
		/// The declarations alone do not keep each minimum at or below its maximum; that ordering
		/// holds only if every assignment keeps it.
		/// </summary>
		private int min_tcombowidth,max_tcombowidth;
		public static int searchtarget,editHex,webview;
		private int startposx,startposy,toolstyle;
		private int bothmode,linecount;
		public static int startPos;
		private int searchtype,datamode,dateTimeMode;
		public static int org_lang;
		public static int new_lang;
		public static int maxresults;
		public static int savetype;
		public static int sorttype;
		public static int resultstyle,searchexpress,correlmode,correlfocus,correlarrange;
		public static int imagesize,imagepos;
		public static int dragsrc,moveFile,dragXmin,dragYmin;
		public static int selCollection;
		private int printPage;
		/// <summary>
		/// These arrays are declared but not allocated. Indexing one before it is created throws
		/// NullReferenceException, and its length is whatever the allocating code chooses.
		/// </summary>
		public static int[] viewstyle;
		public static int[] correlRange;
		private int leftMargin,rightMargin,topMargin,bottomMargin;
		/// <summary>
		/// Has no access modifier, so C# makes it private to Form1 by default. The same holds for
		/// the dialog fields further down that have no modifier.
		/// </summary>
		string[] toolStripComboBox1_choices;
		private string[] mainTitle;
		/// <summary>
		/// An array of lists needs two allocations. Creating the array, for example with new
		/// List&lt;string&gt;[3], leaves all three elements null until each list is created on its
		/// own.
		/// </summary>
		private List<string>[] listItems;
		private int webwidth,combopos,w_combowidth;
		private int min_wcombowidth,max_wcombowidth;
		public static int[] charEncode;
		/// <summary>
		/// These are long rather than int, so a total can pass int.MaxValue (2,147,483,647) without
		/// wrapping to a negative value.
		/// </summary>
		public static long[] totalfiles;
		/// <summary>
		/// A newly allocated float array holds 0.0f in every slot until values are written.
		/// </summary>
		public static float[] imageAlpha;
		public static bool matchcase;//大文字小文字の区別
		/// <summary>
		/// Static bool flags start false. Being public, any class can set or clear them, and every
		/// Form1 instance sees the same value.
		/// </summary>
		public static bool skipchange;
		public static bool afterEdit;
		public static bool exitApp;
		public static bool viewTitle;
		public static bool dragout,dragEnter;
		public static bool hex_FindDlg,text_FindDlg,html_FindDlg;
		public static bool sizeRatio;
		public static bool startDrag;
		public static bool findAll;
		public static bool nofilelist;
		public static bool hideText;
		public static bool findWord;
		public static bool newFolder;
		/// <summary>
		/// An allocated bool array starts with every element false.
		/// </summary>
		public static bool [] overWrite;
		/// <summary>
		/// Static strings start null, not empty. A null check, not a comparison with "", tells
		/// whether a directory has been set, and calling a member such as Length on an unset one
		/// throws.
		/// </summary>
		public static string dataDir,searchDir,targetDir,hit_searchDir,currentDir,dragsrcDir,workDir,currentdirpath;
		public static string binaryFile,textAll;
		public static string [] preferences;
		public static string [] dummyhtm;
		public static Font s_font;//メーン枠のフォントスタイル
		public static Font [] m_font;//各メッセージ枠のフォントスタイルの作業領域
		public static Color s_forecolor,s_backcolor;//メーン枠の前景色と背景色
		public static Color [] m_forecolor,m_backcolor;//各メッセージ枠の前景色と背景色の作業領域
		/// <summary>
		/// Color is a struct, so a newly allocated Color array holds Color.Empty in every slot
		/// rather than null.
		/// </summary>
		public static Color [] netcolor;
		/// <summary>
		/// As with listItems, each List in this array must be created separately after the array is
		/// allocated.
		/// </summary>
		public static List<string> [] filecomboitems;
		public static List<string> cmd_output;
		/// <summary>
		/// Holds a Thread reference shared across all instances; it stays null until a thread
		/// object is stored in it.
		/// </summary>
		public static Thread currentThread;
		public static Thread [] newThread;
		/// <summary>
		/// DialogResult is an enum whose zero member is None, so dlgResult reads as
		/// DialogResult.None until a dialog result is stored.
		/// </summary>
		public static DialogResult dlgResult;
		public static List<String> draglist;
		/// <summary>
		/// Point is a struct; both points start at (0, 0) rather than null.
		/// </summary>
		public static Point offSet,dragEndPos;
		/// <summary>
		/// Bitmap and Graphics are IDisposable. A static reference keeps each object reachable
		/// until the field is overwritten or cleared, and overwriting it does not dispose the old
		/// object.
		/// </summary>
		public static Bitmap dragBmp;
		public static Bitmap [] bkgImage;
		public static Graphics dragGfx;
		/// <summary>
		/// Public instance field, so other types holding a Form1 reference can read or replace the
		/// list object.
		/// </summary>
		public SortedFileList sortedFileList;

		public FolderBrowserDialog folderBrowserDialog1;
		public OpenFileDialog openFileDialog1;
		/// <summary>
		/// Dialog fields without a modifier are private, so only Form1's own members can create or
		/// show them.
		/// </summary>
		NumericDlg numericDlg;
		FindDlg1 findDlg1;
		FindDlg2 findDlg2;
		public FindReplaceDlg freplaceDlg;
		PrintPreviewDialog previewDlg;
		PrintDialog printDlg;
		/// <summary>
		/// PaperSize is a class and starts null. PaperKind is an enum whose zero member is Custom,
		/// so paperKind reads as PaperKind.Custom until assigned.
		/// </summary>
		PaperSize paperSize;
		PaperKind paperKind;
		OpenNmzDlg openNmzDlg;
		SearchFileDlg searchDlg;
		BackImageDlg bkgImageDlg;
		/// <summary>
		/// Both are enums. ToolStripItemDisplayStyle starts at None (0), and TextImageRelation
		/// starts at Overlay (0).
		/// </summary>
		ToolStripItemDisplayStyle toolItemStyle;
		TextImageRelation tiRelation;
		/// <summary>
		/// colPos is null until allocated, and landScape starts false, so any layout that reads
		/// them before assignment uses portrait.
		/// </summary>
		float[] colPos;
		bool landScape;
		HexCodeView hexCodeView;
		/// <summary>
		/// Fields holding the delegate types declared in Form1.Delegates.cs.
		/// </summary>
		public DemoDelegate demoDelegate1,demoDelegate2;
		/// <summary>
		/// Each delegate field is null until an instance is stored. Invoking a null one directly
		/// throws NullReferenceException, and passing a null one to Control.Invoke throws
		/// ArgumentNullException.
		/// </summary>
		public ProgDelegate progDelegate;
		public SelectTabDelegate selectTabDelegate;
		/// <summary>
		/// The private delegate fields can be invoked only inside Form1, while the public ones can
		/// be called or replaced by other types.
		/// </summary>
		private EnableKillDelegate enableKillDelegate;
		public UnenableKillDelegate unenableKillDelegate;
		public EndSaveDelegate endSaveDelegate;
		public SetMenuEditDelegate setMenuEditDelegate;
		public SetMenuViewDelegate setMenuViewDelegate;
		private SetMenuSaveDelegate setMenuSaveDelegate;
		public SetToolbarDelegate setToolbarDelegate;
		public CheckViewSortDelegate checkViewSortDelegate;
		public FileListDelegate fileListDelegate;
		private ShowSearchFileDlgDelegate showSearchFileDlgDelegate;
		public EndSearchDelegate endSearchDelegate;
		public EndOpenNmzDelegate endOpenNmzDelegate;
		public EndUpdateDelegate endUpdateDelegate;
		public ShowHitListDelegate showHitListDelegate;
		private StartNmzSearchDelegate startNmzSearchDelegate;
		public EndNmzSearchDelegate endNmzSearchDelegate;
		public EndDerivativesDelegate endDerivativesDelegate;
		public EndRelativesDelegate endRelativesDelegate;
		public EndExtractDelegate endExtractDelegate;
		public StartWatcherDelegate startWatcherDelegate;
		public StopWatcherDelegate stopWatcherDelegate;
		private ClearDataDelegate clearDataDelegate;

		/// <summary>
		/// Standard Windows Forms container type for components; the field is null until a
		/// container is created and assigned.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Public, so other types can load resources through this same manager once it is assigned.
		/// </summary>
		public System.ComponentModel.ComponentResourceManager resources;
		/// <summary>
		/// Controls are typed with their own classes rather than the stock TreeView, ListView and
		/// similar types. Nothing here creates them, so each is null until constructed.
		/// </summary>
		public MyTreeView treeView1;
		public FileList listView1;
		public InfoWindow webBrowser1;
		public HtmlWindow webBrowser2;
		public TextView richTextBox1;
		public Canvas pictureBox1;
		public TermList listView2;
		public RelateList listView3;
		private Form form2;
		private Form form3;
		public TabControl tabControl1;
		/// <summary>
		/// Eight TabPage fields declared in one statement; each must be constructed and added to
		/// tabControl1 separately before it appears.
		/// </summary>
		public TabPage tabPage1,tabPage2,tabPage3,tabPage4,tabPage5,tabPage6,tabPage7,tabPage8;
		private MenuStrip menuStrip1;
		private ToolStrip toolStrip1,toolStrip2;
		private StatusStrip statusStrip1;
		private ToolStripStatusLabel toolStripStatusLabel1,toolStripStatusLabel2,toolStripStatusLabel3,toolStripStatusLabel4;
		private ToolStripProgressBar toolStripProgressBar1;
		private ToolStripPanel toolStripPanel1;
		private SplitContainer splitContainer1;
		private PropertyGrid propertyGrid0,propertyGrid1;
		/// <summary>
		/// System.Windows.Forms.Timer raises Tick on the thread that owns the form, so its handlers
		/// can touch controls directly. timer2 and timer3 are public, while timer1 is private.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		public System.Windows.Forms.Timer timer2,timer3;
		/// <summary>
		/// FileSystemWatcher raises its events on thread-pool threads unless SynchronizingObject is
		/// set. Handlers that update controls from those events must marshal to the UI thread.
		/// </summary>
		private FileSystemWatcher watcher;
		/// <summary>
		/// PrintDocument drives printing through its PrintPage event. The page-counting and margin
		/// fields above are plain ints with no link to it in these declarations.
		/// </summary>
		private PrintDocument printDocument1;
		public Label webLabel0;
		public ComboBox webCombobox0;
		public Button webButton0,webButton1;
		public VScrollBar vScrollBar1;
		public HScrollBar hScrollBar1;
		public Panel panel1;
		/// <summary>
		/// Two separate cell-style references; assigning one to a grid does not affect the other.
		/// </summary>
		public DataGridViewCellStyle dataGridViewCellStyle1,dataGridViewCellStyle2;
		public DataGridView dataGridView1;
		/// <summary>
		/// Array of grid columns; both the array and each column object must be created before
		/// columns are added to dataGridView1.
		/// </summary>
		public DataGridViewTextBoxColumn[] Column;
		public Label label1,label2,label3;
		public RichTextBox richTextBox2;
		public ToolStripComboBox toolStripComboBox1,toolStripComboBox2;
		/// <summary>
		/// Toolbar buttons are kept in an array, so code can reach them by index rather than by
		/// separate fields; the array is null until allocated.
		/// </summary>
		public ToolStripButton [] toolStripButton;
		/// <summary>
		/// C# accepts non-ASCII identifiers, so these menu-item field names are ordinary
		/// identifiers. Renaming one means updating every reference to it in the partial class.
		/// </summary>
		private ToolStripMenuItem ファイルFToolStripMenuItem;
		/// <summary>
		/// Access is mixed: public items can be enabled, checked or relabelled from other types,
		/// while private ones can be changed only inside Form1.
		/// </summary>
		public ToolStripMenuItem 新規作成NToolStripMenuItem;
		private ToolStripMenuItem 開くOToolStripMenuItem;
		/// <summary>
		/// Separators are separate fields, so each must be created and inserted into its menu in
		/// the right position.
		/// </summary>
		private ToolStripSeparator toolStripSeparator1;
		public ToolStripMenuItem 上書保存SToolStripMenuItem;
		private ToolStripMenuItem 保存AToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem 名前変更MToolStripMenuItem;
		private ToolStripMenuItem コピーYToolStripMenuItem;
		private ToolStripMenuItem 貼付TToolStripMenuItem;
		private ToolStripMenuItem ごみ箱DToolStripMenuItem;
		private ToolStripMenuItem 削除RToolStripMenuItem;
		private ToolStripMenuItem ショートカットCToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator4;
		public ToolStripMenuItem ページ設定UToolStripMenuItem;
		public ToolStripMenuItem 印刷プレビューVToolStripMenuItem;
		public ToolStripMenuItem 印刷PToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator5;
		public ToolStripMenuItem 実行中止QToolStripMenuItem;
		private ToolStripMenuItem 終了XToolStripMenuItem;
		private ToolStripMenuItem 検索SToolStripMenuItem;
		private ToolStripMenuItem 全表示EToolStripMenuItem;
		private ToolStripMenuItem ヒット表示HToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripMenuItem NMZインデックスNToolStripMenuItem;
		private ToolStripMenuItem インデックス作成MToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripMenuItem 検索フォルダOToolStripMenuItem;
		private ToolStripMenuItem リスト読込LToolStripMenuItem;
		private ToolStripMenuItem 検索名変更RToolStripMenuItem;
		private ToolStripMenuItem フォルダ絞込みFToolStripMenuItem;
		private ToolStripMenuItem 元親フォルダJToolStripMenuItem;
		private ToolStripMenuItem 親フォルダBToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator8;
		private ToolStripMenuItem 保存形式TToolStripMenuItem;
		private ToolStripMenuItem テキストファイルTToolStripMenuItem;
		private ToolStripMenuItem バイナリファイルBToolStripMenuItem;
		public ToolStripMenuItem リスト保存SToolStripMenuItem;
		private ToolStripMenuItem リスト更新UToolStripMenuItem;
		private ToolStripMenuItem リストの更新UToolStripMenuItem;
		private ToolStripMenuItem リストの追加AToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator9;
		private ToolStripMenuItem 検索終了QToolStripMenuItem;
		private ToolStripMenuItem 編集EToolStripMenuItem;
		public ToolStripMenuItem 元に戻すUToolStripMenuItem;
		private ToolStripMenuItem やり直しRToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator10;
		private ToolStripMenuItem 変更MToolStripMenuItem;
		public ToolStripMenuItem 切取TToolStripMenuItem;
		private ToolStripMenuItem コピーCToolStripMenuItem;
		public ToolStripMenuItem 貼付PToolStripMenuItem;
		private ToolStripMenuItem ごみ箱RToolStripMenuItem;
		private ToolStripMenuItem ショートカットSToolStripMenuItem;
		public ToolStripMenuItem 削除DToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator11;
		private ToolStripMenuItem すべて選択AToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator12;
		private ToolStripMenuItem ソースOToolStripMenuItem;
		private ToolStripMenuItem エンコードEToolStripMenuItem;
		private ToolStripMenuItem 日本語ShiftJISToolStripMenuItem;
		private ToolStripMenuItem 日本語EUCJPToolStripMenuItem;
		private ToolStripMenuItem 日本語ISO2022JPToolStripMenuItem;
		private ToolStripMenuItem 西欧ISO8859HToolStripMenuItem;
		private ToolStripMenuItem UNICODEToolStripMenuItem;
		private ToolStripMenuItem 検索置換SToolStripMenuItem;
		private ToolStripMenuItem 文字検索NToolStripMenuItem;
		private ToolStripMenuItem 文字置換RToolStripMenuItem;
		private ToolStripMenuItem 文字サイズSToolStripMenuItem;
		private ToolStripMenuItem 文字拡大EToolStripMenuItem;
		private ToolStripMenuItem 文字縮小DToolStripMenuItem;
		private ToolStripMenuItem 標準サイズOToolStripMenuItem;
		private ToolStripMenuItem フォントFToolStripMenuItem;
		private ToolStripMenuItem 配置AToolStripMenuItem;
		private ToolStripMenuItem 左揃えLToolStripMenuItem;
		private ToolStripMenuItem 中央揃えCToolStripMenuItem;
		private ToolStripMenuItem 右揃えRToolStripMenuItem;
		private ToolStripMenuItem 箇条書きIToolStripMenuItem;
		private ToolStripMenuItem インデントIToolStripMenuItem;
		private ToolStripMenuItem インデント解除RToolStripMenuItem;
		private ToolStripMenuItem 上付PToolStripMenuItem;
		private ToolStripMenuItem 下付BToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator19;
		private ToolStripMenuItem 行切取TToolStripMenuItem;
		private ToolStripMenuItem 行貼付PToolStripMenuItem;
		private ToolStripMenuItem 行削除DToolStripMenuItem;
		private ToolStripMenuItem 行挿入IToolStripMenuItem;
		private ToolStripMenuItem 表示VToolStripMenuItem;
		private ToolStripMenuItem バー表示CToolStripMenuItem;
		private ToolStripMenuItem メニュバーMToolStripMenuItem;
		private ToolStripMenuItem ツールバーTToolStripMenuItem;
		private ToolStripMenuItem ツールバー表示TToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator18;
		private ToolStripMenuItem アイコン表示IToolStripMenuItem;
		private ToolStripMenuItem テキスト表示XToolStripMenuItem;
		private ToolStripMenuItem 両方表示BToolStripMenuItem;
		private ToolStripMenuItem ステータスバーSToolStripMenuItem;
		private ToolStripMenuItem ファイルツリーFToolStripMenuItem;
		private ToolStripMenuItem ルートノードNToolStripMenuItem;
		private ToolStripMenuItem ルートラインLToolStripMenuItem;
		private ToolStripMenuItem ツリープロパティPToolStripMenuItem;
		private ToolStripMenuItem ウィンドウWToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator15;
		private ToolStripMenuItem フォルダ表示UToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator16;
		private ToolStripMenuItem 詳細DToolStripMenuItem;
		private ToolStripMenuItem 並べて表示SToolStripMenuItem;
		private ToolStripMenuItem アイコンNToolStripMenuItem;
		private ToolStripMenuItem 一覧LToolStripMenuItem;
		private ToolStripMenuItem 縮小版HToolStripMenuItem;
		private ToolStripMenuItem アイコンの整列IToolStripMenuItem;
		private ToolStripMenuItem 名前NToolStripMenuItem;
		private ToolStripMenuItem サイズSToolStripMenuItem;
		private ToolStripMenuItem 種類TToolStripMenuItem;
		public ToolStripMenuItem 更新日時MToolStripMenuItem;
		public ToolStripMenuItem 作成日時CToolStripMenuItem;
		public ToolStripMenuItem アクセス日時AToolStripMenuItem;
		private ToolStripMenuItem プロパティPToolStripMenuItem;
		private ToolStripMenuItem 背景KToolStripMenuItem;
		private ToolStripMenuItem トップページJToolStripMenuItem;
		private ToolStripMenuItem 最終ページGToolStripMenuItem;
		public ToolStripMenuItem 戻るBToolStripMenuItem;
		public ToolStripMenuItem 進むAToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator17;
		public ToolStripMenuItem 画像拡大IToolStripMenuItem;
		public ToolStripMenuItem 画像縮小OToolStripMenuItem;
		private ToolStripMenuItem 画像等倍AToolStripMenuItem;
		public ToolStripMenuItem 画像サイズ位置IToolStripMenuItem;
		private ToolStripMenuItem キーワードKToolStripMenuItem;
		private ToolStripMenuItem 検索語抽出GToolStripMenuItem;
		private ToolStripMenuItem 検索語読込LToolStripMenuItem;
		private ToolStripMenuItem 新規読込NToolStripMenuItem;
		private ToolStripMenuItem 追加読込MToolStripMenuItem;
		public ToolStripMenuItem 検索語更新UToolStripMenuItem;
		public ToolStripMenuItem 検索語保存SToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator20;
		private ToolStripMenuItem 関連語読込IToolStripMenuItem;
		public ToolStripMenuItem 関連語更新YToolStripMenuItem;
		public ToolStripMenuItem 関連語保存XToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator21;
		private ToolStripMenuItem 重複削除DToolStripMenuItem;
		private ToolStripMenuItem 検索語相関CToolStripMenuItem;
		private ToolStripMenuItem 相関図の表示GToolStripMenuItem;
		private ToolStripMenuItem 検索相関図SToolStripMenuItem;
		private ToolStripMenuItem 関連相関図RToolStripMenuItem;
		public ToolStripMenuItem 相関図保存KToolStripMenuItem;
		private ToolStripMenuItem 相関図読込LToolStripMenuItem;
		private ToolStripMenuItem 相関図デモDToolStripMenuItem;
		private ToolStripMenuItem デモ1ToolStripMenuItem;
		private ToolStripMenuItem デモ2ToolStripMenuItem;
		public ToolStripMenuItem 相関パラメータPToolStripMenuItem;
		public ToolStripMenuItem 相関図の色IToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator22;
		public ToolStripMenuItem 画像コピーCToolStripMenuItem;
		public ToolStripMenuItem 画像保存EToolStripMenuItem;
		private ToolStripMenuItem ツールTToolStripMenuItem;
		private ToolStripMenuItem オプションOToolStripMenuItem;
		private ToolStripMenuItem ヘルプHToolStripMenuItem;
		private ToolStripMenuItem CatchFileCToolStripMenuItem;
		private ToolStripMenuItem 検索入力方法NToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator23;
		private ToolStripMenuItem バージョンAToolStripMenuItem;
		/// <summary>
		/// Each ContextMenuStrip is a separate menu and is null until constructed. It shows only
		/// after being assigned to a control's ContextMenuStrip property or shown explicitly.
		/// </summary>
		private ContextMenuStrip contextMenuStrip1;
		/// <summary>
		/// Items with a numeric suffix are fields distinct from the like-named items declared
		/// above; each one is a separate reference that has to be created and wired on its own.
		/// </summary>
		private ToolStripMenuItem 新規作成NToolStripMenuItem1;
		private ToolStripMenuItem 開くOToolStripMenuItem1;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem 名前変更MToolStripMenuItem1;
		private ToolStripMenuItem コピーYToolStripMenuItem1;
		private ToolStripMenuItem 貼付TToolStripMenuItem1;
		private ToolStripMenuItem ごみ箱DToolStripMenuItem1;
		private ToolStripMenuItem 削除RToolStripMenuItem1;
		private ToolStripMenuItem ショートカットCToolStripMenuItem1;
		private ToolStripMenuItem 検索名変更RToolStripMenuItem1;
		private ToolStripMenuItem フォルダ絞込みFToolStripMenuItem1;
		private ToolStripMenuItem 親フォルダBToolStripMenuItem1;
		private ToolStripMenuItem 元親フォルダJToolStripMenuItem1;
		public ToolStripMenuItem リスト保存SToolStripMenuItem1;
		private ToolStripSeparator toolStripSeparator13;
		private ToolStripMenuItem リストの更新UToolStripMenuItem1;
		private ToolStripMenuItem リストの追加AToolStripMenuItem1;
		private ToolStripSeparator toolStripSeparator14;
		private ToolStripMenuItem ツリープロパティPToolStripMenuItem1;
		private ToolStripSeparator toolStripSeparator25;
		private ToolStripMenuItem 検索終了QToolStripMenuItem1;
		/// <summary>
		/// Second context menu field; like the others it starts null and holds its own item
		/// instances.
		/// </summary>
		private ContextMenuStrip contextMenuStrip2;
		private ToolStripMenuItem 開くOToolStripMenuItem2;
		private ToolStripSeparator toolStripSeparator26;
		private ToolStripMenuItem 変更MToolStripMenuItem2;
		private ToolStripMenuItem コピーCToolStripMenuItem2;
		private ToolStripMenuItem 貼付PToolStripMenuItem2;
		private ToolStripMenuItem ごみ箱RToolStripMenuItem2;
		private ToolStripMenuItem 削除RToolStripMenuItem2;
		private ToolStripMenuItem ショートカットSToolStripMenuItem2;
		private ToolStripSeparator toolStripSeparator27;
		private ToolStripMenuItem すべて選択AToolStripMenuItem2;
		private ToolStripSeparator toolStripSeparator24;
		private ToolStripMenuItem プロパティPToolStripMenuItem2;
		private ToolStripMenuItem 背景KToolStripMenuItem2;
		/// <summary>
		/// Third context menu field; its items, including the public 切取TToolStripMenuItem3, are
		/// separate fields from the menu-bar items.
		/// </summary>
		private ContextMenuStrip contextMenuStrip3;
		private ToolStripMenuItem 元に戻すUToolStripMenuItem3;
		private ToolStripMenuItem やり直しRToolStripMenuItem3;
		private ToolStripSeparator toolStripSeparator28;
		public ToolStripMenuItem 切取TToolStripMenuItem3;
		private ToolStripMenuItem コピーCToolStripMenuItem3;
		private ToolStripMenuItem 貼付PToolStripMenuItem3;
		private ToolStripMenuItem 削除DToolStripMenuItem3;
		private ToolStripSeparator toolStripSeparator29;
		private ToolStripMenuItem すべて選択AToolStripMenuItem3;
		private ToolStripSeparator toolStripSeparator30;
		private ToolStripMenuItem プロパティPToolStripMenuItem3;
		private ToolStripMenuItem 背景KToolStripMenuItem3;
		private ToolStripMenuItem 相関図の色IToolStripMenuItem3;
		/// <summary>
		/// Fourth context menu field; 元に戻すUToolStripMenuItem4 is public, so other types can change
		/// its state.
		/// </summary>
		private ContextMenuStrip contextMenuStrip4;
		public ToolStripMenuItem 元に戻すUToolStripMenuItem4;
		private ToolStripSeparator toolStripSeparator31;
		private ToolStripMenuItem 変更MToolStripMenuItem4;
		private ToolStripMenuItem コピーCToolStripMenuItem4;
		private ToolStripSeparator toolStripSeparator32;
		private ToolStripMenuItem 行切取TToolStripMenuItem4;
		private ToolStripMenuItem 行貼付PToolStripMenuItem4;
		private ToolStripMenuItem 行削除DToolStripMenuItem4;
		private ToolStripMenuItem 行挿入IToolStripMenuItem4;
		private ToolStripSeparator toolStripSeparator33;
		private ToolStripMenuItem すべて選択AToolStripMenuItem4;
		private ToolStripSeparator toolStripSeparator34;
		private ToolStripMenuItem 相関図表示GToolStripMenuItem4;
		private ToolStripSeparator toolStripSeparator35;
		private ToolStripMenuItem プロパティPToolStripMenuItem4;
		private ToolStripMenuItem 背景KToolStripMenuItem4;
		/// <summary>
		/// Seven more separator fields, numbered 40 through 46, declared one after another; none of
		/// them is placed in a menu by these declarations.
		/// </summary>
		private ToolStripSeparator toolStripSeparator40;
		private ToolStripSeparator toolStripSeparator41;
		private ToolStripSeparator toolStripSeparator42;
		private ToolStripSeparator toolStripSeparator43;
		private ToolStripSeparator toolStripSeparator44;
		private ToolStripSeparator toolStripSeparator45;
		private ToolStripSeparator toolStripSeparator46;
	}
}
