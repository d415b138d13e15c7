/*
 * RelateList is a ListView for the relate list that hands every column click, column move,
 * double-click, Delete key and label edit to form1.listView2, tagged with ListType.relate.
 * ListViewItemComparer orders ListView items by one column's text, reading column 1 as a number.
 * The list's own code handles only the mouse-down context menu and the status text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CatchFileII
{
    public class RelateList : ListView
    {
        /// <summary>
        /// Kept as a Form but cast to Form1 in every handler, so the owning form must be a Form1.
        /// </summary>
        private Form myForm;

        public RelateList(Form form)
        {
            myForm = form;
            ColumnClick += new ColumnClickEventHandler(listView3_ColumnClick);
            ColumnReordered += new ColumnReorderedEventHandler(listView3_ColumnReordered);
            MouseDown += new MouseEventHandler(listView3_MouseDown);
            MouseDoubleClick += new MouseEventHandler(listView3_MouseDoubleClick);
            KeyDown += new KeyEventHandler(listView3_KeyDown);
            AfterLabelEdit += new LabelEditEventHandler(listView3_AfterLabelEdit);
        }

        private void listView3_ColumnClick(Object sender, ColumnClickEventArgs e) {
            Form1 form1 = (Form1)myForm;
            form1.listView2.SortKwdList(ListType.relate, e.Column);
        }

        private void listView3_ColumnReordered(Object sender, ColumnReorderedEventArgs e) {
            Form1 form1 = (Form1)myForm;
            form1.listView2.RearrangeColomun(ListType.relate, e.OldDisplayIndex, e.NewDisplayIndex);
        }

        /// <summary>
        /// A right click first resets the list3 context menu and adds the relate items only over an
        /// item. Then status slot 2 gets a 1-based line number, so item index 4 shows "Ln 5", or an
        /// empty string off any item.
        /// </summary>
        private void listView3_MouseDown(object sender, MouseEventArgs e) {
            Form1 form1 = (Form1)myForm;
            Point pos = e.Location;
            ListViewItem item = HitTest(pos).Item;
            if (e.Button == MouseButtons.Right) {
                form1.ResetContextMenuItems(ContextMenuType.list3);
                if (item != null) {
                    form1.SetContextMenuItems4(ListType.relate);
                }
            }
            if (item != null) {
                form1.Invoke(form1.demoDelegate2, 2, String.Format("Ln {0}", item.Index + 1));
            }
            else {
                form1.Invoke(form1.demoDelegate2, 2, "");
            }
        }

        /// <summary>
        /// Clicks on empty space and items with empty text are ignored.
        /// </summary>
        private void listView3_MouseDoubleClick(object sender, MouseEventArgs e) {
            if (Items.Count > 0) {
                ListViewHitTestInfo hit = HitTest(e.Location);
                if (hit.Item == null) {
                    return;
                }
                String kwdname = hit.Item.Text;
                if (kwdname != String.Empty) {
                    Form1 form1 = (Form1)myForm;
                    form1.listView2.ActivateItem(ListType.relate, kwdname);
                }
            }
        }

        private void listView3_KeyDown(Object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Delete) {
                Form1 form1 = (Form1)myForm;
                form1.listView2.RemoveLine(ListType.relate, true);
            }
        }

        /// <summary>
        /// A null label means editing ended without a change.
        /// </summary>
        private void listView3_AfterLabelEdit(Object sender, LabelEditEventArgs e) {
            ListViewItem item = Items[e.Item];
            if (e.Label == null) {
                return;
            }
            // An empty name is refused and editing starts again, so an item can't be left blank.
            if (e.Label.Length == 0) {
                e.CancelEdit = true;
                item.BeginEdit();
                return;
            }
            // Unchanged text is not passed on; otherwise the old and new text go to EditLine.
            if (item.Text.Equals(e.Label)) {
                return;
            }
            Form1 form1 = (Form1)myForm;
            form1.listView2.EditLine(ListType.relate, item.Index, item.Text, e.Label);
        }
    }

    public class ListViewItemComparer
         : System.Collections.IComparer
    {
        /// <summary>
        /// A negative column makes all items compare equal.
        /// </summary>
        private int col;
        private SortOrder OrderOfSort;

        public ListViewItemComparer() {
            col = 0;
            OrderOfSort = SortOrder.None;
        }
        public ListViewItemComparer(int column, SortOrder order) {
            col = column;
            OrderOfSort = order;
        }
        public virtual int Compare(object x, object y) {
            if (col < 0) {
                return 0;
            }
            int returnVal;
            ListViewItem item1 = (ListViewItem)x;
            ListViewItem item2 = (ListViewItem)y;
            String x_str = item1.SubItems[col].Text;
            String y_str = item2.SubItems[col].Text;
            // Every column but 1 compares as text with String.Compare.
            if (col != 1) {
                returnVal = String.Compare(x_str, y_str);
            }
            else {
                // Column 1 keeps only its digits, so "12 hits" gives 12 and "3" gives 3, sorting 3
                // first, where plain text order puts "12" first. No digits counts as 0.
                x_str = System.Text.RegularExpressions.Regex.Replace(x_str, @"\D+", "");
                y_str = System.Text.RegularExpressions.Regex.Replace(y_str, @"\D+", "");
                int x_hit = x_str != String.Empty ? Int32.Parse(x_str) : 0;
                int y_hit = y_str != String.Empty ? Int32.Parse(y_str) : 0;
                returnVal = x_hit.CompareTo(y_hit);
            }
            // Descending negates the result, and SortOrder.None leaves every pair equal.
            if (OrderOfSort == SortOrder.Ascending) {
                return returnVal;
            }
            else if (OrderOfSort == SortOrder.Descending) {
                return -returnVal;
            }
            else {
                return 0;
            }
        }
    }
}
