using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using ShellFileOperation;
using SusieCSharp;
using System.Security.Principal;

namespace CatchFileII
{
	/// <summary>
	/// フォーム1クラス
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// 一般的なヒットリストを作成する
		/// </summary>
		/// <param name="filelist">ファイルリスト</param>
		/// <returns>ヒットリスト</returns>
		public List<string> OrdinaryHitList( List<string> filelist )
		{
			// Each space-separated token of the query is either an operator word (and, or, not, in
			// any case) or a pattern, and a pattern's hits are merged into the running result by
			// whichever operator came last. The operator flags are never reset after a pattern, so
			// in "a and b c" the term c is also intersected. With no operator yet a term is
			// unioned, so "foo and bar" first collects foo's hits into the empty result and then
			// keeps only those bar also matches.
			string		fileArea;
			string		findArea;
			string		findFile;
			List<string>	resultlist = new List<string>();
			bool		hit, flag;
			bool		ANDop = false, NOTop = false;

			// filecomboitems[3][0] is the newest entry of the query history that SetFileComboItems
			// keeps front-first.
			string toFind = filecomboitems[3][0];
			string[]	textarray = toFind.Split( new char[]{ ' ' } );

			foreach( string str in textarray ){
				findFile = str.Trim();
				// Without matchcase both the pattern and each entry are lowercased before
				// comparing, giving a case-insensitive match.
				if( matchcase ){
					findArea = findFile;
				} else {
					findArea = findFile.ToLower();
				}

				//検索条件を設定する
				if( findFile.ToLower().Equals( "and" ) ){
					ANDop = true;
					NOTop = false;
					findArea = string.Empty;
				} else if( findFile.ToLower().Equals( "or" ) ){
					ANDop = false;
					NOTop = false;
					findArea = string.Empty;
				} else if( findFile.ToLower().Equals( "not" ) ){
					ANDop = false;
					NOTop = true;
					findArea = string.Empty;
				}

				// Empty tokens, produced by repeated spaces, are skipped too; this check also
				// guarantees findArea has a first character for the Substring( 0, 1 ) calls below.
				if( !findArea.Equals( string.Empty ) && !findFile.Equals( string.Empty ) ){
					findFile = findArea;
					// searchmode picks the comparison used in the loop; 0 means plain substring
					// search.
					int searchmode = 0, begin = 0, end = 0;
					bool exactl = false, exactr = false;

					// Braces ask for an exact match on the text inside them: "{readme.txt}" (has a
					// dot) compares the whole entry as mode 1, while "{readme}" compares only the
					// part before the entry's last dot as mode 2. Only the first "{" and the first
					// "}" are used.
					if( ( begin = findArea.IndexOf( "{" ) ) >= 0 && begin < ( end = findArea.IndexOf( "}" ) ) ){
						findFile = findArea.Substring( begin + 1, end - begin - 1 );
						searchmode = ( findFile.IndexOf( "." ) < 0 ) ? 2 : 1;

					} else if( findArea.IndexOf( "." ) == 0 ){
						// A leading dot, like ".txt", is mode 3: the entry's text from its last
						// dot on must equal it, so "a.tar.gz" matches ".gz" but not ".tar.gz".
						searchmode = 3;

					} else if( !findArea.Substring( 0, 1 ).Equals( "*" ) && !findArea.Substring( 0, 1 ).Equals( "＊" ) && ( findArea.EndsWith( "*" ) || findArea.EndsWith( "＊" ) ) ){
						// A trailing asterisk (ASCII or full-width) without a leading one is a
						// prefix match, mode 4: "abc*" keeps "abc" and hits "abcdef.txt". Any
						// inner asterisk stays a literal character.
						findFile = findArea.Substring( 0, findArea.Length - 1 );
						searchmode = 4;

					} else if( findArea.Equals( "*" ) || findArea.Equals( "＊" ) ){
						// A lone asterisk matches every entry. This test must come before the next
						// branch, whose condition a lone asterisk would also meet with an empty
						// rest.
						searchmode = 5;

					} else if( ( findArea.Substring( 0, 1 ).Equals( "*" ) || findArea.Substring( 0, 1 ).Equals( "＊" ) ) && ( findArea.Substring( 1 ).IndexOf( "*" ) < 0 && findArea.Substring( 1 ).IndexOf( "＊" ) < 0 ) ){
						// A single leading asterisk is a suffix match. Without a dot, as "*abc",
						// mode 6 compares against the name before its last dot, so "xabc.txt"
						// hits; with a dot, as "*.txt", mode 7 compares against the whole entry.
						findFile = findArea.Substring( 1 );
						searchmode = ( findFile.IndexOf( "." ) < 0 ) ? 6 : 7;

					} else if( ( findArea.Substring( 0, 1 ).Equals( "*" ) || findArea.Substring( 0, 1 ).Equals( "＊" ) ) && ( findArea.EndsWith( "*" ) || findArea.EndsWith( "＊" ) ) ){
						// An asterisk at both ends, as "*abc*", is stripped and searchmode stays
						// 0, a substring search for "abc".
						findFile = findArea.Substring( 1, findArea.Length - 2 );

					}

					// abortlist gathers the original, not lowercased, entries that this one token
					// matches, in filelist order.
					List<string>	abortlist = new List<string>();
					for( int index1 = 0; index1 < filelist.Count; index1++ ){
						fileArea = filelist[index1];
						if( !matchcase ){
							fileArea = fileArea.ToLower();
						}
						hit = false;
						// The last dot splits name from extension; it is -1 when the entry has
						// none, which leaves modes 2 and 6 comparing the whole entry and makes
						// mode 3 fail.
						int extpos = fileArea.LastIndexOf( "." );

						if( searchmode == 1 || searchmode == 2 ){
							if( searchmode == 2 && extpos >= 0 ){
								fileArea = fileArea.Substring( 0, extpos );
							}
							if( findFile.Equals( fileArea ) ){
								hit = true;
							}
						} else if( searchmode == 3 ){
							if( extpos >= 0 && fileArea.Substring( extpos ).Equals( findFile ) ){
								hit = true;
							}
						} else if( searchmode == 4 ){
							if( fileArea.IndexOf( findFile ) == 0 ){
								hit = true;
							}
						} else if( searchmode == 5 ){
							hit = true;
						} else if( searchmode == 6 ){
							if( extpos >= 0 ){
								fileArea = fileArea.Substring( 0, extpos );
							}
							// The length check keeps Substring from being called with a negative
							// start when the pattern is longer than the name.
							if( fileArea.Length >= findFile.Length && fileArea.Substring( fileArea.Length - findFile.Length ).Equals( findFile ) ){
								hit = true;
							}
						} else if( searchmode == 7 ){
							if( fileArea.Length >= findFile.Length && fileArea.Substring( fileArea.Length - findFile.Length ).Equals( findFile ) ){
								hit = true;
							}
						} else {
							if( fileArea.Contains( findFile ) ){
								hit = true;
							}
						}
						if( hit ) abortlist.Add( filelist[index1] );
					}

					// A token with no hits empties the result under AND and changes nothing under
					// OR or NOT.
					if( abortlist.Count == 0 ){
						if( ANDop ) resultlist.Clear();

					} else if( ANDop ){
						// AND keeps entries present in both lists, in abortlist order. An already
						// empty result stays empty, since nothing can be intersected into it.
						List<string>	templist = new List<string>();
						if( resultlist.Count != 0 ){
							for( int index1 = 0; index1 < abortlist.Count; index1++ ){
								for( int index2 = 0; index2 < resultlist.Count; index2++ ){
									if( abortlist[index1] == resultlist[index2] ){
										templist.Add( abortlist[index1] );
										break;
									}
								}
							}
							resultlist.Clear();
							for( int index = 0; index < templist.Count; index++ ){
								resultlist.Add( templist[index] );
							}
						}
					} else if( NOTop ){
						// NOT removes each hit from the result; hits not in the result are
						// ignored.
						for( int index1 = 0; index1 < abortlist.Count; index1++ ){
							for( int index2 = 0; index2 < resultlist.Count; index2++ ){
								if( abortlist[index1] == resultlist[index2] ){
									resultlist.Remove( abortlist[index1] );
									break;
								}
							}
						}
					} else {
						// OR appends only hits not already present, so this step adds no
						// duplicates.
						for( int index1 = 0; index1 < abortlist.Count; index1++ ){
							flag = false;
							for( int index2 = 0; index2 < resultlist.Count; index2++ ){
								if( abortlist[index1] == resultlist[index2] ){
									flag = true;
									break;
								}
							}
							if( !flag ) resultlist.Add( abortlist[index1] );
						}
					}
				}
			}
			return resultlist;
		}

