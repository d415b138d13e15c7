using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Threading;
using System.Windows.Forms;
namespace CatchFileII
{
    public partial class Form1 : Form
    {
		/// <summary>
		/// Draws bkgImage[index] into the given area using one of five layouts: 0 at its own size
		/// from the top-left corner, 1 tiled, 2 centred, 3 scaled to the area's width and centred
		/// vertically, 4 stretched to fill the area. Any other layout value draws nothing. The
		/// image's opacity comes from imageAlpha[index] through a colour matrix that keeps the
		/// colour channels unchanged. PrintFileList passes index 0 and PrintImage passes index 3.
		/// </summary>
		private void DrawBackgroundImage(Graphics g, int imglayout, int index, PointF po, SizeF size)
		{
			g.InterpolationMode = InterpolationMode.HighQualityBicubic;
			ColorMatrix matrix = new ColorMatrix();
			matrix.Matrix00 = 1f;
			matrix.Matrix11 = 1f;
			matrix.Matrix22 = 1f;
			matrix.Matrix33 = imageAlpha[index];
			ImageAttributes attr = new ImageAttributes();
			attr.SetColorMatrix(matrix);
			Bitmap image = bkgImage[index];
			Rectangle rect;
			switch (imglayout) {
			case 0:
				rect = new Rectangle((int)po.X, (int)po.Y, image.Width, image.Height);
				g.DrawImage(image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attr);
				break;
			case 1:
				// Each tile steps by one pixel less than the image size, so neighbouring tiles
				// overlap by a pixel. The loops stop once a tile would start outside the area, so
				// the last tiles can extend past its edge.
				for (float x = po.X; x < po.X + size.Width; x += image.Width - 1f) {
					for (float y = po.Y; y < po.Y + size.Height; y += image.Height - 1f) {
						rect = new Rectangle((int)x, (int)y, image.Width, image.Height);
						g.DrawImage(image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attr);
					}
				}
				break;
			case 2:
				float left = po.X + (size.Width - image.Width) / 2f;
				float top = po.Y + (size.Height - image.Height) / 2f;
				rect = new Rectangle((int)left, (int)top, image.Width, image.Height);
				g.DrawImage(image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attr);
				break;
			case 3:
				// Only the width sets the scale. For a 300x200 image in a 600x800 area the scale
				// is 2, giving a 600x400 image placed 200 below po.Y. A tall image can end up
				// taller than the area.
				float scale = size.Width / image.Width;
				float zoomTop = po.Y + (size.Height - scale * image.Height) / 2f;
				rect = new Rectangle((int)po.X, (int)zoomTop, (int)(scale * image.Width), (int)(scale * image.Height));
				g.DrawImage(image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attr);
				break;
			case 4:
				float scaleX = size.Width / image.Width;
				float scaleY = size.Height / image.Height;
				rect = new Rectangle((int)po.X, (int)po.Y, (int)(scaleX * image.Width), (int)(scaleY * image.Height));
				g.DrawImage(image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attr);
				break;
			}
		}

		/// <summary>
		/// Watches one directory and returns without doing anything if a watcher already exists or
		/// the directory is missing. StopWatcher must run first before a different directory can be
		/// watched.
		/// </summary>
		public void StartWatcher(string dir)
		{
			if (watcher != null) {
				return;
			}
			if (!Directory.Exists(dir)) {
				return;
			}
			watcher = new FileSystemWatcher();
			watcher.Path = dir;
			watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName
				| NotifyFilters.LastWrite | NotifyFilters.LastAccess;
			// An empty filter watches every file. SynchronizingObject makes the events run on the
			// form's thread, so the handlers can touch the controls directly.
			watcher.Filter = "";
			watcher.SynchronizingObject = this;
			watcher.Changed += new FileSystemEventHandler(watcher_Changed);
			watcher.Created += new FileSystemEventHandler(watcher_Changed);
			watcher.Deleted += new FileSystemEventHandler(watcher_Changed);
			watcher.Renamed += new RenamedEventHandler(watcher_Renamed);
			watcher.EnableRaisingEvents = true;
		}

		public void StopWatcher()
		{
			if (watcher == null) {
				return;
			}
			watcher.EnableRaisingEvents = false;
			watcher.Dispose();
			watcher = null;
		}

