/*
 * Shows dropped, pasted or loaded pictures together with a keyword correlation network on one
 * scrollable surface. The user can select, drag, zoom, delete, undo and export them. Every item
 * lives in displayList, network circles first and pictures after them, and is drawn into the
 * off-screen bitmap m_canvas, whose world-coordinate extent is canvasRect; Paint copies that
 * bitmap shifted by the parent form's scroll bars. A network comes from search counts
 * (MakeNetwork, on a worker thread that returns through Invoke), from random demo values, or from
 * a saved text file; each path fills the pair arrays and per-group maxima, then runs
 * SetNetworkColors, SetNetworkItems, SetDisplayList and DrawNetwork in that order. GetNetwork
 * turns the pair arrays into the link map m_map, which drawing, hiding and hit-testing all read,
 * and stacks of saved labels, positions, key counts and values let deletes and hides be undone.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;

namespace CatchFileII
{
	/// <summary>
	/// クラス"Canvas"は、描画を管理する。
	/// </summary>

	public class Canvas : System.Windows.Forms.PictureBox
	{
		/// <summary>
		/// Cast to Form1 at every use, so the form passed to the constructor must be a Form1; its
		/// scroll bars, tab page, menu items and delegates are driven directly from here.
		/// </summary>
		private System.Windows.Forms.Form myForm;		// 親ウィンドウ（自Canvasが表示されるウィンドウ）
		/// <summary>
		/// Sized to canvasRect and rebuilt whenever that extent changes; it is null while nothing
		/// is shown, which makes Paint return at once.
		/// </summary>
		private System.Drawing.Bitmap m_canvas;			// キャンパスの プロパティ
		/// <summary>
		/// World-coordinate bounds of everything drawn; X or Y may be negative when an item lies
		/// left of or above the origin, and every draw subtracts Location to land inside m_canvas.
		/// </summary>
		private System.Drawing.Rectangle canvasRect;	// キャンパスの範囲

		private DragShape m_draggedShape = null;		// ドラッグされている描画対象
		private Point m_dragStartPos;					// ドラッグ開始位置
		private Point m_dragEndPos;						// ドラッグ終了位置
		/// <summary>
		/// A drag sets the new position to this value plus the pointer's offset from
		/// m_dragStartPos, so the grab point inside the item stays under the cursor.
		/// </summary>
		private Point m_shapeStartPos;					// ドラッグ開始時の描画対象位置

		/// <summary>
		/// Network items occupy indices 0 to networknum-1 and pictures follow them, so a test of
		/// index &lt; networknum separates the two kinds throughout the class; m_pts and imageLabel
		/// share those first indices.
		/// </summary>
		private List<DragShape> displayList;			// 描画対象を保持
		private List<string> imageLabel;				// 描画対象ラベルを保持
		/// <summary>
		/// Used as a stack with one entry per delete: an empty string marks a picture or a
		/// delete-all, a label marks a network item, and UndoImage pops it last.
		/// </summary>
		private List<string> delImageLabel;				// 消去された描画対象ラベルを保持
		private List<string> unfocusLabel;				// non-focusアイテムラベルを保持
		private List<DragShape> delImageList;			// 消去された描画対象を保持
		private List<DragShape> unfocusList;			// non-focusアイテムを保持
		/// <summary>
		/// Stack of displayList slots kept parallel to delImageList, so UndoImage reinserts each
		/// shape at the index it came from.
		/// </summary>
		private List<int> delitem;						// 消去されたアイテム番号のリスト
		private List<int> unfocusitem;					// non-focusアイテム番号のリスト
		/// <summary>
		/// This and org_keycount form a stack: each delete or hide in ReDrawNetwork pushes the
		/// current key counts, and the matching restore pops them.
		/// </summary>
		private List<List<int>> org_keynum;				// 元のキーワード毎の項目数
		private List<int> org_keycount;					// 元のキーワード数
		/// <summary>
		/// Stack of positions of network items deleted in Rearrange mode; UndoImage pops them, and
		/// GetCanvasSize shifts them whenever the network is shifted.
		/// </summary>
		private List<Point> delpt;						// 消去されたポイントのリスト
		private Point[] m_pts;							// ネットワーク描画項目の描画座標

		/// <summary>
		/// Positions of the selected item in move order; movecount indexes the entry currently
		/// shown, so back and forward step through this list.
		/// </summary>
		private List<Point> movetrace;					// 項目Undo移動指示に使用する項目位置のリスト
		/// <summary>
		/// Each delete pushes the values of the removed pairs in pair order, and a restore pops the
		/// last list and reads it back in that same order.
		/// </summary>
		private List<List<float>> delrelate;			// ネットワークから消去された項目の相関性
		private List<List<float>> delrelatenormal;		// 規格化された相関性
		private List<List<float>> unfocusrelate;		// non-focus項目の相関性
		private List<List<float>> unfocusrelatenormal;	// 規格化された相関性

		private int[] m_keynum;						// 各キーワードの項目数
		/// <summary>
		/// Indices of the items just deleted or hidden; ReDrawNetwork reads it to decide which
		/// pairs to drop or refill.
		/// </summary>
		private int[] hideitem;						// アイテム番号の配列
		/// <summary>
		/// Lists are symmetric: a key's list holds both earlier items that already listed it and
		/// later items whose correlation passes the threshold.
		/// </summary>
		private SortedList<int, List<int>> m_map;	// キーをm_ptsのインデックス、値を相関するm_ptsのインデックスのリストとする
		private int nw_xmin = 0;						// ネットワーク項目座標範囲の最小のX値
		private int nw_xmax = 0;						// ネットワーク項目座標範囲の最大のX値
		private int nw_ymin = 0;						// ネットワーク項目座標範囲の最小のY値
		private int nw_ymax = 0;						// ネットワーク項目座標範囲の最大のY値

		private int m_width;							// 描画対象の幅サイズ
		private int m_height;							// 描画対象の高さサイズ
		private float x_imagescale;						// 描画対象Xの倍率
		private float y_imagescale;						// 描画対象Yの倍率
		private string imagefile;						// キーとして使用するファイルのフルパス
		private string lastFile;						// 一時ファイル保存の際使用するファイルのフルパス
		private Image m_image = null;					// 描画対象を保持
		private Bitmap[] m_btm;							// 描画対象
		private Color[] m_color;						// 描画対象の色設定情報
		private Color[] org_color;						// 描画対象のオリジナルの色設定情報

		private Font canvasFont;						// 描画対象文字のフォント
		private SolidBrush canvasBrush;					// アイテム文字色のブラシ
		/// <summary>
		/// Three percentages of a group pair's maximum: below range[0] a pair draws no line, and
		/// range[1] and range[2] raise the line width to 3 and then 5 pixels.
		/// </summary>
		private int[] range;							// 相関図の描画項目選択用
		private int m_mode;								// 相関モード選択用 (0:相関コール数, 1:規格化相関比)
		private int m_focus;							// 注目度モード選択用 (0:non-focus, 1:hide)
		private int m_arrange;							// 表示整理モード選択用 (0:DisPlay, 1:Rearrange)
		private Point cenpos;							// ネットワークの中心座標位置
		private int xminindex;							// nw_xminとなったm_ptsのインデックスの値
		private int xmaxindex;							// nw_xmaxとなったm_ptsのインデックスの値
		private int yminindex;							// nw_yminとなったm_ptsのインデックスの値
		private int ymaxindex;							// nw_ymaxとなったm_ptsのインデックスの値
		private int keycount;							// キーワード数
		private int relatenum;							// 表示される相関項目の数
		private int maxnum;								// キーワード項目の組み合わせ数
		private int m_itemnum;							// 指定された項目番号 (-1=None)
		private int orgitem;								// 前回選択された項目番号
		private int zoomitem;							// ズームをかけることが決定された項目番号
		private int networknum;							// ネットワークの項目数
		/// <summary>
		/// One entry per item pair, ordered by first item, then by later key group, then by item
		/// within it; a single key uses the upper triangle of pairs, and GetRelateNum gives the
		/// length.
		/// </summary>
		private int[] m_relate;							// ネットワークの相関データ
		private float[] m_relatenormal;					// 規格化されたネットワークの相関データ
		/// <summary>
		/// Indexed by key-group pair in the order (0,1),(0,2)...(1,2)...; a single key has one slot
		/// covering all its pairs.
		/// </summary>
		private int[] m_max;							// キーワード項目の組み合わせ毎の
														// ネットワークの相関データの最大値
		private float[] m_maxnormal;					// 規格化されたキーワード項目の組み合わせ毎の
														// ネットワークの相関データの最大値
		private int changeitem;							// 色を変えるアイテム (0:相互, 1:キーワード1, 2:キーワード2 ...)
		private int movecount;							// マウス/キーでの項目移動回数
		private bool m_mousedwn;						// マウスが左ボタンで押されているときON
		private bool m_selectall;						// すべての画像を選択する
		/// <summary>
		/// False only after a network has been built and not yet exported; SaveNetwork asks before
		/// any operation discards it.
		/// </summary>
		private bool m_savenetwork;						// 保存済みはTrue.
		private bool undrawtext;						// アイテム文字を描かない
		private bool delall;							// すべてのアイテムを消去
		private bool is_relate;							// 相関コール数値による相関図表示
		private bool is_relatenormal;					// 規格化した値による相関図表示
		/// <summary>
		/// When true, the next DrawNetwork or ToggleFocus rebuilds m_map; GetNetwork sets it back
		/// to false.
		/// </summary>
		private bool rangechange;						// 相関項目の表示項目の変更

		/// <summary>
		/// Invoked through this control so FollowMakeNetwork runs on the control's thread after the
		/// worker in MakeNetwork has finished its searches.
		/// </summary>
		private delegate void EndMakeNetworkDelegate();
		private EndMakeNetworkDelegate endMakeNetworkDelegate;

		private delegate void SetCanvasMenuDelegate(int num);
		private SetCanvasMenuDelegate setCanvasMenuDelegate;

		// Constructor
		public Canvas(System.Windows.Forms.Form form)
		{
			// Starts marked as saved with both correlation modes available, so an empty canvas
			// never prompts for export.
			myForm = form;
			m_savenetwork = is_relate = is_relatenormal = rangechange = true;
			m_selectall = delall = m_mousedwn = undrawtext = false;
			networknum = relatenum = nw_xmin = nw_xmax = nw_ymin = nw_ymax =
			xminindex = xmaxindex = yminindex = ymaxindex = m_itemnum = zoomitem = movecount = 0;
			// -1 differs from any index, so the first click on any item always starts a fresh move
			// history.
			orgitem = -1;
			#region 相関図Menu Items
			// Settings are copied from the form's statics; ResetCorrelation later compares the
			// statics with these copies to see what changed.
			m_mode = Form1.correlmode;
			m_focus = Form1.correlfocus;
			m_arrange = Form1.correlarrange;
			range = new int[3];
			for(int i=0; i<3; i++) range[i] = Form1.correlRange[i];
			#endregion // 相関図Menu Items
			canvasRect = Rectangle.Empty;
			imagefile = lastFile = string.Empty;
			m_image = null;
			m_draggedShape = null;
			m_canvas = null;
			// Length-one placeholders let ClearShapes call Array.Clear and other code read Length
			// before any network exists.
			m_keynum = new int[1];
			hideitem = new int[1];
			m_relate = new int[1];
			m_max = new int[1];
			m_relatenormal = new float[1];
			m_maxnormal = new float[1];
			org_keycount = new List<int>();
			delitem = new List<int>();
			unfocusitem = new List<int>();
			delpt = new List<Point>();
			movetrace = new List<Point>();
			displayList = new List<DragShape>();
			imageLabel = new List<string>();
			delImageLabel = new List<string>();
			delImageList = new List<DragShape>();
			unfocusLabel = new List<string>();
			unfocusList = new List<DragShape>();

			org_keynum = new List<List<int>>();
			delrelate = new List<List<float>>();
			delrelatenormal = new List<List<float>>();
			unfocusrelate = new List<List<float>>();
			unfocusrelatenormal = new List<List<float>>();

			// 相関図のキーワード項目番号と、相関する項目番号のリストを記録する。
			m_map = new SortedList<int, List<int>>();

			this.Paint += new PaintEventHandler(pictureBox1_Paint);
			this.KeyDown += new KeyEventHandler(pictureBox1_KeyDown);
			this.KeyUp += new KeyEventHandler(pictureBox1_KeyUp);

			this.MouseDown += new MouseEventHandler(pictureBox1_MouseDown);
			this.MouseUp += new MouseEventHandler(pictureBox1_MouseUp);
			this.MouseMove += new MouseEventHandler(pictureBox1_MouseMove);
			this.MouseWheel += new MouseEventHandler(pictureBox1_MouseWheel);

			this.DragEnter +=new System.Windows.Forms.DragEventHandler(pictureBox1_DragEnter);
			this.DragDrop +=new System.Windows.Forms.DragEventHandler(pictureBox1_DragDrop);	// ドロップ時に起動

			// Created here so code running off the control's thread can Invoke them later.
			setCanvasMenuDelegate = new SetCanvasMenuDelegate(SetCanvasMenuItems);
			endMakeNetworkDelegate = new EndMakeNetworkDelegate(FollowMakeNetwork);

			// Allocates org_color with four slots before the first SetOrgColors call, which copies
			// into it.
			SetItemColors();
			ChangeCanvasFont();
		}
		#region 描画
		private void pictureBox1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if(m_canvas == null) return;
			Form1 form1 = (Form1)myForm;

			// Copies m_canvas to canvasRect's world position minus the scroll offset; e.g.
			// canvasRect at X -50 with the horizontal bar at its minimum of -50 draws at X 0.
			e.Graphics.DrawImage(m_canvas,
			                     new Rectangle(Point.Subtract(canvasRect.Location, new Size(form1.hScrollBar1.Value, form1.vScrollBar1.Value)), canvasRect.Size),
			                     new Rectangle(Point.Empty, canvasRect.Size), GraphicsUnit.Pixel);
			// The form's edit menu is refreshed on every repaint.
			form1.SetMenuEditItems(form1.tabPage5);
		}
		#endregion

		#region キー操作Events
		private void pictureBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			Form1 form1 = (Form1)myForm;

			// Ctrl with an arrow moves the selected item by two pixels; Alt with an arrow scrolls;
			// arrows with other modifiers do nothing.
			if(e.KeyCode.Equals(Keys.Right) ||
			   e.KeyCode.Equals(Keys.Left) ||
			   e.KeyCode.Equals(Keys.Up) ||
			   e.KeyCode.Equals(Keys.Down)) {
				if(e.Modifiers == System.Windows.Forms.Keys.Control){
					int direction;		// 0:右, 1:左, 2:上, 3:下
					if(e.KeyCode.Equals(Keys.Right)) direction = 0;
					else if(e.KeyCode.Equals(Keys.Left)) direction = 1;
					else if(e.KeyCode.Equals(Keys.Up)) direction = 2;
					else direction = 3;
					OnKeyDown(direction);
				}
				else if(e.Modifiers == System.Windows.Forms.Keys.Alt) {
					if(form1.hScrollBar1.Visible) {
						if(e.KeyCode.Equals(Keys.Right)) {
							// Clamps at Maximum; e.g. Maximum 100, SmallChange 5 and Value 97 go
							// to 100 instead of 102, which the scroll bar would reject as out of
							// range.
							if(form1.hScrollBar1.Value <= form1.hScrollBar1.Maximum - form1.hScrollBar1.SmallChange) form1.hScrollBar1.Value += form1.hScrollBar1.SmallChange;
							else form1.hScrollBar1.Value = form1.hScrollBar1.Maximum;
						}
						else if(e.KeyCode.Equals(Keys.Left)) {
							if(form1.hScrollBar1.Value >= form1.hScrollBar1.SmallChange) form1.hScrollBar1.Value -= form1.hScrollBar1.SmallChange;
							else form1.hScrollBar1.Value = 0;
						}
					}
					if(form1.vScrollBar1.Visible) {
						if(e.KeyCode.Equals(Keys.Up)) {
							if(form1.vScrollBar1.Value >= form1.vScrollBar1.SmallChange) form1.vScrollBar1.Value -= form1.vScrollBar1.SmallChange;
							else form1.vScrollBar1.Value = 0;
						}
						else if(e.KeyCode.Equals(Keys.Down)) {
							if(form1.vScrollBar1.Value <= form1.vScrollBar1.Maximum - form1.vScrollBar1.SmallChange) form1.vScrollBar1.Value += form1.vScrollBar1.SmallChange;
							else form1.vScrollBar1.Value = form1.vScrollBar1.Maximum;
						}
					}
					Invalidate();
				}
			}
			else if(e.KeyCode.Equals(Keys.Home) ||
			        e.KeyCode.Equals(Keys.End) ||
			        e.KeyCode.Equals(Keys.Prior) ||
			        e.KeyCode.Equals(Keys.Next)) {
				// Home and End move both visible bars to their ends; Page Up and Page Down move
				// only the vertical bar.
				if(e.KeyCode.Equals(Keys.Home)) {
					if(form1.vScrollBar1.Visible) form1.vScrollBar1.Value = 0;
					if(form1.hScrollBar1.Visible) form1.hScrollBar1.Value = 0;
				}
				else if(e.KeyCode.Equals(Keys.End)) {
					if(form1.vScrollBar1.Visible) form1.vScrollBar1.Value = form1.vScrollBar1.Maximum;
					if(form1.hScrollBar1.Visible) form1.hScrollBar1.Value = form1.hScrollBar1.Maximum;
				}
				else if(e.KeyCode.Equals(Keys.Prior)) {
					if(form1.vScrollBar1.Visible) form1.vScrollBar1.Value = 0;
				}
				else if(e.KeyCode.Equals(Keys.Next)) {
					if(form1.vScrollBar1.Visible) form1.vScrollBar1.Value = form1.vScrollBar1.Maximum;
				}
				Invalidate();
			}
			else if(e.KeyCode.Equals(Keys.Add)) {
				// Keypad plus and minus zoom by a factor of 1.1, but only while an item is held
				// selected.
				if(m_mousedwn && m_draggedShape != null) ZoomImage(1);
			}
			else if(e.KeyCode.Equals(Keys.Subtract)) {
				if(m_mousedwn && m_draggedShape != null) ZoomImage(-1);
			}
		}
		private void pictureBox1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode.Equals(Keys.Right) ||
			   e.KeyCode.Equals(Keys.Left) ||
			   e.KeyCode.Equals(Keys.Up) ||
			   e.KeyCode.Equals(Keys.Down) ) {
				// Each release of a Ctrl-arrow key appends the current position to the move
				// history, so the repeated key-down moves before it add no entries of their own.
				if(e.Modifiers == System.Windows.Forms.Keys.Control) {
					FollowMoveEvent();
				}
			}
		}
		#endregion

		#region マウス操作Events
		//---------------------------------------
		private void pictureBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left) {
				LeftMouseEvent(0, e.Location);
			}
			else if(e.Button == MouseButtons.Right) {
				Form1 form1 = (Form1)myForm;
				form1.SetContextMenuItems3(2);
				RightMouseEvent(0, e.Location);
			}
		}
		private void pictureBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left) {
				LeftMouseEvent(1, e.Location);
			}
			else if(e.Button == MouseButtons.Right) {
				RightMouseEvent(1, e.Location);
			}
		}
		private void pictureBox1_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Form1 form1 = (Form1)myForm;
			if(form1.vScrollBar1.Visible) {
				if(e.Delta > 0) {
					if(form1.vScrollBar1.Value >= form1.vScrollBar1.SmallChange) form1.vScrollBar1.Value -= form1.vScrollBar1.SmallChange;
					else form1.vScrollBar1.Value = 0;
				}
				else if(form1.vScrollBar1.Value <= form1.vScrollBar1.Maximum - form1.vScrollBar1.SmallChange) form1.vScrollBar1.Value += form1.vScrollBar1.SmallChange;
				else form1.vScrollBar1.Value = form1.vScrollBar1.Maximum;
				Invalidate();
			}
		}
		private void pictureBox1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The cursor resets to Hand on every move; OnMoveMouse sets No for a refused move, and
			// MouseUp checks for it to skip recording the move.
			this.Cursor = Cursors.Hand;
			if((e.Button & MouseButtons.Left) == MouseButtons.Left) {
				OnMoveMouse(e.Location);
			}
		}
		#endregion

		#region Drag&Drop Events (受け側)
		//---------------------------------------
		private void pictureBox1_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Accepts only a bitmap, a TIFF, a file list or a string list; for those the form
			// decides between copy and move.
			if(!e.Data.GetDataPresent(DataFormats.Bitmap, false) &&
			   !e.Data.GetDataPresent(DataFormats.Tiff, false) &&
			   !e.Data.GetDataPresent(DataFormats.FileDrop, false) &&
			   !e.Data.GetDataPresent("System.Collections.Generic.List<string>", false)) {
				e.Effect = DragDropEffects.None;
				return;
			}
			Form1 form1 = (Form1)myForm;
			e.Effect = form1.GetDndEffects(e);
		}
		private void pictureBox1_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			Bitmap newimage = null;

			if(e.Data.GetDataPresent(DataFormats.Bitmap)) {	// ATOKからのドロップ
				newimage = (Bitmap)e.Data.GetData(DataFormats.Bitmap);
			}
			else if(e.Data.GetDataPresent(DataFormats.Tiff)) {	// Wordからのドロップ
				newimage = (Bitmap)e.Data.GetData(DataFormats.Tiff);
			}
			else if(e.Data.GetDataPresent(DataFormats.FileDrop, false)) {
				// Pictureはファイルのドロップ
				string[] strFileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
				// Only the first dropped file is loaded.
				newimage = GetSelectedImage(strFileNames[0]);
			}
			else if(e.Data.GetDataPresent("System.Collections.Generic.List<string>", false)) {
				List<string> strFileNames = (List<string>)e.Data.GetData("System.Collections.Generic.List<string>", false);
				newimage = GetSelectedImage(strFileNames[0]);
			}
			if(newimage != null) {
				if((e.Effect == DragDropEffects.Copy) || (e.Effect == DragDropEffects.Move)) {
					// e.X and e.Y are screen coordinates; DropImage converts them to canvas
					// coordinates.
					DropImage(newimage, new Point(e.X, e.Y));
				}
			}
		}
		#endregion
		#region MyOverride-Function
		//----------------------------------------

		public void LoadImage(string str)
		{
			// Cancel in the unsaved-network prompt abandons the load before anything is cleared.
			if(SaveNetwork() == 2) return;
			ClearCanvas(1);

			// The loaded bitmap is cloned into m_image and the original disposed, so m_image does
			// not depend on the loader's bitmap.
			Bitmap org_image = GetSelectedImage(str);
			if(org_image == null) return;
			m_image = (Image)org_image.Clone();
			org_image.Dispose();
			if(m_image == null) return;
			m_width = m_image.Size.Width;
			m_height = m_image.Size.Height;
			// ClearCanvas(1) reset m_dragEndPos to the origin, the scales to 1 and m_itemnum to 0,
			// so MakeShape puts the picture at the origin at full size in the first slot.
			MakeShape();
			imagefile = lastFile = str;
			SetCanvasMenuItems(1);
		}
		public Bitmap GetSelectedImage(string file)
		{
			Form1 form1 = (Form1)myForm;

			Bitmap strImg = null;
			SusieCSharp.Susie Susie = new SusieCSharp.Susie();
			try
			{
				FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read);
				// Decoded by the framework first; a non-animated result is then replaced by the
				// Susie decoding when that succeeds, while animated images keep the framework
				// result.
				strImg = (Bitmap)Image.FromStream(fs);
				fs.Close();
				if(!ImageAnimator.CanAnimate(strImg)) {
					// Susieのバグ対処(GIF)
					Bitmap orgImg = (Bitmap)strImg.Clone();
					strImg = Susie.GetPicture(file);
					if(strImg == null) {
						strImg = (Bitmap)orgImg.Clone();
					}
					else {
						if(Path.GetExtension(file).ToLower().Equals(".gif")) {
							// GIFs decoded by Susie get MakeTransparent, which takes the bitmap's
							// lower-left pixel as the transparent color.
							strImg.MakeTransparent();
						}
					}
					orgImg.Dispose();
				}
			}
			catch(Exception e)
			{
				// If the framework cannot open or decode the file, Susie is tried alone; only when
				// both fail is the error shown, and null is returned.
				strImg = Susie.GetPicture(file);
				if(strImg == null)
					System.Windows.Forms.MessageBox.Show(e.Message, "エラー",
					                                     System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			return strImg;
		}

		/// <summary>
		/// DragShape を作る
		/// </summary>
		private void MakeShape()
		{
			SizeF sizef = new SizeF(x_imagescale, y_imagescale);
			// Wraps a copy of m_image at m_dragEndPos with the current scales, and m_shapeStartPos
			// follows so a later move starts from there.
			m_draggedShape = new DragShape(new Bitmap(m_image), m_dragEndPos, sizef);
			m_shapeStartPos = m_dragEndPos;
			// Inserted at m_itemnum rather than appended, so DrawShape, which removes the shape
			// first, puts the rebuilt one back into the same slot; new pictures set m_itemnum to
			// the list count beforehand.
			displayList.Insert(m_itemnum, m_draggedShape);
			DrawCanvas(0);
			SetStatusLabel();
			Form1 form1 = (Form1)myForm;
			form1.setMenuEditDelegate((TabPage)form1.tabPage5);
		}
		#endregion

		#region 独自機能
		//---------------------------------------
		public void DrawCanvas(int flags)
		{
			// Client size is refreshed before the early return so the control matches the tab even
			// when nothing is shown.
			GetClientSize();
			if(m_image == null) return;
			// GetCanvasSize may shift network items to center them, so it must run before the
			// bitmap is sized and before anything is drawn.
			GetCanvasSize();
			m_canvas = new System.Drawing.Bitmap(canvasRect.Width, canvasRect.Height);
			DisplayScrollBars();
			SetScrollBarValues();
			// Lines go first and circles over them; pictures are drawn last and so sit on top of
			// the network.
			if(networknum > 0) {
				DrawLines(0, 0);
				DrawBitmaps(0);
			}
			for(int i=networknum; i<displayList.Count; i++) {
				// flags 1 highlights the picture at m_itemnum; any flags value other than 0 or 1
				// draws no pictures at all.
				if(flags == 0) Draw(i, 0);
				else if(flags == 1) {
					int j = (i == m_itemnum) ? 1 : 0;
					Draw(i, j);
				}
			}
			this.Invalidate();
			Form1 form1 = (Form1)myForm;
			// Brings the correlation tab forward through the form's delegate.
			form1.Invoke(form1.selectTabDelegate, new Object[]{5});
		}

		private void DisplayScrollBars()
		{
			Form1 form1 = (Form1)myForm;
			// A bar is shown when the content runs past the client edge or starts left of or above
			// the origin; e.g. canvasRect.X of -20 shows the horizontal bar even if the rest fits.
			if((m_image != null) && (ClientSize.Width < canvasRect.Right || canvasRect.X < 0)) {
				form1.hScrollBar1.Visible = true;						// 横スクロールバーを表示する
			} else {
				form1.hScrollBar1.Visible = false;						// 横スクロールバーを表示しない
			}
			if((m_image != null) && (ClientSize.Height < canvasRect.Bottom || canvasRect.Y < 0)) {
				form1.vScrollBar1.Visible = true;						// 縦スクロールバーを表示する
			} else {
				form1.vScrollBar1.Visible = false;						// 縦スクロールバーを表示しない
			}
		}

		// キャンバスの範囲からスクロールバーの範囲と寸法を設定する
		private void SetScrollBarValues()
		{
			if(m_image == null) return;
			Form1 form1 = (Form1)myForm;
			// A negative canvas origin becomes the bar's minimum so scrolling can reach items at
			// negative coordinates.
			form1.hScrollBar1.Minimum = (canvasRect.X >= 0) ? 0 : canvasRect.X;
			form1.vScrollBar1.Minimum = (canvasRect.Y >= 0) ? 0 : canvasRect.Y;
			GetClientSize();
			if(form1.hScrollBar1.Visible) {
				if(form1.vScrollBar1.Visible)
					form1.hScrollBar1.Size = new Size(form1.tabPage5.Width - form1.vScrollBar1.Width-2, form1.hScrollBar1.Height);
				else
					form1.hScrollBar1.Size = new Size(form1.tabPage5.Width-2, form1.hScrollBar1.Height);
				// Maximum is the overhang past the client edge, or the size of the negative origin
				// when the right side fits; e.g. Right 1200 in an 800-wide client gives 400.
				form1.hScrollBar1.Maximum = (canvasRect.Right > ClientSize.Width) ? canvasRect.Right - ClientSize.Width : System.Math.Abs(form1.hScrollBar1.Minimum);
				if(canvasRect.X >= 0)
				{
					// With a non-negative origin and nothing past the right edge, the value snaps
					// back to Minimum.
					if(canvasRect.Right <= ClientSize.Width)
						form1.hScrollBar1.Value = form1.hScrollBar1.Minimum;
				}
				// Steps are a tenth and a twentieth of Maximum; e.g. Maximum 400 gives LargeChange
				// 40 and SmallChange 20.
				form1.hScrollBar1.LargeChange = form1.hScrollBar1.Maximum / 10;
				form1.hScrollBar1.SmallChange = form1.hScrollBar1.Maximum / 20;
			}
			if(form1.vScrollBar1.Visible) {
				if(form1.hScrollBar1.Visible)
					form1.vScrollBar1.Size = new Size(form1.vScrollBar1.Width, form1.tabPage5.Height - form1.hScrollBar1.Height-2);
				else
					form1.vScrollBar1.Size = new Size(form1.vScrollBar1.Width, form1.tabPage5.Height-2);
				form1.vScrollBar1.Maximum = (canvasRect.Bottom > ClientSize.Height) ? canvasRect.Bottom - ClientSize.Height : System.Math.Abs(form1.vScrollBar1.Minimum);
				if(canvasRect.Y >= 0)
				{
					if(canvasRect.Bottom <= ClientSize.Height)
						form1.vScrollBar1.Value = form1.vScrollBar1.Minimum;
				}
				form1.vScrollBar1.LargeChange = form1.vScrollBar1.Maximum / 10;
				form1.vScrollBar1.SmallChange = form1.vScrollBar1.Maximum / 20;
			}
		}

		public void GetClientSize()
		{
			Form1 form1 = (Form1)myForm;
			// The initial values from Visible are immediately recomputed from canvasRect: a
			// horizontal bar is needed when the content is wider than the tab minus a vertical bar
			// or starts left of the origin, and the vertical test then uses the resulting bar
			// height.
			int vscrollbarwidth = (form1.vScrollBar1.Visible) ? form1.vScrollBar1.Width : 0;
			int hscrollbarheight = (form1.hScrollBar1.Visible) ? form1.hScrollBar1.Height : 0;
			hscrollbarheight = (((canvasRect.Right > form1.tabPage5.Width - vscrollbarwidth) || form1.hScrollBar1.Minimum < 0) ? form1.hScrollBar1.Height : 0);
			vscrollbarwidth = (((canvasRect.Bottom > form1.tabPage5.Height - hscrollbarheight) || form1.vScrollBar1.Minimum < 0) ? form1.vScrollBar1.Width : 0);
			// Shrinks the control by the space each needed bar takes.
			ClientSize = new Size(form1.tabPage5.Width - vscrollbarwidth, form1.tabPage5.Height - hscrollbarheight);
		}

		public void ZoomImage(int index)
		{
			// Network circles cannot be resized.
			if(m_itemnum >= 0 && m_itemnum < networknum) {
				ShowMessage();
				return;
			}
			if(displayList.Count < 1) return;
			// A single item is always the target and its move history restarts; with several,
			// GetCurrentImage requires a clicked selection.
			if(displayList.Count == 1) {
				zoomitem = m_itemnum = movecount = 0;		// 拡大される画像の番号確定
				orgitem = -1;
				movetrace.Clear();
				m_dragEndPos = m_draggedShape.ShapePosition;
			}
			else if(displayList.Count > 1) {
				if(!GetCurrentImage()) return;
				zoomitem = m_itemnum;
			}
			var xscaleOld = x_imagescale;
			var yscaleOld = y_imagescale;
			// index 0 resets the scale to 1, 1 multiplies by 1.1, and any other value divides by
			// 1.1; e.g. 1.0 becomes 1.1 and then 1.21.
			if(index == 0) x_imagescale = y_imagescale = 1;
			else {
				x_imagescale = (index == 1) ? x_imagescale*1.1f : x_imagescale/1.1f;
				y_imagescale = (index == 1) ? y_imagescale*1.1f : y_imagescale/1.1f;
			}
			//-----------------------------------------------
			var ww = m_width * x_imagescale;
			var hh = m_height * y_imagescale;
			// Rejects a result that would be empty or exceed ten million pixels and puts the old
			// scales back; e.g. m_width and m_height of 3000 at scale 1.1 give 3300 by 3300, about
			// 10.9 million, and the zoom is refused.
			if(ww <= 0 || hh <= 0 || ww*hh > 10000000) {
				x_imagescale = xscaleOld;
				y_imagescale = yscaleOld;
				return;
			}
			m_draggedShape.ShapeScale = new SizeF(x_imagescale, y_imagescale);
			DrawCanvas(0);
			SetStatusLabel();
			Form1 form1 = (Form1)myForm;
			// Back and forward for moves are disabled after a zoom.
			form1.戻るBToolStripMenuItem.Enabled = false;
			form1.進むAToolStripMenuItem.Enabled = false;
			form1.toolStripButton[16].Enabled = false;
			form1.toolStripButton[17].Enabled = false;
		}

		/// <summary>
		/// 寸法を指定して描画対象を変形する。
		/// </summary>
		public void ChangeImageSize()
		{
			// GetCurrentImage runs first so GetImageSize reports the chosen picture.
			if(!GetCurrentImage()) return;
			// Network circles are refused here as well.
			if(m_itemnum < networknum) {
				ShowMessage();
				return;
			}
			Form1 form1 = (Form1)myForm;
			ImageSizeDlg frm = new ImageSizeDlg(form1);
			form1.AddOwnedForm(frm);
			frm.Show();
		}

		/// <summary>
		/// 指定した寸法と位置で描画対象を作り直す。
		/// </summary>
		public void DrawShape(int x0, int y0, Point pos)
		{
			if(displayList.Count < 1 || m_draggedShape == null) return;
			// Sizes are in pixels; zero, negative, or an area over ten million pixels is ignored.
			if(x0 <= 0 || y0 <= 0 || x0*y0 > 10000000) return;
			if(m_itemnum >= 0 && m_itemnum < networknum) {
				ShowMessage();
				return;
			}
			Bitmap bmp = (Bitmap)m_draggedShape.ShapeImage.Clone();
			// Scale is the requested size over the bitmap's own size; e.g. 300 wide from a
			// 200-pixel bitmap gives 1.5.
			x_imagescale = (float)x0 / bmp.Width;
			y_imagescale = (float)y0 / bmp.Height;
			m_dragEndPos = pos;
			// Removed here and re-inserted by MakeShape at the same m_itemnum.
			displayList.Remove(m_draggedShape);
			bmp.Dispose();
			// Only a change of position is recorded in the move history; a change of size alone
			// adds nothing.
			if(m_dragEndPos != m_shapeStartPos) {
				// 位置が変わったら、移動前の位置を移動履歴の最初に登録する。
				if(m_itemnum != orgitem) {
					orgitem = m_itemnum;
					movecount = 0;
					movetrace.Clear();
					movetrace.Add(m_shapeStartPos);
				}
				movecount++;
				movetrace.Add(m_dragEndPos);
				Form1 form1 = (Form1)myForm;
				form1.戻るBToolStripMenuItem.Enabled = true;
				form1.toolStripButton[16].Enabled = true;
			}
			MakeShape();
		}

		/// <summary>
		/// ネットワーク画像は変更できないことを示すメッセージを標示する。
		/// </summary>
		private void ShowMessage()
		{
			string message;
			// org_lang 1 selects English text and anything else Japanese; every message in this
			// class uses the same test.
			message = (Form1.org_lang == 1) ? "The alteration for network images is prohibited." : "ネットワーク画像の変更は出来ません。";
			MessageBox.Show(message, "",
			                MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// １枚の場合は最初のDragShapeを対象とし、
		/// 複数の場合は選択中の DragShape を対象とする。
		/// 指定がない場合は処理しない。
		/// </summary>
		public bool GetCurrentImage()
		{
			if(displayList.Count < 1) return false;
			// A single item is always the target; with several, a left-click selection must be
			// active, and m_draggedShape then holds it.
			if(displayList.Count == 1) {
				m_draggedShape = displayList[0];
				m_itemnum = 0;
			}
			else if(displayList.Count > 1 && !m_mousedwn) {
				string message;
				message = (Form1.org_lang == 1) ? "Click the target image." : "対象を左クリックで選んで下さい。";
				MessageBox.Show(message, "",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			// Copies the target's image, position, size and scales into the working fields that
			// ZoomImage and MakeShape use.
			m_image = m_draggedShape.ShapeImage;
			m_dragEndPos = m_draggedShape.ShapePosition;
			m_width = (int)m_draggedShape.GetRect().Width;
			m_height = (int)m_draggedShape.GetRect().Height;
			x_imagescale = m_draggedShape.ShapeScale.Width;
			y_imagescale = m_draggedShape.ShapeScale.Height;
			return true;
		}

		/// <returns>指定した画像サイズ (0:幅, その他:高さ)</returns>
		public int GetImageSize(int index)
		{
			return (index == 0) ? m_width : m_height;
		}

		/// <summary>
		/// コピーまたは保存する画像をCanvasから切り出して返す。
		/// 画像１枚ならその画像、全選択またはネットワーク項目のみなら全体、
		/// 選択中の画像ならその画像、選択中のネットワーク項目なら全体を切り出す。
		/// </summary>
		private Bitmap GetSpecifiedImage(int flags)
		{
			if(displayList.Count < 1) return null;
			Rectangle rect = Rectangle.Empty;
			if(m_draggedShape != null){
				// The selected item's bounds are moved from world coordinates into m_canvas
				// coordinates.
				rect = Rectangle.Round(m_draggedShape.GetRect());
				rect = new Rectangle(Point.Subtract(rect.Location, (Size)canvasRect.Location), rect.Size);
			}
			if(displayList.Count == 1)
				return MakeSpecifiedImage(rect);											// 画像が１枚
			// Select-all, or a canvas holding only network items, exports the whole content.
			if(m_selectall || (displayList.Count <= networknum)) {						// 全選択か、アイテムがネットワーク項目のみ
				if(m_selectall) SelectAllImages();
				return MakeAllImages();
			}
			if(m_mousedwn) {															// クリックしたアイテムがある
				if(m_itemnum >= networknum) {											// 画像を指定したなら
					// Redraws the selected picture without highlight so the highlight is not
					// copied.
					Draw(m_itemnum, 0);
					return MakeSpecifiedImage(rect);
				}
				return MakeAllImages();													// ネットワーク項目なら全体
			}
			// アイテムが複数あって選択されていない場合
			string command;
			// flags 0 words the prompt for copy, any other value for save.
			if(flags == 0)
				command = (Form1.org_lang == 1) ? "copy" : "コピー";
			else
				command = (Form1.org_lang == 1) ? "save" : "保存";
			string message = (Form1.org_lang == 1) ?
								string.Format("Click the image to {0}", command) + "or select all."
								: string.Format("{0}対象を左クリックで選ぶか、", command) + "「すべて選択」を選んで下さい。";
			string message2 = string.Empty;
			if(networknum > 0) message2 =
								(Form1.org_lang == 1) ? string.Format("\nIn order to {0} whole network image only, ", command) + "\nclick any kyeword item and try again."
								: string.Format("\nネットワークのみの{0}は、任意のキーワードを", command) + "左クリックしてやり直して下さい。";
			MessageBox.Show(message + message2, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return null;
		}

		private Bitmap MakeAllImages()
		{
			bool flag = false;
			// With a network item selected, the network is redrawn without the selection highlight
			// on a fresh bitmap, and the picture bounds loop below is skipped, so the export
			// covers only the network's extent.
			if(m_mousedwn && m_itemnum < networknum) {					// ネットワーク項目選択中は項目の選択表示なしで描き直す
				m_canvas = new Bitmap(canvasRect.Width, canvasRect.Height);
				undrawtext = true;
				DrawLines(0, 0);
				DrawBitmaps(0);
				Invalidate();
				flag = true;
			}
			int xmin, xmax, ymin, ymax;
			// s is the first picture index, which equals networknum.
			int s = (networknum < 1) ? 0 : networknum;
			if(networknum > 0) {
				xmin = nw_xmin;		// left
				ymin = nw_ymin;		// top
				xmax = nw_xmax;		// right
				ymax = nw_ymax;		// bottom
			} else {
				// Without a network, the first picture seeds the bounds; the list is known to be
				// non-empty here.
				var pic = displayList[s];
				var rectr = Rectangle.Round(pic.GetRect());
				xmin = rectr.X;		// left
				ymin = rectr.Y;		// top
				xmax = rectr.Right;	// right
				ymax = rectr.Bottom;	// bottom
			}
			if(!flag) {
				for(int j=s; j<displayList.Count; j++) {
					var pic = displayList[j];
					var rectr = Rectangle.Round(pic.GetRect());
					xmin = xmin > rectr.X ? rectr.X : xmin;					// left
					ymin = ymin > rectr.Y ? rectr.Y : ymin;					// top
					xmax = xmax < rectr.Right ? rectr.Right : xmax;				// right
					ymax = ymax < rectr.Bottom ? rectr.Bottom : ymax;			// bottom
				}
			}
			// The bounds are world coordinates, so canvasRect's origin is subtracted to cut the
			// matching area from m_canvas.
			return MakeSpecifiedImage(new Rectangle(xmin-canvasRect.X, ymin-canvasRect.Y, xmax-xmin, ymax-ymin));
		}

		private Bitmap MakeSpecifiedImage(Rectangle rect)
		{
			var image = new Bitmap(rect.Width, rect.Height);
			var g = Graphics.FromImage(image);
			var rbkup = new Rectangle(0, 0, rect.Width, rect.Height);
			// The area is filled with near-white before the cut is drawn over it, so transparent
			// parts export as that color.
			var backBrush = new SolidBrush(Color.FromArgb(255, 254, 254, 254));
			g.FillRectangle(backBrush, rbkup);
			g.InterpolationMode = InterpolationMode.HighQualityBicubic;
			g.DrawImage(m_canvas, rbkup, rect, System.Drawing.GraphicsUnit.Pixel);
			g.Dispose();
			// ネットワーク項目選択中に描き直した画像を元に戻す
			if(m_mousedwn && m_itemnum < networknum) {
				for(int j=networknum; j<displayList.Count; j++) Draw(j, 0);
			}
			// Clears the selection flag, so after a copy or save the next edit needs a new click.
			m_mousedwn = false;
			return image;
		}

		public void CopyImage()
		{
			Bitmap image = GetSpecifiedImage(0);
			// The clipboard keeps the image itself under Mono, so it is not disposed here.
			if(image != null) Clipboard.SetImage(image);
			// Redraws to remove a picture's highlight; nothing is redrawn for a selected network
			// item.
			if((m_itemnum >= networknum))
				ReDrawCanvas(0);
			Form1 form1 = (Form1)myForm;
			form1.toolStripButton[7].Enabled = true;
			form1.貼付PToolStripMenuItem.Enabled = true;
		}

		/// <summary>
		/// 画像を上書き保存(index=0)するか、名前を付けて保存(index=1)する。
		/// </summary>
		public void SaveImage(int index)
		{
			var form1 = (Form1)myForm;
			string message;
			// m_canvas is null when nothing is shown.
			if(m_canvas == null) {
				message = (Form1.org_lang == 1) ? "No image available." : "保存する画像がありません。";
				MessageBox.Show(message, (Form1.org_lang == 1) ? "Error" : "エラー",
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			Bitmap image = GetSpecifiedImage(1);	// 保存する画像
			if(image == null) return;

			// index 0 writes over lastFile after confirmation and 1 asks for a name; any other
			// value skips both and writes to lastFile as it is.
			if(index == 0) {
				string capStr = (Form1.org_lang == 1) ? "Overwrite" : "上書き保存";
				message = (Form1.org_lang == 1) ? "Overwrite on " + lastFile + "?\n" :
											lastFile + " に上書き保存しますか？\n";
				DialogResult result = MessageBox.Show(message, capStr,
							MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if(result != DialogResult.Yes) {
					image.Dispose();
					return;
				}
			}
			else if(index == 1) {	// 名前を付けて保存
				// The pattern folder*.png seeds the save dialog through Form1.currentdirpath;
				// ExportViewData returns the chosen path or an empty string on cancel.
				string folder = form1.GetFolderWithSep(Form1.targetDir);
				lastFile = string.Format("{0}*.{1}", folder, "png");
				Form1.currentdirpath = lastFile;
				string str = (Form1.org_lang == 1) ? "Export Image" : "画像の保存";
				lastFile = form1.ExportViewData(1, lastFile, str);
				if(lastFile == string.Empty) {	// ファイル保存を中断
					image.Dispose();
					return;
				}
			}

			// File watching is stopped so the watcher does not react to the app's own write. It is
			// restarted after the save.
			form1.Invoke(form1.stopWatcherDelegate);	// ファイル監視を止める
			try
			{
				FileInfo fi = new FileInfo(lastFile);
				// Only these extensions pick a format; any other matches none, and the file is
				// then not written.
				string ext = fi.Extension.ToLower();	// 大文字の拡張子の場合の対策
				if(ext.Equals(".png"))
					image.Save(lastFile, ImageFormat.Png);
				else if(ext.Equals(".bmp"))
					image.Save(lastFile, ImageFormat.Bmp);
				else if(ext.Equals(".jpeg") || ext.Equals(".jpg"))
					image.Save(lastFile, ImageFormat.Jpeg);
				else if(ext.Equals(".gif"))
					image.Save(lastFile, ImageFormat.Gif);
				else if(ext.Equals(".tiff") || ext.Equals(".tif"))
					image.Save(lastFile, ImageFormat.Tiff);
				else if(ext.Equals(".ico"))
					image.Save(lastFile, ImageFormat.Icon);
				else if(ext.Equals(".emf"))
					image.Save(lastFile, ImageFormat.Emf);
				else if(ext.Equals(".wmf"))
					image.Save(lastFile, ImageFormat.Wmf);
				else if(ext.Equals(".exif"))
					image.Save(lastFile, ImageFormat.Exif);
				// In search mode 1 the new file is also added to the tree view.
				if(Form1.searchmode == 1) form1.treeView1.NewFile(lastFile);
				form1.上書保存SToolStripMenuItem.Enabled = true;
				string typ = (Form1.org_lang == 1) ? "Image" : "画像";
				form1.Invoke(form1.demoDelegate2, new Object[]{1, string.Format("Successfully exported '{0}' view to {1}.", typ, lastFile)});
			}
			catch(IOException e)
			{
				form1.Invoke(form1.demoDelegate2, new Object[]{1, e.Message});
			}
			finally
			{
				image.Dispose();
			}
			// The watcher is restarted even after an IOException, since the catch does not return.
			form1.Invoke(form1.startWatcherDelegate, new Object[]{Form1.currentDir});
		}

		/// <summary>
		/// ドロップされた画像を追加表示する
		/// </summary>
		/// <param name="bmp">ドロップされた画像</param>
		/// <param name="po">ドロップした X,Y 位置</param>
		public void DropImage(Bitmap bmp, Point po)
		{
			// Clears only the current selection, not the list, so a dropped picture is added to
			// what is shown.
			ClearImage();
			m_image = (Image)bmp.Clone();
			m_width = bmp.Width;
			m_height = bmp.Height;
			bmp.Dispose();
			x_imagescale = y_imagescale = 1;
			Point p = GetScpos();
			// e.g. a drop at screen point (500,400) with scroll values (0,100) converts (500,500),
			// giving the client point plus the scroll offset.
			m_dragEndPos = PointToClient(Point.Add(po, (Size)p));	// スクロール分のずれを補正する
			// After a delete-all the old items still held in the list are cleared first; m_itemnum
			// is then 0 from ClearImage.
			if(!delall) {
				m_itemnum = displayList.Count;
			}
			else {
				ClearShapes();
			}
			// The first picture on an empty canvas clears both file names, so it is not tied to an
			// earlier file.
			if(m_itemnum < 1) imagefile = lastFile = string.Empty;
			MakeShape();
			// Picture menus without a network, network menus otherwise.
			if(networknum < 1) SetCanvasMenuItems(1);
			else SetCanvasMenuItems(2);
		}

		/// <summary>
		/// 貼り付ける画像がなければエラーメッセージを標示して、貼り付ける画像があれば画像を追加表示する。
		/// </summary>
		public void PasteImage()
		{
			if(!Clipboard.ContainsImage()) {
				string message;
				message = (Form1.org_lang == 1) ? "No bitmap data in the clipboard" : "クリップボードに画像データがありません。";
				MessageBox.Show(message, "",
				            MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else {
				Image image = Clipboard.GetImage();
				// Pasted images larger than ten million pixels are ignored, and the current image
				// stays.
				if(image.Width * image.Height > 10000000) return;
				ClearImage();
				// Stored directly as the current image.
				m_image = image;
				m_width = m_image.Width;
				m_height = m_image.Height;
				x_imagescale = y_imagescale = 1;
				// A pasted picture is placed at the current scroll offset, the top-left of the
				// visible area.
				m_dragEndPos = GetScpos();
				if(!delall) {
					m_itemnum = displayList.Count;
				}
				else {
					ClearShapes();
				}
				if(m_itemnum < 1) imagefile = lastFile = string.Empty;
				MakeShape();
			}
			if(networknum < 1) SetCanvasMenuItems(1);
			else SetCanvasMenuItems(2);
		}

		/// <summary>
		/// キーを指定しないで相関図の作成のデモをする、1キーと2キータイプがある
		/// </summary>
		public void DemoNetwork(int index)
		{
			if(SaveNetwork() == 2)	return;
			ClearCanvas(1);
			imagefile = string.Empty;
			cenpos = new Point(ClientSize.Width / 2, ClientSize.Height / 2);
			// 12 items with one key or 15 with two; m_keynum below holds the matching group sizes.
			networknum = (index == 0) ? 12 : 15;					// ネットワークの項目数

			keycount = (index == 0) ? 1 : 2;							// 生成するネットワークのキーワード数
			int[] num = new int[networknum];
			for(int j=0; j<networknum; j++) num[j] = -1;
			bool chk;
			int x;
			Random rnd = new Random();
			int z = 0;
			// Draws random values until networknum distinct ones are found, giving a shuffle of 0
			// to networknum-1 used as per-item weights.
			while(z < networknum) {
				chk = true;
				x = rnd.Next() % networknum;
				for(int i=0; i<z; i++) {
					if(x == num[i]) chk = false;
				}
				if(!chk) continue;
				num[z] = x;
				z++;
			}

			m_keynum = (index == 0) ? new int[]{12} : new int[]{3, 12};
			// 相関マップとなる配列寸法を計算
			GetRelateNum();
			m_relate = new int[relatenum];
			m_relatenormal = new float[relatenum];
			m_max = new int[maxnum];
			m_maxnormal = new float[maxnum];
			for(int i=0;i<maxnum;i++) {
				m_max[i] = 0;
				m_maxnormal[i] = 0;
			}
			int k = 0;
			int im = (index == 0) ? m_keynum[0] : m_keynum[1];
			// For one key the pairs are i<j over all 12 items; for two keys i runs over the 3
			// first-group items and j over 12 indices.
			for(int i=0; i<m_keynum[0]; i++) {
				int n2 = (index == 0) ? i + 1 : 0;
				for(int j=n2; j<im; j++) {
					// e.g. weights 0 and 1 give 5*6 = 30 calls and a normalized ratio of
					// 30/(16*11-30) = 30/146, about 0.21.
					m_relate[k] = (num[i] + 5) * (num[j] + 5);
					m_relatenormal[k] = (float)m_relate[k] / (float)(16 * (num[i] + num[j] + 10) - m_relate[k]);
					// Both demo layouts have maxnum 1, so a single maximum covers every pair.
					if(m_max[maxnum-1] < m_relate[k]) {
						m_max[maxnum-1] = m_relate[k];
					}
					if(m_maxnormal[maxnum-1] < m_relatenormal[k]) {
						m_maxnormal[maxnum-1] = m_relatenormal[k];
					}
					k++;
				}
			}
			string keystr = (Form1.org_lang == 1) ? "Keyword" : "キーワード";
			for(int i=0; i<networknum; i++) {
				if(index == 0) imageLabel.Add(string.Format("{0}{1}", keystr, i));
				else {
					if(i < m_keynum[0]) imageLabel.Add(string.Format("{0}0-{1}", keystr, i));
					else imageLabel.Add(string.Format("{0}1-{1}", keystr, i-m_keynum[0]));
				}
			}
			SetNetworkColors();
			SetNetworkItems(0);
			SetDisplayList();
			DrawNetwork();
		}

		/// <summary>
		/// ネットワーク図を作る。kwdmode[0 = 相互に見て相関する結果, 他 = 一方から見て相関する結果]
		/// </summary>
		public void MakeNetwork(Object kwdmode)
		{
			Form1 form1 = (Form1)myForm;
			form1.Invoke(form1.selectTabDelegate, new Object[]{5});		// 相関図画面を表示
			form1.Invoke(form1.demoDelegate2, new Object[]{1, "Now making network..."});
			form1.Invoke(form1.progDelegate, new Object[]{1});
			imagefile = string.Empty;
			// Keys are group numbers, negative for a free keyword; each value list starts with the
			// keyword text.
			SortedList<int, List<string>> searchresult = form1.listView2.GetKwdListMap((int)kwdmode);
			int[] folder = new int[searchresult.Count];										// KeyのArray
			searchresult.Keys.CopyTo(folder, 0);
			List<string>[] key = new List<string>[searchresult.Count];	// 検索ワード文字列のArray
			searchresult.Values.CopyTo(key, 0);

			// 結果リストの抜き出し
			List<int> fvlu = new List<int>();			// リストビュー行ごとの結果格納番号のリスト
			List<string> kvlu = new List<string>();
			List<string> kfld = new List<string>();		// 分類番号の種類の行列
			List<string> path = new List<string>();		// 項目ごとの検索合致数
			try
			{
				NmzSearch nmzsearch = new NmzSearch(form1);			// NmzSearchクラスの ns を生成
				for(int i=0; i<folder.Length; i++) {
					if(key[i].Count > 0) {	// キーワード指定なし以外
						kvlu = key[i];
						// A negative key is its own group and its hit count comes from a count
						// search; otherwise the group is parsed from the third string and the
						// count taken from the second.
						if(folder[i] < 0) fvlu.Add(folder[i]);
						else
						{
							fvlu.Add(int.Parse(key[i][2]));
						}
						// kfld collects the distinct groups in first-seen order, which becomes the
						// key order.
						if(!kfld.Contains(fvlu[fvlu.Count-1].ToString())) {
							kfld.Add(fvlu[fvlu.Count-1].ToString());
						}
						imageLabel.Add(kvlu[0]);								// 紐付けするキーワード
						if(fvlu[fvlu.Count-1] < 0) {
							nmzsearch.DoNmzExec("-c", kvlu[0]);
							path.Add(Form1.cmd_output[0]);
						}
						else path.Add(key[i][1]);
					}
				}

				// キーワード数とキーワード項目数をセット
				keycount = kfld.Count;
				networknum = 0;
				m_keynum = new int[keycount];
				// m_keynum counts the items in each group, and networknum is their sum.
				for(int i=0; i<keycount; i++) {
					m_keynum[i] = 0;
					for(int j=0; j<fvlu.Count; j++) {
						if(fvlu[j] == int.Parse(kfld[i])) m_keynum[i]++;
					}
					networknum += m_keynum[i];
				}

				// relatenum・maxnum・関連性の値を代入する配列を初期化
				GetRelateNum();
				is_relatenormal = is_relate = true;
				m_relate = new int[relatenum];
				m_relatenormal = new float[relatenum];
				m_max = new int[maxnum];
				m_maxnormal = new float[maxnum];
				for(int i=0;i<maxnum;i++) {
					m_max[i] = 0;
					m_maxnormal[i] = 0;
				}

				int k = 0;				// 相関データのインデックス
				int prog = 0;			// 進捗表示の回数
				int qq = 0;				// 注目キーワードの項目の先頭位置
				int maxbase = 0;		// 注目キーワードの組み合わせの最大値の先頭インデックス
				int maxi2 = 0, q1, q2, q3, n1, n2, cnt1, cnt2;
				// With one key all pairs within it are visited; with several, each key is paired
				// only with later keys, so the last key is never the outer one.
				int chkn = (keycount == 1) ? keycount : keycount-1;

				for(int i=0; i<chkn; i++) {
					for(int j=0; j<m_keynum[i]; j++) {
						q1 = (keycount == 1) ? 0 : i+1;
						q2 = qq;
						maxi2 = maxbase;
						for(int k2=q1; k2<keycount; k2++) {
							n1 = (keycount == 1) ? j+1 : 0;
							for(int j2 = n1; j2<m_keynum[k2]; j2++) {
								// n2 and q3 turn group-and-item positions into flat item indices;
								// e.g. groups {2,3}, item 1 of group 0 against item 2 of group 1
								// give n2 = 1 and q3 = 2+0+2 = 4.
								n2 = (keycount == 1) ? j : j+qq;
								q3 = (keycount == 1) ? j2 : j2+q2+m_keynum[i];
								string sstr;
								// Mode 0 counts documents that hit both keywords; other modes take
								// the pair count from the second item's stored count and search
								// the second keyword for its total.
								if((int)kwdmode == 0) {	// 相互に見て相関する結果
									sstr = string.Format("( {0} ) ( {1} )", imageLabel[n2], imageLabel[q3]);
									nmzsearch.DoNmzExec("-c", sstr);
									kvlu = Form1.cmd_output;
									m_relate[k] = int.Parse(kvlu[0]);
									cnt1 = int.Parse(path[n2]);
									cnt2 = int.Parse(path[q3]);
								}
								else {		// 一方から見て相関する結果
									nmzsearch.DoNmzExec("-c", imageLabel[q3]);
									kvlu = Form1.cmd_output;
									cnt2 = int.Parse(kvlu[0]);
									cnt1 = int.Parse(path[n2]);
									m_relate[k] = int.Parse(path[q3]);
								}
								// The normalized value is shared hits over the union of hits; e.g.
								// 10 and 8 hits with 4 shared give 4/(10+8-4) = 4/14, about 0.29.
								m_relatenormal[k] = (float)m_relate[k] / (float)(cnt1 + cnt2 - m_relate[k]);
								// キーワードの組み合わせ毎の最大値
								if(m_max[maxi2] < m_relate[k]) m_max[maxi2] = m_relate[k];
								if(m_maxnormal[maxi2] < m_relatenormal[k]) m_maxnormal[maxi2] = m_relatenormal[k];
								k++;
								// Sends a progress tick roughly every ninth of the pairs.
								if(k >= relatenum * prog / 9) {
									form1.Invoke(form1.progDelegate, new Object[]{1});
									prog++;
								}
							}
							q2 += m_keynum[k2];
							maxi2++;
						}
					}
					qq += m_keynum[i];
					maxbase = maxi2;
				}
				form1.Invoke(form1.progDelegate, new Object[]{2});
				form1.Invoke(form1.unenableKillDelegate);
				form1.Invoke(form1.endNmzSearchDelegate);				// 処理終了後メニュー機能を解除する
				// Finishes on the control's thread; FollowMakeNetwork marks the new network as
				// unsaved.
				this.Invoke(endMakeNetworkDelegate);
				form1.Invoke(form1.demoDelegate2, new Object[]{1, "Network making completed."});
			}
			catch(System.Threading.ThreadAbortException)
			{
				string comment = (Form1.org_lang == 1) ? "Get Correlations" : "相関図の表示";
				form1.Invoke(form1.demoDelegate2, new Object[]{1, string.Format("'{0}' thread aborted.", comment)});
				form1.Invoke(form1.progDelegate, new Object[]{2});
				form1.Invoke(form1.unenableKillDelegate);
				form1.Invoke(form1.endNmzSearchDelegate);				// 処理終了後メニュー機能を解除する
			}
		}

		public void FollowMakeNetwork()
		{
			SetNetworkColors();
			SetNetworkItems(0);
			SetDisplayList();
			DrawNetwork();
			m_savenetwork = false;
		}

		/// <summary>
		/// 相関データの数とキーワードの組み合わせ数を決める。
		/// </summary>
		private void GetRelateNum()
		{
			if(keycount == 1) {
				// e.g. 12 items give 12*11/2 = 66 pairs.
				relatenum = networknum * (networknum-1) / 2;
				maxnum = 1;
			}
			else if(keycount > 1) {
				relatenum = 0;
				for(int i=0; i<keycount; i++) {
					for(int j=i+1; j<keycount; j++) {
						// e.g. groups {2,3,4} give 6+8+12 = 26 pairs and 3 group pairs.
						relatenum += m_keynum[i] * m_keynum[j];
					}
				}
				maxnum = keycount * (keycount-1) / 2;
			}
		}
		/// <summary>
		/// ネットワーク図の項目画像を作る。
		/// </summary>
		public void SetNetworkItems(int flags)
		{
			Graphics g;
			Pen penItem;
			Rectangle rboder = new Rectangle(0, 0, 30, 30);
			// One 31 by 31 filled circle per key, colored m_color[key+1]; m_color[0] is the line
			// color.
			m_btm = new Bitmap[keycount];
			for(int i=0;i<m_btm.Length;i++) {
				m_btm[i] = new Bitmap(31, 31);
				g = Graphics.FromImage(m_btm[i]);
				penItem = new Pen(m_color[i+1]);
				g.DrawArc(penItem, rboder, 0, 360);
				g.FillEllipse(new SolidBrush(m_color[i+1]), rboder);
				g.Dispose();
			}

			// 色を変更する場合にm_btmから生成したネットワーク図の色も変える
			if(flags != 0) {
				// Non-zero flags swap the new bitmap into every item of group changeitem, keeping
				// position and scale; disp is a snapshot so the count ccnt walks a stable order
				// while the list is edited.
				List<DragShape> disp = new List<DragShape>();
				for(int i=0; i<displayList.Count; i++)	disp.Add(displayList[i]);
				DragShape drag;
				Point pos;
				SizeF scale;
				Bitmap m_b;
				int ind;
				int ccnt = 0;
				for(int i=0; i<keycount; i++) {
					for(int j=0; j<m_keynum[i]; j++) {
						if(i != changeitem) ccnt++;
						else {
							drag = disp[ccnt];
							pos = drag.ShapePosition;
							scale = drag.ShapeScale;
							m_b = m_btm[changeitem];
							ind = displayList.IndexOf(drag);
							displayList.RemoveAt(ind);
							displayList.Insert(ind, new DragShape(m_b, pos, scale));
							ccnt++;
						}
					}
				}
			}
			// m_image is set to a circle so the checks on m_image elsewhere pass in network mode.
			m_image = m_btm[0];
		}

		/// <summary>
		/// DragShape要素をリストに登録する。
		/// </summary>
		public void SetDisplayList()
		{
			if(m_image == null || networknum < 1) return;
			Form1 form1 = (Form1)myForm;
			form1.Invoke(form1.progDelegate, new Object[]{1});
			GetClientSize();
			cenpos = new Point(ClientSize.Width / 2, ClientSize.Height / 2);
			// Positions are computed from scratch, which replaces any manual moves.
			m_pts = new Point[networknum];
			m_width = m_image.Width;
			m_height = m_image.Height;
			x_imagescale = y_imagescale = 1;
			// An existing list is updated by index in place so pictures after the network keep
			// their slots.
			bool chkrep = (displayList.Count < 1) ? false : true;

			// キーワード毎に同心円上に項目を配置する
			// r:最初の半径, g:現在の半径, u:円周上の項目数, z:内側の円の項目数の合計, q:円周上の最大項目数, w:項目番号
			int r = 0, g = 0, u = 0, z = 0, q = 0, w = 0, prog = 0;
			// One key starts at radius 150; with several, a lone first item sits at the center and
			// a larger first group starts at 30; later keys add 150 and then 90 each.
			if(keycount == 1) {
				r = g = 150;
			}
			else if(keycount > 1) {
				if(m_keynum[0] == 1) {
					r = g = 0;
				}
				else if(m_keynum[0] > 1) {
					r = g = 30;
				}
			}
			DragShape ds = null;
			for(int i=0;i<keycount;i++) {
				if(i == 1) g += 150;
				else if(i > 1) g += 90;
				int j = 0;
				int k = 0;
				for(int l=0;l<m_keynum[i];l++) {
					// Ring capacity is 6+6k on rings that start at radius 30 and 31+6k on rings at
					// 150 and beyond, where k is the ring number within the key; a full ring moves
					// out by 30.
					if(r == 30) {
						q = 6+6*k;
					}
					if(r == 150 || g >= 150) {
						q = 31+6*k;
					}
					if(j > 0 && j >= q) {
						j = 0;
						k++;
						g += 30;
					}
					if(r == 0 && g < 150) {
						u = 1;
					}
					if(r == 30) {
						// z counts items on earlier rings and u is the number on this ring, either
						// a full ring or the remainder.
						z = 6*k+6*k*(k-1)/2;
						u = (m_keynum[i] > (6*(k+1)+6*k*(k+1)/2)) ? 6+6*k : m_keynum[i]-z;
					}
					if(r == 150 || g >= 150) {
						z = 31*k+6*k*(k-1)/2;
						u = (m_keynum[i] > (31*(k+1)+6*k*(k+1)/2)) ? 31+6*k : m_keynum[i]-z;
					}

					// Angles step by 6.3/u radians clockwise from the top; e.g. 12 items on one
					// ring at radius 150 are about 0.525 radians apart.
					int x = (int)(g * System.Math.Sin(j*6.3/u));
					int y = -1 * (int)(g * System.Math.Cos(j*6.3/u));
					// Offset by 15 so the 31-pixel circle's center lies on the ring.
					m_pts[w] = Point.Add(cenpos, new Size(x-15, y-15));
					// The bounds track top-left corners; GetMinMaxPosition then adds width and
					// height.
					if(w == 0) {
						nw_xmin = nw_xmax = m_pts[w].X;
						nw_ymin = nw_ymax = m_pts[w].Y;
					}
					else {
						if(nw_xmin > m_pts[w].X) {
							nw_xmin = m_pts[w].X;
							xminindex = w;
						}
						if(nw_ymin > m_pts[w].Y) {
							nw_ymin = m_pts[w].Y;
							yminindex = w;
						}
						if(nw_xmax < m_pts[w].X) {
							nw_xmax = m_pts[w].X;
							xmaxindex = w;
						}
						if(nw_ymax < m_pts[w].Y) {
							nw_ymax = m_pts[w].Y;
							ymaxindex = w;
						}
					}
					ds = new DragShape(m_btm[i], m_pts[w], new SizeF(1, 1));
					if(chkrep) {						// displaylistに要素が登録された後は置き換えを行う
						displayList.RemoveAt(w);
						displayList.Insert(w, ds);
					}
					else displayList.Add(ds);
					j++;
					w++;
					if(w >= networknum * prog / 9) {
						form1.Invoke(form1.progDelegate, new Object[]{1});
						prog++;
					}
				}
			}
			// Passes xmaxindex so the right edge includes the wider of that item's label and
			// circle.
			GetMinMaxPosition(0, xmaxindex, ds);
			form1.Invoke(form1.progDelegate, new Object[]{2});
		}

		/// <summary>
		/// 項目の座標と文字列の幅からネットワーク項目座標範囲を更新する。num=0 で初期化する。
		/// </summary>
		private void SetNetworkRect(int index, int num, Point pos)
		{
			Graphics g = Graphics.FromImage(m_canvas);
			string str = imageLabel[index];
			// The width is the label width but at least 30; the height is fixed at 30.
			Size size = Size.Round(g.MeasureString(str, canvasFont));
			int len = (size.Width > 30) ? size.Width : 30;
			g.Dispose();
			// num 0 starts new bounds; DrawBitmaps passes a running count, so its first drawn item
			// resets them.
			if(num == 0) {
				nw_xmin = pos.X;
				nw_xmax = pos.X+len;
				nw_ymin = pos.Y;
				nw_ymax = pos.Y+30;
			}
			else {
				if(nw_xmin > pos.X) nw_xmin = pos.X;
				if(nw_xmax < pos.X+len) nw_xmax = pos.X+len;
				if(nw_ymin > pos.Y) nw_ymin = pos.Y;
				if(nw_ymax < pos.Y+30) nw_ymax = pos.Y+30;
			}
		}

		//　ネットワーク画像配置領域を取得
		private void GetMinMaxPosition(int flags, int index, DragShape shape)
		{
			Graphics et = Graphics.FromImage(shape.ShapeImage);
			var gstr = imageLabel[index];					// 項目の文字列
			var gsize = Size.Round(et.MeasureString(gstr, canvasFont));		// 項目の文字列のサイズ
			var rstr = Rectangle.Round(shape.GetRect());					// shapeの範囲
			int len = (gsize.Width > rstr.Width) ? gsize.Width : rstr.Width;	// 文字列と画像の大きいほうの幅
			// Right after layout, flags 0 only widens the right and bottom edges.
			if(flags == 0) {		// 配置直後
				nw_xmax = m_pts[index].X + len;
				nw_ymax += rstr.Height;
			}
			else {					// 項目移動後
				bool chkw = true;

				// The moved item reaches its corner plus the wider of label and circle, and its
				// corner plus the circle height.
				int x = m_pts[index].X+len, y = m_pts[index].Y+rstr.Height;
				// If the moved item was the extreme one and moved inward, the edge follows it and
				// chkw turns false so the others are rescanned.
				if(nw_xmin > m_pts[index].X) {
					nw_xmin = m_pts[index].X;
					xminindex = index;
				} else if(index == xminindex) {
					nw_xmin = m_pts[index].X;
					chkw = false;
				}
				if(nw_xmax < x) {
					nw_xmax = x;
					xmaxindex = index;
				} else if(index == xmaxindex) {
					nw_xmax = x;
					chkw = false;
				}
				if(nw_ymin > m_pts[index].Y) {
					nw_ymin = m_pts[index].Y;
					yminindex = index;
				} else if(index == yminindex) {
					nw_ymin = m_pts[index].Y;
					chkw = false;
				}
				if(nw_ymax < y) {
					nw_ymax = y;
					ymaxindex = index;
				} else if(index == ymaxindex) {
					nw_ymax = y;
					chkw = false;
				}

				// 範囲の端にあった項目が内側に移動したら、他の項目から範囲を取り直す
				if(!chkw) {
					// The rescan can only push edges further out, and it uses the moved item's
					// circle size for every item.
					for(int i=0; i<networknum; i++) {
						if(i != index) {
							gstr = imageLabel[i];
							gsize = Size.Round(et.MeasureString(gstr, canvasFont));
							len = (gsize.Width > rstr.Width) ? gsize.Width : rstr.Width;
							if(nw_xmin > m_pts[i].X) {
								nw_xmin = m_pts[i].X;
								xminindex = i;
							}
							if(nw_xmax < m_pts[i].X + len) {
								nw_xmax = m_pts[i].X + len;
								xmaxindex = i;
							}
							if(nw_ymin > m_pts[i].Y) {
								nw_ymin = m_pts[i].Y;
								yminindex = i;
							}
							if(nw_ymax < m_pts[i].Y + rstr.Height) {
								nw_ymax = m_pts[i].Y + rstr.Height;
								ymaxindex = i;
							}
						}
					}
				}
				// The canvas is the network bounds widened to cover every picture.
				int x0 = nw_xmin, y0 = nw_ymin, x1 = nw_xmax, y1 = nw_ymax;
				for(int i=networknum; i<displayList.Count; i++) {
					DragShape shape2 = displayList[i];
					rstr = System.Drawing.Rectangle.Round(shape2.GetRect());
					x0 = (x0 > rstr.X) ? rstr.X : x0;
					y0 = (y0 > rstr.Y) ? rstr.Y : y0;
					x1 = (x1 < rstr.Right) ? rstr.Right : x1;
					y1 = (y1 < rstr.Bottom) ? rstr.Bottom : y1;
				}
				canvasRect = new Rectangle(x0, y0, x1-x0, y1-y0);
			}
			et.Dispose();
		}

		/// <summary>
		/// ネットワーク項目を画面の中央に寄せ、表示する要素全体の座標からCanvasの範囲を計算する。
		/// </summary>
		private void GetCanvasSize()
		{
			DragShape shape;

			if(networknum > 0) {
				cenpos = new Point(ClientSize.Width / 2, ClientSize.Height / 2);
				// Shifts the network so its center sits at the client center; e.g. bounds 100 to
				// 300 on X in a 600-wide client give center 200 and a shift of 100.
				var midpos = new Point((nw_xmin + nw_xmax) / 2, (nw_ymin + nw_ymax) / 2);		// 全体の相関項目の中心点
				var diffpos = Point.Subtract(cenpos, (Size)midpos);								// 相関項目の中心点からpictureboxの中心点の差
				// Bounds already right of or below the origin are always centered; otherwise they
				// are centered only while the canvas is smaller than the client. The shift is then
				// cut back so the minimum never goes below 0.
				int xx, yy;
				//------------------------------------------------
				if(nw_xmin > 0)
					{xx = diffpos.X;}
				else {
					xx = (canvasRect.Width < ClientSize.Width) ? diffpos.X : 0;
				}
				//------------------------------------------------
				if(nw_ymin > 0)
					{yy = diffpos.Y;}
				else {
					yy = (canvasRect.Height < ClientSize.Height) ? diffpos.Y : 0;
				}

				// 項目の最小座標が負になるならば0に揃える
				if(nw_xmin + xx < 0)
					{xx = - nw_xmin;}
				if(nw_ymin + yy < 0)
					{yy = - nw_ymin;}

				diffpos = new Point(xx, yy);
				if((xx != 0) || (yy != 0))
				{
					// ネットワーク要素の座標を移動し、最大最小を調整
					for(int i=0; i<networknum; i++) {
						shape = displayList[i];
						// Every stored position in network coordinates moves by the same amount,
						// including deleted positions and the move history.
						m_pts.SetValue(Point.Add(m_pts[i], (Size)diffpos), i);
						shape.ShapePosition = m_pts[i];
					}
					if(delpt.Count > 0) {
						var pts = new List<Point>();
						for(int i=0; i<delpt.Count; i++) pts.Add(delpt[i]);
						delpt.Clear();
						for(int i=0; i<pts.Count; i++)
							delpt.Add(Point.Add(pts[i], (Size)diffpos));
					}
					if(movetrace.Count > 0) {
						var pts = new List<Point>();
						for(int i=0; i<movetrace.Count; i++) pts.Add(movetrace[i]);
						movetrace.Clear();
						for(int i=0; i<pts.Count; i++)
							movetrace.Add(Point.Add(pts[i], (Size)diffpos));
					}
					nw_xmin += xx;
					nw_ymin += yy;
					nw_xmax += xx;
					nw_ymax += yy;
					// 選択中のネットワーク項目のドラッグ開始位置も補正する
					if(m_itemnum >= 0 && m_itemnum < networknum) {
						// Keeps a drag in progress on a network item consistent with the shift.
						m_dragStartPos.X += xx;
						m_dragStartPos.Y += yy;
						m_shapeStartPos.X += xx;
						m_shapeStartPos.Y += yy;
					}
				}
			}

			int x0, x1, y0, y1;
			Rectangle rect;
			// キャンバスの範囲を表示する要素全体の座標から取得する。
			{
				// The loop finds the minimum in x1 and y1 and the maximum in x0 and y0; starting
				// the maximum at 0 keeps the right and bottom edges at or beyond the origin.
				Rectangle screenRect = Screen.PrimaryScreen.Bounds;
				x1 = screenRect.Right;
				y1 = Screen.PrimaryScreen.Bounds.Bottom;
				x0 = y0 = 0;
				for(int i=networknum; i<displayList.Count; i++) {
					shape = displayList[i];
					rect = Rectangle.Round(shape.GetRect());
					x1 = (x1 > rect.X) ? rect.X : x1;
					y1 = (y1 > rect.Y) ? rect.Y : y1;
					x0 = (x0 < rect.Right) ? rect.Right : x0;
					y0 = (y0 < rect.Bottom) ? rect.Bottom : y0;
				}
				if(networknum > 0) {															// ネットワーク項目が指定されていれば
					x1 = (x1 > nw_xmin) ? nw_xmin : x1;
					y1 = (y1 > nw_ymin) ? nw_ymin : y1;
					x0 = (x0 < nw_xmax) ? nw_xmax : x0;
					y0 = (y0 < nw_ymax) ? nw_ymax : y0;
				}
				canvasRect = new Rectangle(new Point(x1, y1), new Size(x0 - x1, y0 - y1));
			}
		}
		/// <summary>
		/// ネットワーク図を描画する。
		/// </summary>
		private void DrawNetwork()
		{
			if(networknum < 1) return;
			IsCorrelMode();
			// The map is rebuilt only after a mode or range change.
			if(rangechange) GetNetwork(m_mode);
			// Non-focus mode forgets any recorded hidden items; hide mode records the items with
			// no links.
			if(m_focus == 0) {															// 0=>'Non-Focus (Don't hide others)
				unfocusList.Clear();
				unfocusLabel.Clear();
				unfocusitem.Clear();
			}
			else if(m_focus == 1) HideUnfocus();

			// In Rearrange mode, or when nothing is hidden, the canvas is redrawn as is; in
			// Display mode with hiding, the data is reduced and laid out again.
			if(m_arrange == 1 || (m_arrange == 0 && m_focus == 0)) {
				DrawCanvas(0);
			} else {
				ReDrawNetwork(3);
			}
			Form1 form1 = (Form1)myForm;
			form1.Invoke(form1.selectTabDelegate, new Object[]{5});		// 相関図画面を表示
			Invoke(setCanvasMenuDelegate, new Object[]{2});					// 相関図画面用メニューの制御
		}

		/// <summary>
		/// 選択した相関モードのデータがない場合は、もう一方のモードに切り替える。
		/// </summary>
		private void IsCorrelMode()
		{
			// Switches to the other mode when the chosen one has no data and stores the switch in
			// the form's setting; e.g. a loaded file with only normalized values forces mode 1.
			if((m_mode == 0 && !is_relate) || (m_mode == 1 && !is_relatenormal)) {
				string message = (Form1.org_lang == 1) ? string.Format("No data for correlation mode{0} are available.\n", m_mode + 1)
					: string.Format("選択した相関モード{0} のデータがありません。\n", m_mode + 1);
				if(is_relate || is_relatenormal) {
					message += (Form1.org_lang == 1) ? string.Format("The graph for correlation mode{0} are displayed.", 2 - m_mode)
						: string.Format("相関モード{0} の結果を図示します。", 2 - m_mode);
				}
				MessageBox.Show(message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				m_mode = 1 - Form1.correlmode;
				Form1.correlmode = m_mode;
			}
		}

		/// <summary>
		/// 変更された相関パラメータを反映して相関図を再表示する。
		/// </summary>
		public void ResetCorrelation()
		{
			// change notes any difference from the form's settings; rangechange additionally
			// forces GetNetwork.
			bool change = false;
			// The map is rebuilt in DrawNetwork or ToggleFocus, after IsCorrelMode has checked
			// that the new mode has data.
			if(Form1.correlmode != m_mode) {
				rangechange = true;
				change = true;
			}
			if(Form1.correlfocus != m_focus || Form1.correlarrange != m_arrange) change = true;
			for(int i=0; i<range.Length; i++) {
				if(range[i] != Form1.correlRange[i]) {
					change = true;
					rangechange = true;
					range[i] = Form1.correlRange[i];
				}
			}
			if(!change) return;

			// 削除されたネットワーク項目があれば中止する
			bool deleted = false;
			for(int i=0; i<delImageList.Count; i++) {
				DragShape drag = delImageList[i];
				// A deleted network item is recognized by its image being one of the circle
				// bitmaps in m_btm.
				for(int j=0; j<m_btm.Length; j++) {
					if(drag.ShapeImage.Equals(m_btm[j])) {
						deleted = true;
						break;
					}
				}
				if(deleted) break;
			}
			if(deleted) {
				string message = (Form1.org_lang == 1) ? "Please retry after recovering deleted items by undo menu" : "削除したアイテムを元に戻してからやり直して下さい。\n";
				MessageBox.Show(message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// The form's settings are put back so they match what is still drawn.
				Form1.correlmode = m_mode;
				Form1.correlfocus = m_focus;
				Form1.correlarrange = m_arrange;
				for(int i=0; i<range.Length; i++) Form1.correlRange[i] = range[i];
				return;
			}
			// Items hidden in Display mode are put back first, as a new layout of the reduced
			// data would lose them.
			if(m_focus == 1 && m_arrange == 0) {
				m_focus = 0;
				ToggleFocus();
				rangechange = true;
			}
			m_mode = Form1.correlmode;
			m_arrange = Form1.correlarrange;
			// In Display mode a focus change is handled by ToggleFocus alone.
			if(m_arrange == 0 && Form1.correlfocus != m_focus) {
				m_focus = Form1.correlfocus;
				ToggleFocus();
				return;
			}
			m_focus = Form1.correlfocus;
			// Any other change lays the network out again and redraws it.
			SetDisplayList();
			DrawNetwork();
		}

		/// <summary>
		/// mode値は 0:相関コール数／1:規格化相関比
		/// 各項目について、表示範囲以上の相関を持つ項目番号のリストをm_mapに登録する。
		/// </summary>
		private void GetNetwork(int mode)
		{
			m_map.Clear();
			int ixx = 0;		// 相関データのインデックス
			int q1 = 0;			// 注目キーワードの項目の先頭位置
			int mbase = 0;		// 注目キーワードの組み合わせの最大値の先頭インデックス
			int mxx = 0;		// 最大値のインデックス
			int k, k1, q2, m, n;
			float fs, cw;
			for(int i=0; i<keycount; i++) {
				for(int j=0; j<m_keynum[i]; j++) {
					List<int> lst = new List<int>();
					k = j + q1;
					// 登録済みの項目のうち、この項目と相関するもの
					var cpy = new int[m_map.Count];
					// Earlier items whose lists already contain k are added, so each link appears
					// in both items' lists.
					var tmp = new List<int>[m_map.Count];
					m_map.Keys.CopyTo(cpy, 0);
					m_map.Values.CopyTo(tmp, 0);
					for(int ii=0; ii<m_map.Count; ii++) {
						int key = cpy[ii];
						var s = tmp[ii];
						for(int jj=0; jj<s.Count; jj++) {
							if(k == s[jj]) {
								lst.Add(key);
								break;
							}
						}
					}

					// この項目より後の項目で相関するもの
					k1 = (keycount == 1) ? 0 : i + 1;
					q2 = q1;
					mxx = mbase;
					for(int k2=k1; k2<keycount; k2++) {
						m = (keycount == 1) ? j + 1 : 0;
						// The threshold is range[0] percent of the group-pair maximum; e.g.
						// maximum 40 and range[0] 25 keep pairs of 10 or more.
						fs = (mode == 0) ? m_max[mxx] : m_maxnormal[mxx];
						for(int jxx = m; jxx<m_keynum[k2]; jxx++) {
							cw = (mode == 0) ? m_relate[ixx] : m_relatenormal[ixx];
							// Zero or negative values never link; both branches advance the pair
							// index so it stays aligned with the pair order.
							if(cw <= 0) ixx++;
							else {
								if(cw >= fs * range[0] / 100d) {
									// 要素の配列番号に変換
									n = (keycount == 1) ? jxx : jxx + q2 + m_keynum[i];
									lst.Add(n);
								}
								ixx++;
							}
						}
						q2 += m_keynum[k2];
						mxx++;
					}
					// Keys are added in item order, so they run 0 to networknum-1 and a position
					// in the value list equals the key.
					m_map.Add(k, lst);
				}
				q1 += m_keynum[i];
				mbase = mxx;
			}

			rangechange = false;
		}
		/// <summary>
		/// non-focusを実行する
		/// </summary>
		private void HideUnfocus()
		{
			// 登録アイテムを初期化
			unfocusList = new List<DragShape>();
			unfocusLabel = new List<string>();
			unfocusitem = new List<int>();

			DragShape drag;
			string lbl;
			var cpy = new int[m_map.Count];
			var tmp = new List<int>[m_map.Count];
			m_map.Keys.CopyTo(cpy, 0);
			m_map.Values.CopyTo(tmp, 0);
			// Walks items from the last down, so removing one does not shift the indices of those
			// still to be visited.
			for(int i=m_map.Count-1; i>=0; i--) {
				var j = cpy[i];
				var s = tmp[i];
				if(s.Count < 1) {
					// 相関のない項目を外す
					if(m_arrange == 0) {
						// Only Display mode removes items from the lists; Rearrange mode just
						// records them, and drawing skips them.
						drag = displayList[j];
						lbl = imageLabel[j];
						displayList.RemoveAt(j);
						imageLabel.RemoveAt(j);
						unfocusList.Add(drag);
						unfocusLabel.Add(lbl);
						networknum--;
					}
					// unfocusitem ends in descending order, which ToggleFocus relies on when
					// restoring.
					unfocusitem.Add(j);
				}
			}
			hideitem = new int[unfocusitem.Count];
			// hideitem is filled only in Display mode; in Rearrange mode it keeps the zeros of a
			// new array of the same length.
			if(m_arrange == 0) {
				for(int i=0; i<hideitem.Length; i++)
					hideitem[i] = unfocusitem[i];
			}
		}

		/// <summary>
		/// non-focusの表示を切り替える
		/// </summary>
		private void ToggleFocus()
		{
			if(networknum < 1) return;
			IsCorrelMode();
			if(rangechange) GetNetwork(m_mode);
			undrawtext = false;

			if(m_focus == 0) {
				// displayListから外したunfocusListのアイテムを元のdisplayListに戻す。
				int n = unfocusitem.Count;
				hideitem = new int[n];
				// Restores from the end of unfocusitem, the lowest index first, so each insert
				// lands where it was; e.g. hidden items 5 and 2 are reinserted at 2 and then 5.
				for(int i=n-1; i>=0; i--) {
					DragShape drag = unfocusList[i];
					string lbl = unfocusLabel[i];
					int p = unfocusitem[unfocusitem.Count-1];
					displayList.Insert(p, drag);
					imageLabel.Insert(p, lbl);
					hideitem[i] = p;
					unfocusitem.RemoveAt(unfocusitem.Count-1);
					networknum++;
				}
				// ReDrawNetwork 2 refills the saved correlation values, while 3 removes the hidden
				// items' values.
				ReDrawNetwork(2);
			}
			else if(m_focus == 1) {
				HideUnfocus();
				ReDrawNetwork(3);
			}
		}

		/// <summary>
		/// ネットワーク項目間の相関線を描画する。
		/// </summary>
		/// <param name="flags">0:すべての線を通常色で描く, その他:選択項目との関係で描き分ける</param>
		/// <param name="index">0:選択項目に関係する線を反転色で描く, 1:選択項目に関係しない線を通常色で描く</param>
		private void DrawLines(int flags, int index)
		{
			Point pp = Point.Empty;
			Point point0, point1;
			Graphics g = Graphics.FromImage(m_canvas);
			Pen pen = null;
			Color color;
			float p0, mm;
			int cc = 0;			// 相関データのインデックス
			int r1 = 0;			// 注目キーワードの項目の先頭位置
			int mbase = 0;		// 注目キーワードの組み合わせの最大値の先頭インデックス
			int mi = 0;			// 最大値のインデックス
			int r2, j1, n1, idx0, idx1;
			int chkn = (keycount == 1) ? keycount : keycount - 1;
			for(int k=0; k<chkn; k++) {
				for(int i=0; i<m_keynum[k]; i++) {
					j1 = (keycount == 1) ? 0 : k + 1;
					r2 = r1;
					mi = mbase;
					for(int j2=j1; j2<keycount; j2++) {
						n1 = (keycount == 1) ? i + 1 : 0;
						mm = (m_mode == 0) ? m_max[mi] : m_maxnormal[mi];
						for(int j=n1; j<m_keynum[j2]; j++) {
							idx0 = (keycount == 1) ? i : i + r1;
							idx1 = (keycount == 1) ? j : j + r2 + m_keynum[k];
							// flags 0 draws every line in the line color.
							if(flags == 0) color = m_color[0];
							else {
								// A line is related when either end is m_itemnum; index 0 draws
								// only related lines, in the complement of the line color at alpha
								// 180, and index 1 only unrelated ones; skipped lines still
								// advance cc.
								bool related = (m_itemnum == idx0 || m_itemnum == idx1);
								if((related && index == 1) || (!related && index == 0)) {
									cc++;
									continue;
								}
								// 選択項目に関係する線は半透明の反転色にする
								color = (index == 1) ? m_color[0] : Color.FromArgb(180, 255 - m_color[0].R, 255 - m_color[0].G, 255 - m_color[0].B);
							}
							p0 = (m_mode == 0) ? m_relate[cc] : m_relatenormal[cc];
							if(p0 <= 0) cc++;
							else {
								point0 = Point.Subtract(Point.Subtract(m_pts[idx0], (Size)pp), (Size)canvasRect.Location);
								point1 = Point.Subtract(Point.Subtract(m_pts[idx1], (Size)pp), (Size)canvasRect.Location);
								if(p0 < mm * range[0] / 100d) cc++;
								else {
									// Width 1, 3 or 5 by band; e.g. maximum 40 and ranges
									// {20,50,80} give bands at 8, 20 and 32, so a value of 25
									// draws 3 pixels wide.
									if(p0 >= mm * range[0] / 100d && p0 < mm * range[1] / 100d) pen = new Pen(color, 1f);
									else if(p0 >= mm * range[1] / 100d && p0 < mm * range[2] / 100d) pen = new Pen(color, 3f);
									else if(p0 >= mm * range[2] / 100d) pen = new Pen(color, 5f);
									// sita is the line's angle from the horizontal; the masks turn
									// each end toward the other.
									var sita = System.Math.Atan2(System.Math.Abs(point1.Y - point0.Y), System.Math.Abs(point1.X - point0.X));
									float xmask = (point1.X >= point0.X) ? 1f : -1f;
									float ymask = (point1.Y >= point0.Y) ? 1f : -1f;
									float xnask = -xmask;
									float ynask = -ymask;

									// 項目の円の縁から縁へ線を引く
									if((point0.X-point1.X)*(point0.X-point1.X) + (point0.Y-point1.Y)*(point0.Y-point1.Y) >= 15*15) {
										// Points are top-left corners, so 15 reaches the circle's
										// center and 15 more along the angle reaches its edge;
										// ends closer than 15 pixels draw nothing.
										g.DrawLine(pen,
											new PointF(point0.X + 15f*(1f + xmask*(float)System.Math.Cos(sita)), point0.Y + 15f*(1f + ymask*(float)System.Math.Sin(sita))),
											new PointF(point1.X + 15f*(1f + xnask*(float)System.Math.Cos(sita)), point1.Y + 15f*(1f + ynask*(float)System.Math.Sin(sita))));
									}
									cc++;
								}
							}
						}
						r2 += m_keynum[j2];
						mi++;
					}
				}
				r1 += m_keynum[k];
				mbase = mi;
			}
			g.Dispose();
		}

		/// <summary>
		/// ネットワーク項目の画像を描き、項目の範囲を更新する。
		/// m_focus==1 のときは相関のない項目を描かない。
		/// </summary>
		private void DrawBitmaps(int flags)
		{
			Point item;
			int i, len = 0;
			for(i=0; i<displayList.Count; i++) {
				// Only network items are drawn here.
				if(i >= networknum) break;
				bool chk = false;		// 描かない項目はtrue
				if(networknum < 2 || (networknum > 0 && i >= networknum)) {
					DragShape drag = displayList[i];
					item = drag.ShapePosition;
					item = (flags == 0) ? item : Point.Subtract(item, (Size)canvasRect.Location);
				}
				else {
					item = m_pts[i];
					// In hide mode, items with no links are skipped.
					if(m_focus == 1 && networknum > 1) {
						if(m_map.ContainsKey(i)) {
							var tmp = new List<int>[m_map.Count];
							m_map.Values.CopyTo(tmp, 0);
							// Relies on m_map's positions equalling its keys.
							var s = tmp[i];
							if(s.Count < 1)
								chk = true;
						}
						else
							chk = true;
					}
				}
				if(!chk) {
					Draw(i, flags);
					if(networknum > 0 && i < imageLabel.Count) {
						if(!undrawtext && flags == 0) {
							// Bounds are rebuilt from drawn items only when flags is 0 and labels
							// are allowed; len counts drawn items so the first one resets them.
							SetNetworkRect(i, len, item);
							len++;
						}
					}
				}
			}
			// Grows canvasRect to reach the new bottom-right edge but never shrinks it.
			canvasRect.Size = new Size((nw_xmax > canvasRect.Right) ? nw_xmax - canvasRect.X : canvasRect.Width, (nw_ymax > canvasRect.Bottom) ? nw_ymax - canvasRect.Y : canvasRect.Height);
		}

		/// <summary>
		/// 項目文字のフォントと色を設定し、相関図があれば描き直す。
		/// </summary>
		public void ChangeCanvasFont()
		{
			canvasFont = Form1.m_font[4];
			byte a = Form1.m_forecolor[4].A;
			byte r = Form1.m_forecolor[4].R;
			byte g = Form1.m_forecolor[4].G;
			byte b = Form1.m_forecolor[4].B;
			int[] col = new int[]{a, r, g, b};
			// Zero channels become 1 and color channels of 255 become 254; e.g. opaque black
			// (255,0,0,0) gives (255,1,1,1).
			for(int i=0; i<col.Length; i++) {
				if(col[i] == 0) col[i] = 1;
				else if(i != 0 && col[i] == 255) col[i] = 254;
			}
			var col2 = Color.FromArgb(col[0], col[1], col[2], col[3]);
			canvasBrush = new SolidBrush(col2);
			// With a network shown, the whole canvas is redrawn so labels use the new font and
			// color.
			if(networknum > 0) {
				m_canvas = new Bitmap(canvasRect.Width, canvasRect.Height);
				undrawtext = false;
				DrawLines(0, 0);
				DrawBitmaps(0);
				for(int i=networknum; i<displayList.Count; i++)
					Draw(i, 0);
				Invalidate();
			}
		}

		/// <summary>
		/// 相関図の情報かビットマップファイルを保存する。
		/// </summary>
		/// <param name="index">(0:saveNetwork, 1:saveNetworkImage, 2:saveImageAs)</param>
		public void ExportNetwork(int index)
		{
			Form1 form1 = (Form1)myForm;
			form1.Invoke(form1.selectTabDelegate, new Object[]{5});		// 相関図画面を表示
			if(networknum < 1) {
				string message;
				message = (Form1.org_lang == 1) ? "No correlation graph available." : "相関図がありません。";
				MessageBox.Show(message, "",
				            MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// index 0 writes the data file; any other value saves a picture through SaveImage.
			if(index == 0)	ExportNetworkData();
			else SaveImage(index);
		}

		/// <summary>
		/// 相関図の情報が未保存の場合に保存を促す
		/// </summary>
		/// <returns>(0:未保存なし, 1:保存, 2:Cancel)</returns>
		public int SaveNetwork()
		{
			Form1 form1 = (Form1)myForm;
			int num = 0;
			// Asks only when an unsaved network exists; Yes exports and returns 1, Cancel returns
			// 2, and callers stop on 2.
			if(!m_savenetwork && networknum > 0) {
				form1.Invoke(form1.selectTabDelegate, new Object[]{5});		// 相関図画面を表示
				string str = (Form1.org_lang == 1) ? "Export Correlations" : "相関図データの保存";
				string message =(Form1.org_lang == 1) ? string.Format("Unstored correlation data in '{0}' window is going to be cleared by ongoing process.\nExport them?\n\n", form1.tabPage5.Text)
				         : string.Format("「{0}」画面には未保存の相関図データがあります。データはこの処理によって消去されます。\nこのデータをファイルに保存しますか？\n\n", form1.tabPage5.Text);
				DialogResult result = MessageBox.Show(message, str,
				                                      MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if(result == DialogResult.Yes) {
					num = 1;
					ExportNetwork(0);
				}
				else if(result == DialogResult.Cancel)	num = 2;
			}
			return num;
		}

		/// <summary>
		/// 相関図データを、"Item=", "Position=", "KeySize=", "Relate=", "Max=", "RelateNormal=", "MaxNormal=" の行で保存する。
		/// ExportViewData()でダイアログを表示する。
		/// </summary>
		private void ExportNetworkData()
		{
			Form1 form1 = (Form1)myForm;
			string ext = "cor";
			string filter = (Form1.org_lang == 1) ? "Export Correlation Graph Data" : "相関図データの保存";

			string datapath;
			string tmp;
			// An earlier data file name is reused; otherwise the extension comes from the last
			// data file in preferences[10], or is cor.
			if(imagefile != string.Empty) datapath = imagefile;				// 前回のファイルパス
			else {
				tmp = Form1.preferences[10];
				datapath = (tmp == string.Empty) ? ext : tmp.Substring(tmp.LastIndexOf('.') + 1);
				string folder = form1.GetFolderWithSep(Form1.targetDir);
				imagefile = string.Format("{0}*.{1}", folder, datapath);
				Form1.currentdirpath = imagefile;
			}
			imagefile = form1.ExportViewData(0, datapath, filter);
			if(imagefile == string.Empty) {
				if(!Form1.exitApp)
				form1.Invoke(form1.demoDelegate2, new Object[]{1, "'Export Network' cancelled."});
				return;
			}
			// Shift_JIS is also the encoding LoadNetwork reads with.
			StreamWriter sw = new StreamWriter(imagefile, false, System.Text.Encoding.GetEncoding("Shift_JIS"));
			try
			{
				sw.WriteLine("#Network Data");
				string network = "Item=";
				// Each line is a key followed by comma-separated values; positions are written as
				// x and y separated by a space.
				for(int i=0; i<networknum; i++) {
					string keyval = imageLabel[i];
					tmp = (i < networknum-1) ? string.Format("{0},", keyval) : string.Format("{0}", keyval);
					network += tmp;
				}
				sw.WriteLine(network);
				network = "Position=";
				for(int i=0; i<networknum; i++) {
					tmp = (i < networknum-1) ? string.Format("{0} {1},", m_pts[i].X, m_pts[i].Y) : string.Format("{0} {1}", m_pts[i].X, m_pts[i].Y);
					network += tmp;
				}
				sw.WriteLine(network);
				network = "KeySize=";
				for(int i=0; i<keycount; i++) {
					tmp = (i < keycount-1) ? string.Format("{0},", m_keynum[i]) : string.Format("{0}", m_keynum[i]);
					network += tmp;
				}
				sw.WriteLine(network);
				// A section for a mode without data is left out, and LoadNetwork then leaves that
				// mode's flag false.
				if(is_relate) {
					network = "Relate=";
					for(int i=0; i<m_relate.Length; i++) {
						tmp = (i < relatenum-1) ? string.Format("{0},", m_relate[i]) : string.Format("{0}", m_relate[i]);
						network += tmp;
					}
					sw.WriteLine(network);
					network = "Max=";
					for(int i=0; i<maxnum; i++) {
						tmp = (i < maxnum-1) ? string.Format("{0},", m_max[i]) : string.Format("{0}", m_max[i]);
						network += tmp;
					}
					sw.WriteLine(network);
				}
				if(is_relatenormal) {
					network = "RelateNormal=";
					for(int i=0; i<m_relatenormal.Length; i++) {
						// Normalized values keep five decimals.
						tmp = (i < relatenum-1) ? string.Format("{0:F5},", m_relatenormal[i]) : string.Format("{0:F5}", m_relatenormal[i]);
						network += tmp;
					}
					sw.WriteLine(network);
					network = "MaxNormal=";
					for(int i=0; i<maxnum; i++) {
						tmp = (i < maxnum-1) ? string.Format("{0:F5},", m_maxnormal[i]) : string.Format("{0:F5}", m_maxnormal[i]);
						network += tmp;
					}
					sw.WriteLine(network);
				}
				sw.WriteLine("#End of Data");
			}
			catch(Exception e)
			{
				form1.Invoke(form1.demoDelegate2, new Object[]{1, e.Message});
				return;
			}
			finally
			{
				sw.Close();
			}
			Form1.preferences[10] = imagefile;
			form1.Invoke(form1.demoDelegate2, new Object[]{1, string.Format("Successfully exported present correlation graph data to {0}.", imagefile)});
			// Only a completed write marks the network saved and remembers the file.
			m_savenetwork = true;
		}

		/// <summary>
		/// 相関図データを読み込んで表示する
		/// </summary>
		public void LoadNetwork()
		{
			if(SaveNetwork() == 2) return;
			// The loaded data comes from a file, so it starts out saved.
			m_savenetwork = true;
			Form1 form1 = (Form1)myForm;
			string ext = (Form1.preferences[10] == string.Empty) ? "cor"
				: Form1.preferences[10].Substring(Form1.preferences[10].LastIndexOf('.') + 1);
			if(Form1.targetDir != string.Empty)
			{
				string folder = form1.GetFolderWithSep(Form1.targetDir);
				imagefile = string.Format("{0}*.{1}", folder, ext);
				Form1.currentdirpath = imagefile;
			}
			imagefile = string.Empty;
			// The open dialog runs on a separate STA thread that this thread waits for; the chosen
			// name comes back through Form1.dlgResult and openFileDialog1.
			System.Threading.Thread newThread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(form1.FileOpen));
			newThread.SetApartmentState(System.Threading.ApartmentState.STA);
			newThread.Start(ext);
			newThread.Join();
			if(Form1.dlgResult == DialogResult.OK) imagefile = form1.openFileDialog1.FileName;
			newThread.Abort();

			if(imagefile == string.Empty) return;

			StreamReader sr = new StreamReader(imagefile, System.Text.Encoding.GetEncoding("Shift_JIS"));
			try
			{
				string message;
				string line = sr.ReadLine();
				// The first line must be the header; only then is the canvas cleared.
				if(line.Equals("#Network Data")) {
					ClearCanvas(1);
					form1.Invoke(form1.demoDelegate2, new Object[]{1, "Now loading a correlation data. Wait a while..."});
				}
				else {
					message = (Form1.org_lang == 1) ? "Aborted importing because of an uncorrect correlation data file." : "相関図のデータファイルではないので、読込みは中止されました。";
					MessageBox.Show(message, (Form1.org_lang == 1) ? "Error" : "エラー",
					    MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				string[] sval;
				// A mode is marked available only when its section holds more than one value.
				is_relate = is_relatenormal = false;
				while((line = sr.ReadLine()) != string.Empty) {
					if(line.Equals("#End of Data")) break;
					string str = line.Substring(line.IndexOf('=')+1);
					sval = str.Split(',');
					// Item must come before Position, which sizes its array from networknum.
					if(line.Contains("Item=")) {
						networknum = sval.Length;
						imageLabel = new List<string>();
						for(int i=0; i<networknum; i++) imageLabel.Add(sval[i]);
					} else if(line.Contains("Position=")) {
						m_pts = new Point[networknum];
						int[] pt = new int[2];
						for(int i=0; i<networknum; i++) {
							string s = sval[i].Trim();					// 文字列の先頭と末尾からスペースを除去
							// Each position is x and y separated by a space.
							String[] val = s.Split(' ');
							for(int j=0; j<2; j++) pt[j] = int.Parse(val[j]);
							m_pts[i] = new Point(pt[0], pt[1]);
						}
					} else if(line.Contains("KeySize=")) {
						keycount = sval.Length;
						m_keynum = new int[keycount];
						for(int i=0; i<keycount; i++) {
							m_keynum[i] = int.Parse(sval[i]);
						}
					} else if(line.Contains("Relate=")) {
						relatenum = sval.Length;
						if(relatenum > 1) {
							is_relate = true;
							m_relate = new int[relatenum];
							for(int i=0; i<relatenum; i++) {
								m_relate[i] = int.Parse(sval[i]);
							}
						}
					} else if(line.Contains("Max=")) {
						maxnum = sval.Length;
						m_max = new int[maxnum];
						for(int i=0; i<maxnum; i++) {
							m_max[i] = int.Parse(sval[i]);
						}
					} else if(line.Contains("RelateNormal=")) {
						relatenum = sval.Length;
						if(relatenum > 1) {
							is_relatenormal = true;
							m_relatenormal = new float[relatenum];
							for(int i=0; i<relatenum; i++) {
								m_relatenormal[i] = float.Parse(sval[i]);
							}
						}
					} else if(line.Contains("MaxNormal=")) {
						maxnum = sval.Length;
						m_maxnormal = new float[maxnum];
						for(int i=0; i<maxnum; i++) {
							m_maxnormal[i] = float.Parse(sval[i]);
						}
					}
				}
			}
			catch(Exception e)
			{
				form1.Invoke(form1.demoDelegate2, new Object[]{1, e.Message});
				return;
			}
			finally
			{
				sr.Close();
			}
			// Built in the same order as a new network: colors, circles, layout, drawing.
			Form1.preferences[10] = imagefile;
			SetNetworkColors();
			SetNetworkItems(0);
			SetDisplayList();
			DrawNetwork();
			form1.Invoke(form1.demoDelegate2, new Object[]{1, "Loading completed."});
		}

		/// <param name="flags">0:右, 1:左, 2:上, 3:下</param>
		private void OnKeyDown(int flags)
		{
			if(m_draggedShape == null || !displayList.Contains(m_draggedShape)) return;	// 選択中の項目がない
			// A network item at or past the left or top edge cannot move by key in any direction.
			if(m_itemnum < networknum) {				// ネットワーク項目は負の座標に移動させない
				if(m_dragEndPos.X <= 0 || m_dragEndPos.Y <= 0) {
					this.Cursor = Cursors.No;
					return;
				}
			}
			Point p;
			if(flags == 0) p = new Point(m_dragEndPos.X+2, m_dragEndPos.Y);
			else if(flags == 1) p = new Point(m_dragEndPos.X-2, m_dragEndPos.Y);
			else if(flags == 2) p = new Point(m_dragEndPos.X, m_dragEndPos.Y-2);
			else p = new Point(m_dragEndPos.X, m_dragEndPos.Y+2);
			// Marks a selection as active, as a click would.
			m_mousedwn = true;
			MoveShape(p);
		}
		private void RightMouseEvent(int flag, Point pos)
		{
			if(m_image == null) return;
			// Adding the scroll offset turns the client point into world coordinates.
			Point p = GetScpos();
			Point po = Point.Add(p, (Size)pos);
			// A press selects like a left click but starts no move history; a release only clears
			// the highlight.
			if(flag == 0) {
				if(!m_selectall) {
					DragShape shape = FindShape(po);
					if(shape != null) {
						m_mousedwn = true;
						m_itemnum = displayList.IndexOf(shape);
						m_draggedShape = shape;
						m_dragStartPos = po;
						m_shapeStartPos = shape.ShapePosition;
						if(m_itemnum >= networknum) DrawCanvas(1);
						else ReDrawCanvas(1);
						SetCanvasMenuItems(3);
					}
				}
			}
			else {
				if(m_mousedwn) ReDrawCanvas(0);
			}
		}
		private void LeftMouseEvent(int flag, Point pos)
		{
			if(m_image == null) return;
			Form1 form1 = (Form1)myForm;
			Point p = GetScpos();
			Point po = Point.Add(p, (Size)pos);
			if(flag == 0) {
				// MouseDown
				this.Focus();
				// In select-all mode a click toggles select-all off instead of picking an item.
				if(m_selectall) SelectAllImages();
				else {
					DragShape shape = FindShape(po);
					if(shape != null) {
						m_mousedwn = true;
						m_itemnum = displayList.IndexOf(shape);
						m_draggedShape = shape;
						m_dragStartPos = po;
						m_shapeStartPos = shape.ShapePosition;
						// Pictures are highlighted through DrawCanvas, network items through
						// ReDrawCanvas, which also highlights their links.
						if(m_itemnum >= networknum) DrawCanvas(1);
						else ReDrawCanvas(1);
						// Selecting a different item restarts the move history at its current
						// position and disables back and forward.
						if(m_itemnum != orgitem) {
							orgitem = m_itemnum;
							movecount = 0;
							movetrace.Clear();
							movetrace.Add(m_shapeStartPos);
							form1.戻るBToolStripMenuItem.Enabled = false;
							form1.進むAToolStripMenuItem.Enabled = false;
							form1.toolStripButton[16].Enabled = false;
							form1.toolStripButton[17].Enabled = false;
						}
						SetCanvasMenuItems(3);
						form1.Invoke(form1.demoDelegate2, new Object[]{2, string.Format("X={0}, Y={1}", m_shapeStartPos.X, m_shapeStartPos.Y)});
					}
					else m_mousedwn = false;
				}
			} else {
				// MouseUp
				if(this.Cursor != Cursors.Hand) ReDrawCanvas(0);
				else if(!m_mousedwn) ReDrawCanvas(0);
				else {
					// A No cursor ends the drag unrecorded; otherwise the position is the start
					// plus the pointer delta, e.g. start (100,100), press at (10,10) and release
					// at (40,25) give (130,115).
					m_dragEndPos = Point.Add(m_shapeStartPos, (Size)Point.Subtract(po, (Size)m_dragStartPos));
					m_draggedShape.ShapePosition = m_dragEndPos;
					FollowMoveEvent();
				}
			}
		}
		private void OnMoveMouse(Point pos)
		{
			if(m_image == null || !m_mousedwn) return;

			Point p = GetScpos();
			Point po = Point.Add(p, (Size)pos);
			// ネットワーク項目は負の座標に移動させない
			Point shapePos = Point.Add(m_shapeStartPos, 
			                           (Size)Point.Subtract(po, (Size)m_dragStartPos));
			// Network items cannot be dragged to negative coordinates; the move is refused and the
			// cursor shows No.
			if(m_itemnum < networknum) {
				if(shapePos.X < 0 || shapePos.Y < 0) {
					this.Cursor = Cursors.No;
					return;
				}
			}
			MoveShape(shapePos);
		}
		/// <param name="pt">表示座標</param>
		private void MoveShape(Point pt)
		{
			Form1 form1 = (Form1)myForm;
			form1.Invoke(form1.demoDelegate2, new Object[]{2, string.Format("X={0}, Y={1}", pt.X, pt.Y)});
			m_dragEndPos = pt;
			m_draggedShape.ShapePosition = pt;
			// A picture only needs a redraw; a network item also updates m_pts, the bounds, the
			// bitmap size and the scroll bars before drawing with its links highlighted.
			if(m_itemnum >= networknum) {
				DrawCanvas(1);
			}
			else {							// ネットワーク項目を移動したら
				m_pts.SetValue(pt, m_itemnum);	// 座標値を変更する
				GetMinMaxPosition(1, m_itemnum, m_draggedShape);
				m_canvas = new Bitmap(canvasRect.Width, canvasRect.Height);
				DisplayScrollBars();
				SetScrollBarValues();
				ReDrawCanvas(1);
			}
		}
		/// <summary>
		/// 図形の移動を巻き戻して表示する。
		/// </summary>
		/// <param name="flags">0:戻る, その他:進む</param>
		public void CancelMoveShape(int flags)
		{
			Form1 form1 = (Form1)myForm;
			m_mousedwn = false;
			if(flags == 0) {
				// movecount indexes movetrace; e.g. trace [A,B,C] at 2 goes back to B at 1, and
				// forward returns to C.
				if(movecount > 0) {
					movecount--;
					MoveShape(movetrace[movecount]);
					form1.進むAToolStripMenuItem.Enabled = true;
					form1.toolStripButton[17].Enabled = true;
					if(movecount == 0) {
						form1.戻るBToolStripMenuItem.Enabled = false;
						form1.toolStripButton[16].Enabled = false;
					}
				}
			}
			else {
				if(movecount < movetrace.Count-1) {
					movecount++;
					MoveShape(movetrace[movecount]);
					form1.戻るBToolStripMenuItem.Enabled = true;
					form1.toolStripButton[16].Enabled = true;
					if(movecount == movetrace.Count-1) {
						form1.進むAToolStripMenuItem.Enabled = false;
						form1.toolStripButton[17].Enabled = false;
					}
				}
			}
		}
		/// <summary>
		/// 項目移動後に再描画し、移動先を移動履歴に登録する
		/// </summary>
		private void FollowMoveEvent()
		{
			// Drawing without highlight first shows the move as finished.
			ReDrawCanvas(0);
			if(m_dragEndPos != m_shapeStartPos) {	// 移動先が移動元と変わったら移動履歴の最後に登録する。
				Form1 form1 = (Form1)myForm;
				movecount++;
				movetrace.Add(m_dragEndPos);
				form1.戻るBToolStripMenuItem.Enabled = true;
				form1.toolStripButton[16].Enabled = true;
			}
		}
		//----------------------------------------
		/// <summary>
		/// 選択中の項目の表示状態(index=1:選択, 0:通常)を反映してキャンバスを描き直す。
		/// </summary>
		/// <param name="index"></param>
		public void ReDrawCanvas(int index)
		{	// 選択項目がネットワーク項目なら、それに関連する線と項目を描き分ける。
			// For a network item: lines, then related items, then the rest, then the item itself;
			// in highlight mode the related lines come last, over the circles.
			if(m_itemnum < networknum) {
				DrawLines(index, index);
				int c;
				var s = new List<int>();
				if(m_map.ContainsKey(m_itemnum)) {
					var cpy = new List<int>[m_map.Count];
					m_map.Values.CopyTo(cpy, 0);
					// Relies on m_map's positions equalling its keys.
					s = cpy[m_itemnum];
					c = s.Count;
				} else {
					c = 0;
				}

				var t = new int[c+1];
				t[0] = m_itemnum;
				for(int i=0; i<s.Count; i++) {
					Draw(s[i], index);
					t[i+1] = s[i];
				}
				for(int i=0; i<networknum; i++) {
					if(System.Array.IndexOf(t, i) < 0) {
						// Hidden items stay undrawn in hide mode.
						if(m_focus != 1 || !IsHiden(i)) Draw(i, 0);
					}
				}
				if(m_map.ContainsKey(m_itemnum)) Draw(m_itemnum, index);
				if(index == 1) DrawLines(index, 0);
			}
			// Pictures are redrawn afterwards so they stay on top; only the selected one is
			// highlighted.
			for(int i=networknum; i<displayList.Count; i++) {
				int j = (i == m_itemnum) ? index : 0;
				Draw(i, j);
			}
			Invalidate();
		}

		/// <summary>
		/// 全てのアイテム項目の選択状態を切り替える。
		/// </summary>
		public void SelectAllImages()
		{
			for(int i=0; i<displayList.Count; i++) {
				// Each visible item is drawn highlighted when turning on and plain when turning
				// off; the flag flips after drawing.
				if(m_focus == 0 || (m_focus == 1 && !IsHiden(i))) {
					if(!m_selectall) Draw(i, 1);
					else Draw(i, 0);
				}
			}
			Invalidate();
			m_selectall = !m_selectall;
			m_mousedwn = false;
		}
		/// <summary>
		/// ネットワーク項目の色を変更するダイアログを表示する。
		/// </summary>
		public void ChangeItemColor()
		{
			if(networknum < 1) return;
			string message;
			// One key always changes group 0; with several, the group is found by counting items
			// in key order, e.g. groups {3,12} and item 5 give group 1.
			if(keycount == 1) changeitem = 0;
			else {
				if(!m_mousedwn) {
					message = (Form1.org_lang == 1) ? "Click an item to change color." : "色を変更するアイテムをひとつ、左クリックで選んで下さい。";
					MessageBox.Show(message, "",
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				else {
					bool chk = false;
					int num = 0;
					for(int i=0; i<keycount; i++) {
						for(int j=0; j<m_keynum[i]; j++) {
							if(num == m_itemnum) {
								changeitem = i;
								chk = true;
								break;
							}
							num++;
						}
						if(chk) break;
					}
				}
			}
			// The dialog is modal.
			ChangeColorDlg frm = new ChangeColorDlg((Form1)myForm, changeitem);
			frm.ShowDialog();
		}
		/// <summary>
		/// オリジナルの色設定情報を返す。
		/// </summary>
		/// <returns>色情報</returns>
		public Color[] GetItemColors()
		{
			SetOrgColors();
			return org_color;
		}
		/// <summary>
		/// 現在の色リストをColor[] org_colorにセットする。
		/// </summary>
		private void SetOrgColors()
		{
			// org_color only grows, so colors beyond the current count are kept for later groups.
			if(org_color.Length < m_color.Length)
				org_color = new Color[m_color.Length];
			for(int i=0; i<m_color.Length; i++)
				org_color[i] = m_color[i];
		}
		/// <summary>
		/// 相関図の色をキーワード数に合わせてセットする。
		/// </summary>
		private void SetNetworkColors()
		{
			SetOrgColors();
			m_color = new Color[keycount + 1];
			m_color[0] = org_color[0];
			// Group colors cycle through org_color entries 1 and up; e.g. four entries and five
			// keys give entries 1, 2, 3, 1, 2.
			for(int i=0;i<m_color.Length-1;i++)
				m_color[i+1] = org_color[i%(org_color.Length-1)+1];
		}
		/// <summary>
		/// 相関図の色を起動時にセットする。
		/// </summary>
		private void SetItemColors()
		{
			Form1 form1 = (Form1)myForm;
			// Four slots to start; SetOrgColors enlarges it if m_color is longer.
			org_color = new Color[4];
			m_color = form1.GetNetworkColor();
		}
		/// <summary>
		/// 色変更ダイアログで選んだ色を描画色にセットする。
		/// </summary>
		/// <param name="color"></param>
		public void SetCurrentItemColor(Color[] color)
		{
			// color[0] is the line color and color[1] the color of group changeitem.
			m_color[0] = color[0];
			m_color[changeitem+1] = color[1];
		}
		/// <summary>
		/// 色変更ダイアログに現在の描画色を返す。
		/// </summary>
		/// <returns></returns>
		public Color[] GetCurrentItemColor()
		{
			Color[] color = new Color[2];
			color[0] = m_color[0];
			color[1] = m_color[changeitem+1];
			return color;
		}
		/// <summary>
		/// 画像アイテムを削除(index=0)または切り取り(index=1)して、displayListから外す。
		/// </summary>
		public void DeleteImage(int index)
		{
			// Delete-all only clears the canvas and selection; displayList and the network data
			// stay so UndoImage can redraw them, and an empty label marks the step.
			if(m_selectall) {		// すべて削除
				if(index == 1) CopyImage();
				ClearCanvas(0);
				m_selectall = false;
				delall = true;
				delImageLabel.Add("");
				networknum = 0;
			}
			else {					// m_draggedShapeで指定したアイテムを削除
				delall = false;
				if(displayList.Count < 1) return;
				string command;
				if(displayList.Count == 1) {
					m_draggedShape = displayList[0];
					m_itemnum = 0;
				}
				else if(displayList.Count > 1) {
					// With several items a click must have selected one; cutting a network item
					// does nothing.
					if(!m_mousedwn) {
						command = string.Empty;
						if(index == 0) command = (Form1.org_lang == 1) ? "delete" : "削除";
						else if(index == 1) command = (Form1.org_lang == 1) ? "cut" : "切り取る";
						command = (Form1.org_lang == 1) ? string.Format("Click the image to {0}.", command) : string.Format("{0}対象を左クリックで選んで下さい。", command);
						MessageBox.Show(command, "",
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					else if(index == 1 && m_itemnum < networknum) return;		// ネットワーク画像の切り取りを中止する
				}
				// Cut copies first, while the item is still in the list.
				if(index == 1) CopyImage();
				displayList.Remove(m_draggedShape);
				delImageList.Add(m_draggedShape);
				// Undo entries: the shape, its slot and, below, its label.
				delitem.Add(m_itemnum);
				// hideitem names the single removed index for ReDrawNetwork.
				hideitem = new int[1];
				hideitem[0] = m_itemnum;
				m_mousedwn = false;
				if(m_itemnum >= networknum) {		// 画像を削除したら
					delImageLabel.Add("");
					if(displayList.Count < 1) ClearCanvas(0);
					else {
						DrawCanvas(0);
						// 画像が1つだけ残ったら、それを現在の画像にする。
						if(networknum < 1 && displayList.Count == 1) {
							m_draggedShape = displayList[0];
							m_image = m_draggedShape.ShapeImage;
							m_width = (int)m_draggedShape.GetRect().Width;
							m_height = (int)m_draggedShape.GetRect().Height;
						}
					}
				}
				else {								// ネットワーク画像を削除したら
					// ラベルを退避しリストから削除
					delImageLabel.Add(imageLabel[m_itemnum]);
					imageLabel.RemoveAt(m_itemnum);
					networknum--;
					undrawtext = false;
					// In Rearrange mode the removed position goes to delpt and m_pts closes the
					// gap; Display mode lays everything out again.
					if(m_arrange == 1) {
						Point[] pts = new Point[networknum];					// 削除した項目を除いた配置座標
						for(int i=0; i<networknum; i++) {
							if(i < m_itemnum) pts[i] = m_pts[i];
							else pts[i] = m_pts[i + 1];
						}
						delpt.Add(m_pts[m_itemnum]);
						m_pts = new Point[networknum];
						for(int i=0; i<networknum; i++) m_pts[i] = pts[i];
					}
					ReDrawNetwork(1);
				}
			}
			// In hide mode, if every remaining item is hidden, the selection is cleared.
			if(networknum > 0 && m_focus == 1 && IsAllHiden()) ClearImage();
			m_itemnum = movecount = 0;
			orgitem = -1;
			movetrace.Clear();
			if(networknum < 1) SetCanvasMenuItems(1);
			else SetCanvasMenuItems(2);
		}

		/// <summary>
		/// DeleteImageメソッドの操作を巻き戻して再描画する。
		/// </summary>
		public void UndoImage()
		{
			if(!delall) {
				// Pops the last deleted shape and puts it back at its old index.
				m_draggedShape = delImageList[delImageList.Count - 1];
				m_itemnum = delitem[delitem.Count - 1];
				hideitem = new int[1];
				hideitem[0] = m_itemnum;
				displayList.Insert(hideitem[0], m_draggedShape);
				delitem.RemoveAt(delitem.Count - 1);
				delImageList.Remove(m_draggedShape);
			}
			else if(m_draggedShape == null) m_draggedShape = displayList[displayList.Count - 1];
			// After a delete-all with no shape set, the last list item is used; either way m_image
			// follows the restored shape.
			m_image = m_draggedShape.ShapeImage;
			string lbl = delImageLabel[delImageLabel.Count - 1];
			// An empty label means a picture or a delete-all.
			if(lbl == string.Empty || lbl == null) {
				if(delall) {
					undrawtext = false;
					networknum = NetworkNumValue();
				}
				DrawCanvas(0);
			}
			else {													// ラベルを持っていたらネットワーク画像
				undrawtext = false;
				if(delall) {
					networknum = NetworkNumValue();
					DrawNetwork();
				}
				else {
					networknum++;
					imageLabel.Insert(m_itemnum, lbl);
					// Rearrange mode puts the saved position back into m_pts at the restored
					// index.
					if(m_arrange == 1) {
						Point[] pts = new Point[m_pts.Length];
						pts = (Point[])m_pts.Clone();
						m_pts = new Point[networknum];
						for(int i=0; i<networknum; i++) {
							if(i < m_itemnum) m_pts[i] = pts[i];
							else if(i == m_itemnum) m_pts[i] = delpt[delpt.Count-1];
							else m_pts[i] = pts[i - 1];
						}
						m_draggedShape.ShapePosition = m_pts[m_itemnum];
						delpt.RemoveAt(delpt.Count - 1);
						GetMinMaxPosition(1, m_itemnum, m_draggedShape);
					}
					ReDrawNetwork(0);
				}
			}
			m_itemnum = movecount = 0;
			orgitem = -1;
			movetrace.Clear();
			if(delall) delall = false;
			// The label is popped last, after both branches have read it.
			delImageLabel.RemoveAt(delImageLabel.Count - 1);
			if(networknum < 1) SetCanvasMenuItems(1);
			else SetCanvasMenuItems(2);
		}

		/// <summary>
		/// 項目の削除・復元・非表示に合わせて相関データを組み直し、ネットワーク図を再作図する。
		/// 項目数が0になるときはcanvasも削除する。
		/// </summary>
		/// <param name="flags">0:削除の復元, 1:削除, 2:non-focusの解除, 3:non-focus</param>
		private void ReDrawNetwork(int flags)
		{
			int k, n, h;
			int[] key = new int[keycount];
			var kval = new List<int>();
			// Restores (0 and 2) pop the saved key counts; deletes and hides (1 and 3) push the
			// current ones and then subtract the items in hideitem from each group.
			if(flags == 0 || flags == 2) {
				// 前回のキーワード数とキーワード項目数に戻す
				if(org_keycount.Count > 0) {
					keycount = org_keycount[org_keycount.Count - 1];
					key = new int[keycount];
					m_keynum = new int[keycount];
					kval = org_keynum[org_keynum.Count - 1];
					for(int j=0; j<kval.Count; j++) {
						m_keynum[j] = kval[j];
					}
				}
				n = keycount;
				for(int j=0; j<keycount; j++) key[j] = m_keynum[j];
			}
			else {
				// 現在のキーワード数とキーワード項目数を保存する
				org_keycount.Add(keycount);
				for(int j=0; j<keycount; j++) {
					kval.Add(m_keynum[j]);
					key[j] = m_keynum[j];
				}
				org_keynum.Add(kval);
				h = k = 0;
				n = keycount;
				for(int i=0; i<n; i++) {
					h += m_keynum[i];
					// hideitemの項目がこのキーワードの範囲にあれば項目数を減らす
					for(int j=0; j<hideitem.Length; j++) {
						// Counting within a group stops once it is empty, and the key count drops
						// by one.
						if(hideitem[j] >= k && hideitem[j] < h) {
							m_keynum[i]--;
							if(m_keynum[i] == 0) {
								keycount--;
								break;
							}
						}
					}
					k = h;
				}
				// 項目数が0になったキーワードを詰める
				m_keynum = Array.FindAll(m_keynum, c => c > 0);
			}
			GetRelateNum();
			float[] rltval = new float[relatenum];
			float[] rltnml = new float[relatenum];
			for(int i=0;i<relatenum;i++) {
				rltval[i] = 0;
				rltnml[i] = 0;
			}
			int m = 0;			// 元の相関データのインデックス
			int m1 = 0;			// 新しい相関データのインデックス
			int mm1 = 0;		// 退避した相関データのインデックス
			int k1 = 0;			// 注目キーワードの項目の先頭位置
			int chkn = (n == 1) ? n : n - 1;
			var list = new List<float>[2];
			for(int i=0; i<list.Length; i++) list[i] = new List<float>();
			try {
				for(int i=0; i<chkn; i++) {
					for(int j=0; j<key[i]; j++) {
						int q = (n == 1) ? 0 : i + 1;
						int k2 = k1;
						for(int j2=q; j2<n; j2++) {
							var rel = new List<float>[2];
							int k3 = (n == 1) ? j + 1 : 0;
							for(int l=k3; l<key[j2]; l++) {
								int pt_i = (n == 1) ? j : j + k1;
								int pt_j = (n == 1) ? l : l + k2 + key[i];
								// Pairs touching no removed item are copied; pairs touching one
								// are either filled back from the saved list or moved into a new
								// saved list.
								if(Array.IndexOf(hideitem, pt_i) < 0 && Array.IndexOf(hideitem, pt_j) < 0) {
									if(is_relate) rltval[m1] = m_relate[m];
									if(is_relatenormal) rltnml[m1] = m_relatenormal[m];
									m1++;
									m++;
								}
								else {
									// mm1 walks the saved list in the same pair order in which it
									// was filled.
									if(flags == 0 || flags == 2) {
										// 退避した相関データを戻す
										rel[0] = (flags == 0) ? delrelate[delrelate.Count-1] : unfocusrelate[unfocusrelate.Count-1];
										rel[1] = (flags == 0) ? delrelatenormal[delrelatenormal.Count-1] : unfocusrelatenormal[unfocusrelatenormal.Count-1];
										if(is_relate) rltval[m1] = rel[0][mm1];
										if(is_relatenormal) rltnml[m1] = rel[1][mm1];
										m1++;
									}
									else if(flags == 1 || flags == 3) {
										// 外す項目の相関データを退避する
										if(is_relate) list[0].Add(m_relate[m]);
										if(is_relatenormal) list[1].Add(m_relatenormal[m]);
										m++;
									}
									mm1++;
								}
							}
							k2 += key[j2];
						}
					}
					k1 += key[i];
				}
			} catch(Exception) {
			}
			// Pops or pushes the saved values to match the step.
			if(flags == 0) {
				if(org_keycount.Count > 0) {
					org_keycount.RemoveAt(org_keycount.Count - 1);
					org_keynum.RemoveAt(org_keynum.Count - 1);
				}
				delrelate.RemoveAt(delrelate.Count - 1);
				delrelatenormal.RemoveAt(delrelatenormal.Count - 1);
			}
			else if(flags == 1) {
				delrelate.Add(list[0]);
				delrelatenormal.Add(list[1]);
			}
			else if(flags == 2) {
				if(org_keycount.Count > 0) {
					org_keycount.RemoveAt(org_keycount.Count - 1);
					org_keynum.RemoveAt(org_keynum.Count - 1);
				}
				unfocusrelate.RemoveAt(unfocusrelate.Count - 1);
				unfocusrelatenormal.RemoveAt(unfocusrelatenormal.Count - 1);
			}
			else if(flags == 3) {
				unfocusrelate.Add(list[0]);
				unfocusrelatenormal.Add(list[1]);
			}
			if(is_relate) {
				m_relate = new int[relatenum];
				for(int i=0; i<relatenum; i++) {
					m_relate[i] = (int)rltval[i];
				}
				m_max = new int[maxnum];
				for(int i=0;i<maxnum;i++) m_max[i] = 0;
			}
			if(is_relatenormal) {
				m_relatenormal = new float[relatenum];
				for(int i=0; i<relatenum; i++) {
					m_relatenormal[i] = rltnml[i];
				}
				m_maxnormal = new float[maxnum];
				for(int i=0;i<maxnum;i++) m_maxnormal[i] = 0;
			}
			// キーワードの組み合わせ毎の最大値を取り直す
			k1 = m1 = m = 0;
			// Group maxima are recomputed from the surviving pairs.
			n = (keycount == 1) ? keycount : keycount - 1;
			for(int i=0; i<n; i++) {
				for(int j=0; j<m_keynum[i]; j++) {
					int q, k2;
					q = (keycount == 1) ? 0 : i + 1;
					m1 = k1;
					for(int j2=q; j2<keycount; j2++) {
						k2 = (keycount == 1) ? j + 1 : 0;
						for(int k3=k2; k3<m_keynum[j2]; k3++) {
							if(is_relate && m_max[m1] < m_relate[m]) m_max[m1] = m_relate[m];
							if(is_relatenormal && m_maxnormal[m1] < m_relatenormal[m]) m_maxnormal[m1] = m_relatenormal[m];
							m++;
						}
						m1++;
					}
				}
				k1 = m1;
			}
			if(displayList.Count < 1) {
				ClearCanvas(0);
				return;
			}
			// Display mode lays out again; Rearrange mode keeps positions and only rebuilds the
			// bounds from labels.
			if(m_arrange == 0) SetDisplayList();
			else {
				for(int i=0; i<networknum; i++) SetNetworkRect(i, i, m_pts[i]);
			}
			// The map is rebuilt for the new pair layout before drawing.
			GetNetwork(m_mode);
			DrawCanvas(0);
		}

		private int NetworkNumValue()
		{
			// Sum of items per key; used to recover networknum after a delete-all.
			int num = 0;
			for(int i=0; i<keycount; i++) {
				num += m_keynum[i];
			}
			return num;
		}

		/// <summary>
		/// 2つの矩形が重なるか判定する
		/// </summary>
		private bool Intersect(RectangleF rec1, RectangleF rec2)
		{
			bool flag;
			// Shared edges do not count as overlap; e.g. spans 0 to 10 and 10 to 20 on X return
			// false.
			if(rec2.X + rec2.Width <= rec1.X) flag = false;
			else if(rec1.X + rec1.Width <= rec2.X) flag = false;
			else if(rec2.Y + rec2.Height <= rec1.Y) flag = false;
			else if(rec1.Y + rec1.Height <= rec2.Y) flag = false;
			else flag = true;
			return flag;
		}

		/// <summary>
		/// キャンバスを消去する
		/// </summary>
		/// <param name="flags">1:描画対象もすべて消去する</param>
		public void ClearCanvas(int flags)
		{
			Graphics g;
			// Wipes the visible bitmap before dropping it, so the control shows the background at
			// once.
			if(m_canvas != null) {
				g = Graphics.FromImage(m_canvas);
				g.Clear(this.BackColor);
				this.Invalidate();
				g.Dispose();
			}
			m_canvas = null;
			canvasRect = Rectangle.Empty;
			ClearImage();
			// flags 1 also discards every shape and all network data and history.
			if(flags == 1) {
				ClearShapes();
			}
			Form1 form1 = (Form1)myForm;
			form1.hScrollBar1.Visible = false;
			form1.vScrollBar1.Visible = false;
			GetClientSize();
			Invoke(setCanvasMenuDelegate, new Object[]{0});
		}

		/// <summary>
		/// image要素をクリアする。
		/// </summary>
		private void ClearImage()
		{
			m_itemnum = zoomitem = movecount = 0;
			orgitem = -1;
			movetrace.Clear();
			m_image = null;
			m_draggedShape = null;
		}

		/// <summary>
		/// displayList要素をクリアする。
		/// </summary>
		private void ClearShapes()
		{
			m_savenetwork = is_relate = is_relatenormal = rangechange = true;
			m_selectall = delall = m_mousedwn = undrawtext = false;
			networknum = relatenum = nw_xmin = nw_xmax = nw_ymin = nw_ymax =
			xminindex = xmaxindex = yminindex = ymaxindex = 0;
			x_imagescale = y_imagescale = 1;
			m_dragEndPos = m_dragStartPos = m_shapeStartPos = Point.Empty;
			canvasRect = Rectangle.Empty;
			Form1 form1 = (Form1)myForm;
			// Scroll bars go back to their minimums.
			form1.hScrollBar1.Value = form1.hScrollBar1.Minimum;
			form1.vScrollBar1.Value = form1.vScrollBar1.Minimum;
			if(m_canvas != null)	m_canvas.Dispose();
			m_map.Clear();
			delpt.Clear();
			delitem.Clear();
			movetrace.Clear();
			unfocusitem.Clear();
			org_keycount.Clear();
			org_keynum.Clear();
			delrelate.Clear();
			delrelatenormal.Clear();
			imageLabel.Clear();
			delImageLabel.Clear();
			displayList.Clear();
			delImageList.Clear();
			// Arrays are zeroed in place and keep their lengths.
			Array.Clear(m_keynum, 0, m_keynum.Length);
			Array.Clear(hideitem, 0, hideitem.Length);
			Array.Clear(m_relate, 0, m_relate.Length);
			Array.Clear(m_max, 0, m_max.Length);
			Array.Clear(m_relatenormal, 0, m_relatenormal.Length);
			Array.Clear(m_maxnormal, 0, m_maxnormal.Length);
		}

		/// <summary>
		/// 相関図画面用メニューと機能ボタンの制御
		/// </summary>
		private void SetCanvasMenuItems(int flags)
		{
			Form1 form1 = (Form1)myForm;
			// All editing items start disabled; flags 0 leaves them so, 1 enables picture editing,
			// 2 enables network commands, and 3, a selection, enables picture editing for a
			// picture and disables back and forward only when there is no history.
			form1.切取TToolStripMenuItem.Enabled = false;
			form1.画像拡大IToolStripMenuItem.Enabled = false;
			form1.画像縮小OToolStripMenuItem.Enabled = false;
			form1.画像サイズ位置IToolStripMenuItem.Enabled = false;
			form1.toolStripButton[5].Enabled = false;
			form1.toolStripButton[22].Enabled = false;
			form1.toolStripButton[23].Enabled = false;
			if(flags != 3) {
				form1.戻るBToolStripMenuItem.Enabled = false;
				form1.進むAToolStripMenuItem.Enabled = false;
				form1.toolStripButton[16].Enabled = false;
				form1.toolStripButton[17].Enabled = false;
				form1.setToolbarDelegate((TabPage)form1.tabPage5);
				if(flags != 2) {
					form1.相関図保存KToolStripMenuItem.Enabled = false;
					form1.相関パラメータPToolStripMenuItem.Enabled = false;
					form1.相関図の色IToolStripMenuItem.Enabled = false;
					form1.画像コピーCToolStripMenuItem.Enabled = false;
					form1.画像保存EToolStripMenuItem.Enabled = false;
				}
			}
			if(flags < 3)
				form1.SetMenuSaveItems(form1.tabPage5);
			if(flags == 1 && displayList.Count > 0) {
				form1.切取TToolStripMenuItem.Enabled = true;
				form1.画像拡大IToolStripMenuItem.Enabled = true;
				form1.画像縮小OToolStripMenuItem.Enabled = true;
				form1.画像サイズ位置IToolStripMenuItem.Enabled = true;
				form1.toolStripButton[22].Enabled = true;
				form1.toolStripButton[23].Enabled = true;
			}
			else if(flags == 2 && displayList.Count > 0) {
				if(networknum > 0) {
					form1.相関図保存KToolStripMenuItem.Enabled = true;
					form1.相関パラメータPToolStripMenuItem.Enabled = true;
					form1.相関図の色IToolStripMenuItem.Enabled = true;
					form1.画像コピーCToolStripMenuItem.Enabled = true;
					form1.画像保存EToolStripMenuItem.Enabled = true;
				}
			}
			else if(flags == 3) {
				if(m_itemnum >= networknum) {
					form1.切取TToolStripMenuItem.Enabled = true;
					form1.画像拡大IToolStripMenuItem.Enabled = true;
					form1.画像縮小OToolStripMenuItem.Enabled = true;
					form1.画像サイズ位置IToolStripMenuItem.Enabled = true;
					form1.切取TToolStripMenuItem3.Enabled = true;
					form1.toolStripButton[5].Enabled = true;
					form1.toolStripButton[22].Enabled = true;
					form1.toolStripButton[23].Enabled = true;
				}
				if(movetrace.Count < 1) {
					form1.戻るBToolStripMenuItem.Enabled = false;
					form1.進むAToolStripMenuItem.Enabled = false;
					form1.toolStripButton[16].Enabled = false;
					form1.toolStripButton[17].Enabled = false;
				}
			}
		}
		/// <returns>指定した座標のdisplayList要素を返す</returns>
		private DragShape FindShape(Point pt)
		{
			DragShape shape = null;
			// Searches from the end, so the item drawn last, on top, wins; a hidden network item
			// under the point yields null rather than the item beneath it.
			for(int i=displayList.Count-1; i>=0; i--) {
				shape = displayList[i];
				var rect = shape.GetRect();
				// Edges count as inside.
				if(pt.X >= rect.X && pt.X <= (int)rect.Right && pt.Y >= rect.Y && pt.Y <= (int)rect.Bottom) {
					if(m_focus != 1 || !IsHiden(i)) break;
					shape = null;		// 非表示の項目なら選ばない
					break;
				}
				shape = null;
			}
			return shape;
		}
		/// <summary>
		/// アイテム項目が非表示かを判定する
		/// </summary>
		private bool IsHiden(int index)
		{
			bool flag = false;
			// Only network items can be hidden, and only when there are at least two; an item
			// counts as hidden when it has no map entry or an empty list.
			if((networknum > 1) && (index < networknum)) {
				if(m_map.ContainsKey(index)) {
					var tmp = new List<int>[m_map.Count];
					m_map.Values.CopyTo(tmp, 0);
					var s = tmp[index];
					if(s.Count < 1) flag = true;
				}
				else flag = true;
			}
			return flag;
		}
		/// <summary>
		/// すべてのアイテム項目が非表示かを調べる
		/// </summary>
		private bool IsAllHiden()
		{
			// An empty list counts as all hidden.
			bool flag = true;
			for(int i=0; i<displayList.Count; i++) {
				flag = IsHiden(i);
				if(!flag) break;
			}
			return flag;
		}
		/// <summary>
		/// 削除または非表示のアイテム項目がないかを調べる
		/// </summary>
		public bool IsAllShown()
		{
			bool flag = true;
			if(delitem.Count > 0 || unfocusitem.Count > 0) flag = false;
			return flag;
		}
		/// <summary>
		/// スクロール位置を取得する
		/// </summary>
		/// <returns></returns>
		private Point GetScpos()
		{
			Form1 form1 = (Form1)myForm;
			// A hidden bar's value is reset to its minimum so a stale offset does not shift
			// points.
			if(!form1.hScrollBar1.Visible)
				form1.hScrollBar1.Value = form1.hScrollBar1.Minimum;		// 横スクロールバーを表示しない
			if(!form1.vScrollBar1.Visible)
				form1.vScrollBar1.Value = form1.vScrollBar1.Minimum;		// 縦スクロールバーを表示しない
			return new Point(form1.hScrollBar1.Value, form1.vScrollBar1.Value);
		}
		#endregion

		#region 描画
		/// <summary>
		/// displayListの要素をキャンバスに描く
		/// </summary>
		/// <param name="index">displayListのインデックス</param>
		/// <param name="op">0:通常, 1:選択表示(反転)</param>
		private void Draw(int index, int op)
		{
			// Draws into m_canvas, which must exist.
			Graphics g = Graphics.FromImage(m_canvas);
			DragShape shape = displayList[index];
			RectangleF rect = shape.GetRect();
			SizeF scale = shape.ShapeScale;
			// Works on a clone that is disposed at the end.
			var max = (Bitmap)shape.ShapeImage.Clone();
			Rectangle rect2 = Rectangle.Round(rect);
			// World coordinates to canvas coordinates.
			rect2.Location = Point.Subtract(rect2.Location, (Size)canvasRect.Location);
			// Bicubic smoothing is only for pictures; circles use the default mode.
			if(index >= networknum)
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;

			if(op == 0)
				g.DrawImage(max, rect2, 0, 0, max.Width, max.Height, System.Drawing.GraphicsUnit.Pixel);
			else {
				// The selected look uses a color matrix with the RGB diagonal set to -1 and alpha
				// scaled by 0.75.
				var mat = new ColorMatrix();
				mat.Matrix00 = -1;
				mat.Matrix11 = -1;
				mat.Matrix22 = -1;
				mat.Matrix33 = 0.75f;

				var gra = new ImageAttributes();
				gra.SetColorMatrix(mat);
				g.DrawImage(max, rect2, 0, 0, max.Width, max.Height,
				                   System.Drawing.GraphicsUnit.Pixel, gra);
			}
			if(index < networknum)
			{
				// The label is vertically centered at the item's corner, in a box as wide as the
				// text.
				string str = imageLabel[displayList.IndexOf(shape)];
				SizeF size = g.MeasureString(str, canvasFont);
				RectangleF rect3 = new RectangleF(rect2.Location, new SizeF(size.Width, rect.Height));
				StringFormat sf = new StringFormat();
				sf.LineAlignment = StringAlignment.Center;

				g.DrawString(str, canvasFont, canvasBrush, rect3, sf);
				if(op == 1) {
					Color Ocol = canvasBrush.Color;
					Color newCol = Color.FromArgb(Ocol.A, 255 - canvasBrush.Color.R, 255 - canvasBrush.Color.G,
						255 - canvasBrush.Color.B);
					var canvasBrush2 = new SolidBrush(newCol);
					// The complement-color copy is clipped to the circle, so only the text over it
					// changes color.
					g.Clip = new Region(new RectangleF(rect2.Location, rect.Size));
					g.DrawString(str, canvasFont, canvasBrush2, rect3, sf);
				}
			}
			g.Dispose();
			max.Dispose();
		}
		#endregion

		#region 他Objectへの通知用メソッド
		/// <summary>
		/// 幅・高さのサイズを表示する
		/// </summary>
		private void SetStatusLabel()
		{
			float w = m_width * x_imagescale;
			float h = m_height * y_imagescale;
			Form1 form1 = (Form1)myForm;
			// Converts pixels at 72 per inch to centimeters; e.g. 720 pixels gives 25.4 cm.
			form1.Invoke(form1.demoDelegate2, new Object[]{1,
				string.Format("image width={0}cm({1}pixel), image height={2}cm({3}pixel)",
					(w * 2.54f / 72).ToString("F1"), (int)w, (h * 2.54f / 72).ToString("F1"), (int)h)});
		}
		/// <summary>
		/// 描画対象の画像の有無を返す</summary>
		/// <returns>false=画像なし, true=画像あり</returns>
		public bool IsImageOk()
		{
			if(m_image == null) return false;
			return true;
		}
		/// <returns>displayListの要素数を返す</returns>
		public int GetDisplayListCount()
		{
			return displayList.Count;
		}
		/// <returns>delImageLabelの要素数を返す</returns>
		public int GetDelImageLabelCount()
		{
			return delImageLabel.Count;
		}
		/// <returns>アイテム番号を返す</returns>
		public int GetItemNum()
		{
			return m_itemnum;
		}
		/// <returns>ネットワークの項目数</returns>
		public int GetNetworkNum()
		{
			return networknum;
		}
		/// <returns>movetraceの要素数</returns>
		public int GetMoveTraceCount()
		{
			return movetrace.Count;
		}
		/// <returns>movecount値</returns>
		public int GetMoveCount()
		{
			return movecount;
		}
		/// <returns>lastFile値</returns>
		public string GetLastFile()
		{
			return lastFile;
		}
		/// <returns>imageLabel値</returns>
		public List<string> GetImageLabel()
		{
			// Returns the live list, so the caller's changes affect drawing.
			return imageLabel;
		}
		/// <returns>m_dragEndPos値</returns>
		public Point GetImagePosition()
		{
			return m_dragEndPos;
		}
		/// <returns>m_canvas値</returns>
		public Bitmap GetCanvasImage()
		{
			// Returns the live bitmap, which DrawCanvas replaces on each call.
			return m_canvas;
		}
		#endregion
	}
}