		/// <summary>
		/// 指定されたファイル名が一般的なヒットリストに合致するか調べる
		/// </summary>
		/// <param name="file">ファイル名</param>
		/// <returns>true:成功 false:失敗</returns>
		public bool IsOrdinaryHit( string file )
		{
			// Runs the whole current query against a one-entry list, so operators still apply:
			// under "a not b" a file matching both a and b is not a hit, and a query made only of
			// NOT terms never hits.
			bool	hit;
			List<string>	filelist = new List<string>();

			filelist.Add( file );
			hit = ( OrdinaryHitList( filelist ).Count == 0 ) ? false : true;
			return hit;
		}


		/// <summary>
		/// 正規表現によるヒットリストを作成する
		/// </summary>
		/// <param name="filelist">ファイルリスト</param>
		/// <returns>ヒットリスト</returns>
		public List<string> RegularHitList( List<string> filelist )
		{
			// The newest query history entry is compiled as a .NET regex on each call, and an
			// entry is a hit when the pattern matches anywhere in it, not only the whole entry. An
			// invalid pattern throws when the Regex is built; the exception is logged and the
			// still-empty list returned, so a bad pattern yields no hits.
			List< string >	resultlist = new List< string >();
			try
			{
				Regex sReg;
				if( matchcase ){
					sReg = new Regex( filecomboitems[3][0], RegexOptions.Compiled );
				} else {
					sReg = new Regex( filecomboitems[3][0], RegexOptions.Compiled | RegexOptions.IgnoreCase );
				}

				foreach( string fileArea in filelist ){
					MatchCollection	mc = sReg.Matches( fileArea );
					if( mc.Count > 0 ){
						resultlist.Add( fileArea );
					}
				}
			} catch( Exception e ){
				Debug.WriteLine( "[RegularHitList] " + e );
			}
			return resultlist;
		}

		/// <summary>
		/// 指定されたファイル名が正規表現ヒットリストに合致するか調べる
		/// </summary>
		/// <param name="file">ファイル名</param>
		/// <returns>true:成功 false:失敗</returns>
		public bool IsRegularHit( string file )
		{
			// The same single-entry wrapper as IsOrdinaryHit, over the regex query; an invalid
			// pattern makes every file a miss.
			bool	hit;
			List<string>	filelist = new List<string>();

			filelist.Add( file );
			hit = ( RegularHitList( filelist ).Count == 0 ) ? false : true;
			return hit;
		}