		/// <summary>
		/// Each branch disposes the watcher before updating the tree or list, so no events arrive
		/// during the update. The Changed and Created branches then start a new watcher on
		/// currentDir, which may differ from the directory that raised the event. The 100 ms sleeps
		/// run on the UI thread.
		/// </summary>
		private void watcher_Changed(object source, FileSystemEventArgs e)
		{
			// A change is shown only when the path is still a file and its parent matches
			// currentDir, ignoring case. In that case the matching list entry is refreshed as kind
			// 2 and scrolled into view.
			if (e.ChangeType == WatcherChangeTypes.Changed) {
				StopWatcher();
				Thread.Sleep(100);
				if (File.Exists(e.FullPath)) {
					string dir = GetParentDir(e.FullPath);
					if (currentDir.ToLower().Equals(dir.ToLower())) {
						listView1.SetListMapItem(2, GetFolderWithSep(dir), e.Name);
						listView1.ShowItem(e.Name);
					}
				}
				StartWatcher(currentDir);
			}
			if (e.ChangeType == WatcherChangeTypes.Created) {
				StopWatcher();
				Thread.Sleep(100);
				if (File.Exists(e.FullPath)) {
					treeView1.NewFile(e.FullPath);
				} else if (Directory.Exists(e.FullPath)) {
					listView1.AddFileListMap(e.FullPath, new List<string>());
					while (!File.Exists(e.FullPath) && !Directory.Exists(e.FullPath)) {
						Thread.Sleep(100);
					}
					// A new folder is added to the tree under currentDir, and to the list as kind
					// 0, only when newFolder is false and the tree has no node for it yet.
					if (!newFolder && treeView1.GetItemId(e.FullPath) == null) {
						treeView1.AppendFolderItems(0, treeView1.GetItemId(currentDir), false, e.FullPath, e.Name);
						listView1.SetListMapItem(0, GetFolderWithSep(currentDir), e.Name);
						listView1.ShowItem(e.Name);
					}
				}
				StartWatcher(currentDir);
				return;
			}
			// When dragout is set, the deletion is skipped and the flag is cleared, so only that
			// one event is ignored.
			if (e.ChangeType == WatcherChangeTypes.Deleted) {
				if (!dragout) {
					StopWatcher();
					List<string> paths = new List<string>();
					// DeleteFile receives two paths. The first is the deleted path itself when it
					// is searchDir and its parent otherwise; the second is always the deleted
					// path. DeleteFile runs only after the loop below finds that the path no
					// longer exists.
					if (e.FullPath.Equals(searchDir)) {
						paths.Add(e.FullPath);
					} else {
						paths.Add(GetParentDir(e.FullPath));
					}
					paths.Add(e.FullPath);
					while (File.Exists(e.FullPath) || Directory.Exists(e.FullPath)) {
						Thread.Sleep(100);
					}
					listView1.DeleteFile(paths, true);
					return;
				}
				dragout = false;
			}
		}

		/// <summary>
		/// The entry is marked hidden only for a file in filemode 1 when not all files are
		/// selected, and only if its new name fails the current match. When searchtarget is
		/// nonzero, the parent folder's title must also fail the match. searchexpress 0 selects
		/// IsOrdinaryHit and any other value selects IsRegularHit.
		/// </summary>
		private void watcher_Renamed(object source, RenamedEventArgs e)
		{
			StopWatcher();
			string dir = Path.GetDirectoryName(e.FullPath);
			bool hidden = false;
			if (File.Exists(e.FullPath) && filemode == 1 && !IsAllFilesSelected()) {
				if (searchtarget == 0 || (searchtarget != 0
					&& (searchexpress == 0 ? !IsOrdinaryHit(treeView1.GetNodeTitle(dir)) : !IsRegularHit(treeView1.GetNodeTitle(dir))))) {
					if (searchexpress == 0 ? !IsOrdinaryHit(e.Name) : !IsRegularHit(e.Name)) {
						hidden = true;
					}
				}
			}
			listView1.RenameFile(hidden, 2, dir, e.OldName, e.Name);
		}

