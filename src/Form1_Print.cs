/*
 * Prints the keyword list of whichever of two tabs is selected, one page per PrintPage call,
 * reports the operating system name in a status label, and disposes the form's components.
 * PrintKwdList draws a header band, background, grid lines and then rows, handing each row to
 * DrawKwdItem. DrawKwdItem recomputes the shared colPos offsets that PrintKwdList then reads for
 * its vertical grid lines. The fields linecount and printPage are not reset here, so they carry
 * the position from one page to the next and decide HasMorePages.
 */
using System;
using System.Collections.Generic;
//IO
//Windows.Forms
using System.Windows.Forms;
//Drawing
using System.Drawing;
using System.Drawing.Printing;
//Diagnoctics(システム情報関連)
using System.Resources;

namespace CatchFileII
{
    public partial class Form1:Form
    {
        /// <summary>
        /// keyword印刷
        /// </summary>
        private void PrintKwdList(object sender, PrintPageEventArgs ev) 
        {
            // Selecting tabPage7 gives index 0 (listView2); any other tab gives 1 (listView3). The
            // same index picks the column order and the header names.
            int indexOfTab = (tabControl1.SelectedTab == tabPage7) ? 0:1;
            int[] curCol = listView2.GetCurrentCol(indexOfTab);
            ListView curLV = new ListView();
            if (indexOfTab == 0) {
                curLV = listView2;
            }
            else {
                curLV = listView3;
            }
            Graphics g = ev.Graphics;
            PointF p = new PointF(leftMargin * 0.72f, topMargin * 0.72f);
            SizeF printSize = GetPrintSize();
            Font printFont = curLV.Font;
            string txtWidth = "　";       //全角スペースを基準として使用
            // The height of one full-width space is used as the header row height.
            SizeF s = g.MeasureString(txtWidth, printFont);

            string[] colName = new string[curCol.Length];
            int i;
            for (i = 0; i < curCol.Length; i++) {
                colName[i] = listView2.GetHeaderName(indexOfTab)[curCol[i]];
            }
            // 550 is the sum of the three column widths in DrawKwdItem (280 + 120 + 150). Drawing
            // is clipped to the narrower of this width and the printable width, with one extra
            // unit on each side.
            float rectwidth = 550;   
            if (rectwidth > printSize.Width) {
                g.Clip = new Region(new RectangleF(new PointF(p.X - 1, p.Y - 1), new SizeF(printSize.Width + 2, printSize.Height + 2)));
            }
            else {
                g.Clip = new Region(new RectangleF(new PointF(p.X - 1, p.Y - 1), new SizeF(rectwidth + 2, printSize.Height + 2)));
            }
            RectangleF r = new RectangleF(p.X, p.Y, rectwidth, printSize.Height);   
            if (indexOfTab == 0) {
                if (listView2.BackColor != Color.White) {
                    g.FillRectangle(new SolidBrush(listView2.BackColor), r);
                }
            }
            else if (indexOfTab == 1) {
                if (listView3.BackColor !=Color.White) {
                    g.FillRectangle(new SolidBrush(listView3.BackColor), r);
                }
            }
            // The grey header band starts one unit above the top margin and is two units taller
            // than the header text.
            r = new RectangleF(p.X, p.Y - 1, rectwidth, s.Height + 2);
            g.FillRectangle(Brushes.LightGray, r);
            // A count of -1 places the header at the top margin, because DrawKwdItem offsets by
            // (count + 1) rows. This call also fills colPos, which the vertical grid lines below
            // depend on.
            DrawKwdItem(g, printFont, new SolidBrush(Color.Black), -1, colName);
            float pY = p.Y + s.Height;
            
            if (curLV.BackgroundImage != null) {
                int backgroundLayout = curLV.BackgroundImageTiled ? 1 : 0;
                DrawBackgroundImage(g, backgroundLayout, indexOfTab + 1,new PointF(p.X,p.Y + s.Height), printSize);
            }
            
            if (curLV.GridLines) {
                Pen lpen = new Pen(new SolidBrush(Color.LightGray));
                // Horizontal lines start one font height below the header and repeat until they
                // pass the bottom of the printable area. The step back afterwards returns end_Y to
                // the last line drawn, so the vertical lines end there.
                float end_Y = pY + printFont.GetHeight(g);
                while (end_Y < p.Y + printSize.Height) {
                    g.DrawLine(lpen, new PointF(p.X, end_Y), new PointF(p.X + rectwidth, end_Y));
                    end_Y += printFont.GetHeight(g);
                }
                end_Y -= printFont.GetHeight(g);
                g.DrawLine(lpen, new PointF(p.X, p.Y), new PointF(p.X, end_Y));
                for (i = 1; i < curLV.Columns.Count; i++) {
                    g.DrawLine(lpen, new PointF(p.X + colPos[i], p.Y), new PointF(p.X + colPos[i], end_Y));
                }
                g.DrawLine(lpen, new PointF(p.X + rectwidth, p.Y), new PointF(p.X + rectwidth, end_Y));
            }
            
            // With no items, only the header and grid are drawn. No page label is printed, and
            // HasMorePages is left at its default.
            if (listItems.Length < 1) {
                return;
            }
            
            // This is the page height left below the header and above the bottom margin. For
            // example, 700 units with a 14-unit font fit floor(700 / 14) = 50 rows.
            float height = ev.PageBounds.Height -pY- (bottomMargin*0.72f);
            int countProPage = (int)Math.Floor((double)height / printFont.GetHeight(ev.Graphics));
            SolidBrush solidbrush1 = new SolidBrush(curLV.ForeColor);
            // The loop stops at the page's row capacity or at the last item. Because linecount is
            // a field, the next page resumes where this one stopped, while j restarts at 0 to
            // place rows from the top.
            for (int j = 0; j < countProPage && linecount < listItems.Length; j++) {
                string[] temp = new string[listItems[linecount].Count];
                listItems[linecount].CopyTo(temp);
                DrawKwdItem(g, printFont, solidbrush1, j, temp);
                linecount++;
            }
            // With 120 items at 50 rows per page, this gives ceil(2.4) = 3 pages.
            int pageNum = (int)Math.Ceiling((listItems.Length / (double)countProPage));
            printPage++;
            string txt = (tabControl1.SelectedTab == tabPage7) ? tabPage7.Text : tabPage8.Text;
            txt = string.Format("{0} ({1}/{2})", txt, printPage, pageNum);
            printFont = new Font("MS UI Gothic", 9);
            s = g.MeasureString(txt, printFont);
            // The label is right-aligned against the right margin. When printing landscape, the
            // paper's Height serves as its width.
            float rightSide = (landScape) ? paperSize.Height : paperSize.Width;
            r = new RectangleF(rightSide - (rightMargin * 0.72f) - s.Width, s.Height, s.Width, s.Height);
            // The clip is replaced so that only the label rectangle is drawn into.
            g.Clip = new Region(r);
            g.DrawString(txt, printFont, Brushes.Black, r);
            // Another page is requested while any items are left unprinted.
            if (linecount < listItems.Length) {
                ev.HasMorePages = true;
            }
            else {
                ev.HasMorePages = false;
            }
        }

