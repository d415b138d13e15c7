using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
namespace CatchFileII
{
  public partial class Form1 : Form
  {
		/// <summary>
		/// Builds every control; captions pick Japanese when org_lang is 0, English otherwise.
		/// </summary>
		private void InitializeComponent()
		{
			this.resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.components = new System.ComponentModel.Container();
			this.toolStripPanel1 = new System.Windows.Forms.ToolStripPanel();
			this.watcher = new System.IO.FileSystemWatcher();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.timer2 = new System.Windows.Forms.Timer(this.components);
			this.timer3 = new System.Windows.Forms.Timer(this.components);
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.ファイルFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.新規作成NToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.開くOToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.上書保存SToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.保存AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.名前変更MToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.コピーYToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.貼付TToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ごみ箱DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.削除RToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ショートカットCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.ページ設定UToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.印刷プレビューVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.印刷PToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.実行中止QToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.終了XToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.検索SToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.全表示EToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ヒット表示HToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.NMZインデックスNToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.インデックス作成MToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.検索フォルダOToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.リスト読込LToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.検索名変更RToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.フォルダ絞込みFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.親フォルダBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.元親フォルダJToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.保存形式TToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.テキストファイルTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.バイナリファイルBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.リスト保存SToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.リスト更新UToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.リストの更新UToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.リストの追加AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.検索終了QToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.編集EToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.元に戻すUToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.やり直しRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.変更MToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.切取TToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.コピーCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.貼付PToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ごみ箱RToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.削除DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ショートカットSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.すべて選択AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.ソースOToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.エンコードEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.日本語ShiftJISToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.日本語EUCJPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.日本語ISO2022JPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.西欧ISO8859HToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.UNICODEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.検索置換SToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.文字検索NToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.文字置換RToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.文字サイズSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.文字拡大EToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.文字縮小DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.標準サイズOToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.フォントFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.配置AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.左揃えLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.中央揃えCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.右揃えRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.箇条書きIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.インデントIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.インデント解除RToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.上付PToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.下付BToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
			this.行切取TToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.行貼付PToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.行削除DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.行挿入IToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.表示VToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.バー表示CToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.メニュバーMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ツールバーTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ツールバー表示TToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
			this.アイコン表示IToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.テキスト表示XToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.両方表示BToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ステータスバーSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ファイルツリーFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ルートノードNToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ルートラインLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ツリープロパティPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ウィンドウWToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
			this.フォルダ表示UToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
			this.詳細DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.並べて表示SToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.アイコンNToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.一覧LToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.縮小版HToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.アイコンの整列IToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.名前NToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.サイズSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.種類TToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.更新日時MToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.作成日時CToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.アクセス日時AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.プロパティPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.背景KToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.トップページJToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.最終ページGToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.戻るBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.進むAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
			this.画像拡大IToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.画像縮小OToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.画像等倍AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.画像サイズ位置IToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.キーワードKToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.検索語抽出GToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.検索語読込LToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.新規読込NToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.追加読込MToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.検索語更新UToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.検索語保存SToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
			this.関連語読込IToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.関連語更新YToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.関連語保存XToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
			this.重複削除DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.検索語相関CToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.相関図の表示GToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.検索相関図SToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.関連相関図RToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.相関図保存KToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.相関図読込LToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.相関図デモDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.デモ1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.デモ2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.相関パラメータPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.相関図の色IToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
			this.画像コピーCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.画像保存EToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ツールTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.オプションOToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ヘルプHToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.CatchFileCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.検索入力方法NToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
			this.バージョンAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripButton = new System.Windows.Forms.ToolStripButton[29];
			for (int d = 0; d < this.toolStripButton.Length; d++)
				this.toolStripButton[d] = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator40 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparator41 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparator42 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparator43 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparator44 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparator45 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparator46 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStrip2 = new System.Windows.Forms.ToolStrip();
			this.toolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripComboBox2 = new System.Windows.Forms.ToolStripComboBox();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.form2 = new System.Windows.Forms.Form();
			this.form3 = new System.Windows.Forms.Form();
			this.treeView1 = new CatchFileII.MyTreeView(this);
			this.propertyGrid0 = new System.Windows.Forms.PropertyGrid();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.新規作成NToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.開くOToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.名前変更MToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.コピーYToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.貼付TToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.ごみ箱DToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.削除RToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.ショートカットCToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
			this.検索名変更RToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.フォルダ絞込みFToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.親フォルダBToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.元親フォルダJToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.リスト保存SToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.リストの更新UToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.リストの追加AToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
			this.ツリープロパティPToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
			this.検索終了QToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.listView1 = new CatchFileII.FileList(this);
			this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
			this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.開くOToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator26 = new System.Windows.Forms.ToolStripSeparator();
			this.変更MToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.コピーCToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.貼付PToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.ごみ箱RToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.削除RToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.ショートカットSToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator27 = new System.Windows.Forms.ToolStripSeparator();
			this.すべて選択AToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
			this.プロパティPToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.背景KToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.Column = new System.Windows.Forms.DataGridViewTextBoxColumn[16] { new System.Windows.Forms.DataGridViewTextBoxColumn(), new System.Windows.Forms.DataGridViewTextBoxColumn(), new System.Windows.Forms.DataGridViewTextBoxColumn(), new System.Windows.Forms.DataGridViewTextBoxColumn(), new System.Windows.Forms.DataGridViewTextBoxColumn(), new System.Windows.Forms.DataGridViewTextBoxColumn(), new System.Windows.Forms.DataGridViewTextBoxColumn(), new System.Windows.Forms.DataGridViewTextBoxColumn(), new System.Windows.Forms.DataGridViewTextBoxColumn(), new System.Windows.Forms.DataGridViewTextBoxColumn(),
			new System.Windows.Forms.DataGridViewTextBoxColumn(), new System.Windows.Forms.DataGridViewTextBoxColumn(), new System.Windows.Forms.DataGridViewTextBoxColumn(), new System.Windows.Forms.DataGridViewTextBoxColumn(), new System.Windows.Forms.DataGridViewTextBoxColumn(), new System.Windows.Forms.DataGridViewTextBoxColumn() };
			this.richTextBox2 = new System.Windows.Forms.RichTextBox();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.webButton0 = new System.Windows.Forms.Button();
			this.webButton1 = new System.Windows.Forms.Button();
			this.webLabel0 = new System.Windows.Forms.Label();
			this.webCombobox0 = new System.Windows.Forms.ComboBox();
			this.webBrowser2 = new CatchFileII.HtmlWindow(this);
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.richTextBox1 = new CatchFileII.TextView(this);
			this.contextMenuStrip3 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.元に戻すUToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.やり直しRToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator28 = new System.Windows.Forms.ToolStripSeparator();
			this.切取TToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.コピーCToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.貼付PToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.削除DToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator29 = new System.Windows.Forms.ToolStripSeparator();
			this.すべて選択AToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator30 = new System.Windows.Forms.ToolStripSeparator();
			this.プロパティPToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.背景KToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.相関図の色IToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.pictureBox1 = new CatchFileII.Canvas(this);
			this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
			this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
			this.tabPage6 = new System.Windows.Forms.TabPage();
			this.webBrowser1 = new CatchFileII.InfoWindow(this);
			this.tabPage7 = new System.Windows.Forms.TabPage();
			this.listView2 = new CatchFileII.TermList(this) { View = System.Windows.Forms.View.Details, HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable, AllowColumnReorder = true };
			this.contextMenuStrip4 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.元に戻すUToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator31 = new System.Windows.Forms.ToolStripSeparator();
			this.変更MToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.コピーCToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator32 = new System.Windows.Forms.ToolStripSeparator();
			this.行切取TToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.行貼付PToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.行削除DToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.行挿入IToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator33 = new System.Windows.Forms.ToolStripSeparator();
			this.すべて選択AToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator34 = new System.Windows.Forms.ToolStripSeparator();
			this.相関図表示GToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator35 = new System.Windows.Forms.ToolStripSeparator();
			this.プロパティPToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.背景KToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.tabPage8 = new System.Windows.Forms.TabPage();
			this.listView3 = new CatchFileII.RelateList(this) { View = System.Windows.Forms.View.Details, HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable, AllowColumnReorder = true };
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
			this.toolStripPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.watcher)).BeginInit();
			this.menuStrip1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.toolStrip2.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.contextMenuStrip2.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.contextMenuStrip3.SuspendLayout();
			this.tabPage5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.tabPage6.SuspendLayout();
			this.tabPage7.SuspendLayout();
			this.contextMenuStrip4.SuspendLayout();
			this.tabPage8.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripPanel1
			// 
			this.toolStripPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.toolStripPanel1.Controls.Add(this.toolStrip2);
			this.toolStripPanel1.Controls.Add(this.toolStrip1);
			this.toolStripPanel1.Controls.Add(this.menuStrip1);
			this.toolStripPanel1.BackColor = System.Drawing.SystemColors.Control;
			this.toolStripPanel1.Location = new System.Drawing.Point(0, 0);
			this.toolStripPanel1.Name = "toolStripPanel1";
			this.toolStripPanel1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.toolStripPanel1.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.toolStripPanel1.Size = new System.Drawing.Size(this.framewidth - 8, 74);
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.ファイルFToolStripMenuItem, this.検索SToolStripMenuItem, this.編集EToolStripMenuItem, this.表示VToolStripMenuItem, this.キーワードKToolStripMenuItem, this.検索語相関CToolStripMenuItem, this.ツールTToolStripMenuItem, this.ヘルプHToolStripMenuItem });
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			this.menuStrip1.Visible = false;
			// 
			// ファイルFToolStripMenuItem
			// 
			this.ファイルFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.新規作成NToolStripMenuItem,
			this.開くOToolStripMenuItem,
			this.toolStripSeparator1,
			this.上書保存SToolStripMenuItem,
			this.保存AToolStripMenuItem,
			this.toolStripSeparator3,
			this.名前変更MToolStripMenuItem,
			this.コピーYToolStripMenuItem,
			this.貼付TToolStripMenuItem,
			this.ごみ箱DToolStripMenuItem,
			this.削除RToolStripMenuItem,
			this.ショートカットCToolStripMenuItem,
			this.toolStripSeparator4,
			this.ページ設定UToolStripMenuItem,
			this.印刷プレビューVToolStripMenuItem,
			this.印刷PToolStripMenuItem,
			this.toolStripSeparator5,
			this.実行中止QToolStripMenuItem,
			this.終了XToolStripMenuItem});
			this.ファイルFToolStripMenuItem.Name = "ファイルFToolStripMenuItem";
			this.ファイルFToolStripMenuItem.Size = new System.Drawing.Size(66, 20);
			this.ファイルFToolStripMenuItem.Text = org_lang == 0 ? "ファイル(&F)" : "&File";
			// 
			// 新規作成NToolStripMenuItem
			// 
			this.新規作成NToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("新規作成NToolStripMenuItem.Image")));
			this.新規作成NToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.新規作成NToolStripMenuItem.Name = "新規作成NToolStripMenuItem";
			this.新規作成NToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.新規作成NToolStripMenuItem.Text = org_lang == 0 ? "新規フォルダの作成(&N)" : "&New Folder";
			this.新規作成NToolStripMenuItem.Click += new System.EventHandler(this.新規作成NToolStripMenuItem_Click);
			// 
			// 開くOToolStripMenuItem
			// 
			this.開くOToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("開くOToolStripMenuItem.Image")));
			this.開くOToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.開くOToolStripMenuItem.Name = "開くOToolStripMenuItem";
			this.開くOToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.開くOToolStripMenuItem.Text = org_lang == 0 ? "開く(&O)..." : "&Open...";
			this.開くOToolStripMenuItem.Click += new System.EventHandler(this.開くOToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(171, 6);
			// 
			// 上書保存SToolStripMenuItem
			// 
			this.上書保存SToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("上書保存SToolStripMenuItem.Image")));
			this.上書保存SToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.上書保存SToolStripMenuItem.Name = "上書保存SToolStripMenuItem";
			this.上書保存SToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.上書保存SToolStripMenuItem.Text = org_lang == 0 ? "上書き保存(&S)" : "&Save";
			this.上書保存SToolStripMenuItem.Click += new System.EventHandler(this.上書保存SToolStripMenuItem_Click);
			// 
			// 保存AToolStripMenuItem
			// 
			this.保存AToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("保存AToolStripMenuItem.Image")));
			this.保存AToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.保存AToolStripMenuItem.Name = "保存AToolStripMenuItem";
			this.保存AToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.保存AToolStripMenuItem.Text = org_lang == 0 ? "名前を付けて保存(&A)..." : "Save &As...";
			this.保存AToolStripMenuItem.Click += new System.EventHandler(this.保存AToolStripMenuItem_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(171, 6);
			// 
			// 名前変更MToolStripMenuItem
			// 
			this.名前変更MToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("変更MToolStripMenuItem.Image")));
			this.名前変更MToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.名前変更MToolStripMenuItem.Name = "名前変更MToolStripMenuItem";
			this.名前変更MToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.名前変更MToolStripMenuItem.Text = org_lang == 0 ? "名前変更(&M)" : "&Modify File Name";
			this.名前変更MToolStripMenuItem.Click += new System.EventHandler(this.名前変更MToolStripMenuItem_Click);
			// 
			// コピーYToolStripMenuItem
			// 
			this.コピーYToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("コピーYToolStripMenuItem.Image")));
			this.コピーYToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.コピーYToolStripMenuItem.Name = "コピーYToolStripMenuItem";
			this.コピーYToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.コピーYToolStripMenuItem.Text = org_lang == 0 ? "コピー(&Y)" : "&Copy File";
			this.コピーYToolStripMenuItem.Click += new System.EventHandler(this.コピーYToolStripMenuItem_Click);
			// 
			// 貼付TToolStripMenuItem
			// 
			this.貼付TToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("貼付PToolStripMenuItem.Image")));
			this.貼付TToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.貼付TToolStripMenuItem.Name = "貼付TToolStripMenuItem";
			this.貼付TToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.貼付TToolStripMenuItem.Text = org_lang == 0 ? "貼り付け(&T)" : "Paste &File";
			this.貼付TToolStripMenuItem.Click += new System.EventHandler(this.貼付TToolStripMenuItem_Click);
			// 
			// ごみ箱DToolStripMenuItem
			// 
			this.ごみ箱DToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("ごみ箱DToolStripMenuItem.Image")));
			this.ごみ箱DToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ごみ箱DToolStripMenuItem.Name = "ごみ箱DToolStripMenuItem";
			this.ごみ箱DToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.ごみ箱DToolStripMenuItem.Text = org_lang == 0 ? "ごみ箱へ移動(&D)" : "&Delete and Move to Recycler";
			this.ごみ箱DToolStripMenuItem.Click += new System.EventHandler(this.ごみ箱DToolStripMenuItem_Click);
			// 
			// 削除RToolStripMenuItem
			// 
			this.削除RToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("削除RToolStripMenuItem.Image")));
			this.削除RToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.削除RToolStripMenuItem.Name = "削除RToolStripMenuItem";
			this.削除RToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.削除RToolStripMenuItem.Text = org_lang == 0 ? "削除(&R)" : "&Remove File";
			this.削除RToolStripMenuItem.Click += new System.EventHandler(this.削除RToolStripMenuItem_Click);
			// 
			// ショートカットCToolStripMenuItem
			// 
			this.ショートカットCToolStripMenuItem.Name = "ショートカットCToolStripMenuItem";
			this.ショートカットCToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.ショートカットCToolStripMenuItem.Text = org_lang == 0 ? "ショートカットの作成(&S)" : "Make S&hortcut File";
			this.ショートカットCToolStripMenuItem.Click += new System.EventHandler(this.ショートカットCToolStripMenuItem_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(171, 6);
			// 
			// ページ設定UToolStripMenuItem
			// 
			this.ページ設定UToolStripMenuItem.Name = "ページ設定UToolStripMenuItem";
			this.ページ設定UToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.ページ設定UToolStripMenuItem.Text = org_lang == 0 ? "ページ設定(&U)..." : "Page Set&up...";
			this.ページ設定UToolStripMenuItem.Click += new System.EventHandler(this.ページ設定UToolStripMenuItem_Click);
			// 
			// 印刷プレビューVToolStripMenuItem
			// 
			this.印刷プレビューVToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("印刷プレビューVToolStripMenuItem.Image")));
			this.印刷プレビューVToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.印刷プレビューVToolStripMenuItem.Name = "印刷プレビューVToolStripMenuItem";
			this.印刷プレビューVToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.印刷プレビューVToolStripMenuItem.Text = org_lang == 0 ? "印刷プレビュー(&V)..." : "Print Pre&view...";
			this.印刷プレビューVToolStripMenuItem.Click += new System.EventHandler(this.印刷プレビューVToolStripMenuItem_Click);
			// 
			// 印刷PToolStripMenuItem
			// 
			this.印刷PToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("印刷PToolStripMenuItem.Image")));
			this.印刷PToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.印刷PToolStripMenuItem.Name = "印刷PToolStripMenuItem";
			this.印刷PToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control)));
			this.印刷PToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.印刷PToolStripMenuItem.Text = org_lang == 0 ? "印刷(&P)..." : "&Print...";
			this.印刷PToolStripMenuItem.Click += new System.EventHandler(this.印刷PToolStripMenuItem_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(171, 6);
			// 
			// 実行中止QToolStripMenuItem
			// 
			this.実行中止QToolStripMenuItem.CheckOnClick = true;
			this.実行中止QToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("実行中止QToolStripMenuItem.Image")));
			this.実行中止QToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Q | System.Windows.Forms.Keys.Control)));
			this.実行中止QToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.実行中止QToolStripMenuItem.Name = "実行中止QToolStripMenuItem";
			this.実行中止QToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.実行中止QToolStripMenuItem.Text = org_lang == 0 ? "実行中止(&Q)" : "&Quit Execution";
			this.実行中止QToolStripMenuItem.Click += new System.EventHandler(this.実行中止QToolStripMenuItem_Click);
			// 
			// 終了XToolStripMenuItem
			// 
			this.終了XToolStripMenuItem.Name = "終了XToolStripMenuItem";
			this.終了XToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.終了XToolStripMenuItem.Text = org_lang == 0 ? "終了(&X)" : "E&xit";
			this.終了XToolStripMenuItem.Click += new System.EventHandler(this.終了XToolStripMenuItem_Click);
			// 
			// 検索SToolStripMenuItem
			// 
			this.検索SToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.全表示EToolStripMenuItem,
            this.ヒット表示HToolStripMenuItem,
            this.toolStripSeparator6,
            this.NMZインデックスNToolStripMenuItem,
            this.インデックス作成MToolStripMenuItem,
            this.toolStripSeparator7,
            this.検索フォルダOToolStripMenuItem,
            this.リスト読込LToolStripMenuItem,
            this.検索名変更RToolStripMenuItem,
            this.フォルダ絞込みFToolStripMenuItem,
            this.親フォルダBToolStripMenuItem,
            this.元親フォルダJToolStripMenuItem,
            this.toolStripSeparator8,
            this.保存形式TToolStripMenuItem,
            this.リスト保存SToolStripMenuItem,
            this.リスト更新UToolStripMenuItem,
            this.toolStripSeparator9,
            this.検索終了QToolStripMenuItem});
			this.検索SToolStripMenuItem.Name = "検索SToolStripMenuItem";
			this.検索SToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
			this.検索SToolStripMenuItem.Text = org_lang == 0 ? "検索(&S)" : "&Search";
			// 
			// 全表示EToolStripMenuItem
			// 
			this.全表示EToolStripMenuItem.CheckOnClick = true;
			this.全表示EToolStripMenuItem.Name = "全表示EToolStripMenuItem";
			this.全表示EToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Control)));
			this.全表示EToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
			this.全表示EToolStripMenuItem.Text = org_lang == 0 ? "全ファイル表示(&E)" : "Whole &Existing Files View";
			this.全表示EToolStripMenuItem.Click += new System.EventHandler(this.全ファイル表示WToolStripMenuItem_Click);
			// 
			// ヒット表示HToolStripMenuItem
			// 
			this.ヒット表示HToolStripMenuItem.CheckOnClick = true;
			this.ヒット表示HToolStripMenuItem.Name = "ヒット表示HToolStripMenuItem";
			this.ヒット表示HToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.H | System.Windows.Forms.Keys.Control)));
			this.ヒット表示HToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
			this.ヒット表示HToolStripMenuItem.Text = org_lang == 0 ? "ヒットファイル表示(&H)" : "&Hit Files View";
			this.ヒット表示HToolStripMenuItem.Click += new System.EventHandler(this.ヒット表示HToolStripMenuItem_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(226, 6);
			// 
			// NMZインデックスNToolStripMenuItem
			// 
			this.NMZインデックスNToolStripMenuItem.CheckOnClick = true;
			this.NMZインデックスNToolStripMenuItem.Name = "NMZインデックスNToolStripMenuItem";
			this.NMZインデックスNToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Alt)));
			this.NMZインデックスNToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
			this.NMZインデックスNToolStripMenuItem.Text = org_lang == 0 ? "NMZインデックスを開く(&N)..." : "Open &NMZ Index...";
			this.NMZインデックスNToolStripMenuItem.Click += new System.EventHandler(this.NMZインデックスを開くOToolStripMenuItem_Click);
			// 
			// インデックス作成MToolStripMenuItem
			// 
			this.インデックス作成MToolStripMenuItem.CheckOnClick = true;
			this.インデックス作成MToolStripMenuItem.Name = "インデックス作成MToolStripMenuItem";
			this.インデックス作成MToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Alt)));
			this.インデックス作成MToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
			this.インデックス作成MToolStripMenuItem.Text = org_lang == 0 ? "NMZインデックス作成(&M)..." : "&Make NMZ Index...";
			this.インデックス作成MToolStripMenuItem.Click += new System.EventHandler(this.インデックス作成MToolStripMenuItem_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(226, 6);
			// 
			// 検索フォルダOToolStripMenuItem
			// 
			this.検索フォルダOToolStripMenuItem.CheckOnClick = true;
			this.検索フォルダOToolStripMenuItem.Name = "検索フォルダOToolStripMenuItem";
			this.検索フォルダOToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Alt)));
			this.検索フォルダOToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
			this.検索フォルダOToolStripMenuItem.Text = org_lang == 0 ? "検索フォルダを開く(&O)..." : "&Open Target Directory...";
			this.検索フォルダOToolStripMenuItem.Click += new System.EventHandler(this.検索フォルダを開くTToolStripMenuItem_Click);
			// 
			// リスト読込LToolStripMenuItem
			// 
			this.リスト読込LToolStripMenuItem.CheckOnClick = true;
			this.リスト読込LToolStripMenuItem.Name = "リスト読込LToolStripMenuItem";
			this.リスト読込LToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.L | System.Windows.Forms.Keys.Alt)));
			this.リスト読込LToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
			this.リスト読込LToolStripMenuItem.Text = org_lang == 0 ? "ファイルリストを読込む(&L)..." : "&Load Index File...";
			this.リスト読込LToolStripMenuItem.Click += new System.EventHandler(this.リスト読込LToolStripMenuItem_Click);
			// 
			// 検索名変更RToolStripMenuItem
			// 
			this.検索名変更RToolStripMenuItem.CheckOnClick = true;
			this.検索名変更RToolStripMenuItem.Name = "検索名変更RToolStripMenuItem";
			this.検索名変更RToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Alt)));
			this.検索名変更RToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
			this.検索名変更RToolStripMenuItem.Text = org_lang == 0 ? "検索名の変更(&R)..." : "Change &Reference File Name...";
			this.検索名変更RToolStripMenuItem.Click += new System.EventHandler(this.検索名変更RToolStripMenuItem_Click);
			// 
			// フォルダ絞込みFToolStripMenuItem
			// 
			this.フォルダ絞込みFToolStripMenuItem.CheckOnClick = true;
			this.フォルダ絞込みFToolStripMenuItem.Name = "フォルダ絞込みFToolStripMenuItem";
			this.フォルダ絞込みFToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Alt)));
			this.フォルダ絞込みFToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
			this.フォルダ絞込みFToolStripMenuItem.Text = org_lang == 0 ? "検索フォルダの絞込み(&F).." : "&Focus on Selected Directory...";
			this.フォルダ絞込みFToolStripMenuItem.Click += new System.EventHandler(this.フォルダ絞込みFToolStripMenuItem_Click);
			// 
			// 親フォルダBToolStripMenuItem
			// 
			this.親フォルダBToolStripMenuItem.CheckOnClick = true;
			this.親フォルダBToolStripMenuItem.Name = "親フォルダBToolStripMenuItem";
			this.親フォルダBToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.B | System.Windows.Forms.Keys.Alt)));
			this.親フォルダBToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
			this.親フォルダBToolStripMenuItem.Text = org_lang == 0 ? "親フォルダに戻る(&B)..." : "&Back to Upper Directory...";
			this.親フォルダBToolStripMenuItem.Click += new System.EventHandler(this.親フォルダBToolStripMenuItem_Click);
			// 
			// 元親フォルダJToolStripMenuItem
			// 
			this.元親フォルダJToolStripMenuItem.CheckOnClick = true;
			this.元親フォルダJToolStripMenuItem.Name = "元親フォルダJToolStripMenuItem";
			this.元親フォルダJToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.J | System.Windows.Forms.Keys.Alt)));
			this.元親フォルダJToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
			this.元親フォルダJToolStripMenuItem.Text = org_lang == 0 ? "最初のフォルダに戻る(&J)..." : "&Jump to Top Directory...";
			this.元親フォルダJToolStripMenuItem.Click += new System.EventHandler(this.元親フォルダJToolStripMenuItem_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(226, 6);
			// 
			// 保存形式TToolStripMenuItem
			// 
			this.保存形式TToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.テキストファイルTToolStripMenuItem,
            this.バイナリファイルBToolStripMenuItem});
			this.保存形式TToolStripMenuItem.Name = "保存形式TToolStripMenuItem";
			this.保存形式TToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
			this.保存形式TToolStripMenuItem.Text = org_lang == 0 ? "ファイルリストの保存形式(&T)" : "&Index File Type";
			// 
			// テキストファイルTToolStripMenuItem
			// 
			this.テキストファイルTToolStripMenuItem.CheckOnClick = true;
			this.テキストファイルTToolStripMenuItem.Name = "テキストファイルTToolStripMenuItem";
			this.テキストファイルTToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
			this.テキストファイルTToolStripMenuItem.Text = org_lang == 0 ? "テキストファイル(&T)" : "&Text File";
			this.テキストファイルTToolStripMenuItem.Click += new System.EventHandler(this.テキストファイルToolStripMenuItem_Click);
			// 
			// バイナリファイルBToolStripMenuItem
			// 
			this.バイナリファイルBToolStripMenuItem.CheckOnClick = true;
			this.バイナリファイルBToolStripMenuItem.Name = "バイナリファイルBToolStripMenuItem";
			this.バイナリファイルBToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
			this.バイナリファイルBToolStripMenuItem.Text = org_lang == 0 ? "バイナリファイル(&B)" : "&Binary File";
			this.バイナリファイルBToolStripMenuItem.Click += new System.EventHandler(this.バイナリファイルToolStripMenuItem_Click);
			// 
			// リスト保存SToolStripMenuItem
			// 
			this.リスト保存SToolStripMenuItem.CheckOnClick = true;
			this.リスト保存SToolStripMenuItem.Name = "リスト保存SToolStripMenuItem";
			this.リスト保存SToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Alt)));
			this.リスト保存SToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
			this.リスト保存SToolStripMenuItem.Text = org_lang == 0 ? "ファイルリスト保存(&P)..." : "Ex&port File Index...";
			this.リスト保存SToolStripMenuItem.Click += new System.EventHandler(this.リスト保存SToolStripMenuItem_Click);
			// 
			// リスト更新UToolStripMenuItem
			// 
			this.リスト更新UToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.リストの更新UToolStripMenuItem, this.リストの追加AToolStripMenuItem });
			this.リスト更新UToolStripMenuItem.Name = "リスト更新UToolStripMenuItem";
			this.リスト更新UToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
			this.リスト更新UToolStripMenuItem.Text = org_lang == 0 ? "ファイルリスト更新(&U)" : "&Update Current File Index...";
			// 
			// リストの更新UToolStripMenuItem
			// 
			this.リストの更新UToolStripMenuItem.CheckOnClick = true;
			this.リストの更新UToolStripMenuItem.Name = "リストの更新UToolStripMenuItem";
			this.リストの更新UToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Shift)
				| System.Windows.Forms.Keys.Control)));
			this.リストの更新UToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.リストの更新UToolStripMenuItem.Text = org_lang == 0 ? "ファイルリストの更新(&U)..." : "&Update File Index...";
			this.リストの更新UToolStripMenuItem.Click += new System.EventHandler(this.リストの更新UToolStripMenuItem_Click);
			// 
			// リストの追加AToolStripMenuItem
			// 
			this.リストの追加AToolStripMenuItem.CheckOnClick = true;
			this.リストの追加AToolStripMenuItem.Name = "リストの追加AToolStripMenuItem";
			this.リストの追加AToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Shift)
				| System.Windows.Forms.Keys.Control)));
			this.リストの追加AToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
			this.リストの追加AToolStripMenuItem.Text = org_lang == 0 ? "ファイルリストの追加(&A)..." : "&Add Index of Unlisted Subfolder...";
			this.リストの追加AToolStripMenuItem.Click += new System.EventHandler(this.リストの追加AToolStripMenuItem_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(226, 6);
			// 
			// 検索終了QToolStripMenuItem
			// 
			this.検索終了QToolStripMenuItem.CheckOnClick = true;
			this.検索終了QToolStripMenuItem.Name = "検索終了QToolStripMenuItem";
			this.検索終了QToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Q | System.Windows.Forms.Keys.Alt)));
			this.検索終了QToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
			this.検索終了QToolStripMenuItem.Text = org_lang == 0 ? "検索終了(&Q)..." : "&Quit Search...";
			this.検索終了QToolStripMenuItem.Click += new System.EventHandler(this.検索終了QToolStripMenuItem_Click);
			// 
			// 編集EToolStripMenuItem
			// 
			this.編集EToolStripMenuItem.Name = "編集EToolStripMenuItem";
			this.編集EToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
			this.編集EToolStripMenuItem.Text = org_lang == 0 ? "編集(&E)" : "&Edit";
			this.編集EToolStripMenuItem.Click += new System.EventHandler(this.編集EToolStripMenuItem_Click);
			// 
			// 元に戻すUToolStripMenuItem
			// 
			this.元に戻すUToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("元に戻すUToolStripMenuItem.Image")));
			this.元に戻すUToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.元に戻すUToolStripMenuItem.Name = "元に戻すUToolStripMenuItem";
			this.元に戻すUToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control)));
			this.元に戻すUToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
			this.元に戻すUToolStripMenuItem.Text = org_lang == 0 ? "元に戻す(&U)" : "&Undo";
			this.元に戻すUToolStripMenuItem.Click += new System.EventHandler(this.元に戻すUToolStripMenuItem_Click);
			// 
			// やり直しRToolStripMenuItem
			// 
			this.やり直しRToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("やり直しRToolStripMenuItem.Image")));
			this.やり直しRToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.やり直しRToolStripMenuItem.Name = "やり直しRToolStripMenuItem";
			this.やり直しRToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Y | System.Windows.Forms.Keys.Control)));
			this.やり直しRToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
			this.やり直しRToolStripMenuItem.Text = org_lang == 0 ? "やり直し(&R)" : "&Redo";
			this.やり直しRToolStripMenuItem.Click += new System.EventHandler(this.やり直しRToolStripMenuItem_Click);
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(213, 6);
			// 
			// 変更MToolStripMenuItem
			// 
			this.変更MToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("変更MToolStripMenuItem.Image")));
			this.変更MToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.変更MToolStripMenuItem.Name = "変更MToolStripMenuItem";
			this.変更MToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
			this.変更MToolStripMenuItem.Text = org_lang == 0 ? "変更(&M)" : "&Modify";
			this.変更MToolStripMenuItem.Click += new System.EventHandler(this.変更MToolStripMenuItem_Click);
			// 
			// 切取TToolStripMenuItem
			// 
			this.切取TToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("切取TToolStripMenuItem.Image")));
			this.切取TToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.切取TToolStripMenuItem.Name = "切取TToolStripMenuItem";
			this.切取TToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control)));
			this.切取TToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
			this.切取TToolStripMenuItem.Text = org_lang == 0 ? "切り取り(&T)" : "Cu&t";
			this.切取TToolStripMenuItem.Click += new System.EventHandler(this.切取TToolStripMenuItem_Click);
			// 
			// コピーCToolStripMenuItem
			// 
			this.コピーCToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("コピーYToolStripMenuItem.Image")));
			this.コピーCToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.コピーCToolStripMenuItem.Name = "コピーCToolStripMenuItem";
			this.コピーCToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
			this.コピーCToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
			this.コピーCToolStripMenuItem.Text = org_lang == 0 ? "コピー(&C)" : "&Copy";
			this.コピーCToolStripMenuItem.Click += new System.EventHandler(this.コピーCToolStripMenuItem_Click);
			// 
			// 貼付PToolStripMenuItem
			// 
			this.貼付PToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("貼付PToolStripMenuItem.Image")));
			this.貼付PToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.貼付PToolStripMenuItem.Name = "貼付PToolStripMenuItem";
			this.貼付PToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
			this.貼付PToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
			this.貼付PToolStripMenuItem.Text = org_lang == 0 ? "貼り付け(&P)" : "&Paste";
			this.貼付PToolStripMenuItem.Click += new System.EventHandler(this.貼付PToolStripMenuItem_Click);
			// 
			// ごみ箱RToolStripMenuItem
			// 
			this.ごみ箱RToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("ごみ箱DToolStripMenuItem.Image")));
			this.ごみ箱RToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ごみ箱RToolStripMenuItem.Name = "ごみ箱RToolStripMenuItem";
			this.ごみ箱RToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control)));
			this.ごみ箱RToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
			this.ごみ箱RToolStripMenuItem.Text = org_lang == 0 ? "ごみ箱へ移動(&D)" : "&Delete File to Trash";
			this.ごみ箱RToolStripMenuItem.Click += new System.EventHandler(this.ごみ箱RToolStripMenuItem_Click);
			// 
			// 削除DToolStripMenuItem
			// 
			this.削除DToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("削除RToolStripMenuItem.Image")));
			this.削除DToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.削除DToolStripMenuItem.Name = "削除DToolStripMenuItem";
			this.削除DToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Delete));
			this.削除DToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
			this.削除DToolStripMenuItem.Text = org_lang == 0 ? "削除(&R)" : "&Remove";
			this.削除DToolStripMenuItem.Click += new System.EventHandler(this.削除DToolStripMenuItem_Click);
			// 
			// ショートカットSToolStripMenuItem
			// 
			this.ショートカットSToolStripMenuItem.Name = "ショートカットSToolStripMenuItem";
			this.ショートカットSToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
			this.ショートカットSToolStripMenuItem.Text = org_lang == 0 ? "ショートカットの作成(&S)" : "Make &Shortcut File";
			this.ショートカットSToolStripMenuItem.Click += new System.EventHandler(this.ショートカットSToolStripMenuItem_Click);
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.toolStripSeparator11.Size = new System.Drawing.Size(213, 6);
			// 
			// すべて選択AToolStripMenuItem
			// 
			this.すべて選択AToolStripMenuItem.Name = "すべて選択AToolStripMenuItem";
			this.すべて選択AToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control)));
			this.すべて選択AToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
			this.すべて選択AToolStripMenuItem.Text = org_lang == 0 ? "すべて選択(&A)" : "Select &All";
			this.すべて選択AToolStripMenuItem.Click += new System.EventHandler(this.すべて選択AToolStripMenuItem_Click);
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new System.Drawing.Size(213, 6);
			// 
			// ソースOToolStripMenuItem
			// 
			this.ソースOToolStripMenuItem.Name = "ソースOToolStripMenuItem";
			this.ソースOToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Control)));
			this.ソースOToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.ソースOToolStripMenuItem.Text = org_lang == 0 ? "ページのソース(&O)" : "Page S&ource";
			this.ソースOToolStripMenuItem.Click += new System.EventHandler(this.ページのソースRToolStripMenuItem_Click);
			// 
			// エンコードEToolStripMenuItem
			// 
			this.エンコードEToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.日本語ShiftJISToolStripMenuItem,
            this.日本語EUCJPToolStripMenuItem,
            this.日本語ISO2022JPToolStripMenuItem,
            this.西欧ISO8859HToolStripMenuItem,
            this.UNICODEToolStripMenuItem});
			this.エンコードEToolStripMenuItem.Name = "エンコードEToolStripMenuItem";
			this.エンコードEToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.エンコードEToolStripMenuItem.Text = org_lang == 0 ? "エンコード(&E)" : "&Encode";
			// 
			// 日本語ShiftJISToolStripMenuItem
			// 
			this.日本語ShiftJISToolStripMenuItem.CheckOnClick = true;
			this.日本語ShiftJISToolStripMenuItem.Name = "日本語ShiftJISToolStripMenuItem";
			this.日本語ShiftJISToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
			this.日本語ShiftJISToolStripMenuItem.Text = org_lang == 0 ? "日本語(Shift_JIS)" : "Japanese(Shift_JIS)";
			this.日本語ShiftJISToolStripMenuItem.Checked = true;
			this.日本語ShiftJISToolStripMenuItem.Click += new System.EventHandler(this.日本語ShiftJISToolStripMenuItem_Click);
			// 
			// 日本語EUCJPToolStripMenuItem
			// 
			this.日本語EUCJPToolStripMenuItem.CheckOnClick = true;
			this.日本語EUCJPToolStripMenuItem.Name = "日本語EUCJPToolStripMenuItem";
			this.日本語EUCJPToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
			this.日本語EUCJPToolStripMenuItem.Text = org_lang == 0 ? "日本語(EUC-JP)" : "Japanese(EUC-JP)";
			this.日本語EUCJPToolStripMenuItem.Click += new System.EventHandler(this.日本語EUCJPToolStripMenuItem_Click);
			// 
			// 日本語ISO2022JPToolStripMenuItem
			// 
			this.日本語ISO2022JPToolStripMenuItem.CheckOnClick = true;
			this.日本語ISO2022JPToolStripMenuItem.Name = "日本語ISO2022JPToolStripMenuItem";
			this.日本語ISO2022JPToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
			this.日本語ISO2022JPToolStripMenuItem.Text = org_lang == 0 ? "日本語(ISO-2022-JP)" : "Japanese(ISO-2022-JP)";
			this.日本語ISO2022JPToolStripMenuItem.Click += new System.EventHandler(this.日本語ISO2022JPToolStripMenuItem_Click);
			// 
			// 西欧ISO8859HToolStripMenuItem
			// 
			this.西欧ISO8859HToolStripMenuItem.CheckOnClick = true;
			this.西欧ISO8859HToolStripMenuItem.Name = "西欧ISO8859HToolStripMenuItem";
			this.西欧ISO8859HToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
			this.西欧ISO8859HToolStripMenuItem.Text = org_lang == 0 ? "西欧(ISO-8859-1)" : "Western European(ISO-8859-1)";
			this.西欧ISO8859HToolStripMenuItem.Click += new System.EventHandler(this.西欧ISO8859HToolStripMenuItem_Click);
			// 
			// UNICODEToolStripMenuItem
			// 
			this.UNICODEToolStripMenuItem.CheckOnClick = true;
			this.UNICODEToolStripMenuItem.Name = "UNICODEToolStripMenuItem";
			this.UNICODEToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
			this.UNICODEToolStripMenuItem.Text = "Unicode(UTF-8)";
			this.UNICODEToolStripMenuItem.Click += new System.EventHandler(this.UNICODEToolStripMenuItem_Click);
			// 
			// 検索置換SToolStripMenuItem
			// 
			this.検索置換SToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.文字検索NToolStripMenuItem,
            this.文字置換RToolStripMenuItem});
			this.検索置換SToolStripMenuItem.Name = "検索置換SToolStripMenuItem";
			this.検索置換SToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.検索置換SToolStripMenuItem.Text = org_lang == 0 ? "文字列検索・置換(&N)" : "Fi&nd and Replace";
			// 
			// 文字検索NToolStripMenuItem
			// 
			this.文字検索NToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("文字検索NToolStripMenuItem.Image")));
			this.文字検索NToolStripMenuItem.Name = "文字検索NToolStripMenuItem";
			this.文字検索NToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.文字検索NToolStripMenuItem.Text = org_lang == 0 ? "文字列検索(&N)..." : "Fi&nd Word...";
			this.文字検索NToolStripMenuItem.Click += new System.EventHandler(this.文字検索NToolStripMenuItem_Click);
			// 
			// 文字置換RToolStripMenuItem
			// 
			this.文字置換RToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("文字置換RToolStripMenuItem.Image")));
			this.文字置換RToolStripMenuItem.Name = "文字置換RToolStripMenuItem";
			this.文字置換RToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.文字置換RToolStripMenuItem.Text = org_lang == 0 ? "文字列置換(&R)..." : "&Replace Word...";
			this.文字置換RToolStripMenuItem.Click += new System.EventHandler(this.文字置換RToolStripMenuItem_Click);
			//
			// フォントFToolStripMenuItem
			//
			this.フォントFToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("フォントFToolStripMenuItem.Image")));
			this.フォントFToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.フォントFToolStripMenuItem.Name = "フォントFToolStripMenuItem";
			this.フォントFToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control));
			this.フォントFToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.フォントFToolStripMenuItem.Text = org_lang == 0 ? "フォント(&F)..." : "&Font...";
			this.フォントFToolStripMenuItem.Click += new System.EventHandler(this.フォントFToolStripMenuItem_Click);
			//
			// 文字サイズSToolStripMenuItem
			//
			this.文字サイズSToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.文字拡大EToolStripMenuItem,
			this.文字縮小DToolStripMenuItem,
			this.標準サイズOToolStripMenuItem});
			this.文字サイズSToolStripMenuItem.Name = "文字サイズSToolStripMenuItem";
			this.文字サイズSToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.文字サイズSToolStripMenuItem.Text = org_lang == 0 ? "文字サイズ" : "Font Size";
			//
			// 文字拡大EToolStripMenuItem
			//
			this.文字拡大EToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("文字拡大EToolStripMenuItem.Image")));
			this.文字拡大EToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.White;
			this.文字拡大EToolStripMenuItem.Name = "文字拡大EToolStripMenuItem";
			this.文字拡大EToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.文字拡大EToolStripMenuItem.Text = org_lang == 0 ? "文字サイズ拡大(&E)" : "&Enlarge Font Size";
			this.文字拡大EToolStripMenuItem.Click += new System.EventHandler(this.文字拡大EToolStripMenuItem_Click);
			//
			// 文字縮小DToolStripMenuItem
			//
			this.文字縮小DToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("文字縮小DToolStripMenuItem.Image")));
			this.文字縮小DToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.White;
			this.文字縮小DToolStripMenuItem.Name = "文字縮小DToolStripMenuItem";
			this.文字縮小DToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.文字縮小DToolStripMenuItem.Text = org_lang == 0 ? "文字サイズ縮小(&D)" : "&Decrease Font Size";
			this.文字縮小DToolStripMenuItem.Click += new System.EventHandler(this.文字縮小DToolStripMenuItem_Click);
			//
			// 標準サイズOToolStripMenuItem
			//
			this.標準サイズOToolStripMenuItem.Name = "標準サイズOToolStripMenuItem";
			this.標準サイズOToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control));
			this.標準サイズOToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.標準サイズOToolStripMenuItem.Text = org_lang == 0 ? "標準文字サイズ(&O)" : "&Ordinary Font Size";
			this.標準サイズOToolStripMenuItem.Click += new System.EventHandler(this.標準サイズOToolStripMenuItem_Click);
			//
			// 配置AToolStripMenuItem
			//
			this.配置AToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.左揃えLToolStripMenuItem,
			this.中央揃えCToolStripMenuItem,
			this.右揃えRToolStripMenuItem,
			this.箇条書きIToolStripMenuItem,
			this.インデントIToolStripMenuItem,
			this.インデント解除RToolStripMenuItem,
			this.上付PToolStripMenuItem,
			this.下付BToolStripMenuItem});
			this.配置AToolStripMenuItem.Name = "配置AToolStripMenuItem";
			this.配置AToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.配置AToolStripMenuItem.Text = org_lang == 0 ? "配置" : "Line Alignment";
			//
			// 左揃えLToolStripMenuItem
			//
			this.左揃えLToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("左揃えLToolStripMenuItem.Image")));
			this.左揃えLToolStripMenuItem.Name = "左揃えLToolStripMenuItem";
			this.左揃えLToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.左揃えLToolStripMenuItem.Text = org_lang == 0 ? "左揃え(&L)" : "&Left Alignment";
			this.左揃えLToolStripMenuItem.Click += new System.EventHandler(this.左揃えLToolStripMenuItem_Click);
			//
			// 中央揃えCToolStripMenuItem
			//
			this.中央揃えCToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("中央揃えCToolStripMenuItem.Image")));
			this.中央揃えCToolStripMenuItem.Name = "中央揃えCToolStripMenuItem";
			this.中央揃えCToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.中央揃えCToolStripMenuItem.Text = org_lang == 0 ? "中央揃え(&C)" : "&Center Alignment";
			this.中央揃えCToolStripMenuItem.Click += new System.EventHandler(this.中央揃えCToolStripMenuItem_Click);
			//
			// 右揃えRToolStripMenuItem
			//
			this.右揃えRToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("右揃えRToolStripMenuItem.Image")));
			this.右揃えRToolStripMenuItem.Name = "右揃えRToolStripMenuItem";
			this.右揃えRToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.右揃えRToolStripMenuItem.Text = org_lang == 0 ? "右揃え(&R)" : "&Right Alignment";
			this.右揃えRToolStripMenuItem.Click += new System.EventHandler(this.右揃えRToolStripMenuItem_Click);
			//
			// 箇条書きIToolStripMenuItem
			//
			this.箇条書きIToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("箇条書きIToolStripMenuItem.Image")));
			this.箇条書きIToolStripMenuItem.Name = "箇条書きIToolStripMenuItem";
			this.箇条書きIToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.箇条書きIToolStripMenuItem.Text = org_lang == 0 ? "箇条書き(&I)" : "&Itemize Line";
			this.箇条書きIToolStripMenuItem.Click += new System.EventHandler(this.箇条書きIToolStripMenuItem_Click);
			//
			// インデントIToolStripMenuItem
			//
			this.インデントIToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("進むAToolStripMenuItem.Image")));
			this.インデントIToolStripMenuItem.Name = "インデントIToolStripMenuItem";
			this.インデントIToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.インデントIToolStripMenuItem.Text = org_lang == 0 ? "インデント(&I)" : "&Indent";
			this.インデントIToolStripMenuItem.Click += new System.EventHandler(this.インデントIToolStripMenuItem_Click);
			//
			// インデント解除RToolStripMenuItem
			//
			this.インデント解除RToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("戻るBToolStripMenuItem.Image")));
			this.インデント解除RToolStripMenuItem.Name = "インデント解除RToolStripMenuItem";
			this.インデント解除RToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.インデント解除RToolStripMenuItem.Text = org_lang == 0 ? "インデント解除(&R)" : "&Release Indent";
			this.インデント解除RToolStripMenuItem.Click += new System.EventHandler(this.インデント解除RToolStripMenuItem_Click);
			//
			// 上付PToolStripMenuItem
			//
			this.上付PToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("上付PToolStripMenuItem.Image")));
			this.上付PToolStripMenuItem.Name = "上付PToolStripMenuItem";
			this.上付PToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.上付PToolStripMenuItem.Text = org_lang == 0 ? "上付き(&P)" : "Su&perscript";
			this.上付PToolStripMenuItem.Click += new System.EventHandler(this.上付PToolStripMenuItem_Click);
			//
			// 下付BToolStripMenuItem
			//
			this.下付BToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("下付BToolStripMenuItem.Image")));
			this.下付BToolStripMenuItem.Name = "下付BToolStripMenuItem";
			this.下付BToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.下付BToolStripMenuItem.Text = org_lang == 0 ? "下付き(&B)" : "Su&bscript";
			this.下付BToolStripMenuItem.Click += new System.EventHandler(this.下付BToolStripMenuItem_Click);
			// 
			// toolStripSeparator19
			// 
			this.toolStripSeparator19.Name = "toolStripSeparator19";
			this.toolStripSeparator19.Size = new System.Drawing.Size(220, 6);
			// 
			// 行切取TToolStripMenuItem
			// 
			this.行切取TToolStripMenuItem.Name = "行切取TToolStripMenuItem";
			this.行切取TToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Shift)
			| System.Windows.Forms.Keys.Control)));
			this.行切取TToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
			this.行切取TToolStripMenuItem.Text = org_lang == 0 ? "キーワード切り取り(&T)" : "Cu&t Keyword(s)";
			this.行切取TToolStripMenuItem.Click += new System.EventHandler(this.行切取TToolStripMenuItem_Click);
			// 
			// 行貼付PToolStripMenuItem
			// 
			this.行貼付PToolStripMenuItem.Name = "行貼付PToolStripMenuItem";
			this.行貼付PToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Shift)
			| System.Windows.Forms.Keys.Control)));
			this.行貼付PToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
			this.行貼付PToolStripMenuItem.Text = org_lang == 0 ? "キーワード貼り付け(&P)" : "&Paste Keyword(s)";
			this.行貼付PToolStripMenuItem.Click += new System.EventHandler(this.行貼付PToolStripMenuItem_Click);
			// 
			// 行削除DToolStripMenuItem
			// 
			this.行削除DToolStripMenuItem.Name = "行削除DToolStripMenuItem";
			this.行削除DToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Shift)
			| System.Windows.Forms.Keys.Control)));
			this.行削除DToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
			this.行削除DToolStripMenuItem.Text = org_lang == 0 ? "キーワード削除(&D)" : "&Delete Keyword(s)";
			this.行削除DToolStripMenuItem.Click += new System.EventHandler(this.行削除DToolStripMenuItem_Click);
			// 
			// 行挿入IToolStripMenuItem
			// 
			this.行挿入IToolStripMenuItem.Name = "行挿入IToolStripMenuItem";
			this.行挿入IToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Shift)
			| System.Windows.Forms.Keys.Control)));
			this.行挿入IToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
			this.行挿入IToolStripMenuItem.Text = org_lang == 0 ? "空キーワード挿入(&I)" : "&Insert Empty Keyword";
			this.行挿入IToolStripMenuItem.Click += new System.EventHandler(this.行挿入IToolStripMenuItem_Click);
			// 
			// 表示VToolStripMenuItem
			// 
			this.表示VToolStripMenuItem.Name = "表示VToolStripMenuItem";
			this.表示VToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
			this.表示VToolStripMenuItem.Text = org_lang == 0 ? "表示(&V)" : "&View";
			this.表示VToolStripMenuItem.Click += new System.EventHandler(this.表示VToolStripMenuItem_Click);
			// 
			// バー表示CToolStripMenuItem
			// 
			this.バー表示CToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.メニュバーMToolStripMenuItem, this.ツールバーTToolStripMenuItem, this.ステータスバーSToolStripMenuItem });
			this.バー表示CToolStripMenuItem.Name = "バー表示CToolStripMenuItem";
			this.バー表示CToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.バー表示CToolStripMenuItem.Text = org_lang == 0 ? "コントロールバー(&C)" : "&Control Bars";
			// 
			// メニュバーMToolStripMenuItem
			// 
			this.メニュバーMToolStripMenuItem.CheckOnClick = true;
			this.メニュバーMToolStripMenuItem.Name = "メニュバーMToolStripMenuItem";
			this.メニュバーMToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Control)));
			this.メニュバーMToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.メニュバーMToolStripMenuItem.Text = org_lang == 0 ? "メニュバーの非表示(&M)" : "Hide &Menubar";
			this.メニュバーMToolStripMenuItem.Click += new System.EventHandler(this.メニュバーMToolStripMenuItem_Click);
			// 
			// ツールバーTToolStripMenuItem
			// 
			this.ツールバーTToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.ツールバー表示TToolStripMenuItem, this.toolStripSeparator14, this.アイコン表示IToolStripMenuItem, this.テキスト表示XToolStripMenuItem, this.両方表示BToolStripMenuItem });
			this.ツールバーTToolStripMenuItem.Name = "ツールバーTToolStripMenuItem";
			this.ツールバーTToolStripMenuItem.Size = new System.Drawing.Size(262, 22);
			this.ツールバーTToolStripMenuItem.Text = org_lang == 0 ? "ツールバー(&T)" : "&Toolbar";
			// 
			// ツールバー表示TToolStripMenuItem
			// 
			this.ツールバー表示TToolStripMenuItem.CheckOnClick = true;
			this.ツールバー表示TToolStripMenuItem.Name = "ツールバー表示TToolStripMenuItem";
			this.ツールバー表示TToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control)));
			this.ツールバー表示TToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
			this.ツールバー表示TToolStripMenuItem.Text = org_lang == 0 ? "ツールバーの非表示(&T)" : "Hide &Toolbar";
			this.ツールバー表示TToolStripMenuItem.Click += new System.EventHandler(this.ツールバー表示TToolStripMenuItem_Click);
			// 
			// toolStripSeparator18
			// 
			this.toolStripSeparator18.Name = "toolStripSeparator18";
			this.toolStripSeparator18.Size = new System.Drawing.Size(211, 6);
			// 
			// アイコン表示IToolStripMenuItem
			// 
			this.アイコン表示IToolStripMenuItem.CheckOnClick = true;
			this.アイコン表示IToolStripMenuItem.Name = "アイコン表示IToolStripMenuItem";
			this.アイコン表示IToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
			this.アイコン表示IToolStripMenuItem.Text = org_lang == 0 ? "アイコン表示(&I)" : "Show &Icon";
			this.アイコン表示IToolStripMenuItem.Click += new System.EventHandler(this.アイコン表示IToolStripMenuItem_Click);
			// 
			// テキスト表示XToolStripMenuItem
			// 
			this.テキスト表示XToolStripMenuItem.CheckOnClick = true;
			this.テキスト表示XToolStripMenuItem.Name = "テキスト表示XToolStripMenuItem";
			this.テキスト表示XToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
			this.テキスト表示XToolStripMenuItem.Text = org_lang == 0 ? "テキスト表示(&X)" : "Show Te&xt";
			this.テキスト表示XToolStripMenuItem.Click += new System.EventHandler(this.テキスト表示XToolStripMenuItem_Click);
			// 
			// 両方表示BToolStripMenuItem
			// 
			this.両方表示BToolStripMenuItem.CheckOnClick = true;
			this.両方表示BToolStripMenuItem.Name = "両方表示BToolStripMenuItem";
			this.両方表示BToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
			this.両方表示BToolStripMenuItem.Text = org_lang == 0 ? "両方表示(&B)" : "Show &Both";
			this.両方表示BToolStripMenuItem.Click += new System.EventHandler(this.両方表示BToolStripMenuItem_Click);
			// 
			// ステータスバーSToolStripMenuItem
			// 
			this.ステータスバーSToolStripMenuItem.CheckOnClick = true;
			this.ステータスバーSToolStripMenuItem.Name = "ステータスバーSToolStripMenuItem";
			this.ステータスバーSToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control)));
			this.ステータスバーSToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.ステータスバーSToolStripMenuItem.Text = org_lang == 0 ? "ステータスバーの非表示(&S)" : "Hide &Statusbar";
			this.ステータスバーSToolStripMenuItem.Click += new System.EventHandler(this.ステータスバーSToolStripMenuItem_Click);
			// 
			// ファイルツリーFToolStripMenuItem
			// 
			this.ファイルツリーFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ルートノードNToolStripMenuItem,
			this.ルートラインLToolStripMenuItem,
			this.ウィンドウWToolStripMenuItem,
			this.ツリープロパティPToolStripMenuItem});
			this.ファイルツリーFToolStripMenuItem.Name = "ファイルツリーFToolStripMenuItem";
			this.ファイルツリーFToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.ファイルツリーFToolStripMenuItem.Text = org_lang == 0 ? "ファイルツリー画面(&F)" : "&File Tree Window";
			//
			// ルートノードNToolStripMenuItem
			//
			this.ルートノードNToolStripMenuItem.CheckOnClick = true;
			this.ルートノードNToolStripMenuItem.Name = "ルートノードNToolStripMenuItem";
			this.ルートノードNToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control)));
			this.ルートノードNToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.ルートノードNToolStripMenuItem.Click += new System.EventHandler(this.ルートノードNToolStripMenuItem_Click);
			//
			// ルートラインLToolStripMenuItem
			//
			this.ルートラインLToolStripMenuItem.CheckOnClick = true;
			this.ルートラインLToolStripMenuItem.Name = "ルートラインLToolStripMenuItem";
			this.ルートラインLToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control)));
			this.ルートラインLToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.ルートラインLToolStripMenuItem.Click += new System.EventHandler(this.ルートラインLToolStripMenuItem_Click);
			//
			// ウィンドウWToolStripMenuItem
			// 
			this.ウィンドウWToolStripMenuItem.CheckOnClick = true;
			this.ウィンドウWToolStripMenuItem.Name = "ウィンドウWToolStripMenuItem";
			this.ウィンドウWToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.W | System.Windows.Forms.Keys.Control)));
			this.ウィンドウWToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.ウィンドウWToolStripMenuItem.Text = org_lang == 0 ? "ツリー画面の非表示(&W)" : "Hide Tree View &Window";
			this.ウィンドウWToolStripMenuItem.Click += new System.EventHandler(this.ウィンドウWToolStripMenuItem_Click);
			//
			// ツリープロパティPToolStripMenuItem
			//
			this.ツリープロパティPToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("ツリープロパティPToolStripMenuItem.Image")));
			this.ツリープロパティPToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.ツリープロパティPToolStripMenuItem.CheckOnClick = true;
			this.ツリープロパティPToolStripMenuItem.Name = "ツリープロパティPToolStripMenuItem";
			this.ツリープロパティPToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.ツリープロパティPToolStripMenuItem.Click += new System.EventHandler(this.ツリープロパティPToolStripMenuItem_Click);
			// 
			// toolStripSeparator15
			// 
			this.toolStripSeparator15.Name = "toolStripSeparator15";
			this.toolStripSeparator15.Size = new System.Drawing.Size(220, 6);
			// 
			// フォルダ表示UToolStripMenuItem
			// 
			this.フォルダ表示UToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("フォルダ表示UToolStripMenuItem.Image")));
			this.フォルダ表示UToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.フォルダ表示UToolStripMenuItem.Name = "フォルダ表示UToolStripMenuItem";
			this.フォルダ表示UToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.フォルダ表示UToolStripMenuItem.Text = org_lang == 0 ? "ひとつ上のフォルダ表示(&U)" : "&Upper Directory";
			this.フォルダ表示UToolStripMenuItem.Click += new System.EventHandler(this.フォルダ表示UToolStripMenuItem_Click);
			// 
			// toolStripSeparator16
			// 
			this.toolStripSeparator16.Name = "toolStripSeparator16";
			this.toolStripSeparator16.Size = new System.Drawing.Size(220, 6);
			// 
			// 詳細DToolStripMenuItem
			// 
			this.詳細DToolStripMenuItem.CheckOnClick = true;
			this.詳細DToolStripMenuItem.Name = "詳細DToolStripMenuItem";
			this.詳細DToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.詳細DToolStripMenuItem.Text = org_lang == 0 ? "詳細(&D)" : "&Detail";
			this.詳細DToolStripMenuItem.Checked = true;
			this.詳細DToolStripMenuItem.Click += new System.EventHandler(this.詳細DToolStripMenuItem_Click);
			// 
			// 並べて表示SToolStripMenuItem
			// 
			this.並べて表示SToolStripMenuItem.CheckOnClick = true;
			this.並べて表示SToolStripMenuItem.Name = "並べて表示SToolStripMenuItem";
			this.並べて表示SToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.並べて表示SToolStripMenuItem.Text = org_lang == 0 ? "並べて表示(&S)" : "&Spread";
			this.並べて表示SToolStripMenuItem.Click += new System.EventHandler(this.並べて表示SToolStripMenuItem_Click);
			// 
			// アイコンNToolStripMenuItem
			// 
			this.アイコンNToolStripMenuItem.CheckOnClick = true;
			this.アイコンNToolStripMenuItem.Name = "アイコンNToolStripMenuItem";
			this.アイコンNToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.アイコンNToolStripMenuItem.Text = org_lang == 0 ? "アイコン(&N)" : "Ico&n";
			this.アイコンNToolStripMenuItem.Click += new System.EventHandler(this.アイコンNToolStripMenuItem_Click);
			// 
			// 一覧LToolStripMenuItem
			// 
			this.一覧LToolStripMenuItem.CheckOnClick = true;
			this.一覧LToolStripMenuItem.Name = "一覧LToolStripMenuItem";
			this.一覧LToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.一覧LToolStripMenuItem.Text = org_lang == 0 ? "一覧(&L)" : "&List";
			this.一覧LToolStripMenuItem.Click += new System.EventHandler(this.一覧LToolStripMenuItem_Click);
			// 
			// 縮小版HToolStripMenuItem
			// 
			this.縮小版HToolStripMenuItem.CheckOnClick = true;
			this.縮小版HToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.縮小版HToolStripMenuItem.Name = "縮小版HToolStripMenuItem";
			this.縮小版HToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.縮小版HToolStripMenuItem.Text = org_lang == 0 ? "縮小版(&H)" : "T&humbnail";
			this.縮小版HToolStripMenuItem.Click += new System.EventHandler(this.縮小版HToolStripMenuItem_Click);
			// 
			// アイコンの整列IToolStripMenuItem
			// 
			this.アイコンの整列IToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.名前NToolStripMenuItem,
			this.サイズSToolStripMenuItem,
			this.種類TToolStripMenuItem,
			this.更新日時MToolStripMenuItem,
			this.作成日時CToolStripMenuItem,
			this.アクセス日時AToolStripMenuItem});
			this.アイコンの整列IToolStripMenuItem.Name = "アイコンの整列IToolStripMenuItem";
			this.アイコンの整列IToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.アイコンの整列IToolStripMenuItem.Text = org_lang == 0 ? "アイコンの整列(&I)" : "Sort &Icon";
			// 
			// 名前NToolStripMenuItem
			// 
			this.名前NToolStripMenuItem.CheckOnClick = true;
			this.名前NToolStripMenuItem.Name = "名前NToolStripMenuItem";
			this.名前NToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
			this.名前NToolStripMenuItem.Text = org_lang == 0 ? "名前(&N)" : "&Name";
			this.名前NToolStripMenuItem.Click += new System.EventHandler(this.名前NToolStripMenuItem_Click);
			// 
			// サイズSToolStripMenuItem
			// 
			this.サイズSToolStripMenuItem.CheckOnClick = true;
			this.サイズSToolStripMenuItem.Name = "サイズSToolStripMenuItem";
			this.サイズSToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
			this.サイズSToolStripMenuItem.Text = org_lang == 0 ? "サイズ(&S)" : "&Size";
			this.サイズSToolStripMenuItem.Click += new System.EventHandler(this.サイズSToolStripMenuItem_Click);
			// 
			// 種類TToolStripMenuItem
			// 
			this.種類TToolStripMenuItem.CheckOnClick = true;
			this.種類TToolStripMenuItem.Name = "種類TToolStripMenuItem";
			this.種類TToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
			this.種類TToolStripMenuItem.Text = org_lang == 0 ? "種類(&T)" : "&Type";
			this.種類TToolStripMenuItem.Click += new System.EventHandler(this.種類TToolStripMenuItem_Click);
			// 
			// 更新日時MToolStripMenuItem
			// 
			this.更新日時MToolStripMenuItem.CheckOnClick = true;
			this.更新日時MToolStripMenuItem.Name = "更新日時MToolStripMenuItem";
			this.更新日時MToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
			this.更新日時MToolStripMenuItem.Text = org_lang == 0 ? "更新日時(&M)" : "Date &Modified";
			this.更新日時MToolStripMenuItem.Click += new System.EventHandler(this.更新日時MToolStripMenuItem_Click);
			// 
			// 作成日時CToolStripMenuItem
			// 
			this.作成日時CToolStripMenuItem.CheckOnClick = true;
			this.作成日時CToolStripMenuItem.Name = "作成日時CToolStripMenuItem";
			this.作成日時CToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
			this.作成日時CToolStripMenuItem.Text = org_lang == 0 ? "作成日時(&C)" : "Date &Created";
			this.作成日時CToolStripMenuItem.Click += new System.EventHandler(this.作成日時CToolStripMenuItem_Click);
			// 
			// アクセス日時AToolStripMenuItem
			// 
			this.アクセス日時AToolStripMenuItem.CheckOnClick = true;
			this.アクセス日時AToolStripMenuItem.Name = "アクセス日時AToolStripMenuItem";
			this.アクセス日時AToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
			this.アクセス日時AToolStripMenuItem.Text = org_lang == 0 ? "アクセス日時(&A)" : "Date &Accessed";
			this.アクセス日時AToolStripMenuItem.Click += new System.EventHandler(this.アクセス日時AToolStripMenuItem_Click);
			// 
			// プロパティPToolStripMenuItem
			// 
			this.プロパティPToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("プロパティPToolStripMenuItem.Image")));
			this.プロパティPToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.プロパティPToolStripMenuItem.Name = "プロパティPToolStripMenuItem";
			this.プロパティPToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
			this.プロパティPToolStripMenuItem.Click += new System.EventHandler(this.プロパティPToolStripMenuItem_Click);
			// 
			// 背景KToolStripMenuItem
			// 
			this.背景KToolStripMenuItem.Name = "背景KToolStripMenuItem";
			this.背景KToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.背景KToolStripMenuItem.Text = org_lang == 0 ? "背景(&K)" : "Bac&kground Image";
			this.背景KToolStripMenuItem.Click += new System.EventHandler(this.背景KToolStripMenuItem_Click);
			// 
			// トップページJToolStripMenuItem
			// 
			this.トップページJToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("トップページJToolStripMenuItem.Image")));
			this.トップページJToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.トップページJToolStripMenuItem.Name = "トップページJToolStripMenuItem";
			this.トップページJToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.J | System.Windows.Forms.Keys.Control));
			this.トップページJToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.トップページJToolStripMenuItem.Text = org_lang == 0 ? "トップページに戻る(&J)" : "&Jump to the Top Page";
			this.トップページJToolStripMenuItem.Click += new System.EventHandler(this.トップページTToolStripMenuItem_Click);
			// 
			// 最終ページGToolStripMenuItem
			// 
			this.最終ページGToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("最終ページGToolStripMenuItem.Image")));
			this.最終ページGToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.最終ページGToolStripMenuItem.Name = "最終ページGToolStripMenuItem";
			this.最終ページGToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.G | System.Windows.Forms.Keys.Control)));
			this.最終ページGToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.最終ページGToolStripMenuItem.Text = org_lang == 0 ? "最終ページに進む(&G)" : "&Go to the Last Page";
			this.最終ページGToolStripMenuItem.Click += new System.EventHandler(this.最終ページJToolStripMenuItem_Click);
			// 
			// 戻るBToolStripMenuItem
			// 
			this.戻るBToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("戻るBToolStripMenuItem.Image")));
			this.戻るBToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.戻るBToolStripMenuItem.Name = "戻るBToolStripMenuItem";
			this.戻るBToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.戻るBToolStripMenuItem.Text = org_lang == 0 ? "ひとつ戻る(&B)" : "&Back to the Previous";
			this.戻るBToolStripMenuItem.Click += new System.EventHandler(this.戻るBToolStripMenuItem_Click);
			// 
			// 進むAToolStripMenuItem
			// 
			this.進むAToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("進むAToolStripMenuItem.Image")));
			this.進むAToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.進むAToolStripMenuItem.Name = "進むAToolStripMenuItem";
			this.進むAToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.進むAToolStripMenuItem.Text = org_lang == 0 ? "ひとつ進む(&A)" : "&Advance to the Next";
			this.進むAToolStripMenuItem.Click += new System.EventHandler(this.進むAToolStripMenuItem_Click);
			// 
			// toolStripSeparator17
			// 
			this.toolStripSeparator17.Name = "toolStripSeparator17";
			this.toolStripSeparator17.Size = new System.Drawing.Size(220, 6);
			// 
			// 画像拡大IToolStripMenuItem
			// 
			this.画像拡大IToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("画像拡大IToolStripMenuItem.Image")));
			this.画像拡大IToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.White;
			this.画像拡大IToolStripMenuItem.Name = "画像拡大IToolStripMenuItem";
			this.画像拡大IToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.画像拡大IToolStripMenuItem.Text = org_lang == 0 ? "画像拡大(&I)" : "Zoom-&In";
			this.画像拡大IToolStripMenuItem.Click += new System.EventHandler(this.画像拡大IToolStripMenuItem_Click);
			// 
			// 画像縮小OToolStripMenuItem
			// 
			this.画像縮小OToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("画像縮小OToolStripMenuItem.Image")));
			this.画像縮小OToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.White;
			this.画像縮小OToolStripMenuItem.Name = "画像縮小OToolStripMenuItem";
			this.画像縮小OToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.画像縮小OToolStripMenuItem.Text = org_lang == 0 ? "画像縮小(&O)" : "Zoom-&Out";
			this.画像縮小OToolStripMenuItem.Click += new System.EventHandler(this.画像縮小OToolStripMenuItem_Click);
			// 
			// 画像等倍AToolStripMenuItem
			// 
			this.画像等倍AToolStripMenuItem.Name = "画像等倍AToolStripMenuItem";
			this.画像等倍AToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.画像等倍AToolStripMenuItem.Text = org_lang == 0 ? "画像等倍(&S)" : "Original &Size";
			this.画像等倍AToolStripMenuItem.Click += new System.EventHandler(this.画像等倍AToolStripMenuItem_Click);
			// 
			// 画像サイズ位置IToolStripMenuItem
			// 
			this.画像サイズ位置IToolStripMenuItem.Name = "画像サイズ位置IToolStripMenuItem";
			this.画像サイズ位置IToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control)));
			this.画像サイズ位置IToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.画像サイズ位置IToolStripMenuItem.Text = org_lang == 0 ? "画像サイズ位置(&G)" : "Ima&ge Size/Offset...";
			this.画像サイズ位置IToolStripMenuItem.Click += new System.EventHandler(this.画像サイズ位置IToolStripMenuItem_Click);
			// 
			// キーワードKToolStripMenuItem
			//
			this.キーワードKToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.検索語抽出GToolStripMenuItem,
			this.検索語読込LToolStripMenuItem,
			this.検索語更新UToolStripMenuItem,
			this.検索語保存SToolStripMenuItem,
			this.toolStripSeparator20,
			this.関連語読込IToolStripMenuItem,
			this.関連語更新YToolStripMenuItem,
			this.関連語保存XToolStripMenuItem,
			this.toolStripSeparator21,
			this.重複削除DToolStripMenuItem});
			this.キーワードKToolStripMenuItem.Name = "キーワードKToolStripMenuItem";
			this.キーワードKToolStripMenuItem.Size = new System.Drawing.Size(80, 20);
			this.キーワードKToolStripMenuItem.Text = org_lang == 0 ? "キーワード(&K)" : "&Keywords";
			// 
			// 検索語抽出GToolStripMenuItem
			// 
			this.検索語抽出GToolStripMenuItem.CheckOnClick = true;
			this.検索語抽出GToolStripMenuItem.Name = "検索語抽出GToolStripMenuItem";
			this.検索語抽出GToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.G | System.Windows.Forms.Keys.Alt)));
			this.検索語抽出GToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
			this.検索語抽出GToolStripMenuItem.Text = org_lang == 0 ? "検索語抽出(&G)..." : "&Get Keywords...";
			this.検索語抽出GToolStripMenuItem.Click += new System.EventHandler(this.検索語抽出GToolStripMenuItem_Click);
			// 
			// 検索語読込LToolStripMenuItem
			// 
			this.検索語読込LToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.新規読込NToolStripMenuItem,
			this.追加読込MToolStripMenuItem});
			this.検索語読込LToolStripMenuItem.Name = "検索語読込LToolStripMenuItem";
			this.検索語読込LToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
			this.検索語読込LToolStripMenuItem.Text = org_lang == 0 ? "検索語読込(&L)" : "&Load Surveyed Keywords";
			// 
			// 新規読込NToolStripMenuItem
			// 
			this.新規読込NToolStripMenuItem.CheckOnClick = true;
			this.新規読込NToolStripMenuItem.Name = "新規読込NToolStripMenuItem";
			this.新規読込NToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Shift)
			| System.Windows.Forms.Keys.Control)));
			this.新規読込NToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
			this.新規読込NToolStripMenuItem.Text = org_lang == 0 ? "新規読込(&N)..." : "&Newly Import Keywords...";
			this.新規読込NToolStripMenuItem.Click += new System.EventHandler(this.新規読込NToolStripMenuItem_Click);
			// 
			// 追加読込MToolStripMenuItem
			// 
			this.追加読込MToolStripMenuItem.CheckOnClick = true;
			this.追加読込MToolStripMenuItem.Name = "追加読込MToolStripMenuItem";
			this.追加読込MToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Shift)
			| System.Windows.Forms.Keys.Control)));
			this.追加読込MToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
			this.追加読込MToolStripMenuItem.Text = org_lang == 0 ? "追加読込(&M)..." : "&Merge Keywords...";
			this.追加読込MToolStripMenuItem.Click += new System.EventHandler(this.追加読込MToolStripMenuItem_Click);
			// 
			// 検索語更新UToolStripMenuItem
			// 
			this.検索語更新UToolStripMenuItem.CheckOnClick = true;
			this.検索語更新UToolStripMenuItem.Name = "検索語更新UToolStripMenuItem";
			this.検索語更新UToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Alt)));
			this.検索語更新UToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
			this.検索語更新UToolStripMenuItem.Text = org_lang == 0 ? "検索語更新(&U)..." : "&Update Surveyed Keywords...";
			this.検索語更新UToolStripMenuItem.Click += new System.EventHandler(this.検索語更新UToolStripMenuItem_Click);
			// 
			// 検索語保存SToolStripMenuItem
			// 
			this.検索語保存SToolStripMenuItem.CheckOnClick = true;
			this.検索語保存SToolStripMenuItem.Name = "検索語保存SToolStripMenuItem";
			this.検索語保存SToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.W | System.Windows.Forms.Keys.Alt)));
			this.検索語保存SToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
			this.検索語保存SToolStripMenuItem.Text = org_lang == 0 ? "検索語保存(&S)..." : "Export Surveyed Key&words...";
			this.検索語保存SToolStripMenuItem.Click += new System.EventHandler(this.検索語保存SToolStripMenuItem_Click);
			// 
			// toolStripSeparator20
			// 
			this.toolStripSeparator20.Name = "toolStripSeparator20";
			this.toolStripSeparator20.Size = new System.Drawing.Size(227, 6);
			// 
			// 関連語読込IToolStripMenuItem
			// 
			this.関連語読込IToolStripMenuItem.CheckOnClick = true;
			this.関連語読込IToolStripMenuItem.Name = "関連語読込IToolStripMenuItem";
			this.関連語読込IToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Alt)));
			this.関連語読込IToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
			this.関連語読込IToolStripMenuItem.Text = org_lang == 0 ? "関連語読込(&I)..." : "&Import Related Keywords...";
			this.関連語読込IToolStripMenuItem.Click += new System.EventHandler(this.関連語読込IToolStripMenuItem_Click);
			// 
			// 関連語更新YToolStripMenuItem
			// 
			this.関連語更新YToolStripMenuItem.CheckOnClick = true;
			this.関連語更新YToolStripMenuItem.Name = "関連語更新YToolStripMenuItem";
			this.関連語更新YToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Y | System.Windows.Forms.Keys.Alt)));
			this.関連語更新YToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
			this.関連語更新YToolStripMenuItem.Text = org_lang == 0 ? "関連語更新(&Y)" : "U&pdate Related Keywords";
			this.関連語更新YToolStripMenuItem.Click += new System.EventHandler(this.関連語更新YToolStripMenuItem_Click);
			// 
			// 関連語保存XToolStripMenuItem
			// 
			this.関連語保存XToolStripMenuItem.CheckOnClick = true;
			this.関連語保存XToolStripMenuItem.Name = "関連語保存XToolStripMenuItem";
			this.関連語保存XToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Alt)));
			this.関連語保存XToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
			this.関連語保存XToolStripMenuItem.Text = org_lang == 0 ? "関連語保存(&X)..." : "E&xport Related Keywords...";
			this.関連語保存XToolStripMenuItem.Click += new System.EventHandler(this.関連語保存XToolStripMenuItem_Click);
			// 
			// toolStripSeparator21
			// 
			this.toolStripSeparator21.Name = "toolStripSeparator21";
			this.toolStripSeparator21.Size = new System.Drawing.Size(227, 6);
			// 
			// 重複削除DToolStripMenuItem
			// 
			this.重複削除DToolStripMenuItem.CheckOnClick = true;
			this.重複削除DToolStripMenuItem.Name = "重複削除DToolStripMenuItem";
			this.重複削除DToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.K | System.Windows.Forms.Keys.Control)));
			this.重複削除DToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
			this.重複削除DToolStripMenuItem.Text = org_lang == 0 ? "重複キーワードの削除(&K)" : "Remove Duplicated &Keywords";
			this.重複削除DToolStripMenuItem.Click += new System.EventHandler(this.重複削除DToolStripMenuItem_Click);
			// 
			// 検索語相関CToolStripMenuItem
			// 
			this.検索語相関CToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.相関図の表示GToolStripMenuItem,
			this.相関図保存KToolStripMenuItem,
			this.相関図読込LToolStripMenuItem,
			this.相関図デモDToolStripMenuItem,
			this.相関パラメータPToolStripMenuItem,
			this.相関図の色IToolStripMenuItem,
			this.toolStripSeparator22,
			this.画像コピーCToolStripMenuItem,
			this.画像保存EToolStripMenuItem});
			this.検索語相関CToolStripMenuItem.Name = "検索語相関CToolStripMenuItem";
			this.検索語相関CToolStripMenuItem.Size = new System.Drawing.Size(93, 20);
			this.検索語相関CToolStripMenuItem.Text = org_lang == 0 ? "検索語相関(&C)" : "&Correlations";
			// 
			// 相関図の表示GToolStripMenuItem
			// 
			this.相関図の表示GToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.検索相関図SToolStripMenuItem,
			this.関連相関図RToolStripMenuItem});
			this.相関図の表示GToolStripMenuItem.CheckOnClick = true;
			this.相関図の表示GToolStripMenuItem.Name = "相関図の表示GToolStripMenuItem";
			this.相関図の表示GToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
			this.相関図の表示GToolStripMenuItem.Text = org_lang == 0 ? "相関図の表示(&G)" : "&Get Correlations";
			// 
			// 検索相関図SToolStripMenuItem
			// 
			this.検索相関図SToolStripMenuItem.CheckOnClick = true;
			this.検索相関図SToolStripMenuItem.Name = "検索相関図SToolStripMenuItem";
			this.検索相関図SToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Shift)
			| System.Windows.Forms.Keys.Control)));
			this.検索相関図SToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
			this.検索相関図SToolStripMenuItem.Text = org_lang == 0 ? "検索語の相関図表示(&S)" : "&Surveyed Kwds Correlations";
			this.検索相関図SToolStripMenuItem.Click += new System.EventHandler(this.検索相関図SToolStripMenuItem_Click);
			// 
			// 関連相関図RToolStripMenuItem
			// 
			this.関連相関図RToolStripMenuItem.CheckOnClick = true;
			this.関連相関図RToolStripMenuItem.Name = "関連相関図RToolStripMenuItem";
			this.関連相関図RToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Shift)
			| System.Windows.Forms.Keys.Control)));
			this.関連相関図RToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
			this.関連相関図RToolStripMenuItem.Text = org_lang == 0 ? "関連語の相関図表示(&R)" : "&Related Kwds Correlations";
			this.関連相関図RToolStripMenuItem.Click += new System.EventHandler(this.関連相関図RToolStripMenuItem_Click);
			// 
			// 相関図保存KToolStripMenuItem
			// 
			this.相関図保存KToolStripMenuItem.CheckOnClick = true;
			this.相関図保存KToolStripMenuItem.Name = "相関図保存KToolStripMenuItem";
			this.相関図保存KToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
			this.相関図保存KToolStripMenuItem.Text = org_lang == 0 ? "相関図データの保存(&K)..." : "&Keep Correlations...";
			this.相関図保存KToolStripMenuItem.Click += new System.EventHandler(this.相関図保存KToolStripMenuItem_Click);
			// 
			// 相関図読込LToolStripMenuItem
			// 
			this.相関図読込LToolStripMenuItem.CheckOnClick = true;
			this.相関図読込LToolStripMenuItem.Name = "相関図読込LToolStripMenuItem";
			this.相関図読込LToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
			this.相関図読込LToolStripMenuItem.Text = org_lang == 0 ? "相関図データの読込(&L)..." : "&Load Correlations...";
			this.相関図読込LToolStripMenuItem.Enabled = true;
			this.相関図読込LToolStripMenuItem.Click += new System.EventHandler(this.相関図読込LToolStripMenuItem_Click);
			// 
			// 相関図デモDToolStripMenuItem
			// 
			this.相関図デモDToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.デモ1ToolStripMenuItem,
			this.デモ2ToolStripMenuItem});
			this.相関図デモDToolStripMenuItem.CheckOnClick = true;
			this.相関図デモDToolStripMenuItem.Name = "相関図デモDToolStripMenuItem";
			this.相関図デモDToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
			this.相関図デモDToolStripMenuItem.Text = org_lang == 0 ? "相関図のデモ(&D)" : "Correlation &Demo";
			this.相関図デモDToolStripMenuItem.Enabled = true;
			// 
			// デモ1ToolStripMenuItem
			// 
			this.デモ1ToolStripMenuItem.CheckOnClick = true;
			this.デモ1ToolStripMenuItem.Name = "デモ1ToolStripMenuItem";
			this.デモ1ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.ShiftKey)
			| System.Windows.Forms.Keys.Space)
			| System.Windows.Forms.Keys.Control)));
			this.デモ1ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
			this.デモ1ToolStripMenuItem.Text = org_lang == 0 ? "デモ&1" : "Demo&1";
			this.デモ1ToolStripMenuItem.Click += new System.EventHandler(this.デモ1ToolStripMenuItem_Click);
			// 
			// デモ2ToolStripMenuItem
			// 
			this.デモ2ToolStripMenuItem.CheckOnClick = true;
			this.デモ2ToolStripMenuItem.Name = "デモ2ToolStripMenuItem";
			this.デモ2ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.ShiftKey)
			| System.Windows.Forms.Keys.Space)
			| System.Windows.Forms.Keys.Control)));
			this.デモ2ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
			this.デモ2ToolStripMenuItem.Text = org_lang == 0 ? "デモ&2" : "Demo&2";
			this.デモ2ToolStripMenuItem.Click += new System.EventHandler(this.デモ2ToolStripMenuItem_Click);
			// 
			// 相関パラメータPToolStripMenuItem
			// 
			this.相関パラメータPToolStripMenuItem.CheckOnClick = true;
			this.相関パラメータPToolStripMenuItem.Name = "相関パラメータPToolStripMenuItem";
			this.相関パラメータPToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
			this.相関パラメータPToolStripMenuItem.Text = org_lang == 0 ? "相関図のパラメータ(&P)..." : "Correlation &Parameters...";
			this.相関パラメータPToolStripMenuItem.Click += new System.EventHandler(this.相関パラメータPToolStripMenuItem_Click);
			// 
			// 相関図の色IToolStripMenuItem
			// 
			this.相関図の色IToolStripMenuItem.CheckOnClick = true;
			this.相関図の色IToolStripMenuItem.Name = "相関図の色IToolStripMenuItem";
			this.相関図の色IToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
			this.相関図の色IToolStripMenuItem.Text = org_lang == 0 ? "アイテムの色変更(&I)..." : "Change &Items Color...";
			this.相関図の色IToolStripMenuItem.Click += new System.EventHandler(this.相関図の色IToolStripMenuItem_Click);
			// 
			// toolStripSeparator22
			// 
			this.toolStripSeparator22.Name = "toolStripSeparator22";
			this.toolStripSeparator22.Size = new System.Drawing.Size(253, 6);
			// 
			// 画像コピーCToolStripMenuItem
			// 
			this.画像コピーCToolStripMenuItem.CheckOnClick = true;
			this.画像コピーCToolStripMenuItem.Name = "画像コピーCToolStripMenuItem";
			this.画像コピーCToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Shift)
			| System.Windows.Forms.Keys.Control)));
			this.画像コピーCToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
			this.画像コピーCToolStripMenuItem.Text = org_lang == 0 ? "画像のコピー(&C)" : "&Copy Image";
			this.画像コピーCToolStripMenuItem.Click += new System.EventHandler(this.画像コピーCToolStripMenuItem_Click);
			// 
			// 画像保存EToolStripMenuItem
			// 
			this.画像保存EToolStripMenuItem.CheckOnClick = true;
			this.画像保存EToolStripMenuItem.Name = "画像保存EToolStripMenuItem";
			this.画像保存EToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Shift)
			| System.Windows.Forms.Keys.Control)));
			this.画像保存EToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
			this.画像保存EToolStripMenuItem.Text = org_lang == 0 ? "画像として保存(&E)" : "&Export As Image...";
			this.画像保存EToolStripMenuItem.Click += new System.EventHandler(this.画像保存EToolStripMenuItem_Click);
			// 
			// ツールTToolStripMenuItem
			// 
			this.ツールTToolStripMenuItem.DropDownItems.Add(this.オプションOToolStripMenuItem);
			this.ツールTToolStripMenuItem.Name = "ツールTToolStripMenuItem";
			this.ツールTToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
			this.ツールTToolStripMenuItem.Text = org_lang == 0 ? "ツール(&T)" : "&Tool";
			// 
			// オプションOToolStripMenuItem
			// 
			this.オプションOToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("オプションOToolStripMenuItem.Image")));
			this.オプションOToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.オプションOToolStripMenuItem.Name = "オプションOToolStripMenuItem";
			this.オプションOToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
			this.オプションOToolStripMenuItem.Text = org_lang == 0 ? "オプション(&O)..." : "O&ption...";
			this.オプションOToolStripMenuItem.Click += new System.EventHandler(this.オプションOToolStripMenuItem_Click);
			// 
			// ヘルプHToolStripMenuItem
			//
			this.ヘルプHToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.CatchFileCToolStripMenuItem,
			this.検索入力方法NToolStripMenuItem,
			this.toolStripSeparator23,
			this.バージョンAToolStripMenuItem});
			this.ヘルプHToolStripMenuItem.Name = "ヘルプHToolStripMenuItem";
			this.ヘルプHToolStripMenuItem.Size = new System.Drawing.Size(62, 20);
			this.ヘルプHToolStripMenuItem.Text = org_lang == 0 ? "ヘルプ(&H)" : "&Help";
			//
			// CatchFileCToolStripMenuItem
			//
			this.CatchFileCToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("ヘルプHToolStripMenuItem.Image")));
			this.CatchFileCToolStripMenuItem.Name = "CatchFileⅡCToolStripMenuItem";
			this.CatchFileCToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.CatchFileCToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
			this.CatchFileCToolStripMenuItem.Text = org_lang == 0 ? "CatchFileⅡのヘルプ(&C)" : "&CatchFileⅡ Help";
			this.CatchFileCToolStripMenuItem.Click += new System.EventHandler(this.CatchFileCToolStripMenuItem_Click);
			//
			// 検索入力方法NToolStripMenuItem
			//
			this.検索入力方法NToolStripMenuItem.Name = "検索入力方法NToolStripMenuItem";
			this.検索入力方法NToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
			this.検索入力方法NToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
			this.検索入力方法NToolStripMenuItem.Text = org_lang == 0 ? "Namazu検索式の入力方法(&N)" : "&How to Enter Query in &Namazu";
			this.検索入力方法NToolStripMenuItem.Click += new System.EventHandler(this.検索入力方法NToolStripMenuItem_Click);
			// 
			// toolStripSeparator23
			// 
			this.toolStripSeparator23.Name = "toolStripSeparator23";
			this.toolStripSeparator23.Size = new System.Drawing.Size(235, 6);
			// 
			// バージョンAToolStripMenuItem
			// 
			this.バージョンAToolStripMenuItem.Name = "バージョンAToolStripMenuItem";
			this.バージョンAToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Alt)));
			this.バージョンAToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
			this.バージョンAToolStripMenuItem.Text = org_lang == 0 ? "バージョン情報(&A)..." : "&About CatchFileⅡ...";
			this.バージョンAToolStripMenuItem.Click += new System.EventHandler(this.バージョンAToolStripMenuItem_Click);
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripButton[0],
			this.toolStripSeparator40,
			this.toolStripButton[1],
			this.toolStripButton[2],
			this.toolStripButton[3],
			this.toolStripButton[4],
			this.toolStripSeparator41,
			this.toolStripButton[5],
			this.toolStripButton[6],
			this.toolStripButton[7],
			this.toolStripButton[8],
			this.toolStripButton[9],
			this.toolStripButton[10],
			this.toolStripSeparator42,
			this.toolStripButton[11],
			this.toolStripButton[12],
			this.toolStripSeparator43,
			this.toolStripButton[13],
			this.toolStripButton[14],
			this.toolStripButton[15],
			this.toolStripSeparator44,
			this.toolStripButton[16],
			this.toolStripButton[17],
			this.toolStripButton[18],
			this.toolStripButton[19],
			this.toolStripButton[20],
			this.toolStripButton[21],
			this.toolStripSeparator45,
			this.toolStripButton[22],
			this.toolStripButton[23],
			this.toolStripSeparator46,
			this.toolStripButton[24],
			this.toolStripButton[25],
			this.toolStripButton[26],
			this.toolStripButton[27]});
			this.toolStrip1.Location = new System.Drawing.Point(3, 25);
			this.toolStrip1.Stretch = true;
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.TabIndex = 1;
			this.toolStrip1.Text = "toolStrip1";
			this.toolStrip1.Visible = false;
			// 
			// toolStripButton0
			// 
			this.toolStripButton[0].Image = ((System.Drawing.Image)(resources.GetObject("実行中止QToolStripMenuItem.Image")));
			this.toolStripButton[0].ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton[0].Name = "toolStripButton0";
			this.toolStripButton[0].Size = new System.Drawing.Size(23, 20);
			this.toolStripButton[0].Text = org_lang == 0 ? "中止" : "Cancel";
			this.toolStripButton[0].ToolTipText = org_lang == 0 ? "実行中のスレッドを中止(Ctrl+Q)" : "Cancel ongoing thread.(Ctrl+Q)";
			this.toolStripButton[0].Enabled = false;
			this.toolStripButton[0].Click += new System.EventHandler(this.実行中止QToolStripMenuItem_Click);
			// 
			// toolStripButton1
			// 
			this.toolStripButton[1].Image = ((System.Drawing.Image)(resources.GetObject("フォルダ表示UToolStripMenuItem.Image")));
			this.toolStripButton[1].ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton[1].Name = "toolStripButton1";
			this.toolStripButton[1].Size = new System.Drawing.Size(23, 22);
			this.toolStripButton[1].Text = org_lang == 0 ? "上へ" : "Up";
			this.toolStripButton[1].ToolTipText = org_lang == 0 ? "親フォルダへ戻る。" : "Back to the upper folder.";
			this.toolStripButton[1].Click += new System.EventHandler(this.フォルダ表示UToolStripMenuItem_Click);
			// 
			// toolStripButton2
			// 
			this.toolStripButton[2].Image = ((System.Drawing.Image)(resources.GetObject("保存AToolStripMenuItem.Image")));
			this.toolStripButton[2].ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton[2].Name = "toolStripButton2";
			this.toolStripButton[2].Size = new System.Drawing.Size(23, 22);
			this.toolStripButton[2].Text = org_lang == 0 ? "保存" : "Save";
			this.toolStripButton[2].ToolTipText = org_lang == 0 ? "ファイルに保存" : "Save as";
			this.toolStripButton[2].Click += new System.EventHandler(this.保存AToolStripMenuItem_Click);
			// 
			// toolStripButton3
			// 
			this.toolStripButton[3].Image = ((System.Drawing.Image)(resources.GetObject("印刷PToolStripMenuItem.Image")));
			this.toolStripButton[3].ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton[3].Name = "toolStripButton3";
			this.toolStripButton[3].Size = new System.Drawing.Size(23, 22);
			this.toolStripButton[3].Text = org_lang == 0 ? "印刷" : "Print";
			this.toolStripButton[3].ToolTipText = org_lang == 0 ? "印刷(Ctrl+P)" : "Print(Ctrl+P)";
			this.toolStripButton[3].Click += new System.EventHandler(this.印刷PToolStripMenuItem_Click);
			// 
			// toolStripButton4
			// 
			this.toolStripButton[4].Image = ((System.Drawing.Image)(resources.GetObject("印刷プレビューVToolStripMenuItem.Image")));
			this.toolStripButton[4].ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton[4].Name = "toolStripButton4";
			this.toolStripButton[4].Size = new System.Drawing.Size(23, 22);
			this.toolStripButton[4].Text = org_lang == 0 ? "プレビュ" : "Preview";
			this.toolStripButton[4].ToolTipText = org_lang == 0 ? "印刷プレビュー" : "Print preview";
			this.toolStripButton[4].Click += new System.EventHandler(this.印刷プレビューVToolStripMenuItem_Click);
			// 
			// toolStripButton5
			// 
			this.toolStripButton[5].Image = ((System.Drawing.Image)(resources.GetObject("切取TToolStripMenuItem.Image")));
			this.toolStripButton[5].ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton[5].Name = "toolStripButton5";
			this.toolStripButton[5].Size = new System.Drawing.Size(23, 22);
			this.toolStripButton[5].Text = org_lang == 0 ? "切り取り" : "Cut";
			this.toolStripButton[5].ToolTipText = org_lang == 0 ? "切り取り(Ctrl+X)" : "Cut(Ctrl+X)";
			this.toolStripButton[5].Click += new System.EventHandler(this.toolStripButton5_Click);
			// 
			// toolStripButton6
			// 
			this.toolStripButton[6].Image = ((System.Drawing.Image)(resources.GetObject("コピーYToolStripMenuItem.Image")));
			this.toolStripButton[6].ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton[6].Name = "toolStripButton6";
			this.toolStripButton[6].Size = new System.Drawing.Size(23, 22);
			this.toolStripButton[6].Text = org_lang == 0 ? "コピー" : "Copy";
			this.toolStripButton[6].ToolTipText = org_lang == 0 ? "コピー(Ctrl+C)" : "Copy(Ctrl+C)";
			this.toolStripButton[6].Click += new System.EventHandler(this.コピーCToolStripMenuItem_Click);
			// 
			// toolStripButton7
			// 
			this.toolStripButton[7].Image = ((System.Drawing.Image)(resources.GetObject("貼付PToolStripMenuItem.Image")));
			this.toolStripButton[7].ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton[7].Name = "toolStripButton7";
			this.toolStripButton[7].Size = new System.Drawing.Size(23, 22);
			this.toolStripButton[7].Text = org_lang == 0 ? "貼り付け" : "Paste";
			this.toolStripButton[7].ToolTipText = org_lang == 0 ? "貼り付け(Ctrl+V)" : "Paste(Ctrl+V)";
			this.toolStripButton[7].Click += new System.EventHandler(this.toolStripButton7_Click);
			// 
			// toolStripButton8
			// 
			this.toolStripButton[8].Image = ((System.Drawing.Image)(resources.GetObject("削除RToolStripMenuItem.Image")));
			this.toolStripButton[8].ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton[8].Name = "toolStripButton8";
			this.toolStripButton[8].Size = new System.Drawing.Size(23, 22);
			this.toolStripButton[8].Text = org_lang == 0 ? "削除" : "Delete";
			this.toolStripButton[8].ToolTipText = org_lang == 0 ? "削除(Del)" : "Delete(Del)";
			this.toolStripButton[8].Click += new System.EventHandler(this.削除DToolStripMenuItem_Click);
			// 
			// toolStripButton9
			// 
			this.toolStripButton[9].Image = ((System.Drawing.Image)(resources.GetObject("元に戻すUToolStripMenuItem.Image")));
			this.toolStripButton[9].ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton[9].Name = "toolStripButton9";
			this.toolStripButton[9].Size = new System.Drawing.Size(23, 20);
			this.toolStripButton[9].Text = org_lang == 0 ? "元に戻す" : "Undo";
			this.toolStripButton[9].ToolTipText = org_lang == 0 ? "元に戻す(Ctrl+Z)" : "Undo(Ctrl+Z)";
			this.toolStripButton[9].Click += new System.EventHandler(this.元に戻すUToolStripMenuItem_Click);
			// 
			// toolStripButton10
			// 
			this.toolStripButton[10].Image = ((System.Drawing.Image)(resources.GetObject("やり直しRToolStripMenuItem.Image")));
			this.toolStripButton[10].ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton[10].Name = "toolStripButton10";
			this.toolStripButton[10].Size = new System.Drawing.Size(23, 20);
			this.toolStripButton[10].Text = org_lang == 0 ? "やり直し" : "Redo";
			this.toolStripButton[10].ToolTipText = org_lang == 0 ? "やり直し(Ctrl+Y)" : "Redo(Ctrl+Y)";
			this.toolStripButton[10].Click += new System.EventHandler(this.やり直しRToolStripMenuItem_Click);
			// 
			// toolStripButton11
			// 
			this.toolStripButton[11].Image = ((System.Drawing.Image)(resources.GetObject("文字検索NToolStripMenuItem.Image")));
			this.toolStripButton[11].Name = "toolStripButton11";
			this.toolStripButton[11].Size = new System.Drawing.Size(23, 22);
			this.toolStripButton[11].Text = org_lang == 0 ? "検索" : "Find";
			this.toolStripButton[11].ToolTipText = org_lang == 0 ? "文字列の検索" : "Find word";
			this.toolStripButton[11].Click += new System.EventHandler(this.文字検索NToolStripMenuItem_Click);
			// 
			// toolStripButton12
			// 
			this.toolStripButton[12].Image = ((System.Drawing.Image)(resources.GetObject("文字置換RToolStripMenuItem.Image")));
			this.toolStripButton[12].Name = "toolStripButton12";
			this.toolStripButton[12].Size = new System.Drawing.Size(23, 22);
			this.toolStripButton[12].Text = org_lang == 0 ? "置換" : "Replace";
			this.toolStripButton[12].ToolTipText = org_lang == 0 ? "文字列の置換" : "Replace word";
			this.toolStripButton[12].Click += new System.EventHandler(this.文字置換RToolStripMenuItem_Click);
			//
			// toolStripButton13
			//
			this.toolStripButton[13].Image = ((System.Drawing.Image)(resources.GetObject("フォントFToolStripMenuItem.Image")));
			this.toolStripButton[13].ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripButton[13].Name = "toolStripButton13";
			this.toolStripButton[13].Size = new System.Drawing.Size(23, 22);
			this.toolStripButton[13].Text = org_lang == 0 ? "フォント" : "Font";
			this.toolStripButton[13].ToolTipText = org_lang == 0 ? "フォント(Ctrl+F)" : "Font(Ctrl+F)";
			this.toolStripButton[13].Click += new System.EventHandler(this.フォントFToolStripMenuItem_Click);
			//
			// toolStripButton14
			//
			this.toolStripButton[14].Image = ((System.Drawing.Image)(resources.GetObject("文字拡大EToolStripMenuItem.Image")));
			this.toolStripButton[14].ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripButton[14].Name = "toolStripButton14";
			this.toolStripButton[14].Size = new System.Drawing.Size(23, 22);
			this.toolStripButton[14].Text = org_lang == 0 ? "拡大字" : "Large";
			this.toolStripButton[14].ToolTipText = org_lang == 0 ? "文字サイズの拡大" : "Enlarge font size.";
			this.toolStripButton[14].Click += new System.EventHandler(this.文字拡大EToolStripMenuItem_Click);
			//
			// toolStripButton15
			//
			this.toolStripButton[15].Image = ((System.Drawing.Image)(resources.GetObject("文字縮小DToolStripMenuItem.Image")));
			this.toolStripButton[15].ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripButton[15].Name = "toolStripButton15";
			this.toolStripButton[15].Size = new System.Drawing.Size(23, 22);
			this.toolStripButton[15].Text = org_lang == 0 ? "縮小字" : "Small";
			this.toolStripButton[15].ToolTipText = org_lang == 0 ? "文字サイズの縮小" : "Decrease font size.";
			this.toolStripButton[15].Click += new System.EventHandler(this.文字縮小DToolStripMenuItem_Click);
			// 
			// toolStripButton16
			// 
			this.toolStripButton[16].Image = ((System.Drawing.Image)(resources.GetObject("戻るBToolStripMenuItem.Image")));
			this.toolStripButton[16].ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton[16].Name = "toolStripButton16";
			this.toolStripButton[16].Size = new System.Drawing.Size(23, 22);
			this.toolStripButton[16].Text = org_lang == 0 ? "戻る" : "Back";
			this.toolStripButton[16].Click += new System.EventHandler(this.toolStripButton16_Click);
			// 
			// toolStripButton17
			// 
			this.toolStripButton[17].Image = ((System.Drawing.Image)(resources.GetObject("進むAToolStripMenuItem.Image")));
			this.toolStripButton[17].ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton[17].Name = "toolStripButton17";
			this.toolStripButton[17].Size = new System.Drawing.Size(23, 22);
			this.toolStripButton[17].Text = org_lang == 0 ? "進む" : "Advance";
			this.toolStripButton[17].Click += new System.EventHandler(this.toolStripButton17_Click);
			//
			// toolStripButton18
			//
			this.toolStripButton[18].Image = ((System.Drawing.Image)(resources.GetObject("左揃えLToolStripMenuItem.Image")));
			this.toolStripButton[18].ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripButton[18].Name = "toolStripButton18";
			this.toolStripButton[18].Size = new System.Drawing.Size(23, 20);
			this.toolStripButton[18].Text = org_lang == 0 ? "左揃え" : "Left";
			this.toolStripButton[18].ToolTipText = org_lang == 0 ? "選択行を左端に揃える。" : "Arrange selected line(s) to the left.";
			this.toolStripButton[18].Click += new System.EventHandler(this.左揃えLToolStripMenuItem_Click);
			//
			// toolStripButton19
			//
			this.toolStripButton[19].Image = ((System.Drawing.Image)(resources.GetObject("中央揃えCToolStripMenuItem.Image")));
			this.toolStripButton[19].ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripButton[19].Name = "toolStripButton19";
			this.toolStripButton[19].Size = new System.Drawing.Size(23, 20);
			this.toolStripButton[19].Text = org_lang == 0 ? "中央揃え" : "Center";
			this.toolStripButton[19].ToolTipText = org_lang == 0 ? "選択行を中央に揃える。" : "Arrange selected line(s) in the center.";
			this.toolStripButton[19].Click += new System.EventHandler(this.中央揃えCToolStripMenuItem_Click);
			//
			// toolStripButton20
			//
			this.toolStripButton[20].Image = ((System.Drawing.Image)(resources.GetObject("右揃えRToolStripMenuItem.Image")));
			this.toolStripButton[20].ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripButton[20].Name = "toolStripButton20";
			this.toolStripButton[20].Size = new System.Drawing.Size(23, 20);
			this.toolStripButton[20].Text = org_lang == 0 ? "右揃え" : "Right";
			this.toolStripButton[20].ToolTipText = org_lang == 0 ? "選択行を右端に揃える。" : "Arrange selected line(s) to the right.";
			this.toolStripButton[20].Click += new System.EventHandler(this.右揃えRToolStripMenuItem_Click);
			//
			// toolStripButton21
			//
			this.toolStripButton[21].Image = ((System.Drawing.Image)(resources.GetObject("箇条書きIToolStripMenuItem.Image")));
			this.toolStripButton[21].ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripButton[21].Name = "toolStripButton21";
			this.toolStripButton[21].Size = new System.Drawing.Size(23, 20);
			this.toolStripButton[21].Text = org_lang == 0 ? "箇条書き" : "Itemize";
			this.toolStripButton[21].ToolTipText = org_lang == 0 ? "選択行を箇条書きにする。" : "Itemize selected line(s).";
			this.toolStripButton[21].Click += new System.EventHandler(this.箇条書きIToolStripMenuItem_Click);
			// 
			// toolStripButton22
			// 
			this.toolStripButton[22].Image = ((System.Drawing.Image)(resources.GetObject("画像拡大IToolStripMenuItem.Image")));
			this.toolStripButton[22].ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripButton[22].Name = "toolStripButton22";
			this.toolStripButton[22].Size = new System.Drawing.Size(23, 20);
			this.toolStripButton[22].Text = org_lang == 0 ? "拡大像" : "Z-in";
			this.toolStripButton[22].ToolTipText = org_lang == 0 ? "選択画像のサイズを拡大する。" : "Enlarge selected image(s) size.";
			this.toolStripButton[22].Click += new System.EventHandler(this.画像拡大IToolStripMenuItem_Click);
			// 
			// toolStripButton23
			// 
			this.toolStripButton[23].Image = ((System.Drawing.Image)(resources.GetObject("画像縮小OToolStripMenuItem.Image")));
			this.toolStripButton[23].ImageTransparentColor = System.Drawing.Color.White;
			this.toolStripButton[23].Name = "toolStripButton23";
			this.toolStripButton[23].Size = new System.Drawing.Size(23, 20);
			this.toolStripButton[23].Text = org_lang == 0 ? "縮小像" : "Z-out";
			this.toolStripButton[23].ToolTipText = org_lang == 0 ? "選択画像のサイズを縮小する。" : "Decrease selected image(s) size.";
			this.toolStripButton[23].Click += new System.EventHandler(this.画像縮小OToolStripMenuItem_Click);
			// 
			// toolStripButton24
			// 
			this.toolStripButton[24].Image = ((System.Drawing.Image)(resources.GetObject("プロパティPToolStripMenuItem.Image")));
			this.toolStripButton[24].ImageTransparentColor = System.Drawing.Color.Transparent;
			this.toolStripButton[24].Name = "toolStripButton24";
			this.toolStripButton[24].Size = new System.Drawing.Size(23, 20);
			this.toolStripButton[24].Text = org_lang == 0 ? "プロパティ" : "Property";
			this.toolStripButton[24].Click += new System.EventHandler(this.プロパティPToolStripMenuItem_Click);
			//
			// toolStripButton25
			//
			this.toolStripButton[25].Image = ((System.Drawing.Image)(resources.GetObject("オプションOToolStripMenuItem.Image")));
			this.toolStripButton[25].ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton[25].Name = "toolStripButton25";
			this.toolStripButton[25].Size = new System.Drawing.Size(23, 20);
			this.toolStripButton[25].Text = org_lang == 0 ? "オプション" : "Option";
			this.toolStripButton[25].Click += new System.EventHandler(this.オプションOToolStripMenuItem_Click);
			//
			// toolStripButton26
			//
			this.toolStripButton[26].Image = ((System.Drawing.Image)(resources.GetObject("ヘルプHToolStripMenuItem.Image")));
			this.toolStripButton[26].ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton[26].Name = "toolStripButton26";
			this.toolStripButton[26].Size = new System.Drawing.Size(23, 20);
			this.toolStripButton[26].Text = org_lang == 0 ? "ヘルプ" : "Help";
			this.toolStripButton[26].Click += new System.EventHandler(this.CatchFileCToolStripMenuItem_Click);
			//
			// toolStripButton27
			//
			this.toolStripButton[27].Image = ((System.Drawing.Image)(resources.GetObject("Clock.Image")));
			this.toolStripButton[27].ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton[27].Name = "toolStripButton27";
			this.toolStripButton[27].Size = new System.Drawing.Size(23, 20);
			this.toolStripButton[27].Text = org_lang == 0 ? "時刻" : "Clock";
			this.toolStripButton[27].Click += new System.EventHandler(this.toolStripButton27_Click);
			// 
			// toolStrip2
			// 
			this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripComboBox1,
			this.toolStripComboBox2,
			this.toolStripButton[28]});
			this.toolStrip2.Location = new System.Drawing.Point(3, 49);
			this.toolStrip2.Name = "toolStrip2";
			this.toolStrip2.TabIndex = 2;
			this.toolStrip2.Text = "toolStrip2";
			this.toolStrip2.Visible = true;
			this.toolStrip2.Resize += new System.EventHandler(this.toolStrip2_Resize);
			// 
			// toolStripComboBox1
			// 
			this.toolStripComboBox1.AutoSize = false;
			this.toolStripComboBox1.BackColor = System.Drawing.SystemColors.Highlight;
			this.toolStripComboBox1.ForeColor = System.Drawing.SystemColors.Control;
			this.toolStripComboBox1.Items.AddRange(this.toolStripComboBox1_choices);
			this.toolStripComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.toolStripComboBox1.MaxDropDownItems = 3;
			this.toolStripComboBox1.Name = "toolStripComboBox1";
			this.toolStripComboBox1.Size = new System.Drawing.Size(95, 25);
			this.toolStripComboBox1.ToolTipText = org_lang == 0? "検索方法の選択" : "Select search type";
			this.toolStripComboBox1.Text = this.toolStripComboBox1_choices[0];
			this.toolStripComboBox1.Enabled = true;
			this.toolStripComboBox1.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBox1_SelectedIndexChanged);
			// 
			// toolStripComboBox2
			// 
			this.toolStripComboBox2.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
			this.toolStripComboBox2.Name = "toolStripComboBox2";
			this.toolStripComboBox2.Text = org_lang == 0 ? "-- 検索文字列入力 --" : "-- Enter Query --";
			this.toolStripComboBox2.Items.Add(this.toolStripComboBox2.Text);
			this.toolStripComboBox2.MaxDropDownItems = 10;
			this.toolStripComboBox2.ToolTipText = org_lang == 0? "検索文字列の入力" : "Enter Query";
			this.toolStripComboBox2.Enabled = true;
			this.toolStripComboBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.toolStripComboBox2_KeyPress);
			//
			// toolStripButton28
			//
			this.toolStripButton[28].Image = ((System.Drawing.Image)(resources.GetObject("Search.Image")));
			this.toolStripButton[28].ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton[28].Name = "toolStripButton[28]";
			this.toolStripButton[28].Size = new System.Drawing.Size(23, 22);
			this.toolStripButton[28].Text = org_lang == 0 ? "サーチ" : "Search";
			this.toolStripButton[28].ToolTipText = org_lang == 0 ? "全文検索の開始" : "Start full text search";
			this.toolStripButton[28].Enabled = true;
			this.toolStripButton[28].Click += new System.EventHandler(this.toolStripButton28_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripStatusLabel1,
			this.toolStripProgressBar1,
			this.toolStripStatusLabel4,
			this.toolStripStatusLabel3,
			this.toolStripStatusLabel2});
			this.statusStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.statusStrip1.Location = new System.Drawing.Point(0, 410);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(this.framewidth, 22);
			this.statusStrip1.TabIndex = 3;
			this.statusStrip1.Text = "StatusBar";
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 74);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.treeView1);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
			this.splitContainer1.Size = new System.Drawing.Size(this.framewidth - 8, this.frameheight - this.toolStripPanel1.Height - this.statusStrip1.Height);
			this.splitContainer1.SplitterDistance = this.sashpos;
			this.splitContainer1.TabIndex = 4;
			this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
			this.splitContainer1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.splitContainer1_MouseDoubleClick);
			// 
			// form2
			// 
			this.form2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.form2.ClientSize = new System.Drawing.Size(180, this.splitContainer1.Height - 25);
			this.form2.Controls.Add(this.propertyGrid0);
			this.form2.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.form2.Name = "form2";
			this.form2.Text = org_lang == 1? "TreeView PropertyGrid" : "ツリー表示画面のプロパティ";
			this.form2.ShowIcon = false;
			this.form2.TopLevel = false;
			this.splitContainer1.Panel1.Controls.Add(this.form2);
			this.form2.Visible = false;
			this.form2.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.form2_FormClosing);
			// 
			// form3
			// 
			this.form3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.form3.ClientSize = new System.Drawing.Size(180, this.splitContainer1.Size.Height - 25);
			this.form3.Controls.Add(this.propertyGrid1);
			this.form3.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.form3.Name = "form3";
			this.form3.ShowIcon = false;
			this.form3.TopLevel = false;
			this.splitContainer1.Panel2.Controls.Add(this.form3);
			this.form3.Visible = false;
			this.form3.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.form3_FormClosing);
			// 
			// treeView1
			// 
			this.treeView1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.treeView1.Location = new System.Drawing.Point(4, 4);
			this.treeView1.Margin = new System.Windows.Forms.Padding(3, 3, 1, 3);
			this.treeView1.Name = "treeView1";
			this.treeView1.Size = new System.Drawing.Size(this.sashpos - 5, this.splitContainer1.Size.Height);
			this.treeView1.TabIndex = 0;
			// 
			// propertyGrid0
			// 
			this.propertyGrid0.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGrid0.Name = "propertyGrid0";
			this.propertyGrid0.SelectedObject = this.treeView1;
			this.propertyGrid0.TabIndex = 1;
			this.propertyGrid0.Visible = false;
			this.propertyGrid0.ToolbarVisible = false;
			this.propertyGrid0.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid0_PropertyValueChanged);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.ShowImageMargin = false;
			this.contextMenuStrip1.Size = new System.Drawing.Size(176, 330);
			// 
			// 新規作成NToolStripMenuItem1
			// 
			this.新規作成NToolStripMenuItem1.Name = "新規作成NToolStripMenuItem1";
			this.新規作成NToolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
			this.新規作成NToolStripMenuItem1.Text = org_lang == 0 ? "新規フォルダの作成(&W)" : "Ne&w Folder";
			this.新規作成NToolStripMenuItem1.Click += new System.EventHandler(this.新規作成NToolStripMenuItem_Click);
			// 
			// 開くOToolStripMenuItem1
			// 
			this.開くOToolStripMenuItem1.Name = "開くOToolStripMenuItem1";
			this.開くOToolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
			this.開くOToolStripMenuItem1.Text = org_lang == 0 ? "開く(&O)" : "&Open";
			this.開くOToolStripMenuItem1.Click += new System.EventHandler(this.開くOToolStripMenuItem1_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(172, 6);
			// 
			// 名前変更MToolStripMenuItem1
			// 
			this.名前変更MToolStripMenuItem1.Name = "名前変更MToolStripMenuItem1";
			this.名前変更MToolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
			this.名前変更MToolStripMenuItem1.Text = org_lang == 0 ? "名前の変更(&M)" : "&Modify";
			this.名前変更MToolStripMenuItem1.Click += new System.EventHandler(this.名前変更MToolStripMenuItem1_Click);
			// 
			// コピーYToolStripMenuItem1
			// 
			this.コピーYToolStripMenuItem1.Name = "コピーYToolStripMenuItem1";
			this.コピーYToolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
			this.コピーYToolStripMenuItem1.Text = org_lang == 0 ? "コピー(&C)" : "&Copy";
			this.コピーYToolStripMenuItem1.Click += new System.EventHandler(this.コピーYToolStripMenuItem_Click);
			// 
			// 貼付TToolStripMenuItem1
			// 
			this.貼付TToolStripMenuItem1.Name = "貼付TToolStripMenuItem1";
			this.貼付TToolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
			this.貼付TToolStripMenuItem1.Text = org_lang == 0 ? "貼り付け(&P)" : "&Paste";
			this.貼付TToolStripMenuItem1.Click += new System.EventHandler(this.貼付TToolStripMenuItem_Click);
			// 
			// ごみ箱DToolStripMenuItem1
			// 
			this.ごみ箱DToolStripMenuItem1.Name = "ごみ箱DToolStripMenuItem1";
			this.ごみ箱DToolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
			this.ごみ箱DToolStripMenuItem1.Text = org_lang == 0 ? "ごみ箱へ移動(&D)" : "&Delete and Move to Recycler";
			this.ごみ箱DToolStripMenuItem1.Click += new System.EventHandler(this.ごみ箱DToolStripMenuItem_Click);
			// 
			// 削除RToolStripMenuItem1
			// 
			this.削除RToolStripMenuItem1.Name = "削除RToolStripMenuItem1";
			this.削除RToolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
			this.削除RToolStripMenuItem1.Text = org_lang == 0 ? "削除(&R)" : "&Remove File";
			this.削除RToolStripMenuItem1.Click += new System.EventHandler(this.削除RToolStripMenuItem_Click);
			// 
			// ショートカットCToolStripMenuItem1
			// 
			this.ショートカットCToolStripMenuItem1.Name = "ショートカットCToolStripMenuItem1";
			this.ショートカットCToolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
			this.ショートカットCToolStripMenuItem1.Text = org_lang == 0 ? "ショートカットの作成(&S)" : "Make S&hortcut File";
			this.ショートカットCToolStripMenuItem1.Click += new System.EventHandler(this.ショートカットCToolStripMenuItem_Click);
			// 
			// toolStripSeparator13
			// 
			this.toolStripSeparator13.Name = "toolStripSeparator13";
			this.toolStripSeparator13.Size = new System.Drawing.Size(172, 6);
			// 
			// 検索名変更RToolStripMenuItem1
			// 
			this.検索名変更RToolStripMenuItem1.Name = "検索名変更RToolStripMenuItem1";
			this.検索名変更RToolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
			this.検索名変更RToolStripMenuItem1.Text = org_lang == 0 ? "検索名の変更(&R)" : "Change &Reference File Name";
			this.検索名変更RToolStripMenuItem1.Click += new System.EventHandler(this.検索名変更RToolStripMenuItem_Click);
			// 
			// フォルダ絞込みFToolStripMenuItem1
			// 
			this.フォルダ絞込みFToolStripMenuItem1.Name = "フォルダ絞込みFToolStripMenuItem1";
			this.フォルダ絞込みFToolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
			this.フォルダ絞込みFToolStripMenuItem1.Text = org_lang == 0 ? "検索フォルダの絞込み(&F)" : "&Focus on Selected Directory";
			this.フォルダ絞込みFToolStripMenuItem1.Click += new System.EventHandler(this.フォルダ絞込みFToolStripMenuItem_Click);
			// 
			// 親フォルダBToolStripMenuItem1
			// 
			this.親フォルダBToolStripMenuItem1.Name = "親フォルダBToolStripMenuItem1";
			this.親フォルダBToolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
			this.親フォルダBToolStripMenuItem1.Text = org_lang == 0 ? "親フォルダに戻る(&B)" : "&Back to Upper Directory";
			this.親フォルダBToolStripMenuItem1.Click += new System.EventHandler(this.親フォルダBToolStripMenuItem_Click);
			// 
			// 元親フォルダJToolStripMenuItem1
			// 
			this.元親フォルダJToolStripMenuItem1.Name = "元親フォルダJToolStripMenuItem1";
			this.元親フォルダJToolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
			this.元親フォルダJToolStripMenuItem1.Text = org_lang == 0 ? "最初のフォルダに戻る(&T)" : "&Jump to Top Directory";
			this.元親フォルダJToolStripMenuItem1.Click += new System.EventHandler(this.元親フォルダJToolStripMenuItem_Click);
			// 
			// リスト保存SToolStripMenuItem1
			// 
			this.リスト保存SToolStripMenuItem1.Name = "リスト保存SToolStripMenuItem1";
			this.リスト保存SToolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
			this.リスト保存SToolStripMenuItem1.Text = org_lang == 0 ? "ファイルリスト保存(&S)" : "&Save File Index";
			this.リスト保存SToolStripMenuItem1.Click += new System.EventHandler(this.リスト保存SToolStripMenuItem_Click);
			// 
			// リストの更新UToolStripMenuItem1
			// 
			this.リストの更新UToolStripMenuItem1.Name = "リストの更新UToolStripMenuItem1";
			this.リストの更新UToolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
			this.リストの更新UToolStripMenuItem1.Text = org_lang == 0 ? "ファイルリストの更新(&U)" : "&Update Current File Index";
			this.リストの更新UToolStripMenuItem1.Click += new System.EventHandler(this.リストの更新UToolStripMenuItem_Click);
			// 
			// リストの追加AToolStripMenuItem1
			// 
			this.リストの追加AToolStripMenuItem1.Name = "リストの追加AToolStripMenuItem1";
			this.リストの追加AToolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
			this.リストの追加AToolStripMenuItem1.Text = org_lang == 0 ? "ファイルリストの追加(&A)" : "&Add Index of Unlisted Subfolder";
			this.リストの追加AToolStripMenuItem1.Click += new System.EventHandler(this.リストの追加AToolStripMenuItem_Click);
			// 
			// toolStripSeparator14
			// 
			this.toolStripSeparator14.Name = "toolStripSeparator14";
			this.toolStripSeparator14.Size = new System.Drawing.Size(172, 6);
			// 
			// ツリープロパティPToolStripMenuItem1
			// 
			this.ツリープロパティPToolStripMenuItem1.Name = "ツリープロパティPToolStripMenuItem1";
			this.ツリープロパティPToolStripMenuItem1.Size = new System.Drawing.Size(172, 22);
			this.ツリープロパティPToolStripMenuItem1.Click += new System.EventHandler(this.ツリープロパティPToolStripMenuItem_Click);
			// 
			// toolStripSeparator25
			// 
			this.toolStripSeparator25.Name = "toolStripSeparator25";
			this.toolStripSeparator25.Size = new System.Drawing.Size(172, 6);
			// 
			// 検索終了QToolStripMenuItem1
			// 
			this.検索終了QToolStripMenuItem1.Name = "検索終了QToolStripMenuItem1";
			this.検索終了QToolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
			this.検索終了QToolStripMenuItem1.Text = org_lang == 0 ? "検索終了(&Q)" : "&Quit Search";
			this.検索終了QToolStripMenuItem1.Click += new System.EventHandler(this.検索終了QToolStripMenuItem_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPage4);
			this.tabControl1.Controls.Add(this.tabPage5);
			this.tabControl1.Controls.Add(this.tabPage6);
			this.tabControl1.Controls.Add(this.tabPage7);
			this.tabControl1.Controls.Add(this.tabPage8);
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Margin = new System.Windows.Forms.Padding(1, 3, 3, 3);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(this.splitContainer1.Panel2.Width, this.splitContainer1.Size.Height);
			this.tabControl1.ShowToolTips = true;
			this.tabControl1.TabIndex = 0;
			if (tabmode == 0)
				this.tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.Normal;
			else
				this.tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.tabControl1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControl1_DrawItem);
			this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
			// 
			// tabPage1
			// 
			this.tabPage1.AutoScroll = true;
			this.tabPage1.VerticalScroll.Visible = true;
			this.tabPage1.Controls.Add(this.listView1);
			this.tabPage1.Location = new System.Drawing.Point(4, 21);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(this.tabControl1.Size.Width - 8, this.tabControl1.Size.Height - 25);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.ToolTipText = org_lang == 0 ? "ファイルリスト表示画面" : "File List View Window";
			this.tabPage1.Text = org_lang == 0 ? "ファイル" : "File";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// listView1
			// 
			this.listView1.ContextMenuStrip = this.contextMenuStrip2;
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.LabelEdit = true;
			this.listView1.HideSelection = false;
			this.listView1.Name = "listView1";
			this.listView1.Sorting = System.Windows.Forms.SortOrder.None;
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			// 
			// propertyGrid1
			// 
			this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.TabIndex = 1;
			this.propertyGrid1.Visible = false;
			this.propertyGrid1.ToolbarVisible = false;
			this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
			// 
			// contextMenuStrip2
			// 
			this.contextMenuStrip2.Name = "contextMenuStrip2";
			this.contextMenuStrip2.ShowImageMargin = false;
			this.contextMenuStrip2.Size = new System.Drawing.Size(121, 148);
			// 
			// 開くOToolStripMenuItem2
			//
			this.開くOToolStripMenuItem2.Name = "開くOToolStripMenuItem2";
			this.開くOToolStripMenuItem2.Size = new System.Drawing.Size(120, 22);
			this.開くOToolStripMenuItem2.Text = org_lang == 0 ? "開く(&O)" : "&Open";
			this.開くOToolStripMenuItem2.Click += new System.EventHandler(this.開くOToolStripMenuItem2_Click);
			//
			// toolStripSeparator26
			//
			this.toolStripSeparator26.Name = "toolStripSeparator26";
			this.toolStripSeparator26.Size = new System.Drawing.Size(117, 6);
			// 
			// 変更MToolStripMenuItem2
			//
			this.変更MToolStripMenuItem2.Name = "変更MToolStripMenuItem2";
			this.変更MToolStripMenuItem2.Size = new System.Drawing.Size(120, 22);
			this.変更MToolStripMenuItem2.Text = org_lang == 0 ? "名前の変更(&M)" : "&Modify";
			this.変更MToolStripMenuItem2.Click += new System.EventHandler(this.変更MToolStripMenuItem2_Click);
			// 
			// コピーCToolStripMenuItem2
			// 
			this.コピーCToolStripMenuItem2.Name = "コピーCToolStripMenuItem2";
			this.コピーCToolStripMenuItem2.Size = new System.Drawing.Size(120, 22);
			this.コピーCToolStripMenuItem2.Text = org_lang == 0 ? "コピー(&C)" : "&Copy";
			this.コピーCToolStripMenuItem2.Click += new System.EventHandler(this.コピーCToolStripMenuItem2_Click);
			// 
			// 貼付PToolStripMenuItem2
			// 
			this.貼付PToolStripMenuItem2.Name = "貼付PToolStripMenuItem2";
			this.貼付PToolStripMenuItem2.Size = new System.Drawing.Size(120, 22);
			this.貼付PToolStripMenuItem2.Text = org_lang == 0 ? "貼り付け(&P)" : "&Paste";
			this.貼付PToolStripMenuItem2.Click += new System.EventHandler(this.貼付PToolStripMenuItem2_Click);
			// 
			// ごみ箱RToolStripMenuItem2
			// 
			this.ごみ箱RToolStripMenuItem2.Name = "ごみ箱RToolStripMenuItem2";
			this.ごみ箱RToolStripMenuItem2.Size = new System.Drawing.Size(120, 22);
			this.ごみ箱RToolStripMenuItem2.Text = org_lang == 0 ? "ごみ箱へ移動(&D)" : "&Delete File to Trash";
			this.ごみ箱RToolStripMenuItem2.Click += new System.EventHandler(this.ごみ箱RToolStripMenuItem2_Click);
			// 
			// 削除RToolStripMenuItem2
			// 
			this.削除RToolStripMenuItem2.Name = "削除RToolStripMenuItem2";
			this.削除RToolStripMenuItem2.Size = new System.Drawing.Size(120, 22);
			this.削除RToolStripMenuItem2.Text = org_lang == 0 ? "削除(&R)" : "&Remove";
			this.削除RToolStripMenuItem2.Click += new System.EventHandler(this.削除RToolStripMenuItem2_Click);
			// 
			// ショートカットSToolStripMenuItem2
			// 
			this.ショートカットSToolStripMenuItem2.Name = "ショートカットSToolStripMenuItem2";
			this.ショートカットSToolStripMenuItem2.Size = new System.Drawing.Size(120, 22);
			this.ショートカットSToolStripMenuItem2.Text = org_lang == 0 ? "ショートカットの作成(&S)" : "Make &Shortcut File";
			this.ショートカットSToolStripMenuItem2.Click += new System.EventHandler(this.ショートカットSToolStripMenuItem_Click);
			// 
			// toolStripSeparator27
			// 
			this.toolStripSeparator27.Name = "toolStripSeparator27";
			this.toolStripSeparator27.Size = new System.Drawing.Size(117, 6);
			// 
			// すべて選択AToolStripMenuItem2
			// 
			this.すべて選択AToolStripMenuItem2.Name = "すべて選択AToolStripMenuItem2";
			this.すべて選択AToolStripMenuItem2.Size = new System.Drawing.Size(120, 22);
			this.すべて選択AToolStripMenuItem2.Text = org_lang == 0 ? "すべて選択(&A)" : "Select &All";
			this.すべて選択AToolStripMenuItem2.Click += new System.EventHandler(this.すべて選択AToolStripMenuItem_Click);
			// 
			// toolStripSeparator24
			// 
			this.toolStripSeparator24.Name = "toolStripSeparator24";
			this.toolStripSeparator24.Size = new System.Drawing.Size(117, 6);
			// 
			// プロパティPToolStripMenuItem2
			//
			this.プロパティPToolStripMenuItem2.Name = "プロパティPToolStripMenuItem2";
			this.プロパティPToolStripMenuItem2.Size = new System.Drawing.Size(120, 22);
			this.プロパティPToolStripMenuItem2.Click += new System.EventHandler(this.プロパティPToolStripMenuItem_Click);
			//
			// 背景KToolStripMenuItem2
			// 
			this.背景KToolStripMenuItem2.Name = "背景KToolStripMenuItem2";
			this.背景KToolStripMenuItem2.Size = new System.Drawing.Size(120, 22);
			this.背景KToolStripMenuItem2.Text = org_lang == 0 ? "背景(&K)" : "Bac&kground Image";
			this.背景KToolStripMenuItem2.Click += new System.EventHandler(this.背景KToolStripMenuItem_Click);
			// 
			// tabPage2
			// 
			this.tabPage2.AllowDrop = true;
			this.tabPage2.AutoScroll = true;
			this.tabPage2.VerticalScroll.Minimum = 0;
			this.tabPage2.HorizontalScroll.Minimum = 0;
			this.tabPage2.BackColor = System.Drawing.SystemColors.Window;
			this.tabPage2.Controls.Add(this.richTextBox2);
			this.tabPage2.Controls.Add(this.panel1);
			this.tabPage2.Controls.Add(this.dataGridView1);
			this.tabPage2.Location = new System.Drawing.Point(4, 21);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(this.tabControl1.Size.Width - 8, this.tabControl1.Size.Height - 25);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.ToolTipText = org_lang == 0 ? "16進コード表示画面" : "Hexadecimal Code View Window";
			this.tabPage2.Text = org_lang == 0 ? "16進ｺｰﾄﾞ" : "HexCode";
			this.tabPage2.UseVisualStyleBackColor = true;
			this.tabPage2.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.tabPage2_MouseWheel);
			this.tabPage2.DragDrop += new System.Windows.Forms.DragEventHandler(this.tabPage2_DragDrop);
			this.tabPage2.DragEnter += new System.Windows.Forms.DragEventHandler(this.tabPage2_DragEnter);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Gainsboro;
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label3.Name = "label3";
			this.label3.TabIndex = 2;
			this.label3.Text = "0123456789ABCDEF";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label2.Name = "label2";
			this.label2.TabIndex = 1;
			this.label2.Text = "00 01 02 03 04 05 06 07 08 09 0A 0B 0C 0D 0E 0F ";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label1.Location = new System.Drawing.Point(24, 3);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "ADDRESS  ";
			// 
			// dataGridView1
			// 
			this.dataGridView1.ContextMenuStrip = this.contextMenuStrip3;
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.AllowUserToResizeColumns = false;
			this.dataGridView1.AllowUserToResizeRows = false;
			this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dataGridView1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
			this.dataGridView1.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
			this.dataGridView1.ColumnHeadersVisible = false;
			this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.Column[0],
			this.Column[1],
			this.Column[2],
			this.Column[3],
			this.Column[4],
			this.Column[5],
			this.Column[6],
			this.Column[7],
			this.Column[8],
			this.Column[9],
			this.Column[10],
			this.Column[11],
			this.Column[12],
			this.Column[13],
			this.Column[14],
			this.Column[15]});
			this.dataGridView1.Location = new System.Drawing.Point(0, this.panel1.Bottom);
			this.dataGridView1.Size = new System.Drawing.Size(this.label2.Width, this.tabPage2.ClientSize.Height - this.panel1.Height);
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.ReadOnly = (editHex == 0) ? true : false;
			this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.dataGridViewCellStyle1.BackColor = System.Drawing.Color.Gainsboro;
			this.dataGridView1.RowHeadersDefaultCellStyle = this.dataGridViewCellStyle1;
			this.dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			this.dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			this.dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			this.dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			this.dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridView1.RowsDefaultCellStyle = this.dataGridViewCellStyle2;
			this.dataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.dataGridView1.TabIndex = 2;
			this.dataGridView1.MultiSelect = true;
			this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			// 
			// Column0
			// 
			this.Column[0].HeaderText = "00";
			this.Column[0].Name = "Column0";
			// 
			// Column1
			// 
			this.Column[1].HeaderText = "01";
			this.Column[1].Name = "Column1";
			// 
			// Column2
			// 
			this.Column[2].HeaderText = "02";
			this.Column[2].Name = "Column2";
			// 
			// Column3
			// 
			this.Column[3].HeaderText = "03";
			this.Column[3].Name = "Column3";
			// 
			// Column4
			// 
			this.Column[4].HeaderText = "04";
			this.Column[4].Name = "Column4";
			// 
			// Column5
			// 
			this.Column[5].HeaderText = "05";
			this.Column[5].Name = "Column5";
			// 
			// Column6
			// 
			this.Column[6].HeaderText = "06";
			this.Column[6].Name = "Column6";
			// 
			// Column7
			// 
			this.Column[7].HeaderText = "07";
			this.Column[7].Name = "Column7";
			// 
			// Column8
			// 
			this.Column[8].HeaderText = "08";
			this.Column[8].Name = "Column8";
			// 
			// Column9
			// 
			this.Column[9].HeaderText = "09";
			this.Column[9].Name = "Column9";
			// 
			// Column10
			// 
			this.Column[10].HeaderText = "0A";
			this.Column[10].Name = "Column10";
			// 
			// Column11
			// 
			this.Column[11].HeaderText = "0B";
			this.Column[11].Name = "Column11";
			// 
			// Column12
			// 
			this.Column[12].HeaderText = "0C";
			this.Column[12].Name = "Column12";
			// 
			// Column13
			// 
			this.Column[13].HeaderText = "0D";
			this.Column[13].Name = "Column13";
			// 
			// Column14
			// 
			this.Column[14].HeaderText = "0E";
			this.Column[14].Name = "Column14";
			// 
			// Column15
			// 
			this.Column[15].HeaderText = "0F";
			this.Column[15].Name = "Column15";
			// 
			// richTextBox2
			// 
			this.richTextBox2.ContextMenuStrip = this.contextMenuStrip3;
			this.richTextBox2.BackColor = System.Drawing.SystemColors.Window;
			this.richTextBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.richTextBox2.Font = m_font[2];
			this.richTextBox2.Location = new System.Drawing.Point(this.dataGridView1.Right + 22, this.panel1.Bottom);
			this.richTextBox2.Name = "richTextBox2";
			this.richTextBox2.Size = new System.Drawing.Size(this.label3.Width, this.tabPage2.ClientSize.Height - this.panel1.Height);
			this.richTextBox2.ReadOnly = (editHex == 0) ? true : false;
			this.richTextBox2.TabIndex = 3;
			this.richTextBox2.Text = "";
			this.richTextBox2.WordWrap = false;
			this.richTextBox2.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			// 
			// tabPage3
			// 
			this.tabPage3.AutoScroll = true;
			this.tabPage3.Controls.Add(this.webLabel0);
			this.tabPage3.Controls.Add(this.webCombobox0);
			this.tabPage3.Controls.Add(this.webButton0);
			this.tabPage3.Controls.Add(this.webButton1);
			this.tabPage3.Controls.Add(this.webBrowser2);
			this.tabPage3.Location = new System.Drawing.Point(4, 21);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(this.tabControl1.Size.Width - 8, this.tabControl1.Size.Height - 25);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.ToolTipText = org_lang == 0 ? "HTML表示画面" : "HTML View Window";
			this.tabPage3.Text = "HTML";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// webBrowser2
			// 
			this.webBrowser2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.webBrowser2.Location = new System.Drawing.Point(0, 29);
			this.webBrowser2.AllowWebBrowserDrop = true;
			this.webBrowser2.Name = "webBrowser2";
			this.webBrowser2.Size = new System.Drawing.Size(this.tabPage3.Size.Width - 6, this.tabPage3.Size.Height - 32);
			this.webBrowser2.TabIndex = 0;
			this.webBrowser2.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser2.webBrowser2_Navigating);
			this.webBrowser2.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.webBrowser2.webBrowser2_Navigated);
			// 
			// webButton0
			// 
			this.webButton0.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.webButton0.FlatAppearance.BorderSize = 0;
			this.webButton0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.webButton0.Image = ((System.Drawing.Image)(resources.GetObject("webButton0.Image")));
			this.webButton0.Location = new System.Drawing.Point(this.combopos + this.w_combowidth + 3, 0);
			this.webButton0.Name = "webButton0";
			this.webButton0.Size = new System.Drawing.Size(23, 23);
			this.webButton0.TabIndex = 3;
			this.webButton0.UseVisualStyleBackColor = true;
			this.webButton0.Click += new System.EventHandler(this.webButton0_Click);
			// 
			// webButton1
			// 
			this.webButton1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.webButton1.FlatAppearance.BorderSize = 0;
			this.webButton1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.webButton1.Image = ((System.Drawing.Image)(resources.GetObject("webButton1.Image")));
			this.webButton1.Location = new System.Drawing.Point(this.combopos + this.w_combowidth + this.webButton0.Size.Width + 6, 0);
			this.webButton1.Name = "webButton1";
			this.webButton1.Size = new System.Drawing.Size(23, 23);
			this.webButton1.TabIndex = 4;
			this.webButton1.UseVisualStyleBackColor = true;
			this.webButton1.Enabled = false;
			this.webButton1.Click += new System.EventHandler(this.webButton1_Click);
			// 
			// webLabel0
			// 
			this.webLabel0.Location = new System.Drawing.Point(this.combopos - 48, 6);
			this.webLabel0.Name = "webLabel0";
			this.webLabel0.Size = new System.Drawing.Size(48, 12);
			this.webLabel0.Text = org_lang == 0 ? "ＵＲＬ " : "Address ";
			this.webLabel0.TabIndex = 2;
			// 
			// webCombobox0
			// 
			this.webCombobox0.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.AllUrl;
			this.webCombobox0.FormattingEnabled = true;
			this.webCombobox0.Location = new System.Drawing.Point(this.combopos, 2);
			this.webCombobox0.MaximumSize = new System.Drawing.Size(this.max_wcombowidth, 0);
			this.webCombobox0.MinimumSize = new System.Drawing.Size(this.min_wcombowidth, 0);
			this.webCombobox0.Name = "webCombobox0";
			this.webCombobox0.Size = new System.Drawing.Size(this.w_combowidth, 20);
			this.webCombobox0.TabIndex = 1;
			this.webCombobox0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.webCombobox0_KeyPress);
			// 
			// tabPage4
			// 
			this.tabPage4.AutoScroll = true;
			this.tabPage4.Controls.Add(this.richTextBox1);
			this.tabPage4.Location = new System.Drawing.Point(4, 21);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new System.Drawing.Size(this.tabControl1.Size.Width - 8, this.tabControl1.Size.Height - 25);
			this.tabPage4.TabIndex = 3;
			this.tabPage4.ToolTipText = org_lang == 0 ? "テキスト表示画面" : "Text View Window";
			this.tabPage4.Text = org_lang == 0 ? "テキスト" : "Text";
			this.tabPage4.UseVisualStyleBackColor = true;
			// 
			// richTextBox1
			// 
			this.richTextBox1.ContextMenuStrip = this.contextMenuStrip3;
			this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.richTextBox1.Location = new System.Drawing.Point(0, 0);
			this.richTextBox1.AcceptsTab = true;
			this.richTextBox1.AllowDrop = true;
			this.richTextBox1.EnableAutoDragDrop = true;
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.TabIndex = 0;
			this.richTextBox1.DetectUrls = true;
			this.richTextBox1.WordWrap = true;
			// 
			// contextMenuStrip3
			// 
			this.contextMenuStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.元に戻すUToolStripMenuItem3,
			this.やり直しRToolStripMenuItem3,
			this.toolStripSeparator28,
			this.切取TToolStripMenuItem3,
			this.コピーCToolStripMenuItem3,
			this.貼付PToolStripMenuItem3,
			this.削除DToolStripMenuItem3,
			this.toolStripSeparator29,
			this.すべて選択AToolStripMenuItem3,
			this.toolStripSeparator30,
			this.プロパティPToolStripMenuItem3});
			this.contextMenuStrip3.Name = "contextMenuStrip3";
			this.contextMenuStrip3.ShowImageMargin = false;
			this.contextMenuStrip3.Size = new System.Drawing.Size(115, 170);
			// 
			// 元に戻すUToolStripMenuItem3
			// 
			this.元に戻すUToolStripMenuItem3.Name = "元に戻すUToolStripMenuItem3";
			this.元に戻すUToolStripMenuItem3.Size = new System.Drawing.Size(114, 22);
			this.元に戻すUToolStripMenuItem3.Text = org_lang == 0 ? "元に戻す(&U)" : "&Undo";
			this.元に戻すUToolStripMenuItem3.Click += new System.EventHandler(this.元に戻すUToolStripMenuItem_Click);
			// 
			// やり直しRToolStripMenuItem3
			// 
			this.やり直しRToolStripMenuItem3.Name = "やり直しRToolStripMenuItem3";
			this.やり直しRToolStripMenuItem3.Size = new System.Drawing.Size(114, 22);
			this.やり直しRToolStripMenuItem3.Text = org_lang == 0 ? "やり直し(&R)" : "&Redo";
			this.やり直しRToolStripMenuItem3.Click += new System.EventHandler(this.やり直しRToolStripMenuItem_Click);
			// 
			// toolStripSeparator28
			// 
			this.toolStripSeparator28.Name = "toolStripSeparator28";
			this.toolStripSeparator28.Size = new System.Drawing.Size(111, 6);
			// 
			// 切取TToolStripMenuItem3
			// 
			this.切取TToolStripMenuItem3.Name = "切取TToolStripMenuItem3";
			this.切取TToolStripMenuItem3.Size = new System.Drawing.Size(114, 22);
			this.切取TToolStripMenuItem3.Text = org_lang == 0 ? "切り取り(&T)" : "Cu&t";
			this.切取TToolStripMenuItem3.Click += new System.EventHandler(this.切取TToolStripMenuItem_Click);
			// 
			// コピーCToolStripMenuItem3
			// 
			this.コピーCToolStripMenuItem3.Name = "コピーCToolStripMenuItem3";
			this.コピーCToolStripMenuItem3.Size = new System.Drawing.Size(114, 22);
			this.コピーCToolStripMenuItem3.Text = org_lang == 0 ? "コピー(&C)" : "&Copy";
			this.コピーCToolStripMenuItem3.Click += new System.EventHandler(this.コピーCToolStripMenuItem_Click);
			// 
			// 貼付PToolStripMenuItem3
			// 
			this.貼付PToolStripMenuItem3.Name = "貼付PToolStripMenuItem3";
			this.貼付PToolStripMenuItem3.Size = new System.Drawing.Size(114, 22);
			this.貼付PToolStripMenuItem3.Text = org_lang == 0 ? "貼り付け(&P)" : "&Paste";
			this.貼付PToolStripMenuItem3.Click += new System.EventHandler(this.貼付PToolStripMenuItem_Click);
			// 
			// 削除DToolStripMenuItem3
			// 
			this.削除DToolStripMenuItem3.Name = "削除DToolStripMenuItem3";
			this.削除DToolStripMenuItem3.Size = new System.Drawing.Size(114, 22);
			this.削除DToolStripMenuItem3.Text = org_lang == 0 ? "削除(&D)" : "&Delete";
			this.削除DToolStripMenuItem3.Click += new System.EventHandler(this.削除DToolStripMenuItem_Click);
			// 
			// toolStripSeparator29
			// 
			this.toolStripSeparator29.Name = "toolStripSeparator29";
			this.toolStripSeparator29.Size = new System.Drawing.Size(111, 6);
			// 
			// すべて選択AToolStripMenuItem3
			// 
			this.すべて選択AToolStripMenuItem3.Name = "すべて選択AToolStripMenuItem3";
			this.すべて選択AToolStripMenuItem3.Size = new System.Drawing.Size(114, 22);
			this.すべて選択AToolStripMenuItem3.Text = org_lang == 0 ? "すべて選択(&A)" : "Select &All";
			this.すべて選択AToolStripMenuItem3.Click += new System.EventHandler(this.すべて選択AToolStripMenuItem_Click);
			// 
			// toolStripSeparator30
			// 
			this.toolStripSeparator30.Name = "toolStripSeparator30";
			this.toolStripSeparator30.Size = new System.Drawing.Size(111, 6);
			// 
			// プロパティPToolStripMenuItem3
			// 
			this.プロパティPToolStripMenuItem3.Name = "プロパティPToolStripMenuItem3";
			this.プロパティPToolStripMenuItem3.Size = new System.Drawing.Size(114, 22);
			this.プロパティPToolStripMenuItem3.Click += new System.EventHandler(this.プロパティPToolStripMenuItem_Click);
			// 
			// 背景KToolStripMenuItem3
			// 
			this.背景KToolStripMenuItem3.Name = "背景KToolStripMenuItem3";
			this.背景KToolStripMenuItem3.Size = new System.Drawing.Size(114, 22);
			this.背景KToolStripMenuItem3.Text = org_lang == 0 ? "背景(&K)" : "Bac&kground Image";
			this.背景KToolStripMenuItem3.Click += new System.EventHandler(this.背景KToolStripMenuItem_Click);
			// 
			// 相関図の色IToolStripMenuItem3
			// 
			this.相関図の色IToolStripMenuItem3.Name = "相関図の色IToolStripMenuItem3";
			this.相関図の色IToolStripMenuItem3.Size = new System.Drawing.Size(114, 22);
			this.相関図の色IToolStripMenuItem3.Text = org_lang == 0 ? "アイテムの色変更(&I)" : "Change &Items Color";
			this.相関図の色IToolStripMenuItem3.Click += new System.EventHandler(this.相関図の色IToolStripMenuItem3_Click);
			// 
			// tabPage5
			// 
			this.tabPage5.AutoScroll = true;
			this.tabPage5.Controls.Add(this.vScrollBar1);
			this.tabPage5.Controls.Add(this.hScrollBar1);
			this.tabPage5.Controls.Add(this.pictureBox1);
			this.tabPage5.Location = new System.Drawing.Point(4, 21);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Size = new System.Drawing.Size(this.tabControl1.Size.Width - 8, this.tabControl1.Size.Height - 25);
			this.tabPage5.TabIndex = 4;
			this.tabPage5.ToolTipText = org_lang == 0 ? "画像表示画面" : "Image View Window";
			this.tabPage5.Text = org_lang == 0 ? "画像" : "Image";
			this.tabPage5.UseVisualStyleBackColor = true;
			// 
			// pictureBox1
			// 
			this.pictureBox1.ContextMenuStrip = this.contextMenuStrip3;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Size = new System.Drawing.Size(this.tabPage5.Size.Width, this.tabPage5.Size.Height);
			this.pictureBox1.AllowDrop = true;
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabIndex = 0;
			// 
			// hScrollBar1
			// 
			this.hScrollBar1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.hScrollBar1.Location = new System.Drawing.Point(1, this.tabPage5.Size.Height - 17);
			this.hScrollBar1.Name = "hScrollBar1";
			this.hScrollBar1.Minimum = 0;
			this.hScrollBar1.Visible = false;
			this.hScrollBar1.TabIndex = 2;
			this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
			// 
			// vScrollBar1
			// 
			this.vScrollBar1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.vScrollBar1.Location = new System.Drawing.Point(this.tabPage5.Size.Width - 17, 1);
			this.vScrollBar1.Name = "vScrollBar1";
			this.vScrollBar1.Minimum = 0;
			this.vScrollBar1.Visible = false;
			this.vScrollBar1.TabIndex = 3;
			this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
			// 
			// tabPage6
			// 
			this.tabPage6.AutoScroll = true;
			this.tabPage6.Controls.Add(this.webBrowser1);
			this.tabPage6.Location = new System.Drawing.Point(4, 21);
			this.tabPage6.Name = "tabPage6";
			this.tabPage6.Size = new System.Drawing.Size(this.tabControl1.Size.Width - 8, this.tabControl1.Size.Height - 25);
			this.tabPage6.TabIndex = 5;
			this.tabPage6.ToolTipText = org_lang == 0 ? "NMZ検索結果表示画面" : "NMZ Search Results View Window";
			this.tabPage6.Text = org_lang == 0 ? "検索結果" : "Hit List";
			this.tabPage6.UseVisualStyleBackColor = true;
			// 
			// webBrowser1
			// 
			this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser1.Location = new System.Drawing.Point(0, 0);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.TabIndex = 0;
			this.webBrowser1.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser1.webBrowser1_Navigating);
			this.webBrowser1.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.webBrowser1.webBrowser1_Navigated);
			// 
			// tabPage7
			// 
			this.tabPage7.AutoScroll = true;
			this.tabPage7.Controls.Add(this.listView2);
			this.tabPage7.Location = new System.Drawing.Point(4, 21);
			this.tabPage7.Name = "tabPage7";
			this.tabPage7.Size = new System.Drawing.Size(this.tabControl1.Size.Width - 8, this.tabControl1.Size.Height - 25);
			this.tabPage7.TabIndex = 6;
			this.tabPage7.ToolTipText = org_lang == 0 ? "検索語表示画面" : "Surveyed Keywords View Window";
			this.tabPage7.Text = org_lang == 0 ? "検索語" : "Survyd Kwd";
			this.tabPage7.UseVisualStyleBackColor = true;
			// 
			// listView2
			// 
			this.listView2.ContextMenuStrip = this.contextMenuStrip4;
			this.listView2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView2.LabelEdit = true;
			this.listView2.Name = "listView2";
			this.listView2.Sorting = System.Windows.Forms.SortOrder.None;
			this.listView2.TabIndex = 0;
			this.listView2.UseCompatibleStateImageBehavior = false;
			// 
			// contextMenuStrip4
			// 
			this.contextMenuStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.元に戻すUToolStripMenuItem4,
			this.toolStripSeparator31,
			this.変更MToolStripMenuItem4,
			this.コピーCToolStripMenuItem4,
			this.toolStripSeparator32,
			this.行切取TToolStripMenuItem4,
			this.行貼付PToolStripMenuItem4,
			this.行削除DToolStripMenuItem4,
			this.行挿入IToolStripMenuItem4,
			this.toolStripSeparator33,
			this.すべて選択AToolStripMenuItem4,
			this.toolStripSeparator34,
			this.相関図表示GToolStripMenuItem4,
			this.toolStripSeparator35,
			this.プロパティPToolStripMenuItem4,
			this.背景KToolStripMenuItem4});
			this.contextMenuStrip4.Name = "contextMenuStrip4";
			this.contextMenuStrip4.ShowImageMargin = false;
			this.contextMenuStrip4.Size = new System.Drawing.Size(125, 198);
			// 
			// 元に戻すUToolStripMenuItem4
			// 
			this.元に戻すUToolStripMenuItem4.Name = "元に戻すUToolStripMenuItem4";
			this.元に戻すUToolStripMenuItem4.Size = new System.Drawing.Size(124, 22);
			this.元に戻すUToolStripMenuItem4.Text = org_lang == 0 ? "元に戻す(&U)" : "&Undo";
			this.元に戻すUToolStripMenuItem4.Click += new System.EventHandler(this.元に戻すUToolStripMenuItem4_Click);
			// 
			// toolStripSeparator31
			// 
			this.toolStripSeparator31.Name = "toolStripSeparator31";
			this.toolStripSeparator31.Size = new System.Drawing.Size(121, 6);
			// 
			// 変更MToolStripMenuItem4
			// 
			this.変更MToolStripMenuItem4.Name = "変更MToolStripMenuItem4";
			this.変更MToolStripMenuItem4.Size = new System.Drawing.Size(124, 22);
			this.変更MToolStripMenuItem4.Text = org_lang == 0 ? "変更(&M)" : "&Modify";
			this.変更MToolStripMenuItem4.Click += new System.EventHandler(this.変更MToolStripMenuItem4_Click);
			// 
			// コピーCToolStripMenuItem4
			// 
			this.コピーCToolStripMenuItem4.Name = "コピーCToolStripMenuItem4";
			this.コピーCToolStripMenuItem4.Size = new System.Drawing.Size(124, 22);
			this.コピーCToolStripMenuItem4.Text = org_lang == 0 ? "コピー(&C)" : "&Copy";
			this.コピーCToolStripMenuItem4.Click += new System.EventHandler(this.コピーCToolStripMenuItem4_Click);
			// 
			// toolStripSeparator32
			// 
			this.toolStripSeparator32.Name = "toolStripSeparator32";
			this.toolStripSeparator32.Size = new System.Drawing.Size(121, 6);
			// 
			// 行切取TToolStripMenuItem4
			// 
			this.行切取TToolStripMenuItem4.Name = "行切取TToolStripMenuItem4";
			this.行切取TToolStripMenuItem4.Size = new System.Drawing.Size(124, 22);
			this.行切取TToolStripMenuItem4.Text = org_lang == 0 ? "キーワード切り取り(&T)" : "Cu&t Keyword(s)";
			this.行切取TToolStripMenuItem4.Click += new System.EventHandler(this.行切取TToolStripMenuItem_Click);
			// 
			// 行貼付PToolStripMenuItem4
			// 
			this.行貼付PToolStripMenuItem4.Name = "行貼付PToolStripMenuItem4";
			this.行貼付PToolStripMenuItem4.Size = new System.Drawing.Size(124, 22);
			this.行貼付PToolStripMenuItem4.Text = org_lang == 0 ? "キーワード貼り付け(&P)" : "&Paste Keyword(s)";
			this.行貼付PToolStripMenuItem4.Click += new System.EventHandler(this.行貼付PToolStripMenuItem_Click);
			// 
			// 行削除DToolStripMenuItem4
			// 
			this.行削除DToolStripMenuItem4.Name = "行削除DToolStripMenuItem4";
			this.行削除DToolStripMenuItem4.Size = new System.Drawing.Size(124, 22);
			this.行削除DToolStripMenuItem4.Text = org_lang == 0 ? "キーワード削除(&D)" : "&Delete Keyword(s)";
			this.行削除DToolStripMenuItem4.Click += new System.EventHandler(this.行削除DToolStripMenuItem_Click);
			// 
			// 行挿入IToolStripMenuItem4
			// 
			this.行挿入IToolStripMenuItem4.Name = "行挿入IToolStripMenuItem4";
			this.行挿入IToolStripMenuItem4.Size = new System.Drawing.Size(124, 22);
			this.行挿入IToolStripMenuItem4.Text = org_lang == 0 ? "空キーワード挿入(&I)" : "&Insert Empty Keyword";
			this.行挿入IToolStripMenuItem4.Click += new System.EventHandler(this.行挿入IToolStripMenuItem_Click);
			// 
			// toolStripSeparator33
			// 
			this.toolStripSeparator33.Name = "toolStripSeparator33";
			this.toolStripSeparator33.Size = new System.Drawing.Size(121, 6);
			// 
			// すべて選択AToolStripMenuItem4
			// 
			this.すべて選択AToolStripMenuItem4.Name = "すべて選択AToolStripMenuItem4";
			this.すべて選択AToolStripMenuItem4.Size = new System.Drawing.Size(124, 22);
			this.すべて選択AToolStripMenuItem4.Text = org_lang == 0 ? "すべて選択(&A)" : "Select &All";
			this.すべて選択AToolStripMenuItem4.Click += new System.EventHandler(this.すべて選択AToolStripMenuItem4_Click);
			// 
			// toolStripSeparator34
			// 
			this.toolStripSeparator34.Name = "toolStripSeparator34";
			this.toolStripSeparator34.Size = new System.Drawing.Size(121, 6);
			// 
			// 相関図表示GToolStripMenuItem4
			// 
			this.相関図表示GToolStripMenuItem4.Name = "相関図表示GToolStripMenuItem4";
			this.相関図表示GToolStripMenuItem4.Size = new System.Drawing.Size(124, 22);
			this.相関図表示GToolStripMenuItem4.Text = org_lang == 0 ? "相関図表示(&G)" : "&Get Correlations";
			this.相関図表示GToolStripMenuItem4.Click += new System.EventHandler(this.相関図表示GToolStripMenuItem4_Click);
			// 
			// toolStripSeparator35
			// 
			this.toolStripSeparator35.Name = "toolStripSeparator35";
			this.toolStripSeparator35.Size = new System.Drawing.Size(121, 6);
			// 
			// プロパティPToolStripMenuItem4
			// 
			this.プロパティPToolStripMenuItem4.Name = "プロパティPToolStripMenuItem4";
			this.プロパティPToolStripMenuItem4.Size = new System.Drawing.Size(124, 22);
			this.プロパティPToolStripMenuItem4.Click += new System.EventHandler(this.プロパティPToolStripMenuItem_Click);
			// 
			// 背景KToolStripMenuItem4
			// 
			this.背景KToolStripMenuItem4.Name = "背景KToolStripMenuItem4";
			this.背景KToolStripMenuItem4.Size = new System.Drawing.Size(120, 22);
			this.背景KToolStripMenuItem4.Text = org_lang == 0 ? "背景(&K)" : "Bac&kground Image";
			this.背景KToolStripMenuItem4.Click += new System.EventHandler(this.背景KToolStripMenuItem_Click);
			// 
			// tabPage8
			// 
			this.tabPage8.AutoScroll = true;
			this.tabPage8.Controls.Add(this.listView3);
			this.tabPage8.Location = new System.Drawing.Point(4, 21);
			this.tabPage8.Name = "tabPage8";
			this.tabPage8.Size = new System.Drawing.Size(this.tabControl1.Size.Width - 8, this.tabControl1.Size.Height - 25);
			this.tabPage8.TabIndex = 7;
			this.tabPage8.ToolTipText = org_lang == 0 ? "関連語表示画面" : "Related Keywords View Window";
			this.tabPage8.Text = org_lang == 0 ? "関連語" : "Related Kwd";
			this.tabPage8.UseVisualStyleBackColor = true;
			// 
			// listView3
			// 
			this.listView3.ContextMenuStrip = this.contextMenuStrip4;
			this.listView3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView3.LabelEdit = true;
			this.listView3.Name = "listView3";
			this.listView3.Sorting = System.Windows.Forms.SortOrder.None;
			this.listView3.TabIndex = 0;
			this.listView3.UseCompatibleStateImageBehavior = false;
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
			// 
			// toolStripStatusLabel2
			// 
			this.toolStripStatusLabel2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripStatusLabel2.Margin = new System.Windows.Forms.Padding(0, 3, 50, 2);
			this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
			this.toolStripStatusLabel2.Size = new System.Drawing.Size(0, 17);
			// 
			// toolStripStatusLabel3
			// 
			this.toolStripStatusLabel3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
			this.toolStripStatusLabel3.Size = new System.Drawing.Size(0, 17);
			// 
			// toolStripStatusLabel4
			// 
			this.toolStripStatusLabel4.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
			this.toolStripStatusLabel4.Size = new System.Drawing.Size(0, 17);
			// 
			// toolStripProgressBar1
			// 
			this.toolStripProgressBar1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripProgressBar1.Minimum = 0;
			this.toolStripProgressBar1.Maximum = 10;
			this.toolStripProgressBar1.Value = 0;
			this.toolStripProgressBar1.Step = 1;
			this.toolStripProgressBar1.Name = "toolStripProgressBar1";
			this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 16);
			// 
			// timer1
			// 
			this.timer1.Interval = 1000;
			this.timer1.Enabled = this.dateTimeMode > 0 ? true : false;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// timer2
			// 
			this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
			// 
			// timer3
			// 
			this.timer3.Tick += new System.EventHandler(this.timer3_Tick);
			// 
			// watcher
			// 
			this.watcher.SynchronizingObject = this;
			// 
			// printDocument1
			// 
			this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
			this.printDocument1.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument1_BeginPrint);
			// 
			// frameform
			// 
			this.AutoSize = true;
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.toolStripPanel1);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			System.Drawing.Size frameSize = new System.Drawing.Size(framewidth, frameheight);
			this.Size = frameSize;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			if (framemode == 0)
				this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			else if (framemode == 1)
			{
				this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
				this.Location = new System.Drawing.Point(this.startposx, this.startposy);
			}
			this.Name = "Form1";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			this.Resize += new System.EventHandler(this.Form1_Resize);
			this.toolStripPanel1.ResumeLayout(false);
			this.toolStripPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.watcher)).EndInit();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.toolStrip2.ResumeLayout(false);
			this.toolStrip2.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.contextMenuStrip1.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.contextMenuStrip2.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage4.ResumeLayout(false);
			this.contextMenuStrip3.ResumeLayout(false);
			this.tabPage5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.tabPage6.ResumeLayout(false);
			this.tabPage7.ResumeLayout(false);
			this.contextMenuStrip4.ResumeLayout(false);
			this.tabPage8.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
			// ResumeLayout above scales the form to the host's font; a saved size (framemode 1) is
			// already in scaled pixels, so it is set again here or it would grow at every start.
			if (framemode == 1)
				this.Size = frameSize;
		}
  }
}