		/// <summary>
		/// Only one dialog is shown at a time. If the earlier dialog is closed or hidden, a new one
		/// is created and owned by the form.
		/// </summary>
		private void ShowBkgImageDlg()
		{
			if (bkgImageDlg != null && bkgImageDlg.Visible) {
				return;
			}
			bkgImageDlg = new BackImageDlg(this);
			AddOwnedForm(bkgImageDlg);
			bkgImageDlg.Show();
		}

		// A new list, as the last output list may be kept as a keyword row.
		public void ClearCmdOutput()
		{
			cmd_output = new List<string>();
		}

		/// <summary>
		/// dateTimeMode values 0, 1 and 2 each have their own tip, and any other value means the
		/// clock is hidden. org_lang 0 selects the Japanese text.
		/// </summary>
		private void SetClockTip()
		{
			string tip;
			if (dateTimeMode == 0) {
				tip = org_lang == 0 ? "現在の年月日・時刻" : "Local date and time";
			} else if (dateTimeMode == 1) {
				tip = org_lang == 0 ? "現在の年月日" : "Local date";
			} else if (dateTimeMode == 2) {
				tip = org_lang == 0 ? "現在の時刻" : "Local time";
			} else {
				tip = org_lang == 0 ? "年月日・時刻の非表示" : "Hide date and time";
			}
			toolStripButton[27].ToolTipText = tip;
		}

		/// <summary>
		/// flags 1 advances the bar by its step; any other value resets it to zero.
		/// </summary>
		private void SetProgressBar(int flags)
		{
			if (flags == 1) {
				toolStripProgressBar1.PerformStep();
				return;
			}
			toolStripProgressBar1.Value = 0;
		}

		/// <summary>
		/// Values 1 to 4 select a status label; any other value changes nothing.
		/// </summary>
		private void SetStripStatusLabel(int flags, string str)
		{
			switch (flags) {
			case 1:
				toolStripStatusLabel1.Text = str;
				break;
			case 2:
				toolStripStatusLabel2.Text = str;
				break;
			case 3:
				toolStripStatusLabel3.Text = str;
				break;
			case 4:
				toolStripStatusLabel4.Text = str;
				break;
			}
		}

		/// <summary>
		/// Index 0 stands for the tabPage2 view and 1 for every other tab, and selects the entries
		/// of charEncode and overWrite. Codes 0 to 4 map to encoding names; other codes give an
		/// empty name. On tabPage2, label 2 shows read-only with the encoding or editable, and
		/// label 3 is cleared. Label 3 then shows the encoding with overwrite or insert mode when
		/// the view is editable.
		/// </summary>
		public void SetStripStatusLabel2()
		{
			int index = tabControl1.SelectedTab == tabPage2 ? 0 : 1;
			string encoding = string.Empty;
			switch (charEncode[index]) {
			case 0:
				encoding = "Shift_JIS";
				break;
			case 1:
				encoding = "EUC-JP";
				break;
			case 2:
				encoding = "ISO-2022-JP";
				break;
			case 3:
				encoding = "ISO-8859-1";
				break;
			case 4:
				encoding = "UTF-8";
				break;
			}
			if (index == 0) {
				if (editHex == 0) {
					SetStripStatusLabel(2, org_lang == 1
						? string.Format("Read only\u3000{0}", encoding)
						: string.Format("読取専用\u3000{0}", encoding));
				} else {
					SetStripStatusLabel(2, org_lang == 1 ? "Editable" : "編集可");
				}
				SetStripStatusLabel(3, "");
			}
			if ((index == 0 && editHex == 1) || index == 1) {
				string mode;
				if (overWrite[index]) {
					mode = org_lang == 1
						? string.Format("{0}\u3000Overwrite\u3000", encoding)
						: string.Format("{0}\u3000上書\u3000", encoding);
				} else {
					mode = org_lang == 1
						? string.Format("{0}\u3000Insert\u3000", encoding)
						: string.Format("{0}\u3000挿入\u3000", encoding);
				}
				SetStripStatusLabel(3, mode);
			}
		}