		/// <summary>
		/// ドラッグ＆ドロップのエフェクトを取得する
		/// </summary>
		/// <param name="e">ドラッグイベント引数</param>
		/// <returns>ドロップエフェクト</returns>
		public DragDropEffects GetDndEffects( DragEventArgs e )
		{
			// Shift is tested before Ctrl, so holding both gives Move when Move is allowed. With
			// no modifier Move is the default and Copy is never chosen. moveFile records 1 for
			// move and 0 for copy; on None it keeps its previous value.
			DragDropEffects	effect;
			// Mono's X11 drag and drop passes no key state, so the Shift (4) and Ctrl (8) keys
			// held down are read here as well.
			int	keyState = e.KeyState | ( ( ModifierKeys & Keys.Shift ) != 0 ? 4 : 0 ) | ( ( ModifierKeys & Keys.Control ) != 0 ? 8 : 0 );

			//移動
			if( ( keyState & 4 ) == 4 && ( e.AllowedEffect & DragDropEffects.Move ) == DragDropEffects.Move ){
				effect = DragDropEffects.Move;
				moveFile = 1;
			//コピー
			} else if( ( keyState & 8 ) == 8 && ( e.AllowedEffect & DragDropEffects.Copy ) == DragDropEffects.Copy ){
				effect = DragDropEffects.Copy;
				moveFile = 0;
			//移動（デフォルト）
			} else if( ( e.AllowedEffect & DragDropEffects.Move ) == DragDropEffects.Move ){
				effect = DragDropEffects.Move;
				moveFile = 1;
			//何もしない
			} else {
				effect = DragDropEffects.None;
			}
			return effect;
		}

		/// <summary>
		/// Draws the dragged items into the dragBmp field as one picture, each icon placed relative
		/// to the top-left of all rectangles and its label in white on a highlight-colored box.
		/// img, rect and text are parallel arrays and rect must not be empty. The bitmap spans to
		/// the largest X plus the widest item and the largest Y plus the first item's height: cells
		/// at (10,0) and (10,20), 100 wide and 20 high, give a 100 by 40 bitmap. The Graphics is
		/// disposed at the end while dragBmp is kept.
		/// </summary>
		public void SetDragImage( Image[] img, Rectangle[] rect, string[] text, int indent, Font font )
		{
			// Keyed by row Y so items are drawn top to bottom; a duplicate Y is keyed as Y +
			// index, moved on to the next free key when that key is already taken.
			SortedList<int, int>	slist = new SortedList<int, int>();
			int	maxWidth = 0, minX, minY, maxX, maxY;
			minY = minX = maxY = maxX = maxWidth = 0;
			for( int index = 0; index < rect.Length; index++ ){
				if( index == 0 ){
					minX = rect[index].X;
					minY = rect[index].Y;
				} else {
					minX = ( minX < rect[index].X ) ? minX : rect[index].X;
					minY = ( minY < rect[index].Y ) ? minY : rect[index].Y;
				}
				maxY = ( maxY < rect[index].Y ) ? rect[index].Y : maxY;
				maxX = ( maxX < rect[index].X ) ? rect[index].X : maxX;
				maxWidth = ( maxWidth < rect[index].Width ) ? rect[index].Width : maxWidth;
				if( !slist.ContainsKey( rect[index].Y ) ) slist.Add( rect[index].Y, index );
				else {
					int key = rect[index].Y + index;
					while( slist.ContainsKey( key ) ) key++;
					slist.Add( key, index );
				}
			}

			// SortedList values come out in key order, so toarray lists rect indices from top to
			// bottom.
			int[]		toarray = new int[rect.Length];
			slist.Values.CopyTo( toarray, 0 );

			dragBmp = new Bitmap( maxX - minX + maxWidth, maxY - minY + rect[0].Height );
			dragGfx = Graphics.FromImage( dragBmp );

			for( int index = 0; index < toarray.Length; index++ ){
				float OffsetX;
				// In large icon view the icon is centered in its cell: a 32-pixel image in an
				// 80-pixel cell is drawn 24 pixels in.
				if( listView1.Focused && listView1.GetViewType() == View.LargeIcon ){
					OffsetX = rect[toarray[index]].X - minX + ( rect[toarray[index]].Width - img[toarray[index]].Width ) / (float)2;
				} else {
					OffsetX = rect[toarray[index]].X - minX;
				}
				dragGfx.DrawImage( img[toarray[index]], OffsetX, (float)( rect[toarray[index]].Y - minY ) );
				
				SizeF st_sz = dragGfx.MeasureString( text[toarray[index]], font );
				// By default the label box starts indent pixels right of the cell's left edge and
				// is 2 pixels narrower than the measured text.
				RectangleF	bkRect = new RectangleF( (float)( rect[toarray[index]].X - minX + indent ), (float)( rect[toarray[index]].Y - minY ), st_sz.Width - 2, rect[index].Height - 2 );
				if( listView1.Focused ){
					if( listView1.GetViewType() == View.LargeIcon ){
						// Large icon labels are centered under the icon near the cell's bottom
						// edge; tile labels sit 5 pixels right of the image, centered vertically.
						bkRect = new RectangleF( rect[toarray[index]].X - minX + ( rect[toarray[index]].Width - st_sz.Width ) / 2, (float)( rect[toarray[index]].Y - minY ) + rect[toarray[index]].Height - st_sz.Height - 3, st_sz.Width, st_sz.Height + 1 );
					} else if( listView1.GetViewType() == View.Tile ){
						bkRect = new RectangleF( (float)img[toarray[index]].Width + 5, rect[toarray[index]].Y - minY + ( rect[toarray[index]].Height - st_sz.Height ) / 2, st_sz.Width, st_sz.Height );
					}
				}
				dragGfx.FillRectangle( new SolidBrush( SystemColors.Highlight ), bkRect );
				dragGfx.DrawString( text[toarray[index]], font, new SolidBrush( Color.White ), bkRect.X, bkRect.Y + 1 );
			}

			dragGfx.Dispose();
		}