        /// <summary>
        /// Draws one row at row slot count, where -1 is the header and 0 is the first data row.
        /// curCol maps each display position to a logical column, and temp must hold at least three
        /// strings.
        /// </summary>
        private void DrawKwdItem(Graphics g, Font font, SolidBrush brush, int count, string[] temp) 
        {
            int indexOfTab = (tabControl1.SelectedTab == tabPage7) ? 0 : 1;
            int[] curCol = listView2.GetCurrentCol(indexOfTab);
            float[] colWidth = { 280f, 120f, 150f};     //keyword, relate, description
            float posX, posY;
            // These are cumulative left offsets of the displayed columns. For example, curCol
            // {0,1,2} gives {0, 280, 400}, and {2,0,1} gives {0, 150, 430}.
            colPos = new float[] {
				0,
				colWidth[curCol[0]],
				colWidth[curCol[0]]+colWidth[curCol[1]]
			};
            string blank = "　";    //全角スペース
            SizeF blankSize = g.MeasureString(blank, font);
            StringFormat format = new StringFormat();
            for (int index = 0; index < colPos.Length; index++) {
                string txt = temp[index];
                posX = leftMargin * 0.72f + colPos[index];
                posY = topMargin * 0.72f + (count + 1) * font.GetHeight(g);
                RectangleF rect = new RectangleF(posX, posY, colWidth[curCol[index]], blankSize.Height);
                // Alignment follows the logical column, not the display position: column 0 is
                // left-aligned, column 1 right-aligned, and any other column centred. The single
                // format object is reset on each pass.
                if (curCol[index] == 0) {
                    format.Alignment = StringAlignment.Near;
                }
                else if (curCol[index] == 1) {
                    format.Alignment = StringAlignment.Far;
                }
                else {
                    format.Alignment = StringAlignment.Center;
                }
                g.DrawString(txt, font, brush, rect, format);
            }
        }