		/// <summary>
		/// The web-browser tabs use the browser's own page setup. For any other tab the dialog
		/// starts from the stored paper, orientation and margins, and only OK copies them back,
		/// together with paperKind.
		/// </summary>
		private void OnSetPage()
		{
			if (tabControl1.SelectedTab == tabPage3) {
				webBrowser2.ShowPageSetupDialog();
				return;
			}
			if (tabControl1.SelectedTab == tabPage6) {
				webBrowser1.ShowPageSetupDialog();
				return;
			}
			PageSetupDialog dlg = new PageSetupDialog();
			if (tabControl1.SelectedTab == tabPage4) {
				dlg.Document = printDocument1;
			}
			dlg.AllowMargins = true;
			dlg.AllowOrientation = true;
			dlg.AllowPaper = true;
			dlg.ShowNetwork = false;
			dlg.PageSettings = new PageSettings();
			dlg.PageSettings.PaperSize = paperSize;
			dlg.PageSettings.Landscape = landScape;
			// The dialog hands the margins back in hundredths of an inch, so it is fed them in the
			// same unit; EnableMetric makes it show them in millimetres on a metric system.
			dlg.EnableMetric = true;
			dlg.PageSettings.Margins.Left = leftMargin;
			dlg.PageSettings.Margins.Right = rightMargin;
			dlg.PageSettings.Margins.Top = topMargin;
			dlg.PageSettings.Margins.Bottom = bottomMargin;
			if (dlg.ShowDialog() == DialogResult.OK) {
				Margins margins = dlg.PageSettings.Margins;
				leftMargin = margins.Left;
				rightMargin = margins.Right;
				topMargin = margins.Top;
				bottomMargin = margins.Bottom;
				paperSize = dlg.PageSettings.PaperSize;
				paperKind = paperSize.Kind;
				landScape = dlg.PageSettings.Landscape;
			}
		}