		private void OnUndo()
		{
			// Undo acts only on the selected tab: hex text, text editor, image, or one of the two
			// hit-list tabs, passed to listView2 as id 0 or 1. The four Set calls afterwards
			// refresh the toolbar and menus, whose state depends on what can now be undone or
			// saved.
			TabPage	cTab = tabControl1.SelectedTab;
			if( cTab == tabPage2 ){
				richTextBox2.Undo();
			} else if( cTab == tabPage4 ){
				richTextBox1.Undo();
				// The caret position after the undo is stored in startPos and passed on.
				startPos = richTextBox1.SelectionStart;
				richTextBox1.GetPosition( startPos );
				// When undo leaves the editor empty and textAll holds saved RTF, that RTF is
				// restored once and textAll cleared, so a later empty state won't reload it.
				if( richTextBox1.TextLength == 0 && !textAll.Equals( string.Empty ) ){
					richTextBox1.Rtf = textAll;
					textAll = string.Empty;
				}
				// A nonzero selection character offset is set back to 0 after the undo.
				if( richTextBox1.SelectionCharOffset != 0 ) richTextBox1.CharOffset( 0 );
			} else if( cTab == tabPage5 ){
				pictureBox1.UndoImage();
			} else if( cTab == tabPage7 || cTab == tabPage8 ){
				int	id = ( cTab == tabPage7 ) ? 0 : 1;
				listView2.UndoLine( id );
			}
			SetToolbarItems( cTab );
			SetMenuSaveItems( cTab );
			SetMenuEditItems( cTab );
			SetMenuViewItems( cTab );
		}

		private void OnRedo()
		{
			// Redo handles only the hex text and text editor tabs; any other tab just refreshes
			// the toolbar and menus.
			TabPage	cTab = tabControl1.SelectedTab;
			if( cTab == tabPage2 ){
				richTextBox2.Redo();
			} else if( cTab == tabPage4 ){
				richTextBox1.Redo();
				startPos = richTextBox1.SelectionStart;
				richTextBox1.GetPosition( startPos );
			}
			SetToolbarItems( cTab );
			SetMenuSaveItems( cTab );
			SetMenuEditItems( cTab );
			SetMenuViewItems( cTab );
		}

		private void OnCut()
		{
			TabPage cTab = tabControl1.SelectedTab;

			if( cTab == tabPage2 ){
				// On the hex tab the selected text is copied without line feeds and the grid's
				// selection is then deleted, so cut is copy plus delete.
				string selStr = richTextBox2.SelectedText;
				selStr = selStr.Replace( "\n", "" );
				Clipboard.SetText( selStr );
				hexCodeView.DeleteDataGridView();
			} else if( cTab == tabPage4 ){
				richTextBox1.Cut();
			} else if( cTab == tabPage5 ){
				// The image tab passes 1 here where OnDelete passes 0.
				pictureBox1.DeleteImage( 1 );
				SetMenuViewItems( cTab );
			}

			SetToolbarItems( cTab );
			SetMenuSaveItems( cTab );
			SetMenuEditItems( cTab );
		}

		private void OnCopy()
		{
			// OnCopy changes no content, so unlike the other edit commands it refreshes neither
			// toolbar nor menus. On the file tab it acts on listView1's selection.
			TabPage cTab = tabControl1.SelectedTab;

			if( cTab == tabPage1 ){
				listView1.SelectCopyFile();
			} else if( cTab == tabPage2 ){
				string selStr = richTextBox2.SelectedText;
				selStr = selStr.Replace( "\n", "" );
				Clipboard.SetText( selStr );
			} else if( cTab == tabPage4 ){
				richTextBox1.Copy();
			} else if( cTab == tabPage5 ){
				pictureBox1.CopyImage();
			} else if( cTab == tabPage7 || cTab == tabPage8 ){
				int	id = ( cTab == tabPage7 ) ? 0 : 1;
				listView2.CopyLine( id );
			}
		}

		private void OnPaste()
		{
			TabPage cTab = tabControl1.SelectedTab;

			if( cTab == tabPage1 ){
				PasteFile( 1 );
			} else if( cTab == tabPage2 ){
				string		clip_str = Clipboard.GetText();
				// The clipboard text is turned into bytes with the hex view's encoding,
				// charEncode[0]. With rows present the bytes go to RecreateDataGridView at offset
				// 0; an empty grid is laid out and built from them instead.
				Encoding	srcEncode = GetTextEncoding( charEncode[0] );
				byte[]		binary0 = srcEncode.GetBytes( clip_str );

				if( dataGridView1.RowCount > 0 ){
					hexCodeView.RecreateDataGridView( 0, binary0, clip_str.Length );
				} else {
					hexCodeView.SetHexcodeViewLayout( 1 );
					hexCodeView.CreateDataGridView( binary0 );
				}
			} else if( cTab == tabPage4 ){
				// For a nonzero charEncode[1] the clipboard text is encoded with that encoding and
				// decoded back, and the result replaces the clipboard text, so Paste inserts only
				// what survives that round trip.
				if( charEncode[1] != 0 ){
					Encoding	srcEncode = GetTextEncoding( charEncode[1] );
					byte[]		binary0 = srcEncode.GetBytes( Clipboard.GetText() );
					MemoryStream	stream = new System.IO.MemoryStream( binary0 );
					System.IO.StreamReader	reader;
					reader = new System.IO.StreamReader( stream, srcEncode );
					Clipboard.SetText( reader.ReadToEnd() );
				}

				richTextBox1.Paste();
			} else if( cTab == tabPage5 ){
				pictureBox1.PasteImage();
				SetMenuViewItems( cTab );
			}

			SetToolbarItems( cTab );
			SetMenuSaveItems( cTab );
			SetMenuEditItems( cTab );
		}

