using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace CatchFileII
{
	public class TermList : ListView
	{
		private Form myForm;

		private int sortColumn;
		private int m_pastenum;

		private bool m_modify;
		private bool m_remove;
		bool sortAscending;

		private int[][] currentcol;
		private string[][] headername;
 
		// Index of Ref-number for keyword's attribute
		private List<int>[] revisedsrcnum;
		private List<string>[] kwdsrcname;
		private List<string>[] kwdsrcnum;
		// SortedList of Keyword List
		private SortedList<int, List<string>>[] kwdlistmap;
		private SortedList<int, List<string>>[] delkwdlist;

		private EndExportKwdDelegate endExportKwdDelegate;
		public SetKwdListDelegate setKwdListDelegate;

		private delegate void EndExportKwdDelegate(int index);
		public delegate void SetKwdListDelegate(int index);

		// Constructor for TermList
		public TermList(Form form)
		{
			this.myForm = form;

			this.kwdlistmap = new SortedList<int, List<string>>[2];
			for (int i=0; i<this.kwdlistmap.Length; i++) {
				this.kwdlistmap[i] = new SortedList<int, List<string>>();
			}

			this.delkwdlist = new SortedList<int, List<string>>[2];
			for (int i=0; i<this.delkwdlist.Length; i++) {
				this.delkwdlist[i] = new SortedList<int, List<string>>();
			}

			this.kwdsrcname = new List<string>[2];
			for (int i=0; i<this.kwdsrcname.Length; i++) {
				this.kwdsrcname[i] = new List<string>();
			}

			this.kwdsrcnum = new List<string>[2];
			for (int i=0; i<this.kwdsrcnum.Length; i++) {
				this.kwdsrcnum[i] = new List<string>();
			}

			this.revisedsrcnum = new List<int>[2];
			for (int i=0; i<this.revisedsrcnum.Length; i++) {
				this.revisedsrcnum[i] = new List<int>();
			}

			this.currentcol = new int[2][];

			this.headername = new string[2][];

			this.setKwdListDelegate = new SetKwdListDelegate(this.SetKwdList);
			this.endExportKwdDelegate = new EndExportKwdDelegate(this.EndExportKwd);

			ColumnClick += new ColumnClickEventHandler(listView2_ColumnClick);
			ColumnReordered += new ColumnReorderedEventHandler(listView2_ColumnReordered);

			MouseDown += new MouseEventHandler(listView2_MouseDown);
			MouseDoubleClick += new MouseEventHandler(listView2_MouseDoubleClick);
			KeyDown += new KeyEventHandler(listView2_KeyDown);
			AfterLabelEdit += new LabelEditEventHandler(listView2_AfterLabelEdit);
		}

		/// <summary> ListView2(ListView) Mouse Down event </summary>
		private void listView2_MouseDown(object sender, MouseEventArgs e)
		{
			CatchFileII.Form1 form = (CatchFileII.Form1)myForm;
			
			Point p = e.Location;
			ListViewHitTestInfo li = this.HitTest(p);
			ListViewItem lvi = li.Item;

			if (e.Button == MouseButtons.Right) {
				form.ResetContextMenuItems(4);
				if (lvi != null) {
					form.SetContextMenuItems4((int)FromForm.MENU_ON_KWD);
				}
			}

			if (lvi != null) {
				form.Invoke(form.demoDelegate2, new object[]{FromForm.COMMON_INFO, String.Format("Ln {0}",(lvi.Index+1))});
			} else {
				form.Invoke(form.demoDelegate2, new object[]{FromForm.COMMON_INFO, ""});
			}
		}

		private void listView2_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete) {
				this.RemoveLine(0, true);
			}
		}

		/// <summary> ListView Item Header event </summary>
		private void listView2_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// sorting direction of clicked column
			this.SortKwdList(0, e.Column);
		}

		private void listView2_ColumnReordered(object sender, ColumnReorderedEventArgs e)
		{
			this.RearrangeColomun(0, e.OldDisplayIndex, e.NewDisplayIndex);
		}

		private void listView2_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (this.Items.Count > 0) {
				Point p = e.Location;
				ListViewHitTestInfo li = this.HitTest(p);
				string itemtext = (li.Item != null) ? li.Item.Text : string.Empty;
				if (itemtext != string.Empty) {
					this.ActivateItem(0, itemtext);
				}
			}
		}

		/// <summary> ListView2 After Label Edit </summary>
		private void listView2_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			ListViewItem lvitem = Items[e.Item];

			if (e.Label == null) {
				return;
			}

			// blank string
			if (e.Label.Length == 0) {
				e.CancelEdit = true;
				lvitem.BeginEdit();
				return;
			}

			// no difference from item label
			if ( lvitem.Text.Equals(e.Label) ) {
				return;
			}

			EditLine(0, lvitem.Index, lvitem.Text, e.Label);
		}


		#region Keywards List function

		public void InitKwdListCols(int index)
		{
			CatchFileII.Form1 form = (CatchFileII.Form1)myForm;
		
			ColumnHeader[] cols = new ColumnHeader[3];

			int[] width = new int[3] {210, 90, 150};

			ListView listview = new ListView();

			if (index == 0) {
				listview = this;
				this.headername[index] = (Form1.org_lang != 1)?
						new string[3] {"検索キーワード", "ヒットファイル数", "参照元"}:
						new string[3] {"Surveyed Keywords", "Ref.Numbers", "Source File"};
			}
			if (index == 1) {
				listview = form.listView3;
				// "Keywords related to ..."
				this.headername[index] = (Form1.org_lang != 1)?
						new string[3] {"関連キーワード", "ヒットファイル数", "参照元"}:
						new string[3] {"Related Keywords", "Ref.Numbers", "Source File"};
			}

			this.currentcol[index] = new int[3] {
					0,
					(int)KwdListCol.REF_NUM,
					(int)KwdListCol.REF_NAME
			};

			for (int i = 0; i < this.headername[index].Length; i++) {
				cols[i] = new ColumnHeader();
				cols[i].Text = this.headername[index][i];

				cols[i].Width = width[i];
				if (i == 0) {
					cols[i].TextAlign = HorizontalAlignment.Left;
				}
				if (i == 1) {
					cols[i].TextAlign = HorizontalAlignment.Right;
				} else {
					cols[i].TextAlign = HorizontalAlignment.Center;
				}
			}

			listview.Columns.Clear();
			listview.Columns.AddRange(cols);
		}

		public void RearrangeColomun(int index, int oldcol, int newcol)
		{
			int[] col = new int[currentcol[index].Length];
			for (int i = 0; i < currentcol[index].Length; i++) {
				col[i] = currentcol[index][i];
			}
			for (int i = 0; i < currentcol[index].Length; i++) {
				if (newcol < oldcol) {
					if (i < newcol || i > oldcol) {
						currentcol[index][i] = col[i];
					}
					else if (i == newcol) {
						currentcol[index][i] = col[oldcol];
					}
					else if (i > newcol && i <= oldcol) {
						currentcol[index][i] = col[i-1];
					}
				}
				else if (newcol > oldcol) {
					if (i < oldcol || i > newcol) {
						currentcol[index][i] = col[i];
					}
					if (i >= oldcol && i < newcol ) {
						currentcol[index][i] = col[i+1];
					}
					else if (i == newcol) {
						currentcol[index][i] = col[oldcol];
					}
				}
			}
		}

		public void ActivateItem(int index, string querytext)
		{
			CatchFileII.Form1 form = (CatchFileII.Form1)myForm;
			
			if (index == 1) {
				string fstrKwd = string.Empty;
				int[] keys = new int[this.kwdlistmap[1].Count];
				this.kwdlistmap[1].Keys.CopyTo(keys, 0);
				List<string>[] values = new List<string>[this.kwdlistmap[1].Count];
				this.kwdlistmap[1].Values.CopyTo(values, 0);
				for (int i = 0; i < keys.Length; i++) {
					if (keys[i] < 0) {
						fstrKwd = values[i][0];
						break;
					}
				}
				if (fstrKwd == string.Empty) {
					return;
				}
				querytext = string.Format("( {0} ) {1}", fstrKwd, querytext);
			}

			form.toolStripComboBox1.SelectedIndex = 0;
			form.toolStripComboBox2.Text = querytext;
			form.toolStripComboBox2.Items.Add(querytext);
			form.toolStripComboBox2.Enabled = false;
			form.toolStripButton[(int)TBButtonID.NMZ_SEARCH].Enabled = false;

			// Do Nazomi Search
			NmzSearch nmzsearch = new NmzSearch(form);
			Form1.currentThread = new Thread(new ParameterizedThreadStart(nmzsearch.DoNmzSearch));
			Form1.currentThread.Start(querytext);
		}

		public void SelectAll(int index)
		{
			CatchFileII.Form1 form = (CatchFileII.Form1)myForm;
			ListView listview = new ListView();

			if (index == 0) {
				listview = this;
			}
			if (index == 1) {
				listview = form.listView3;
			}

			ListView.ListViewItemCollection items = listview.Items;

			foreach (ListViewItem lvi in items) {
				lvi.Selected = true;
			}
		}

		public bool CanPasteLine(int index)
		{
			if (!this.m_remove) {
				List<string>[] values = new List<string>[this.delkwdlist[index].Count];
				this.delkwdlist[index].Values.CopyTo(values, 0);
				if (values.Length > 0 && values[0].Count > 0) {
					return true;
				}
			}
			return false;
		}


		/// <summary> Keywords Import </summary>
		public void ImportKwd(int mode)
		{
			CatchFileII.Form1 form = (CatchFileII.Form1)myForm;

			int index = (mode < 2)? (int)KwdListParams.DATA_FSTR : (int)KwdListParams.DATA_RELT;

			if (mode != (int)KwdChangeMode.ADD_BY_SAME_FILE && this.SaveKwdList(index) == (int)SaveAlertRet.CANCEL) {
				return;
			}

			string[] exts = new string[2] {"kwd", "rel"};
			string confext = Form1.preferences[index + (int)Pref.KWD_FSTR_PATH];
			string extkind = (confext == string.Empty || confext == null)? exts[index] : Path.GetExtension(confext).Substring(1);

			string popupdir = form.GetFolderWithSep(Form1.dataDir);
			string filter = string.Format("{0}*.{1}", popupdir, extkind);
			Form1.currentdirpath = filter;
			string fpath = string.Empty;

			Thread threadopen = new Thread(new ParameterizedThreadStart(form.FileOpen));
			threadopen.SetApartmentState(ApartmentState.STA);
			threadopen.Start(extkind);
			threadopen.Join();
			if (Form1.dlgResult == DialogResult.OK) {
				fpath = form.openFileDialog1.FileName;
			}
			threadopen.Abort();

			if (fpath == string.Empty) {
				return;
			}

			int num = 0;
			int rowindex;

			if (mode == (int)KwdChangeMode.ADD_BY_SAME_FILE) {
				num = rowindex = this.kwdlistmap[index].Count;
			}
			else {
				num = rowindex = 0;
			}

			bool flags = true;
			FileInfo fileInfo = new FileInfo(fpath);
			StreamReader sr = new StreamReader(fpath, Encoding.GetEncoding("Shift_JIS"));
			string text;
			try {
				while ((text=sr.ReadLine()) != null && text != string.Empty) {

					string[] array = text.Split(new Char[] {'\t'});
					int refnum = int.Parse(array[(int)KwdListCol.REF_NUM]);
				
					if (flags) {
						flags = false;
						// Does Ref-Num(makuindex) of the 1st line in Survey Words file see 'Today' ?
						// Does Ref-Num(makuindex) of the 1st line in Related Words file see 'Fstr'(Keyword) ?
						if (index == (int)KwdListParams.DATA_FSTR && refnum < 0 ) {
							string msg = (Form1.org_lang != 1)? 
									string.Format("{0} は検索語データではないので、読込みは中止されました。", fileInfo.Name):
									string.Format("Aborted importing because {0} isn't correct 'Survyd Kwd' data.", fileInfo.Name);
							MessageBox.Show(msg, (Form1.org_lang != 1)? "エラー" : "Error" , MessageBoxButtons.OK, MessageBoxIcon.Error);
							break;
						}
						if (index == (int)KwdListParams.DATA_RELT && refnum >= 0) {
							string msg = (Form1.org_lang != 1)?
									string.Format("{0} は関連語データではないので、読込みは中止されました。", fileInfo.Name):
									string.Format("Aborted importing because {0} isn't correct 'Related Kwd' data.", fileInfo.Name);
							MessageBox.Show(msg, (Form1.org_lang != 1)? "エラー" : "Error" , MessageBoxButtons.OK, MessageBoxIcon.Error);
							break;
						}
						if (mode != (int)KwdChangeMode.ADD_BY_SAME_FILE) {
							this.ClearKwdListMap(index);

							this.ClearKwdSrcName(index);
							
							this.ClearKwdSrcNum(index);
							this.revisedsrcnum[index].Clear();
						}
						this.ClearDelKwdList(index);

						this.kwdsrcname[index].Add(fileInfo.Name);
					}

					List<string> list = new List<string>();
					for (int i = 0; i < array.Length; i++) {
						list.Add(array[i]);
					}
					list.Add(string.Format("{0}",this.kwdsrcname[index].Count-1));

					if (refnum >= 0) {
						this.kwdlistmap[index].Add(num, list);
						num++;
					}
					else {
						this.kwdlistmap[index].Add(refnum, list);
					}
				}
			}
			catch (Exception e) {
				form.Invoke(form.demoDelegate2, new object[]{FromForm.RESULT_MESSAGES, e.Message});
			} finally {
				sr.Close();
			}
			if (num-rowindex > 0) {
				this.Invoke(setKwdListDelegate, new object[]{index});
			}

			if (index == (int)KwdListParams.DATA_FSTR) {
				form.tabControl1.SelectTab(form.tabPage7);
			} else {
				form.tabControl1.SelectTab(form.tabPage8);
			}

			Form1.preferences[index + (int)Pref.KWD_FSTR_PATH] = fpath;

			form.setToolbarDelegate.Invoke(form.tabControl1.SelectedTab);
			form.setMenuEditDelegate.Invoke(form.tabControl1.SelectedTab);
			form.SetMenuTermItems(index, new int[]{this.kwdlistmap[0].Count, this.kwdlistmap[1].Count});
		}

		public void UpdateKwd(int index)
		{
			CatchFileII.Form1 form = (CatchFileII.Form1)myForm;

			bool flags = true; 

			if (index == (int)KwdListParams.DATA_FSTR) {
				flags = true;
				for (int i = 0; i < Items.Count; i++) {
					if (Items[i].Text != string.Empty) {
						flags = false;
						break;
					}
				}
				if (flags) {
					return;
				}
			} else {
				flags = true;
				for (int i = 0; i < form.listView3.Items.Count; i++) {
					if (form.listView3.Items[i].Text != string.Empty) {
						flags = false;
						break;
					}
				}
				if (flags) {
					return;
				}
			}

			string caption = Form1.org_lang != 1 ? "キーワード更新" : "Update Keywords";
			string listname = (index == (int)KwdListParams.DATA_FSTR)? form.tabPage7.Text : form.tabPage8.Text;
			string msg = Form1.org_lang != 1 ?
					string.Format("「{0}」リストのデータを更新します。\nよろしいですか？", listname) :
					string.Format("Update keywords in '{0}'?", listname) ;
			DialogResult result = MessageBox.Show(msg,
					caption,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question);
			if (result != DialogResult.Yes) {
				return;
			}
			form.toolStripComboBox2.Enabled = false;
			form.toolStripButton[(int)TBButtonID.NMZ_SEARCH].Enabled = false;

			List<string> revkwdlist = new List<string>();
			List<string> fstrlist = new List<string>();
			List<string> fsrclist = new List<string>();
			List<string> srclist = new List<string>();

			string fstr;
			int hitnum = 0;

			int savedRelWordNum = 0;
			int[] keys = new int[this.kwdlistmap[index].Count];
			this.kwdlistmap[index].Keys.CopyTo(keys, 0);
			List<string>[] values = new List<string>[this.kwdlistmap[index].Count];
			this.kwdlistmap[index].Values.CopyTo(values, 0);

			for (int idint = 0; idint < keys.Length; idint++) {
				flags = false;
				caption = values[idint][(int)KwdListCol.KEYWORD];
				if (values[idint].Count < 1 || caption == string.Empty) {
					flags = true;
				}
				else if (index == (int)KwdListParams.DATA_RELT) {
					if (keys[idint] < 0) {
						savedRelWordNum = keys[idint];
						listname = caption;
						revkwdlist = values[idint];
						flags = true;
					}
				}
				if (flags) continue;
				fstrlist.Add(caption);
				fsrclist.Add(values[idint][(int)KwdListCol.REF_NUM]);
				srclist.Add(values[idint][(int)KwdListCol.REF_DATE]);
			}
			ClearKwdListMap(index);

			if (index == (int)KwdListParams.DATA_RELT) {
				this.kwdlistmap[index].Add(savedRelWordNum, revkwdlist);
			}

			NmzSearch nmzsearch = new NmzSearch(form);

			int stepcount = 0;
			for (int idint = 0; idint < fstrlist.Count; idint++) {
				caption = fstrlist[idint];
				fstr = (index == (int)KwdListParams.DATA_FSTR) ? caption : "( " + listname + " ) " + caption ;

				nmzsearch.DoNmzExec("-c", fstr);

				revkwdlist = Form1.cmd_output;
				revkwdlist.Insert((int)KwdListCol.KEYWORD, caption);
				revkwdlist.Add(srclist[idint]);
				this.kwdlistmap[index].Add(idint, revkwdlist);

				if (!revkwdlist[(int)KwdListCol.REF_NUM].Equals(fsrclist[idint])) {
					caption = revkwdlist[(int)KwdListCol.REF_DATE];
	
					this.revisedsrcnum[index].Add(int.Parse(caption));
					if (!this.kwdsrcnum[index].Contains(caption)) {
						this.kwdsrcnum[index].Add(caption);
					}

					hitnum++;
				}
				if (idint >= (revkwdlist.Count * stepcount / 9)) {
					form.Invoke(form.progDelegate, new object[]{FromForm.SET_PROGBAR});
					stepcount++;
				}
			}
			form.Invoke(form.progDelegate, new object[]{FromForm.SET_PROGZERO});

			this.Invoke(setKwdListDelegate, new object[]{index});

			form.ClearCmdOutput();

			form.toolStripComboBox2.Enabled = true;
			form.toolStripButton[(int)TBButtonID.NMZ_SEARCH].Enabled = true;

			if (index == (int)KwdListParams.DATA_FSTR) {
				form.tabControl1.SelectTab(form.tabPage7);
				form.検索語更新UToolStripMenuItem.Checked = true;
				form.検索語更新UToolStripMenuItem.Enabled = false;
			} else {
				form.tabControl1.SelectTab(form.tabPage8);
				form.関連語更新YToolStripMenuItem.Checked = true;
				form.関連語更新YToolStripMenuItem.Enabled = false;
			}

			listname = (index == (int)KwdListParams.DATA_FSTR) ? form.tabPage7.Text : form.tabPage8.Text ;
			form.Invoke(
				form.demoDelegate2,
				new object[] {
					FromForm.RESULT_MESSAGES, 
					string.Format("The reference numbers of {0} data in '{1}' table were revised", hitnum, listname)
				}
			);
		}

		/// <summary> Exporting Keyword List </summary>
		public int SaveKwdList(int index)
		{
			int ret = (int)SaveAlertRet.NO_ALERT;

			CatchFileII.Form1 form = (CatchFileII.Form1)myForm;

			bool flags = true; 

			if (index == (int)KwdListParams.DATA_FSTR) {
				for (int i = 0; i < Items.Count; i++) {
					if (Items[i].Text != string.Empty) {
						flags = false;
						break;
					}
				}
			} else {
				for (int i = 0; i < form.listView3.Items.Count; i++) {
					if (form.listView3.Items[i].Text != string.Empty) {
						flags = false;
						break;
					}
				}
			}

			if (flags) {
				return ret;
			}

			if (this.revisedsrcnum[index].Count > 0) {
				string caption = string.Empty;
				string listname = "";

				if (index == (int)KwdListParams.DATA_FSTR) {
					if (form.tabControl1.SelectedTab != form.tabPage7) {
						form.tabControl1.SelectedTab = form.tabPage7;
					}
					caption = (Form1.org_lang != 1) ? "検索キーワード保存" : "Export Surveyed Keywords";
					listname = form.tabPage7.Text;
				}
				else if (index == (int)KwdListParams.DATA_RELT) {
					if (form.tabControl1.SelectedTab != form.tabPage8) {
						form.tabControl1.SelectedTab = form.tabPage8;
					}
					caption = (Form1.org_lang != 1) ? "関連キーワード保存" : "Export Related Keywords";
					listname = form.tabPage8.Text;
				}
				string msg = (Form1.org_lang != 1)?
						string.Format("「{0}」リストには未保存のデータがあります。データはこの処理によって消去されます。\n" +
							"このデータをファイルに保存しますか？\n\n", listname):
						string.Format("Unstored data in '{0}' table is going to be cleared by ongoing process.\nExport them?\n\n", listname);
				DialogResult result = MessageBox.Show(msg, 
						caption, 
						MessageBoxButtons.YesNoCancel, 
						MessageBoxIcon.Question);
				if (result == DialogResult.Yes) {
					ret = (int)SaveAlertRet.EXPORTING;
					this.StartExportKwd(index);
				}
				else if (result == DialogResult.Cancel) {
					ret = (int)SaveAlertRet.CANCEL;
				}
			}
			return ret;
		}

		// exporting thread
		public void StartExportKwd(int index)
		{
			CatchFileII.Form1 form = (CatchFileII.Form1)myForm;
			form.Invoke(
				form.demoDelegate2,
				new object[] {
					FromForm.RESULT_MESSAGES,
					"'Export Kwd List' thread started. Wait a while..."
				}
			);
			
			List<string> rlist = new List<string>();
			List<List<string>> llist = new List<List<string>>();

			bool allYes = false;
			bool overWrite = false;
			string joinWord = string.Empty;
			List<string> lstNumList = new List<string>();
			int[] keys = new int[this.kwdlistmap[index].Count];
			this.kwdlistmap[index].Keys.CopyTo(keys, 0);
			List<string>[] values = new List<string>[this.kwdlistmap[index].Count];
			this.kwdlistmap[index].Values.CopyTo(values, 0);
			for (int idint = 0; idint < keys.Length; idint++) {
				if (values[idint].Count > 0) {
					if (keys[idint] == -1) {
						joinWord = values[idint][(int)KwdListCol.KEYWORD];
					}
					List<string> newlist = new List<string>();
					for (int j = 0; j < values[idint].Count; j++) {
						newlist.Add(values[idint][j]);
					}
					newlist.Add(keys[idint].ToString());
					string kwdrevnum = values[idint][(int)KwdListCol.REF_DATE];
					rlist.Add(kwdrevnum);
					llist.Add(newlist);
					if (!lstNumList.Contains(kwdrevnum)) {
						lstNumList.Add(kwdrevnum);
					}
				}
			}

			int lstnumsz = lstNumList.Count;

			if (index == (int)KwdListParams.DATA_FSTR) {
				if (lstnumsz > 1) {
					string caption = Form1.org_lang != 1 ? "検索語の保存" : "Export Keywords";
					string msg = Form1.org_lang != 1 ?
							"「検索語」リストに異なる参照元のデータがあります。\n" +
							"これらを同じファイルに保存しますか？\n\n" :
							"There exist keywords coming from different sources.\n" +
							"Merge them and export to an identical file?\n\n";
					DialogResult result = MessageBox.Show(
							msg, 
							caption, 
							MessageBoxButtons.YesNoCancel, 
							MessageBoxIcon.Question);
					if (result == DialogResult.Yes) {
						allYes = overWrite = true;
						lstnumsz = 1;
					}
					if (result == DialogResult.Cancel) {
						return;
					}
				}
			} else {
				allYes = true;
				overWrite = false;
				lstnumsz = 1;
			}

			string path = string.Empty;

			string[] negs = new string[2] {"kwd", "rel"};

			bool[] cancels = new bool[lstnumsz];
			for (int i = 0; i < lstnumsz; i++) {
				int rowindex = 0;
				cancels[i] = false;
				string msg;
				string caption;
				string lstNum = lstNumList[i];
				int srcnum = int.Parse(lstNum);
				string kwdsrc = kwdsrcname[index][srcnum];

				if (index == (int)KwdListParams.DATA_FSTR) {
					caption = (Form1.org_lang != 1)?
							((overWrite)? "検索語リストの一括保存" : string.Format("{0} の検索語リストの保存", kwdsrc.Substring(kwdsrc.IndexOf('\\')+1)))
							:
							((overWrite)? "Export Surveyed Keywords All at Once" : string.Format("Export Surveyed Keywords of {0}", kwdsrc.Substring(kwdsrc.IndexOf('\\')+1)));
				} else {
					caption = (Form1.org_lang != 1)?
							string.Format("{0} の関連語リストの保存", kwdsrc.Substring(kwdsrc.IndexOf('\\')+1))
							:
							string.Format("Export Related Keywords of {0}", kwdsrc.Substring(kwdsrc.IndexOf('\\')+1));
				}

				bool flgs = false;
				for (int j = 0; j < revisedsrcnum[index].Count; j++) {
					if (srcnum == revisedsrcnum[index][j]) {
						flgs = true;
						break;
					}
				}

				if (!overWrite && !kwdsrcnum[index].Contains(lstNum) && !flgs) {
					msg = (Form1.org_lang != 1)?
							string.Format("{0} のデータは変更がありません。\n別名のファイルに保存しますか？\n\n", kwdsrc)
							:
							string.Format("There exist no modification for {0}.\nExport anyway?\n\n", kwdsrc);
					DialogResult result = MessageBox.Show(msg, 
							caption, 
							MessageBoxButtons.YesNo, 
							MessageBoxIcon.Question); 
					if (result == DialogResult.No) {
						form.Invoke(form.demoDelegate2, new object[]{FromForm.RESULT_MESSAGES, ""});
						cancels[i] = true;
						continue;
					}
				}
				if (kwdsrc.IndexOf(".") == -1) {
					kwdsrc = negs[index];
				}
				path = form.ExportViewData(0, kwdsrc, caption);
				if (path == string.Empty) {
					if (!Form1.exitApp) {
						form.Invoke(form.demoDelegate2, new object[]{FromForm.RESULT_MESSAGES, "'Export Keywords' cancelled."});
					}
					cancels[i] = true;
				} else {
					if (index == (int)KwdListParams.DATA_FSTR) {
						if (overWrite) {
							if (kwdsrcname[index].Count > 1) {
								for (int k = (kwdsrcname[index].Count - 1); k > 0; k--) {
									kwdsrcname[index].RemoveAt(k);
								}
							}
							kwdsrc = string.Empty;
						}
					}
					int count = revisedsrcnum[index].Count;
					for (int k = 0; k < count; k++) {
						if (!revisedsrcnum[index].Contains(srcnum)) {
							break;
						}
						revisedsrcnum[index].Remove(srcnum);
					}

					System.Text.Encoding enc = Encoding.GetEncoding("Shift_JIS");
					StreamWriter sw = new StreamWriter(path, false, enc);
					try {
						int oldnameid = kwdsrcname[index].Contains(kwdsrc) ? kwdsrcname[index].IndexOf(kwdsrc) : 1 ;

						// Ref.-Path renamed
						if (!Path.GetFileName(path).Equals(kwdsrc)) {
							allYes = true;
							if (kwdsrcname[index].Contains(kwdsrc)) {
								kwdsrcname[index].Remove(kwdsrc);
							}
							kwdsrcname[index].Insert(oldnameid, Path.GetFileName(path));
						} else {
							allYes = false;
						}
						// Related list : Keyword stored first to the file
						if (index == (int)KwdListParams.DATA_RELT && joinWord != string.Empty) {
							string line = string.Format("{0}\t{1}", joinWord, -1);
							sw.WriteLine(line);
						}

						int j = 0;
						if (!overWrite) {
							if (kwdsrcnum[index].Contains(lstNum)) {
								kwdsrcnum[index].Remove(lstNum);
							}
							
							j = rlist.IndexOf(lstNum);
						}
						SortedList<int, List<string>> savelist = new SortedList<int, List<string>>();
						for (int idint = 0; idint < rlist.Count; idint++) {
							List<string> linelist = new List<string>();
							if (overWrite || (!overWrite && rlist[idint].Equals(lstNum))) {
								for (int k = 0; k < llist[idint].Count; k++) {
									linelist.Add(llist[idint][k]);
								}
			
								int sortkey = int.Parse(linelist[linelist.Count-1]);

								if (sortkey >= 0) {
									j = kwdlistmap[index].IndexOfKey(sortkey);
			
									string fstr = linelist[(int)KwdListCol.KEYWORD];
									if (fstr != string.Empty) {
										string line = string.Format("{0}\t{1}", fstr, linelist[(int)KwdListCol.MEANINGS]);
			
										List<string> newlist = new List<string>();
										newlist.Add(line);
										savelist.Add(sortkey, newlist);

										rowindex++;

										if (allYes) {
											kwdlistmap[index].RemoveAt(j);

											linelist.RemoveAt(linelist.Count-1);
											linelist.RemoveAt(linelist.Count-1);
											linelist.Add(oldnameid.ToString());
			
											kwdlistmap[index].Add(sortkey, linelist);
										}
									} else {
										kwdlistmap[index].RemoveAt(j);
									}
								}
							}
						}
						List<string>[] savelists = new List<string>[savelist.Count];
						savelist.Values.CopyTo(savelists, 0);
						for (int k = 0; k < savelists.Length; k++) {
							sw.WriteLine(savelists[k][0]);
						}
						if (!Form1.exitApp) {
							msg = (Form1.org_lang != 1) ? 
									((index == 0)?
									string.Format("「{0}」リストのデータが {1} に保存されました。", form.tabPage7.Text, path) :
									string.Format("「{0}」リストのデータが {1} に保存されました。", form.tabPage8.Text, path)) 
									:
									((index == 0)?
									string.Format("{0} Data in '{1}' table were exported to {2} ", rowindex, form.tabPage7.Text, path) :
									string.Format("{0} Data in '{1}' table were exported to {2} ", rowindex, form.tabPage8.Text, path))
									;
							form.Invoke(form.demoDelegate2, new object[]{FromForm.RESULT_MESSAGES, msg});
						}
					} catch (Exception e) {
						cancels[i] = true;
						if (!Form1.exitApp) {
							form.Invoke(form.demoDelegate2, new object[]{FromForm.RESULT_MESSAGES, e.Message});
						}
					} finally {
						sw.Close();
					}
				} // path
			} // for(reg num)

			bool canceled = true;
			bool stopping = false;
			for (int i = 0; i < lstnumsz; i++) {
				if (cancels[i] == false) {
					canceled = false;
				}
				else if (cancels[i] == true) {
					stopping = true;
					Form1.exitApp = false;
				}
				if (!canceled) {
					if (stopping) {
						break;
					}
				}
			}
			if (!canceled) {
				revisedsrcnum[index].Clear();
				// Saved file name
				Form1.preferences[index + (int)Pref.KWD_FSTR_PATH] = path;
				if (!Form1.exitApp) {
					this.Invoke(this.setKwdListDelegate, new object[]{index});
					this.Invoke(this.endExportKwdDelegate, new object[]{index});
				}
			}
		}

		private void EndExportKwd(int index)
		{
			CatchFileII.Form1 form = (CatchFileII.Form1)myForm;
			form.UncheckKwdListItems();
			if (index == (int)KwdListParams.DATA_FSTR) {
				form.検索語保存SToolStripMenuItem.Checked = true;
			}
			else {
				form.関連語保存XToolStripMenuItem.Checked = true;
			}
		}

		/// <summary> Undo </summary>
		public void UndoLine(int index)
		{
			CatchFileII.Form1 form = (CatchFileII.Form1)myForm;

			this.m_pastenum = 0;

			ListView listview = new ListView();
			if (index == (int)KwdListParams.DATA_FSTR) {
				listview = this;
			}
			if (index == (int)KwdListParams.DATA_RELT) {
				listview = form.listView3;
			}
			int[] keys = new int[this.delkwdlist[index].Count];
			this.delkwdlist[index].Keys.CopyTo(keys, 0);
			List<string>[] values = new List<string>[this.delkwdlist[index].Count];
			this.delkwdlist[index].Values.CopyTo(values, 0);

			int i;
			for (int idint = 0; idint < keys.Length; idint++) {
				if (this.m_modify) {
					listview.Items.RemoveAt(keys[idint]);

					if (values[idint].Count > 0) {
						i = kwdlistmap[index].IndexOfKey(keys[idint]);
						kwdlistmap[index].RemoveAt(i);
					}
				}
				if (values[idint].Count > 0) {
					DoPasteLine(index, (int)PasteLineMode.IF_UNDO, keys[idint]);
				}
				else {
					this.m_pastenum++;
					listview.Items.RemoveAt(keys[idint]);
					if (listview.Items.Count < 1) {
						listview.Items.Insert(0, "");
					}
				}
			}

			if (this.m_pastenum >= delkwdlist[index].Count) {
				this.ClearDelKwdList(index);
			}

			form.setToolbarDelegate.Invoke(form.tabControl1.SelectedTab);
			form.setMenuEditDelegate.Invoke(form.tabControl1.SelectedTab);
			form.SetMenuTermItems(index, new int[]{this.kwdlistmap[0].Count, this.kwdlistmap[1].Count});
		}

		/// <summary> ListView2 Edit Item </summary>
		public void EditKwd(int index)
		{
			CatchFileII.Form1 form = (CatchFileII.Form1)myForm;

			ListView listview = new ListView();

			if (index == (int)KwdListParams.DATA_FSTR) {
				listview = this;
			} else {
				listview = form.listView3;
			}

			ListView.SelectedListViewItemCollection selitems = new ListView.SelectedListViewItemCollection(listview);
			if (selitems.Count < 1) {
				string msg = (Form1.org_lang != 1) ? "編集するキーワードを選択して下さい。" : "Choose a keyword to modify.";
				MessageBox.Show(msg, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			ListViewItem si = selitems[0];
			si.BeginEdit();
		}	

		/// <summary> ListView2 Edit </summary>
		public void EditLine(int index, int id, string itemtext, string newtext)
		{
			CatchFileII.Form1 form = (CatchFileII.Form1)myForm;

			bool flags = false;
			List<string> linelist = new List<string>();

			int[] keys = new int[this.kwdlistmap[index].Count];
			this.kwdlistmap[index].Keys.CopyTo(keys, 0);
			List<string>[] values = new List<string>[this.kwdlistmap[index].Count];
			this.kwdlistmap[index].Values.CopyTo(values, 0);

			if (this.kwdlistmap[index].ContainsKey(id)) {
				if (this.kwdlistmap[index][id][(int)KwdListCol.KEYWORD].Equals(itemtext)) {
					linelist = this.kwdlistmap[index][id];
					flags = true;
				}
			}
			else {
				this.revisedsrcnum[index].Clear();
			}
			
			ListView listview = new ListView();
			if (index == (int)KwdListParams.DATA_FSTR) {
				listview = this;
			} else if (index == (int)KwdListParams.DATA_RELT) {
				listview = form.listView3;
			}

			linelist = new List<string>();

			string revcmp;

			if (newtext != string.Empty) {

				NmzSearch search = new NmzSearch(form);
				string query = string.Empty;
				if (index == (int)KwdListParams.DATA_FSTR) {
					query = newtext;
				} else if (index == (int)KwdListParams.DATA_RELT && kwdlistmap[index].ContainsKey(-1)) {
					revcmp = values[kwdlistmap[index].IndexOfKey(-1)][(int)KwdListCol.KEYWORD];
					query = string.Format("( {0} ) {1}", revcmp, newtext);
				}
				search.DoNmzExec("-c", query);

				linelist = Form1.cmd_output;
			}
			else {
				linelist.Add("");
			}
			linelist.Insert(0, newtext);

			if (kwdlistmap[index].Count <= (index+id)) {
				linelist.Add("0");
				SetKwdItem(index, linelist, id);

				kwdlistmap[index].Add(id, linelist);
			}
			else {
				SortedList<int, List<string>> m_map = new SortedList<int, List<string>>();
				for (int idint = 0; idint < keys.Length; idint++) {
					if (keys[idint] < id) {
						m_map.Add(keys[idint], values[idint]);
					}
					else if (keys[idint] == id) {

						// Ref. Num
						if (index == (int)KwdListParams.DATA_FSTR) {
							if (newtext.Equals(itemtext)) {
								linelist.Add(values[idint][(int)KwdListCol.REF_DATE]);
							} else {
								linelist.Add("0");

								revcmp = linelist[(int)KwdListCol.REF_DATE];
								if (itemtext != string.Empty && !kwdsrcnum[index].Contains(revcmp)) {
									kwdsrcnum[index].Add(revcmp);
								}
							}
						} else {
							linelist.Add(values[idint][(int)KwdListCol.REF_DATE]);
						}
						SetKwdItem(index, linelist, id);

						listview.Items.RemoveAt(id+1);

						m_map.Add(keys[idint], linelist);
						if (!flags) {
							m_map.Add(keys[idint]+1, values[idint]);
						}
					}
					else {
						if (flags) {
							m_map.Add(keys[idint], values[idint]);
						} else {
							m_map.Add(keys[idint]+1, values[idint]);
						}
					}
				}
				this.ClearKwdListMap(index);
				this.SetKwdListMap(index, m_map);
			}

			this.m_modify = true;
			form.ClearCmdOutput();
			this.ClearDelKwdList(index);
			this.delkwdlist[index].Add(id, linelist);
			
			// Ref-No
			this.revisedsrcnum[index].Add(int.Parse(linelist[(int)KwdListCol.REF_DATE]));

			form.元に戻すUToolStripMenuItem.Enabled = true;
			form.元に戻すUToolStripMenuItem4.Enabled = true;
			form.toolStripButton[(int)TBButtonID.CANCEL].Enabled = true;
			form.SetMenuTermItems(index, new int[]{this.kwdlistmap[0].Count, this.kwdlistmap[1].Count});
		}

		/// <summary> ListView2 Copy </summary>
		public void CopyLine(int index)
		{
			CatchFileII.Form1 form = (CatchFileII.Form1)myForm;

			ListView listview = new ListView();
			if (index == (int)KwdListParams.DATA_FSTR) {
				listview = this;
			} else {
				listview = form.listView3;
			}

			string regetUse;

			ListView.SelectedListViewItemCollection selitems = new ListView.SelectedListViewItemCollection(listview);
			if (selitems.Count < 1) {
				regetUse = (Form1.org_lang != 1) ? "コピーするキーワード(複数可）を選択して下さい。" : "Choose keyword(s) to be copied.";
				MessageBox.Show(regetUse, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			int refCompVal;

			int idint = 0;
			System.Text.StringBuilder clipboard = new System.Text.StringBuilder();
			ListView.ListViewItemCollection items = listview.Items;

			List<string>[] values = new List<string>[this.kwdlistmap[index].Count];
			this.kwdlistmap[index].Values.CopyTo(values, 0);

			foreach (ListViewItem lvitem in items) {
				if (selitems.Contains(lvitem)) {
					if (this.kwdlistmap[index].ContainsKey(idint)) {
						int i = this.kwdlistmap[index].IndexOfKey(idint);
						refCompVal = int.Parse(values[i][(int)KwdListCol.REF_DATE]);
						regetUse = kwdsrcname[index][refCompVal];
						regetUse = values[i][(int)KwdListCol.KEYWORD] + "\t" + 
									values[i][(int)KwdListCol.MEANINGS] + "\t" + 
									regetUse + "\n";
						clipboard.Append(regetUse);
					}
				}
				idint++;
			}

			try {
				Clipboard.SetText(clipboard.ToString(), TextDataFormat.Text);
			} catch (Exception e) {
				form.Invoke(form.demoDelegate2, new object[]{FromForm.RESULT_MESSAGES, e.Message});
			}
		}

		/// <summary> ListView2 Cut </summary>
		public void RemoveLine(int index, bool flags)
		{
			CatchFileII.Form1 form = (CatchFileII.Form1)myForm;

			ListView listview;
			if (index == (int)KwdListParams.DATA_FSTR) {
				listview = this;
			} else {
				listview = form.listView3;
			}

			string regetUse;

			ListView.SelectedListViewItemCollection selitems = new ListView.SelectedListViewItemCollection(listview);
			if (selitems.Count < 1) {
				if (Form1.org_lang != 1) {
					regetUse = (flags) ? "削除するキーワード(複数可）を選択して下さい。" : "切り取るキーワード(複数可）を選択して下さい。";
				} else {
					regetUse = (flags) ? "Choose keyword(s) to be deleted." : "Choose keyword(s) to be cut.";
				}
				MessageBox.Show(regetUse, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			int j, i, srcid;
			j = i = srcid = 0;
			int[] rem = new int[listview.Items.Count];
			SortedList<int, List<string>> m_map = new SortedList<int, List<string>>();

			int[] keys = new int[kwdlistmap[index].Count];
			kwdlistmap[index].Keys.CopyTo(keys, 0);
			List<string>[] values = new List<string>[kwdlistmap[index].Count];
			kwdlistmap[index].Values.CopyTo(values, 0);

			if (index == (int)KwdListParams.DATA_RELT) {
				m_map.Add(keys[0], values[0]);
			}

			this.ClearDelKwdList(index);

			string joinWord = string.Empty;
			bool multisrc = (kwdsrcnum[0].Count > 1)? true : false;
			bool overRef = false;

			foreach (ListViewItem li in listview.Items) {
				List<string> linelist = new List<string>();

				// ListViewItem to List
				ListViewItem.ListViewSubItemCollection lvitem = li.SubItems;
				foreach (ListViewItem.ListViewSubItem subitem in lvitem) {
					linelist.Add(subitem.Text);
				}

				if (li.Text != string.Empty) {
					for (int k = 0; k < kwdsrcname[index].Count; k++) {
						regetUse = kwdsrcname[index][k];
						if (regetUse.Equals(linelist[(int)KwdListCol.REF_DATE])) {
							srcid = k;
						}
					}

					// Ref : path
					linelist.RemoveAt((int)KwdListCol.REF_DATE);
					linelist.Insert((int)KwdListCol.REF_DATE, srcid.ToString());
				}

				if (selitems.Contains(li)) {
					rem[i] = li.Index;
					if (li.Text != string.Empty) {
						delkwdlist[index].Add(li.Index, linelist);

						// Ref-Num
						this.revisedsrcnum[index].Add(int.Parse(linelist[(int)KwdListCol.REF_DATE]));
					}
					i++;
				}
				else {
					m_map.Add(j, linelist);
					j++;
					if (index == (int)KwdListParams.DATA_FSTR && !overRef) {
						if (multisrc) {
							regetUse = linelist[(int)KwdListCol.REF_DATE];
							if (j == 1) {
								joinWord = regetUse;
							} else if (overRef == false && !joinWord.Equals(regetUse)) {
								overRef = true;
							}
						}
					}
					
				}
			}

			for (int k = i-1; k >= 0; k--) {
				listview.Items.RemoveAt(rem[k]);
			}

			if (listview.Items.Count < 1) {
				listview.Items.Insert(0, "");
			}

			this.ClearKwdListMap(index);
			this.SetKwdListMap(index, m_map);
			this.m_modify = false;
			this.m_remove = flags;

			form.setToolbarDelegate.Invoke(form.tabControl1.SelectedTab);
			form.setMenuEditDelegate.Invoke(form.tabControl1.SelectedTab);
			form.SetMenuTermItems(index, new int[]{this.kwdlistmap[0].Count, this.kwdlistmap[1].Count});
		}

		/// <summary> ListView2 Overlap Items Delete </summary>
		public void DeleteDupKwd()
		{
			CatchFileII.Form1 form = (CatchFileII.Form1)myForm;

			int index;
			if (form.tabControl1.SelectedTab == form.tabPage7) {
				index = (int)KwdListParams.DATA_FSTR;
			} else if (form.tabControl1.SelectedTab == form.tabPage8) {
				index = (int)KwdListParams.DATA_RELT;
			} else if (kwdlistmap[(int)KwdListParams.DATA_FSTR].Count > 0) {
				form.tabControl1.SelectedTab = form.tabPage7;
				index = (int)KwdListParams.DATA_FSTR;
			} else if (kwdlistmap[(int)KwdListParams.DATA_RELT].Count > 0) {
				form.tabControl1.SelectedTab = form.tabPage8;
				index = (int)KwdListParams.DATA_RELT;
			} else {
				return;
			}

			int[] keys = new int[this.kwdlistmap[index].Count];
			this.kwdlistmap[index].Keys.CopyTo(keys, 0);
			List<string>[] vals = new List<string>[this.kwdlistmap[index].Count];
			this.kwdlistmap[index].Values.CopyTo(vals, 0);

			List<string> link = new List<string>();
			List<string> lst = new List<string>();

			SortedList<string, List<string>> sinfo = new SortedList<string, List<string>>();
			SortedList<int, List<string>> gmap = new SortedList<int, List<string>>();

			for (int i = 0; i < keys.Length; i++) {
				lst = new List<string>();
				if (keys[i] < 0) {
					link = vals[i];
				} else {
					for (int j = 0; j < vals[i].Count; j++) {
						lst.Add(vals[i][j]);
					}
					lst.Insert(0, keys[i].ToString());
					if (!sinfo.ContainsKey(lst[(int)KwdListCol.KEYWORD + 1])) {
						sinfo.Add(lst[(int)KwdListCol.KEYWORD + 1], lst);
					}
				}
			}

			int cntInt = kwdlistmap[index].Count - index - sinfo.Count;
			if (cntInt == 0) {
				string msg = (Form1.org_lang != 1) ? "重複キーワードはありません。" : "No duplicated keywords." ;
				MessageBox.Show(msg, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			this.ClearKwdSrcNum(index);

			this.ClearKwdListMap(index);
			vals = new List<string>[sinfo.Count];
			sinfo.Values.CopyTo(vals, 0);
			string line;
			int sk;

			for (int i = 0; i < vals.Length; i++) {
				if (vals[i].Count > 0) {
					lst = new List<string>();
					sk = int.Parse(vals[i][0]);
					for (int j = 0; j < vals[i].Count; j++) {
						lst.Add(vals[i][j]);
					}
					lst.RemoveAt(0);
					gmap.Add(sk, lst);
					
					// Ref.Num
					line = lst[(int)KwdListCol.REF_DATE];
					this.revisedsrcnum[index].Add(int.Parse(line));

					if (!kwdsrcnum[index].Contains(line)) {
						kwdsrcnum[index].Add(line);
					}
				}
			}

			vals = new List<string>[gmap.Count];
			gmap.Values.CopyTo(vals, 0);
			for (int i = 0; i < vals.Length; i++) {
				kwdlistmap[index].Add(i, vals[i]);
			}

			if (index == (int)KwdListParams.DATA_RELT) {
				kwdlistmap[index].Add(-1, link);
			}

			this.Invoke(setKwdListDelegate, new object[]{index});
			
			if (index == (int)KwdListParams.DATA_FSTR) {
				form.検索語保存SToolStripMenuItem.Enabled = true;
			} else {
				form.関連語保存XToolStripMenuItem.Enabled = true;
			}

			form.Invoke(
				form.demoDelegate2, 
				new object[]{
					FromForm.RESULT_MESSAGES, 
					string.Format("Removed {0} duplicated keywords.", cntInt)
				}
			);
		}

		/// <summary> ListView2 Insert </summary>
		public void InsertLine(int index)
		{
			CatchFileII.Form1 form = (CatchFileII.Form1)myForm;

			ListView listview = new ListView();

			if (index == (int)KwdListParams.DATA_FSTR) {
				listview = this;
			} else {
				listview = form.listView3;
			}

			ListView.SelectedListViewItemCollection selitems = new ListView.SelectedListViewItemCollection(listview);
			if (selitems.Count < 1) {
				string msg = (Form1.org_lang != 1) ? "挿入する行位置を選択して下さい。" : "Choose a row position to insert an empty line" ;
				MessageBox.Show(msg, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			int itemCur = selitems[0].Index;

			if (itemCur != -1) {
				string[] itemtext = new string[] {"", "", ""};
				ListViewItem lvitem = new ListViewItem(itemtext);

				listview.Items.Insert(itemCur, lvitem);
				this.delkwdlist[index].Clear();
				this.delkwdlist[index].Add(itemCur, new List<string>());
			}
			form.元に戻すUToolStripMenuItem.Enabled = true;
			form.元に戻すUToolStripMenuItem4.Enabled = true;
			form.toolStripButton[(int)TBButtonID.CANCEL].Enabled = true;
		}

		/// <summary> ListView2 Paste </summary>
		public void PasteLine(int index)
		{
			CatchFileII.Form1 form = (CatchFileII.Form1)myForm;

			this.m_pastenum = 0;

			ListView listview;
			if (index == (int)KwdListParams.DATA_FSTR) {
				listview = this;
			} else {
				listview = form.listView3;
			}
			ListView.SelectedListViewItemCollection selitems = new ListView.SelectedListViewItemCollection(listview);
			if (selitems.Count < 1) {
				string msg = (Form1.org_lang != 1) ? "貼り付ける行位置を選択して下さい。" : "Choose a row position to paste line(s)" ;
				MessageBox.Show(msg, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			int itemCur = selitems[0].Index;

			DoPasteLine(index, (int)PasteLineMode.INDIVISUAL, itemCur);

			if (this.m_pastenum >= delkwdlist[index].Count) {
				this.ClearDelKwdList(index);
			}

			form.setToolbarDelegate.Invoke(form.tabControl1.SelectedTab);
			form.setMenuEditDelegate.Invoke(form.tabControl1.SelectedTab);
			form.SetMenuTermItems(index, new int[]{this.kwdlistmap[0].Count, this.kwdlistmap[1].Count});
		}

		private void DoPasteLine(int index, int flags, int itemCur)
		{
			List<string>[] sel = new List<string>[delkwdlist[index].Count];
			delkwdlist[index].Values.CopyTo(sel, 0);
			string msg;
			if (delkwdlist[index].Count < 1) {
				msg = (Form1.org_lang != 1) ? "貼付けるキーワードがありません。" : "No keywords to paste.";
				MessageBox.Show(msg, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			if (itemCur < 0) {
				msg = (Form1.org_lang != 1) ? "貼付ける行位置を選択して下さい。" : "Choose a row position to paste a line.";
				MessageBox.Show(msg, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			if (sel[0].Count < 1) {
				return;
			}
			CatchFileII.Form1 form = (CatchFileII.Form1)myForm;

			ListView listview;
			if (index == (int)KwdListParams.DATA_FSTR) {
				listview = this;
			} else {
				listview = form.listView3;
			}
			int selcnt = (flags == (int)PasteLineMode.IF_UNDO) ? 1 : delkwdlist[index].Count;

			if (!m_modify) {
				// New
				if (kwdlistmap[index].Count == index) {
					listview.Items.Clear();
				}
				else { // Addition or Restore to existing Register
					for (int i = listview.Items.Count-1; i >= itemCur; i--) {
						if (kwdlistmap[index].ContainsKey(i)) {
							List<string> line = kwdlistmap[index][i];
							kwdlistmap[index].Remove(i);
							kwdlistmap[index].Add(i + selcnt, line);
						}
					}
				}
			}
			int j = 0;
			int start = (flags == (int)PasteLineMode.IF_UNDO) ? delkwdlist[index].IndexOfKey(itemCur) : 0 ;
			for (int idint = start; idint < sel.Length; idint++) {
				kwdlistmap[index].Add((j+itemCur), sel[idint]);
				if (this.revisedsrcnum[index].Count > 0) {
					this.revisedsrcnum[index].RemoveAt(this.revisedsrcnum[index].Count-1);
				}

				if (flags == (int)PasteLineMode.IF_UNDO) {
					SetKwdItem(index, sel[idint], j+itemCur);
					j++;
					break;
				} else {
					j++;
				}
			}
			this.m_pastenum += j;

			if (flags == (int)PasteLineMode.INDIVISUAL) {
				this.SetKwdList(index);
			}
		}

		/// <summary> ListView2 Item </summary>
		public void SetKwdList(int index)
		{
			CatchFileII.Form1 form = (CatchFileII.Form1)myForm;

			ListView listview;
			if (index == (int)KwdListParams.DATA_FSTR) {
				listview = this;
			} else {
				listview = form.listView3;
			}

			ListViewItem[] item = new ListViewItem[this.kwdlistmap[index].Count - index];
			int j = 0;

			int[] keys = new int[this.kwdlistmap[index].Count];
			this.kwdlistmap[index].Keys.CopyTo(keys, 0);
			List<string>[] values = new List<string>[this.kwdlistmap[index].Count];
			this.kwdlistmap[index].Values.CopyTo(values, 0);
			for (int idint = 0; idint < keys.Length; idint++) {
				if (keys[idint] < 0) {
					if (values[idint].Count > 0) {
						headername[1][0] = (Form1.org_lang != 1) ?
								"'" + values[idint][(int)KwdListCol.KEYWORD] + "' " + "関連キーワード" :
								string.Format("Keywords Related to " + "'{0}' ", values[idint][(int)KwdListCol.KEYWORD]);
						listview.Columns[0].Text = headername[1][0];
					}
				}
				else {
					item[j] = new ListViewItem(GetViewItem(index, values[idint]));
					j++;
				}
			}
			listview.Items.Clear();
			listview.Items.AddRange(item);
		}

		private void SetKwdItem(int index, List<string> list, int num)
		{
			CatchFileII.Form1 form = (CatchFileII.Form1)myForm;

			ListView listview;
			if (index == (int)KwdListParams.DATA_FSTR) {
				listview = this;
			} else {
				listview = form.listView3;
			}

			ListViewItem lvitem = new ListViewItem(GetViewItem(index, list));
			listview.Items.Insert(num, lvitem);
		}

		public string[] GetViewItem(int index, List<string> list)
		{
			List<string> newlist = new List<string>();
			for (int i = 0; i < list.Count; i++) {
				newlist.Add(list[i]);
			}
			if (list[(int)KwdListCol.REF_DATE] != string.Empty && list[(int)KwdListCol.REF_DATE] != null) {
				int j = int.Parse(list[(int)KwdListCol.REF_DATE]);
				string regetUse = kwdsrcname[index][j];
				newlist.RemoveAt((int)KwdListCol.REF_DATE);
				newlist.Add(regetUse);
			}
			string[] text = new string[newlist.Count];
			newlist.CopyTo(text, 0);
			return text;
		}

		/// <summary> Sorting Active Column </summary>
		public void SortKwdList(int index, int colorg)
		{
			CatchFileII.Form1 form = (CatchFileII.Form1)myForm;

			if (index == (int)KwdListParams.DATA_FSTR && kwdlistmap[0].Count < 1) {
				return;
			}
			if (index == (int)KwdListParams.DATA_RELT && kwdlistmap[1].Count < 2) {
				return;
			}

			ListView listview;
			if (index == (int)KwdListParams.DATA_FSTR) {
				listview = this;
			} else {
				listview = form.listView3;
			}

			int cmpcol = 0;
			for (int i = 0; i < this.currentcol[index].Length; i++) {
				if (colorg == currentcol[index][i]) {
					cmpcol = i;
					break;
				}
			}

			this.sortColumn = cmpcol;
			sortAscending = (cmpcol == this.sortColumn) ? 
							!sortAscending : true;

			SortOrder sortOrder = (this.sortAscending) ?
							SortOrder.Ascending :
							SortOrder.Descending;

			listview.ListViewItemSorter = new ListViewItemComparer(colorg, sortOrder);

			string cmp = (this.sortAscending) ? "ascending" : "descending";
			form.Invoke(
					form.demoDelegate2, 
					new object[]{
						FromForm.RESULT_MESSAGES, 
						string.Format("Sorted on '{0}' in {1} order", this.headername[index][colorg], cmp)
					}
			);
			listview.ListViewItemSorter = null;

			List<string> linelist = new List<string>();
			SortedList<int, List<string>> map = new SortedList<int, List<string>>();
			if (index == 1) {
				int[] keys = new int[this.kwdlistmap[index].Count];
				this.kwdlistmap[index].Keys.CopyTo(keys, 0);
				List<string>[] values = new List<string>[this.kwdlistmap[index].Count];
				this.kwdlistmap[index].Values.CopyTo(values, 0);
				map.Add(keys[0], values[0]);
			}

			int j = 0;
			int cmpRef = 0;
			foreach (ListViewItem li in listview.Items) {
				linelist = new List<string>();

				// ListViewItem to List
				ListViewItem.ListViewSubItemCollection lvics = li.SubItems;
				foreach (ListViewItem.ListViewSubItem lvsi in lvics) {
					linelist.Add(lvsi.Text);
				}
				if (li.Text != string.Empty) {
					for (int i = 0; i < kwdsrcname[index].Count; i++) {
						string regetUse = kwdsrcname[index][i];
						// Ref
						if (regetUse.Equals(linelist[(int)KwdListCol.REF_DATE])) {
							cmpRef = i;
						}
					}

					linelist.RemoveAt((int)KwdListCol.REF_DATE);
					linelist.Insert((int)KwdListCol.REF_DATE, cmpRef.ToString());
					map.Add(j, linelist);
					j++;
				}
			}
			this.ClearKwdListMap(index);
			this.SetKwdListMap(index, map);
		}

		public void SetKwdListMap(int index, SortedList<int, List<string>> m_map)
		{
			this.kwdlistmap.SetValue(m_map, index);
		}

		public void ClearKwdListMap(int index)
		{
			for (int i = 0; i < 2; i++) {
				if (index < 2) {
					if (i == index) {
						this.kwdlistmap[i] = new SortedList<int, List<string>>();
					}
				} else {
					this.kwdlistmap[i] = new SortedList<int, List<string>>();
				}
			}
		}

		public void ClearKwdSrcName(int index)
		{
			string msg = Form1.org_lang == 1 ? "New" : "新規";

			for (int i = 0; i < 2; i++) {
				if (index < 2) {
					if (i == index) {
						this.kwdsrcname[i] = new List<string>();
						this.kwdsrcname[i].Add(msg);
					}
				} else {
					this.kwdsrcname[i] = new List<string>();
					this.kwdsrcname[i].Add(msg);
				}
			}
		}

		public void ClearKwdSrcNum(int index)
		{
			for (int i = 0; i < 2; i++) {
				if (index < 2) {
					if (i == index) {
						this.kwdsrcnum[i] = new List<string>();
					}
				} else {
					this.kwdsrcnum[i] = new List<string>();
					// Clear Ref-No
					if (index == 2) {
						revisedsrcnum[i].Clear();
					}
				}
			}
		}

		public void SetKwdSrcNum(int index, List<string> list)
		{
			this.kwdsrcnum[index].Clear();
			this.kwdsrcnum.SetValue(list, index);

			// Ref. Path
			if (list.Count > 0) {
				revisedsrcnum[index].Add(int.Parse(list[0]));
			}
		}

		public void ClearDelKwdList(int index)
		{
			for (int i = 0; i < 2; i++) {
				if (index < 2) {
					if (i == index) {
						this.delkwdlist[i] = new SortedList<int, List<string>>();
					}
				} else {
					this.delkwdlist[i] = new SortedList<int, List<string>>();
				}
			}
		}

		public SortedList<int, List<string>> GetKwdListMap(int index)
		{
			return this.kwdlistmap[index];
		}

		public SortedList<int, List<string>> GetDelKwdList(int index)
		{
			return this.delkwdlist[index];
		}

		public int[] GetCurrentCol(int index)
		{
			return currentcol[index];
		}

		public string[] GetHeaderName(int index)
		{
			return headername[index];
		}
		#endregion
		
	}
}