		/// <summary>
		/// flags 0 shows a preview and flags 1 shows the print dialog before printing. The
		/// web-browser tabs delegate both actions to their browsers.
		/// </summary>
		private void OnPrint(int flags)
		{
			if (tabControl1.SelectedTab == tabPage3) {
				if (flags == 0) {
					webBrowser2.ShowPrintPreviewDialog();
					return;
				}
				webBrowser2.Print();
				return;
			}
			if (tabControl1.SelectedTab == tabPage6) {
				if (flags == 0) {
					webBrowser1.ShowPrintPreviewDialog();
					return;
				}
				webBrowser1.Print();
				return;
			}
			if (flags == 0) {
				previewDlg = new PrintPreviewDialog();
				previewDlg.ClientSize = new Size(framewidth, frameheight);
			} else if (flags == 1) {
				printDlg = new PrintDialog();
			}
			// tabPage4 reuses printDocument1 and receives the stored margins unchanged.
			if (tabControl1.SelectedTab == tabPage4) {
				printDocument1.DefaultPageSettings.Margins.Left = leftMargin;
				printDocument1.DefaultPageSettings.Margins.Right = rightMargin;
				printDocument1.DefaultPageSettings.Margins.Top = topMargin;
				printDocument1.DefaultPageSettings.Margins.Bottom = bottomMargin;
				printDocument1.DefaultPageSettings.PaperSize = paperSize;
				printDocument1.DefaultPageSettings.Landscape = landScape;
				if (flags == 0) {
					previewDlg.Document = printDocument1;
					previewDlg.ShowDialog();
					return;
				}
				printDlg.Document = printDocument1;
				printDlg.UseEXDialog = true;
				if (printDlg.ShowDialog() == DialogResult.OK) {
					printDocument1.Print();
				}
				return;
			}
			PrintDocument doc = new PrintDocument();
			// The preview's Print button prints the same document again, so every print restarts
			// at the first row and page.
			doc.BeginPrint += new PrintEventHandler(printDocument1_BeginPrint);
			// The new document receives the stored margins divided by 2.54, so 100 becomes 39.
			doc.DefaultPageSettings.Margins.Left = (int)(leftMargin / 2.54);
			doc.DefaultPageSettings.Margins.Right = (int)(rightMargin / 2.54);
			doc.DefaultPageSettings.Margins.Top = (int)(topMargin / 2.54);
			doc.DefaultPageSettings.Margins.Bottom = (int)(bottomMargin / 2.54);
			doc.DefaultPageSettings.PaperSize = paperSize;
			doc.DefaultPageSettings.Landscape = landScape;
			// The rows are copied into listItems in on-screen column order before printing, and
			// PrintFileList later pages through this snapshot. linecount and printPage must be
			// reset so that page numbering restarts.
			if (tabControl1.SelectedTab == tabPage1) {
				int[] cols = listView1.GetCurrentCol();
				ListView.ColumnHeaderCollection headers = listView1.Columns;
				listItems = new List<string>[listView1.Items.Count];
				int row = 0;
				foreach (ListViewItem item in listView1.Items) {
					listItems[row] = new List<string>();
					for (int i = 0; i < headers.Count; i++) {
						listItems[row].Add(item.SubItems[cols[i]].Text);
					}
					row++;
				}
				linecount = printPage = 0;
				doc.PrintPage += new PrintPageEventHandler(PrintFileList);
			} else if (tabControl1.SelectedTab == tabPage2) {
				linecount = printPage = 0;
				doc.PrintPage += new PrintPageEventHandler(PrintDataGrid);
			} else if (tabControl1.SelectedTab == tabPage5) {
				doc.PrintPage += new PrintPageEventHandler(PrintImage);
			} else if (tabControl1.SelectedTab == tabPage7 || tabControl1.SelectedTab == tabPage8) {
				int kind = tabControl1.SelectedTab == tabPage7 ? 0 : 1;
				int[] cols = listView2.GetCurrentCol(kind);
				ListView list = kind == 0 ? (ListView)listView2 : listView3;
				int count = list.Items.Count;
				// A list holding a single row with empty text counts as empty, so listItems has
				// length 0.
				if (count == 1 && list.Items[0].Text == string.Empty) {
					count = 0;
				}
				listItems = new List<string>[count];
				if (count > 0) {
					int row = 0;
					foreach (ListViewItem item in list.Items) {
						listItems[row] = new List<string>();
						for (int i = 0; i < cols.Length; i++) {
							listItems[row].Add(item.SubItems[cols[i]].Text);
						}
						row++;
					}
				}
				linecount = printPage = 0;
				doc.PrintPage += new PrintPageEventHandler(PrintKwdList);
			}
			if (flags == 0) {
				previewDlg.Document = doc;
				previewDlg.ShowDialog();
				return;
			}
			if (flags == 1) {
				printDlg.Document = doc;
				printDlg.AllowSomePages = true;
				if (printDlg.ShowDialog() == DialogResult.OK) {
					doc.Print();
				}
			}
		}

		/// <summary>
		/// Both margins on an axis are subtracted from the paper size after scaling by 0.72, and
		/// width and height are swapped in landscape. For a width of 800 and side margins of 100,
		/// the result is 800 - 72 - 72 = 656.
		/// </summary>
		private SizeF GetPrintSize()
		{
			float width = landScape
				? paperSize.Height - rightMargin * 0.72f - leftMargin * 0.72f
				: paperSize.Width - rightMargin * 0.72f - leftMargin * 0.72f;
			float height = landScape
				? paperSize.Width - bottomMargin * 0.72f - topMargin * 0.72f
				: paperSize.Height - bottomMargin * 0.72f - topMargin * 0.72f;
			return new SizeF(width, height);
		}