        /// <summary>
        /// Maps the runtime platform and version numbers to a display name and shows it in status
        /// label 1. For example, Win32NT version 6.1 gives "Windows 7".
        /// </summary>
        private void GetOperatingSystem() 
        {
            string os = string.Empty;
            OperatingSystem osVersionInfo = Environment.OSVersion;
            switch (osVersionInfo.Platform) {
                case PlatformID.Win32Windows:
                    // Windows 9x versions are told apart by their minor number, so 4.10 is
                    // "Windows 98".
                    if (osVersionInfo.Version.Major >= 4) {
                        int minor = osVersionInfo.Version.Minor;
                        switch (minor) {
                            case 0:
                                os = "Windows 95";
                                break;
                            case 10:
                                os = "Windows 98";
                                break;
                            case 90:
                                os = "Windows Me";
                                break;
                        }
                    }
                    break;
                case PlatformID.Win32NT:
                    {
                        int major = osVersionInfo.Version.Major;
                        // A major or minor number not listed under Win32NT (such as major 10)
                        // leaves os empty. The label then reads "Operating System is .".
                        switch (major) {
                            case 3:
                                switch (osVersionInfo.Version.Minor) {
                                    case 0:
                                        os = "Windows NT 3";
                                        break;
                                    case 1:
                                        os = "Windows NT 3.1";
                                        break;
                                    case 5:
                                        os = "Windows NT 3.5";
                                        break;
                                    case 51:
                                        os = "Windows NT 3.51";
                                        break;
                                }
                                break;
                            case 4:
                                if (osVersionInfo.Version.Minor == 0) {
                                    os = "Windows NT 4.0";
                                }
                                break;
                            case 5:
                                if (osVersionInfo.Version.Minor == 0) {
                                    os = "Windows 2000";
                                }
                                else if (osVersionInfo.Version.Minor == 1) {
                                    os = "Windows XP";
                                }
                                else if (osVersionInfo.Version.Minor == 2) {
                                    os = "Windows Server 2003";
                                }
                                break;
                            case 6:
                                if (osVersionInfo.Version.Minor == 0) {
                                    os = "Windows Vista";
                                }
                                else if (osVersionInfo.Version.Minor == 1) {
                                    os = "Windows 7";
                                }
                                break;
                        }
                        break;
                    }
                case PlatformID.Win32S:
                    os = "Win32s";
                    break;
                case PlatformID.WinCE:
                    os = "Windows CE";
                    break;
                case PlatformID.Xbox:
                    os = "Xbox 360";
                    break;
                case PlatformID.Unix:
                    os = "Unix";
                    break;
                case PlatformID.MacOSX:
                    os = "Machintosh";
                    break;
                // Any platform not matched above gets the fallback text.
                default:
                    os = "不明";
                    break;
            }
            SetStripStatusLabel(1, "Operating System is " + os + ".");
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Contained components are released only on an explicit dispose; the base class is
            // disposed in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