		public void OnDelete()
		{
			TabPage cTab = tabControl1.SelectedTab;

			if( cTab == tabPage1 ){
				// On the file tab a tree selection takes priority over the list selection.
				if( treeView1.GetSelection() != null ){
					treeView1.RemoveFile( 1 );
				} else {
					listView1.RemoveFile( 1 );
				}
			} else if( cTab == tabPage2 ){
				hexCodeView.DeleteDataGridView();
			} else if( cTab == tabPage4 ){
				richTextBox1.SelectedText = string.Empty;
			} else if( cTab == tabPage5 ){
				pictureBox1.DeleteImage( 0 );
				SetMenuViewItems( cTab );
			} else if( cTab == tabPage7 ){
				listView2.RemoveLine( 0, true );
			} else if( cTab == tabPage8 ){
				listView2.RemoveLine( 1, true );
			}
			SetToolbarItems( cTab );
			SetMenuSaveItems( cTab );
			SetMenuEditItems( cTab );
		}

		private void OnSelectAll()
		{
			TabPage cTab = tabControl1.SelectedTab;

			// Every item of the tab's list view is selected: listView1, listView2 or listView3 for
			// tabs 1, 7 and 8.
			if( cTab == tabPage1 || cTab == tabPage7 || cTab == tabPage8 ){
				ListView	listView = null;
				if( cTab == tabPage1 ){
					listView = listView1;
				} else if( cTab == tabPage7 ){
					listView = listView2;
				} else if( cTab == tabPage8 ){
					listView = listView3;
				}
				foreach( ListViewItem itm in listView.Items ){
					itm.Selected = true;
				}
				if( cTab == tabPage1 ){
					// Selecting all list items clears the tree selection, and these menu items are
					// turned off while the selection is in the list.
					treeView1.SetSelection( null );
					開くOToolStripMenuItem.Enabled				= false;
					コピーYToolStripMenuItem.Enabled			= false;
					新規作成NToolStripMenuItem.Enabled			= false;
					名前変更MToolStripMenuItem.Enabled			= false;
					ごみ箱DToolStripMenuItem.Enabled				= false;
					削除RToolStripMenuItem.Enabled				= false;
					ショートカットCToolStripMenuItem.Enabled		= false;
				}

			} else if( cTab == tabPage2 || cTab == tabPage4 ){
				// On the hex tab the grid is switched to multi-select before its text box is
				// selected in full.
				if( cTab == tabPage2 ) dataGridView1.MultiSelect = true;
				RichTextBox rtBox = ( cTab == tabPage2 ) ? richTextBox2 : richTextBox1;
				rtBox.SelectAll();
				SetMenuEditItems( cTab );

			} else if( cTab == tabPage5 ){
				pictureBox1.SelectAllImages();
			}
		}