		/// <summary>
		/// Prints one page of the listItems snapshot per call. It draws the column header, an
		/// optional background and grid, up to one page of rows starting at linecount, and a path
		/// and page number in the top-right corner. It sets HasMorePages while rows remain.
		/// </summary>
		private void PrintFileList(object sender, PrintPageEventArgs ev)
		{
			Graphics g = ev.Graphics;
			PointF origin = new PointF(leftMargin * 0.72f, topMargin * 0.72f);
			SizeF printSize = GetPrintSize();
			string text = "\u3000";
			Font font = listView1.Font;
			SizeF textSize = g.MeasureString(text, font);
			float listWidth;
			// The printed list width narrows as timemode drops time columns: 990, then 830 for
			// modes 1 to 3, 670 for 4 to 6, and 510 otherwise (20 + 260 + 70 + 160 per further
			// column, as DrawFileItem places them).
			if (timemode == 0) {
				listWidth = 990f;
			} else if (timemode > 0 && timemode < 4) {
				listWidth = 830f;
			} else if (timemode > 3 && timemode < 7) {
				listWidth = 670f;
			} else {
				listWidth = 510f;
			}
			// The clip is the narrower of the list width and the printable width, plus one pixel
			// on every side, so the outer grid lines still show.
			float clipWidth = listWidth > printSize.Width ? printSize.Width : listWidth;
			g.Clip = new Region(new RectangleF(new PointF(origin.X - 1f, origin.Y - 1f),
				new SizeF(clipWidth + 2f, printSize.Height + 2f)));
			RectangleF rect = new RectangleF(origin.X, origin.Y, listWidth, printSize.Height);
			if (!listView1.BackColor.Equals(Color.White)) {
				g.FillRectangle(new SolidBrush(listView1.BackColor), rect);
			}
			rect = new RectangleF(origin.X, origin.Y - 1f, listWidth, textSize.Height + 1f);
			g.FillRectangle(Brushes.LightGray, rect);
			// Row -1 places the header at the top margin. This call also fills colPos, which the
			// grid lines below read, so it has to run before them.
			DrawFileItem(g, font, new SolidBrush(Color.Black), -1, listView1.GetColName());
			float bodyTop = origin.Y + textSize.Height;
			if (listView1.BackgroundImage != null) {
				int layout = listView1.BackgroundImageTiled ? 1 : 0;
				DrawBackgroundImage(g, layout, 0, new PointF(origin.X, origin.Y + textSize.Height), printSize);
			}
			if (listView1.GridLines) {
				Pen pen = new Pen(new SolidBrush(Color.LightGray));
				float y = bodyTop + font.GetHeight(g);
				while (y < origin.Y + printSize.Height) {
					g.DrawLine(pen, new PointF(origin.X, y), new PointF(origin.X + listWidth, y));
					y += font.GetHeight(g);
				}
				y -= font.GetHeight(g);
				g.DrawLine(pen, new PointF(origin.X, origin.Y), new PointF(origin.X, y));
				for (int i = 1; i < listView1.Columns.Count; i++) {
					g.DrawLine(pen, new PointF(origin.X + colPos[i], origin.Y), new PointF(origin.X + colPos[i], y));
				}
				g.DrawLine(pen, new PointF(origin.X + listWidth, origin.Y), new PointF(origin.X + listWidth, y));
			}
			// With no rows the page ends after the header and grid. HasMorePages keeps its
			// default, so only one page is printed.
			if (listItems.Length < 1) {
				return;
			}
			float bodyHeight = ev.PageBounds.Height - bodyTop - bottomMargin * 0.72f;
			// For a body height of 1000 and a line height of 15, 66 rows fit on a page, and 150
			// rows take ceil(150 / 66) = 3 pages.
			int linesPerPage = (int)Math.Floor((double)bodyHeight / (double)font.GetHeight(ev.Graphics));
			SolidBrush brush = new SolidBrush(listView1.ForeColor);
			int line = 0;
			while (line < linesPerPage && linecount < listItems.Length) {
				string[] items = new string[listItems[linecount].Count];
				listItems[linecount].CopyTo(items);
				DrawFileItem(g, font, brush, line, items);
				line++;
				linecount++;
			}
			int pages = (int)Math.Ceiling((double)listItems.Length / (double)linesPerPage);
			printPage++;
			text = string.Format("{0} ({1}/{2})", currentDir, printPage, pages);
			font = new Font("MS UI Gothic", 9f);
			textSize = g.MeasureString(text, font);
			float pageWidth = landScape ? (float)paperSize.Height : (float)paperSize.Width;
			rect = new RectangleF(pageWidth - rightMargin * 0.72f - textSize.Width, textSize.Height, textSize.Width, textSize.Height);
			// The footer replaces the clip, so it stays visible even when it lies outside the list
			// area.
			g.Clip = new Region(rect);
			g.DrawString(text, font, Brushes.Black, rect);
			ev.HasMorePages = linecount < listItems.Length;
		}

		/// <summary>
		/// Draws one row at line count + 1 below the top margin, so -1 gives the header. Each
		/// column gets the width of its kind from widths, with kinds read from GetCurrentCol.
		/// Positions accumulate from 20: kinds 0, 1, 2 start at 20, 280 and 350.
		/// </summary>
		private void DrawFileItem(Graphics g, Font font, SolidBrush brush, int count, string[] temp)
		{
			int[] cols = listView1.GetCurrentCol();
			float[] widths = new float[] { 260f, 70f, 160f, 160f, 160f, 160f };
			float[] positions = new float[6];
			positions[0] = 20f;
			positions[1] = 20f + widths[cols[0]];
			positions[2] = 20f + widths[cols[0]] + widths[cols[1]];
			positions[3] = 20f + widths[cols[0]] + widths[cols[1]] + widths[cols[2]];
			positions[4] = 20f + widths[cols[0]] + widths[cols[1]] + widths[cols[2]] + widths[cols[3]];
			positions[5] = 20f + widths[cols[0]] + widths[cols[1]] + widths[cols[2]] + widths[cols[3]] + widths[cols[4]];
			colPos = positions;
			string text = "\u3000";
			SizeF textSize = g.MeasureString(text, font);
			StringFormat format = new StringFormat();
			for (int i = 0; i < listView1.Columns.Count; i++) {
				float x = leftMargin * 0.72f + colPos[i];
				float y = topMargin * 0.72f + (count + 1) * font.GetHeight(g);
				RectangleF rect = new RectangleF(x, y, widths[cols[i]], textSize.Height);
				text = temp[i];
				// Kind 1 is right-aligned, kinds 0 and 2 are left-aligned, and kinds 3 and above
				// are centred. The same StringFormat is reused, so each column sets its alignment
				// again.
				if (cols[i] < 3) {
					format.Alignment = cols[i] == 1 ? StringAlignment.Far : StringAlignment.Near;
					if (cols[i] == 0) {
						textSize = g.MeasureString(text, font);
						// A name wider than 260 loses characters from the end until it measures
						// under 240, and then gets "..." appended so that it fits.
						if (textSize.Width > 260f) {
							do {
								text = text.Remove(text.Length - 1, 1);
								textSize = g.MeasureString(text, font);
							} while (textSize.Width >= 240f);
							text += "...";
						}
					}
				} else {
					format.Alignment = StringAlignment.Center;
				}
				g.DrawString(text, font, brush, rect, format);
			}
		}

		/// <summary>
		/// Prints one page of the hex view per call. It draws a header with the offset labels, then
		/// up to one page of grid rows starting at linecount. Each row holds the row header's
		/// address, its 16 cells and the richTextBox2 line with the same index. The file name and
		/// page number are drawn in the top-right corner.
		/// </summary>
		private void PrintDataGrid(object sender, PrintPageEventArgs ev)
		{
			Graphics g = ev.Graphics;
			PointF origin = new PointF(leftMargin * 0.72f, topMargin * 0.72f);
			string text = "\u3000";
			Font font = m_font[2];
			SizeF textSize = g.MeasureString(text, font);
			float bodyTop = origin.Y + textSize.Height;
			RectangleF rect = new RectangleF(origin.X, origin.Y - 1f, (float)label3.Right, textSize.Height + 2f);
			g.FillRectangle(Brushes.Gainsboro, rect);
			int line = 0;
			string[] items = new string[] { "ADDRESS",
				"00", "01", "02", "03", "04", "05", "06", "07",
				"08", "09", "0A", "0B", "0C", "0D", "0E", "0F",
				"0123456789ABCDEF" };
			DrawDataGrid(g, font, line, items, textSize);
			string[] lines = richTextBox2.Lines;
			float bodyHeight = ev.PageBounds.Height - bodyTop - bottomMargin * 0.72f;
			int linesPerPage = (int)Math.Floor((double)bodyHeight / (double)font.GetHeight(ev.Graphics));
			while (line < linesPerPage && linecount < dataGridView1.RowCount) {
				items[0] = (string)dataGridView1.Rows[linecount].HeaderCell.Value;
				for (int i = 0; i < dataGridView1.ColumnCount; i++) {
					items[i + 1] = (string)dataGridView1[i, linecount].Value;
				}
				items[17] = lines[linecount];
				// line is incremented before drawing, so body rows start at 1 and the header keeps
				// row 0.
				line++;
				DrawDataGrid(g, font, line, items, textSize);
				linecount++;
			}
			int pages = (int)Math.Ceiling((double)dataGridView1.RowCount / (double)linesPerPage);
			printPage++;
			text = string.Format("{0} ({1}/{2})", Path.GetFileName(binaryFile), printPage, pages);
			font = new Font("MS UI Gothic", 9f);
			textSize = g.MeasureString(text, font);
			float pageWidth = landScape ? (float)paperSize.Height : (float)paperSize.Width;
			rect = new RectangleF(pageWidth - rightMargin * 0.72f - textSize.Width, textSize.Height, textSize.Width, textSize.Height);
			g.Clip = new Region(rect);
			g.DrawString(text, font, Brushes.Black, rect);
			// The print system may hand this Graphics to the next page, which sets no clip of its own.
			g.ResetClip();
			ev.HasMorePages = linecount < dataGridView1.RowCount;
		}