		/// <summary>
		/// ファイルを貼り付けます。
		/// </summary>
		/// <param name="index">オプション 0 or 1</param>
		public void PasteFile( int index )
		{
			// index 0 pastes into the folder selected in treeView1, which must be visible; index 1
			// pastes into currentDir, which must be set. Either failure, or a clipboard without a
			// file drop list, shows a message in the UI language and stops.
			if( !Clipboard.ContainsFileDropList() ){
				string	message = ( org_lang == (int)CultureCode.EN ) ? "No file and/or folder on the clipboard" : "クリップボードにファイル（and/or フォルダ）がありません。";
				MessageBox.Show( message , ( org_lang == (int)CultureCode.EN ) ? "Error" : "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return;
			}
			if( ( index == 0 && !treeView1.GetSelection().IsVisible ) || ( index == 1 && currentDir == string.Empty ) ){
				string	message = ( org_lang == (int)CultureCode.EN ) ? "Can't paste file(s) and/or folder(s) here.\nNo destination directory is specified." : "ここにはファイル（and/or フォルダ）を貼り付けられません。\n貼り付け先のディレクトリが不明です。";
				MessageBox.Show( message , ( org_lang == (int)CultureCode.EN ) ? "Error" : "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return;
			}

			List< string >						filelist = new List< string >();
			System.Collections.Specialized.StringCollection	flist	= new System.Collections.Specialized.StringCollection();
			flist = Clipboard.GetFileDropList();
			// The StringCollection's entries are copied into a List for the drop methods.
			System.Collections.Specialized.StringEnumerator	sednum = flist.GetEnumerator();
			while( sednum.MoveNext() ){
				filelist.Add( sednum.Current );
			}

			if( filelist.Count > 0 ){
				// moveFile 0 is the value GetDndEffects sets for Copy, so pasted files are copied,
				// not moved.
				moveFile = 0;
				if( index == 0 ){
					treeView1.DropFilesOnTree( filelist );
				} else {
					listView1.DropFilesOnList( filelist );
				}
			}
		}

		/// <summary>
		/// ひとつ上の階層ディレクトリを表示する
		/// </summary>
		public void UpperDir()
		{
			// With no current directory nothing happens. At the search root, compared
			// case-insensitively, the list shows the top level through GetListItems with an empty
			// path; otherwise the tree activates the parent, with the first argument false only in
			// searchmode 1.
			if( currentDir == string.Empty ) return;
			SetStripStatusLabel( 1, "Wait a while..." );

			if( currentDir.ToLower().Equals( searchDir.ToLower() ) ){
				listView1.GetListItems( string.Empty );
			} else {
				treeView1.ActivateItem( ( searchmode == 1 ) ? false : true, true, GetParentDir( currentDir ) );
			}
			toolStripButton[6].Enabled = true;
			toolStripButton[8].Enabled = true;
		}

		/// <summary>
		/// フォントサイズ変更
		/// </summary>
		/// <param name="incsize"></param>
		private void ChangeFontSize( int incsize )
		{
			// The tab index maps to a font slot: tabs 0 and 1 use slots 1 and 2, tab 2 has none
			// and returns, tabs 3 and up use their own index. An incsize of 0 resets to 9 points
			// for the browser slot and 10 for the others.
			int	index = 0;
			if( tabControl1.SelectedIndex < 2 ){
				index = tabControl1.SelectedIndex + 1;
			} else if( tabControl1.SelectedIndex > 2 ){
				index = tabControl1.SelectedIndex;
			} else {
				return;
			}

			Font	font = m_font[index];
			float size  = font.Size;

			if( incsize == 0 ){
				size = ( index == (int)TabIndex.Browser ) ? 9 : 10;
			} else {
				size = size + incsize;
				// The browser size is kept within 8 to 14: any result above 13 becomes 14, so 13.5
				// becomes 14, and below 8 becomes 8. Other slots only have a floor of 1.
				if( index == (int)TabIndex.Browser ){
					if( size > 13 ){
						size = 14;
					} else if( size < 8 ){
						size = 8;
					}
				} else {
					if( size < 1 ){
						size = 1;
					}
				}
			}
			// A new Font replaces the slot because a Font's size is read-only; the matching
			// control then picks it up.
			font = new Font( font.Name, size, font.Style );
			m_font[index] = font;

			if( index == (int)TabIndex.List ){
				listView1.Font = font;
			} else if( index == (int)TabIndex.Hex ){
				hexCodeView.ChangeDataGridViewFont();
			} else if( index == (int)TabIndex.Text ){
				if( size >= 1 ) richTextBox1.Font = font;
			} else if( index == (int)TabIndex.Image ){
				pictureBox1.ChangeCanvasFont();
			} else if( index == (int)TabIndex.Browser ){
				webBrowser1.ChangeInfoFont();
			} else if( index == (int)TabIndex.HitList1 ){
				listView2.Font = font;
			} else if( index == (int)TabIndex.HitList2 ){
				listView3.Font = font;
			}
		}

		/// <summary>
		/// フォント変更
		/// </summary>
		private void ChangeFont()
		{
			// Uses the same tab-to-slot mapping as ChangeFontSize.
			int	index = 0;
			if( tabControl1.SelectedIndex < 2 ){
				index = tabControl1.SelectedIndex + 1;
			} else if( tabControl1.SelectedIndex > 2 ){
				index = tabControl1.SelectedIndex;
			} else {
				return;
			}

			FontDialog	fontd = new FontDialog();
			fontd.ShowColor = true;
			if( index == (int)TabIndex.Text ){
				// HideSelection false keeps the selected text visible while the dialog is open.
				// The dialog starts with the selection's font and color when they differ from the
				// slot defaults; SelectionFont is null when the selection mixes fonts, and the
				// default is used then.
				richTextBox1.HideSelection = false;
				if( richTextBox1.SelectionFont == null ){
					fontd.Font = m_font[index];
				} else if( !richTextBox1.SelectionFont.Name.Equals( string.Empty ) && !richTextBox1.SelectionFont.Equals( m_font[index] ) ){
					fontd.Font = richTextBox1.SelectionFont;
				} else {
					fontd.Font = m_font[index];
				}
				if( !richTextBox1.SelectionColor.Equals( Color.Empty ) && !richTextBox1.SelectionColor.Equals( m_forecolor[index] ) ){
					fontd.Color = richTextBox1.SelectionColor;
				} else {
					fontd.Color = m_forecolor[index];
				}
			} else {
				fontd.Font	= m_font[index];
				fontd.Color	= m_forecolor[index];
			}

			if( fontd.ShowDialog() == DialogResult.OK ){
				tabControl1.Invalidate();
				m_font[index]		= fontd.Font;
				m_forecolor[index]	= fontd.Color;

				if( index == (int)TabIndex.Hex ){
					//MS ゴシック or MS 明朝
					if( !m_font[index].Name.Equals( "ＭＳ ゴシック" ) && !m_font[index].Name.Equals( "ＭＳ 明朝" ) ){
						// Any other font is replaced by the first of the two at the chosen size
						// and style, so the hex grid always gets one of them.
						m_font[index] = new Font( "ＭＳ ゴシック", m_font[index].Size, m_font[index].Style );
					}
					hexCodeView.ChangeDataGridViewFont();

				} else if( index == (int)TabIndex.Text ){
					// The text tab's choice is also copied to s_font and s_forecolor before
					// ChangeTextFont applies it.
					s_font = m_font[index];
					s_forecolor = m_forecolor[index];
					richTextBox1.ChangeTextFont();
					richTextBox1.HideSelection = true;

				} else if( index == (int)TabIndex.Image ){
					pictureBox1.ChangeCanvasFont();

				} else if( index == (int)TabIndex.Browser ){
					// Applies the same 8 to 14 limits as ChangeFontSize, making a new Font only
					// when the size changed.
					float size = m_font[(int)TabIndex.Browser].Size;
					if( size > 13 ){
						size = 14;
					} else if( size < 8 ){
						size = 8;
					}
					if( size != m_font[(int)TabIndex.Browser].Size ){
						m_font[(int)TabIndex.Browser] = new Font( m_font[(int)TabIndex.Browser].Name, size, m_font[(int)TabIndex.Browser].Style );
					}
					webBrowser1.ChangeInfoFont();

				} else {	//その他
					// The remaining slots are list views: List, HitList1 and HitList2 map to
					// listView1, listView2 and listView3.
					ListView	targetLV = new ListView();
					if( index == (int)TabIndex.List ){
						targetLV = listView1;
					} else if( index == (int)TabIndex.HitList1 ){
						targetLV = listView2;
					} else if( index == (int)TabIndex.HitList2 ){
						targetLV = listView3;
					}
					targetLV.Font		= m_font[index];
					targetLV.ForeColor	= m_forecolor[index];
				}
			}
		}

		/// <summary>
		/// 全文検索の準備を行う
		/// </summary>
		private void SearchFullText()
		{
			// The first combo item counts as no query, just like an empty string.
			string doFind	= toolStripComboBox2.Text;
			string message	= ( org_lang == (int)CultureCode.EN ) ? "Enter query" : "検索文字列を入力して下さい。";

			//検索文字列が入力されているかチェックする
			if( doFind.Equals( toolStripComboBox2.Items[0] ) || doFind == string.Empty ){
				MessageBox.Show( message , ( org_lang == (int)CultureCode.EN ) ? "Error" : "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return;
			}
			//キーワードを保存する
			int noSave = 0;
			// A selection past the first entry of toolStripComboBox1 first saves keyword list
			// index minus one; a return of 2 cancels the search, the same convention StartOpenNmz
			// uses.
			if( toolStripComboBox1.SelectedIndex > 0 ){
				noSave = listView2.SaveKwdList( toolStripComboBox1.SelectedIndex - 1 );
				if( noSave == 2 ) return;
			}

			//コンボボックスに検索文字列を追加する
			if( !toolStripComboBox2.Items.Contains( doFind ) ){
				toolStripComboBox2.Items.Add( doFind );
			}

			//全文検索を開始する
			this.Invoke( enableKillDelegate );
			this.Invoke( startNmzSearchDelegate );

			NmzSearch	nmz = new NmzSearch( this );
			currentThread = new Thread( new ParameterizedThreadStart( nmz.DoNmzSearch ) );
			currentThread.Start( doFind );
		}

		/// <summary>
		/// HTML編集ページもしくはinfo.logページを戻る
		/// </summary>
		private void BackPage()
		{
			TabPage cTab = tabControl1.SelectedTab;
			// On tabPage6, with no browser history left, ShowInfo is called with 0 for back.
			if( cTab == tabPage6 ){
				if( webBrowser1.CanGoBack ){
					webBrowser1.GoBack();
				} else {
					webBrowser1.ShowInfo( 0 );
				}
			} else if( cTab == tabPage3 ){
				if( webBrowser2.CanGoBack ){
					webBrowser2.GoBack();
					// After navigating, timer3 is armed in mode 2 at 300 ms unless already
					// running, so repeated clicks don't restart its interval.
					if( !timer3.Enabled ){
						timermode3 = 2;
						timer3.Interval = 300;
						timer3.Enabled = true;
					}
				}
			}
		}

		/// <summary>
		/// HTML編集ページもしくはinfo.logページを進む
		/// </summary>
		private void AdvancePage()
		{
			TabPage cTab = tabControl1.SelectedTab;
			if( cTab == tabPage6 ){
				if( webBrowser1.CanGoForward ){
					webBrowser1.GoForward();
				} else {
					// ShowInfo( 1 ) is the forward counterpart of BackPage's ShowInfo( 0 ).
					webBrowser1.ShowInfo( 1 );
				}
			} else if( cTab == tabPage3 ){
				if( webBrowser2.CanGoForward ){
					webBrowser2.GoForward();
					if( !timer3.Enabled ){
						timermode3 = 2;
						timer3.Interval = 300;
						timer3.Enabled = true;
					}
				}
			}
		}

		/// <summary>
		/// アドレスバーを書き換える
		/// </summary>
		private void SetWebcomboboxText()
		{
			// timer3 is stopped here, ending the wait armed by BackPage or AdvancePage.
			if( timer3.Enabled ){
				timer3.Enabled = false;
			}
			// toolStripButton[11] is enabled once the page has content. Exceptions, such as from a
			// null Url, are logged and leave the address text as it was.
			try {
				if( webBrowser2.DocumentText.Length > 0 ) toolStripButton[11].Enabled = true;
				webBrowser2.SetTargetPage( webBrowser2.Url.LocalPath );
				webCombobox0.Text = webBrowser2.Url.ToString();
			} catch( Exception e ){
				Debug.WriteLine( "[SetWebcomboboxText] Exception: " + e );
			}
		}

		/// <summary>
		/// 検索/置換ダイアログを表示する
		/// </summary>
		/// <param name="mode">テキストファイルの検索モード</param>
		private void ShowFindDlg( int mode )
		{
			// Each tab allows one open dialog, tracked by hex_FindDlg, html_FindDlg and
			// text_FindDlg, which are set here.
			if( tabControl1.SelectedTab == tabPage2 ){
				if( !hex_FindDlg ){
					hex_FindDlg = true;
					findDlg1 = new FindDlg1( this );
					AddOwnedForm( findDlg1 );
					findDlg1.Show();
				}
			} else if( tabControl1.SelectedTab == tabPage3 ){
				if( !html_FindDlg ){
					html_FindDlg = true;
					findDlg2 = new FindDlg2( this );
					AddOwnedForm( findDlg2 );
					findDlg2.Show();
				}
			} else if( tabControl1.SelectedTab == tabPage4 ){	//テキストファイル
				if( !text_FindDlg ){
					text_FindDlg = true;
					findMode = mode;
					freplaceDlg = new FindReplaceDlg( this );
					AddOwnedForm( freplaceDlg );
					freplaceDlg.Show();
				} else if( mode != findMode ){
					if( findAll ){
						freplaceDlg.UndoFindAll();
					}
					findMode = mode;
					freplaceDlg.ChangeFormStyle();
				}
				// While the text find dialog is in use, the property menu item and toolbar button
				// 24 are disabled and a shown property window is hidden.
				プロパティPToolStripMenuItem.Enabled = false;
				toolStripButton[24].Enabled = false;
				if( form3.Visible ){
					form3.Visible = false;
					propertyGrid1.Visible = false;
					TogglePropertyGrid( 1, tabPage4 );
				}
			}
		}

		/// <summary>
		/// 相関図を作成する
		/// </summary>
		/// <param name="index">相関図の種類 0:キーワード検索 1:再帰探索</param>
		private void GetCorrelations( int index )
		{
			// A SaveNetwork result of 2 cancels. The menu checks are reset and set for the chosen
			// kind, the canvas cleared, and MakeNetwork runs on a new thread kept in currentThread
			// with index as its argument.
			if( pictureBox1.SaveNetwork() == 2 ) return;

			UncheckCorrelItems();
			相関図の表示GToolStripMenuItem.Checked = true;
			if( index == 0 ){
				検索相関図SToolStripMenuItem.Checked = true;
			} else {
				関連相関図RToolStripMenuItem.Checked = true;
			}
			this.Invoke( enableKillDelegate );
			this.Invoke( startNmzSearchDelegate );

			pictureBox1.ClearCanvas(1);

			currentThread = new Thread( new ParameterizedThreadStart( pictureBox1.MakeNetwork) );
			currentThread.Start( index );
		}

		/// <summary>
		/// ダミーHTMLファイルを削除する
		/// </summary>
		public void RemoveDummy()
		{
			// Clears every slot through SetDummyHtm, which deletes the slot's file when it
			// qualifies.
			for( int index = 0; index < dummyhtm.Length; index++ ){
				SetDummyHtm( index, string.Empty );
			}
		}

		/// <summary>
		/// 各履歴情報に対応するダミーHTMLファイルを削除＆変更する
		/// </summary>
		/// <param name="index">一時HTMLファイルのインデックス値</param>
		/// <param name="str">一時HTMLファイルパス</param>
		public void SetDummyHtm( int index, string str )
		{
			// A stored path is deleted only when the file exists and is named exactly
			// Dummy{index}.html, for example Dummy2.html for slot 2; any other path is only
			// replaced. The new path is stored either way.
			if( dummyhtm[index] != string.Empty ){
				string	dummyfile	= string.Format( "Dummy{0}.html", index );
				if( File.Exists( dummyhtm[index] ) && Path.GetFileName( dummyhtm[index] ).Equals( dummyfile ) ){
					File.Delete( dummyhtm[index] );
				}
			}
			dummyhtm.SetValue( str, index );
		}

		public void SetFileComboItems( int index, string str )
		{
			// Moves str to the front of history list index, removing an earlier copy first so it
			// appears once; the front entry of list 3 is the query read by OrdinaryHitList,
			// RegularHitList and IsAllFilesSelected.
			if( filecomboitems[index].Contains( str ) ){
				filecomboitems[index].Remove( str );
			}
			filecomboitems[index].Insert( 0, str );
		}

		public bool IsAllFilesSelected()
		{
			// True only for a query of exactly one asterisk, ASCII or full-width, the case
			// OrdinaryHitList treats as matching everything.
			bool	isAll = false;
			string inFind = filecomboitems[3][0];
			if( inFind.Equals( "*" ) || inFind.Equals( "＊" ) ) isAll = true;
			return isAll;
		}

		private void ClearData( int flag )
		{
			// ダミーHTMLファイルを消去
			RemoveDummy();
			exitApp				= false;
			newThread[0]		= null;
			newThread[1]		= null;

			listView1.ClearImageList();
			listView1.ClearListMap();
			listView1.ClearCurrentItems();

			listView2.ClearKwdListMap(2);
			listView2.ClearKwdSrcName(2);
			listView2.ClearKwdSrcNum(2);
			listView2.ClearDelKwdList(2);
			listView2.InitKwdListCols(0);
			listView2.InitKwdListCols(1);

			listView2.Items.Clear();
			listView3.Items.Clear();

			webBrowser1.ClearInfoText();
			webBrowser1.ClearInfoMap();

			richTextBox1.Clear();
			richTextBox1.ClearLastText();
			pictureBox1.ClearCanvas(1);
			dataGridView1.Rows.Clear();
			richTextBox2.Clear();
			binaryFile = string.Empty;

			StopWatcher();

			if( flag == 2 ){
				webBrowser2.ClearPage();
				totalfiles[0] = totalfiles[1] = 0;
				treeView1.ClearExpandList( 0 );
				treeView1.ClearExpandList( 1 );

				sortedFileList.Clear(0);
				sortedFileList.Clear(1);
				sortedFileList.ClearDateList();
			}

			if( 検索終了QToolStripMenuItem.Checked ){
				nofilelist		= true;
				currentThread	= null;
				dataDir			= string.Empty;
				targetDir		= string.Empty;
				searchDir		= string.Empty;
				currentDir		= string.Empty;
				dragsrcDir		= string.Empty;

				ResetMenuItems();
				treeView1.CreateFileTreeCtrl( 0 );
				toolStrip2.Enabled = false;
			}
		}

		public void StartOpenNmz()
		{
			// Each save step can return 2 to cancel before the dialog thread opens. Outside
			// searchmode 2 the file list is exported and newThread[1] is interrupted only when the
			// export returned 0; in searchmode 2 both keyword lists and the network are saved, and
			// newThread[1] is always interrupted after OpenNmzDlgThread.
			UncheckMenuSearchItems();
			int	flag = 0;

			if( searchmode != 2 ){
				flag = ExportFileList();
				if( flag == 2 ) return;			//戻る
				OpenNmzDlgThread();
				if( flag == 0 ) newThread[1].Interrupt();
			} else if( searchmode == 2 ){
				flag = listView2.SaveKwdList(0);
				if( flag == 2 ) return;			//戻る
				flag = listView2.SaveKwdList(1);
				if( flag == 2 ) return;			//戻る
				flag = pictureBox1.SaveNetwork();
				if( flag == 2 ) return;
				OpenNmzDlgThread();
				newThread[1].Interrupt();
			}
		}
	}
}