		/// <summary>
		/// Slot 0 is the address at x 23, slots 1 to 16 follow the grid's columns after the row
		/// headers, and slot 17 sits at label3's position. All are shifted by the left margin.
		/// Header text is black. In body rows the address cell gets a Gainsboro background, and the
		/// data uses the hex view's fore colour.
		/// </summary>
		private void DrawDataGrid(Graphics g, Font font, int count, string[] items, SizeF strsize)
		{
			int colWidth = Column[0].Width;
			float y = topMargin * 0.72f + (count * font.GetHeight(g) + 2f);
			for (int i = 0; i < items.Length; i++) {
				float x;
				if (i == 0) {
					x = 23f;
				} else if (i < 17) {
					x = dataGridView1.RowHeadersWidth + colWidth * (i - 1);
				} else {
					x = label3.Left;
				}
				x += leftMargin * 0.72f;
				Brush brush;
				if (count == 0) {
					brush = new SolidBrush(Color.Black);
				} else if (i == 0) {
					RectangleF rect = new RectangleF(leftMargin * 0.72f, y - 1f, (float)dataGridView1.RowHeadersWidth, strsize.Height + 2f);
					g.FillRectangle(Brushes.Gainsboro, rect);
					brush = new SolidBrush(Color.Black);
				} else {
					brush = new SolidBrush(m_forecolor[2]);
				}
				g.DrawString(items[i], font, brush, x, y);
			}
		}

		/// <summary>
		/// Prints the picture as a single page, since HasMorePages is never set. The page is
		/// clipped to the printable area, the background colour is filled unless it is white, and
		/// the background image is drawn using bkgImage[3]. The canvas image is then drawn at the
		/// margin origin.
		/// </summary>
		private void PrintImage(object sender, PrintPageEventArgs ev)
		{
			Graphics g = ev.Graphics;
			PointF origin = new PointF(leftMargin * 0.72f, topMargin * 0.72f);
			SizeF printSize = GetPrintSize();
			g.Clip = new Region(new RectangleF(origin, printSize));
			if (!pictureBox1.BackColor.Equals(Color.White)) {
				g.FillRectangle(new SolidBrush(pictureBox1.BackColor),
					new Rectangle(new Point((int)origin.X, (int)origin.Y), new Size((int)printSize.Width, (int)printSize.Height)));
			}
			if (pictureBox1.BackgroundImage != null) {
				// ImageLayout values other than Tile, Center, Zoom and Stretch fall back to layout
				// 0, placing the image at the top-left without scaling.
				int layout = 0;
				switch (pictureBox1.BackgroundImageLayout) {
				case ImageLayout.Tile:
					layout = 1;
					break;
				case ImageLayout.Center:
					layout = 2;
					break;
				case ImageLayout.Zoom:
					layout = 3;
					break;
				case ImageLayout.Stretch:
					layout = 4;
					break;
				}
				DrawBackgroundImage(g, layout, 3, origin, printSize);
			}
			Bitmap image = pictureBox1.GetCanvasImage();
			if (image == null) {
				return;
			}
			g.DrawImage(image, origin);
		}
    }
}
