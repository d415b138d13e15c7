/*
 * Shows the results of an external text search as a paged HTML list inside a WebBrowser owned by
 * Form1, and turns clicks on result links into file selections in the form's tree view.
 * ImportSearchRecord parses Form1.cmd_output once through ArrangeInfo with setmap true. That pass
 * renders the first page, stores each page's raw lines in the static infomap, and collects
 * directory/file pairs that are grouped and handed to the form's sorted file list. ShowInfo later
 * re-renders one stored page. recordtext holds the rendered body, and GetInfoText wraps it in font
 * markup taken from the form's style slot 5.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace CatchFileII
{
	public class InfoWindow : WebBrowser
	{
		// private fields:

		private Form myForm;
		/// <summary>
		/// Parallel with m_values: entry i is the directory and file name of the i-th hit. Both are
		/// filled only while ArrangeInfo runs with setmap true.
		/// </summary>
		private static List<string> m_keys = new List<string>();
		private static List<string> m_values = new List<string>();
		private int totalhitfiles;
		private int currentpage;
		private int maxpage;
		/// <summary>
		/// Maps a page number (0, 1, …) to the raw output lines of that page, with Form1.maxresults
		/// hits per page.
		/// </summary>
		private static SortedList<int, List<string>> infomap = new SortedList<int, List<string>>();
		private SortedList<string, List<string>> map1;
		private StringBuilder recordtext;
		private string datadir;
		/// <summary>
		/// Entry n is the folder plus "/" plus the file of the n-th hit on the page just built.
		/// This matches the "doc#n" links, which restart at 0 on every page.
		/// </summary>
		private List<string> hitfilelist;

		public InfoWindow(Form form)
		{
			myForm = form;
			recordtext = new StringBuilder();
		}

		/// <summary>
		/// Result links use the fake URL "doc#n"; n indexes hitfilelist. The entry is split at its
		/// last '/', so "D:\data/a.txt" gives folder "D:\data" and file "a.txt".
		/// </summary>
		public void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
		{
			String strURL = e.Url.ToString();

			if (strURL.Contains("doc#"))
			{
				// Cancelled so the browser does not try to load the fake link.
				e.Cancel = true;
				string s = strURL.Substring(strURL.IndexOf('#') + 1);
				Int32 index = Int32.Parse(s);
				s = hitfilelist[index];
				string file = s.Substring(s.LastIndexOf('/') + 1);
				Form1 form1 = (Form1)myForm;
				string dir = form1.GetFolderWithSep(s.Substring(0, s.LastIndexOf('/')));
				form1.treeView1.FileSelected(dir, file);
			}
		}

		public void webBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e)
		{
			((Form1)myForm).SetToolbarItems(((Form1)myForm).tabPage6);
			((Form1)myForm).SetMenuViewItems(((Form1)myForm).tabPage6);
		}

		public void InitInfoText()
		{
			// org_lang 1 selects English text; any other value keeps the Japanese text, here and
			// throughout the class.
			String message = (Form1.org_lang == 1) ? "Searching now..." : "検索中...";
			try
			{
				recordtext.Append(message);
				HtmlDocument document = Document;
				if (document != null)
				{
					// recordtext is not cleared here, so the message is appended to any text
					// already there. ArrangeInfo resets recordtext before it renders.
					document = Document.OpenNew(true);
					document.Write("<HTML><BODY>\r" + GetInfoText() + "</BODY></HTML>");
				}
			}
			catch (Exception) { }
		}

		public void ImportSearchRecord()
		{
			Form1 form1 = (Form1)myForm;

			// These lists are static, so they are emptied before a new search fills them.
			m_keys.Clear();
			m_values.Clear();
			infomap.Clear();

			List<string> list = new List<string>();
			map1 = new SortedList<string, List<string>>();

			string dir = Form1.dataDir;

			string pre_val = dir;

			// The data directory is rewritten into the form used in the search output: forward
			// slashes, '|' for the drive colon, and leading and trailing slashes, so "D:\data"
			// becomes "/D|/data/" and "/data" becomes "/data/".
			dir = dir.Replace('\\', '/');
			dir = dir.Replace(':', '|');
			datadir = (dir.StartsWith("/") ? "" : "/") + (dir.EndsWith("/") ? dir : dir + "/");

			// progress bar
			form1.Invoke(form1.demoDelegate2, 1, "Now processing search results...");

			currentpage = maxpage = 0;

			// Passing num0 0 with setmap true renders page one and also fills m_keys, m_values,
			// infomap and totalhitfiles from all hits.
			ArrangeInfo(0, Form1.cmd_output, true);

			int i = 0;

			// Runs of equal directories are gathered into one list, which is flushed on each
			// change. For example, keys A,A,B give A:[a1,a2] and B:[b1].
			while (i < m_keys.Count)
			{
				string new_val = m_keys[i];

				if (!new_val.Equals(pre_val))
				{
					AddToMap(pre_val, list);
					list = new List<string>();
				}
				list.Add(m_values[i]);
				pre_val = new_val;

				i++;
			}
			if (list.Count > 0)
			{
				AddToMap(pre_val, list);
			}

			form1.sortedFileList.Set(1, map1);
			Form1.totalfiles[Form1.filemode] = totalhitfiles;
		}

		/// <summary>
		/// Stores a directory's file list in map1. If the directory already has an entry from an
		/// earlier run, the old names are appended after the new ones. For example, A:[a1] followed
		/// by [a3] gives A:[a3,a1].
		/// </summary>
		void AddToMap(string p_dir, List<string> list)
		{
			if (!map1.ContainsKey(p_dir))
			{
				map1.Add(p_dir, list);
			}
			else
			{
				// 同じディレクトリ
				int myindex = map1.IndexOfKey(p_dir);
				List<string>[] data = new List<string>[map1.Count];
				map1.Values.CopyTo(data, 0);
				for (int e = 0; e < data[myindex].Count; e++)
				{
					string item = data[myindex][e].ToString();
					list.Add(item);
				}

				map1.RemoveAt(myindex);
				map1.Add(p_dir, list);
			}
		}

		/// <summary>
		/// num0 is the overall index of the page's first hit, and i counts hits from num0. With
		/// setmap false the loop stops after maxresults hits. With setmap true it reads every line
		/// to record all hits, but renders only the first maxresults.
		/// </summary>
		void ArrangeInfo(int num0, List<string> list0, bool setmap)
		{
			Form1 form1 = (Form1)myForm;

			recordtext.Length = 0;
			hitfilelist = new List<string>();
			List<string> list1 = new List<string>();
			List<string> filenamelist = new List<string>();
			StringBuilder buf = new StringBuilder();

			string score = string.Empty;
			string param = string.Empty;
			string s0;
			// These values line up with the keys of Get(0), so one IndexOfKey result selects the
			// known file names of a directory.
			List<string>[] data = form1.sortedFileList.GetValues(0);
			Int32 i = num0;
			Int32 hitct = Form1.maxresults;
			Int32 wrt_ct = num0;
			Int32 num1 = 0, num2 = 0;
			Int32 progstep = 1;
			for (int temp = 0; temp < list0.Count; temp++)
			{
				if (!setmap && i - num0 >= hitct)
					break;

				string s = list0[temp];
				// Blank lines and the trailing list line are skipped, but they still advance num2
				// for the progress bar.
				if (string.IsNullOrEmpty(s) || s.Contains("現在のリスト: "))
				{
					// 最終行 or その直前の空白行
					num2++;
					continue;
				}

				if (setmap)
					list1.Add(s);

				if (i - num0 < hitct)
				{
					// The text before the last '(' becomes score and the rest becomes param. Both
					// are shown on the next hit's title link.
					if (s.Contains(" (スコア: "))
					{
						score = s.Substring(0, s.LastIndexOf('('));
						param = s.Substring(score.Length);
						if (Form1.org_lang == 1)
							param = param.Replace("スコア", "Score");
					}
					else if (s.IndexOf("検索結果") == 0)
					{
						if (Form1.org_lang == 1)
							s = s.Replace("検索結果", "Search Results");
						buf.Append(WebUtility.HtmlEncode(s) + "<br>");
					}
					else if (s.IndexOf("参考ヒット数: ") == 0)
					{
						if (Form1.org_lang == 1)
							s = s.Replace("参考ヒット数", "Hit Count of Reference");
						buf.Append(WebUtility.HtmlEncode(s) + "<br>");
					}
					else if (s.IndexOf("著者:") == 0)
					{
						if (Form1.org_lang == 1)
							s = s.Replace("著者", "Author(s)");
						if (Form1.org_lang == 1)
							s = s.Replace("不明", "Unknown");
						buf.Append(WebUtility.HtmlEncode(s) + "<br>");
					}
					else if (s.IndexOf("日付: ") == 0)
					{
						if (Form1.org_lang == 1)
							s = s.Replace("日付", "Date");
						buf.Append(WebUtility.HtmlEncode(s) + "<br>");
					}
					else if (s.Contains("ありませんでした。"))
					{
						s = (Form1.org_lang == 1) ? "No hit file" : s;
						buf.Append(WebUtility.HtmlEncode(s) + "<br>");
						recordtext.Append(buf.ToString() + "<br>");
						buf.Length = 0;
					}
					else if (s.Contains("見つかりました。"))
					{
						string[] words = s.Split(' ');
						string count = words[1];
						s = (Form1.org_lang == 1) ? 
							String.Format("{0} Reference files hit.", count) : s;
						buf.Append(WebUtility.HtmlEncode(s) + "<br>");
						recordtext.Append(buf.ToString() + "<br>");
						buf.Length = 0;
					}
					else if (s != string.Empty && !s.Contains(datadir))
					{
						s = s.Replace("\r", " ");
						s = s.Replace("\n", " ");
						buf.Append(WebUtility.HtmlEncode(s));
					}
				}

				// "/D|/" で始まる場合
				if (s.IndexOf(datadir) == 0)
				{
					// The path runs from after the leading slash up to the last '(' so the
					// location suffix is cut off; with datadir "/D|/data/", "/D|/data/a.txt (3)"
					// gives "D|/data/a.txt " before the trim. A data folder that starts with '/'
					// gets its slash back in dir.
					string fullPath = s.Substring(1, s.LastIndexOf('(') - 1);
					string loc = " (" + s.Substring(s.LastIndexOf('(') + 1);
					fullPath = fullPath.Trim();
					string dir = Form1.dataDir.StartsWith("/") ? "/" + fullPath : fullPath;
					dir = dir.Replace('|', ':');
					string file, path;
					path = form1.GetParentDir(dir);
					file = path.EndsWith("/") ?
						dir.Substring(path.Length) : dir.Substring(path.Length + 1);
					path = path.Replace('/', System.IO.Path.DirectorySeparatorChar);
					file = file.Replace('/', System.IO.Path.DirectorySeparatorChar);

					// Holds the file names known for this directory, used to check the file taken
					// from the output.
					filenamelist = data[form1.sortedFileList.Get(0).IndexOfKey(path)];
					if (!filenamelist.Contains(file))
					{
						// データファイル中にそのファイルへの記述がない場合、ワイルドカードで検索する
						// (Zipの場合等)

						bool found = false;
						// If the name is not listed, ever shorter prefixes are tried: "abc.txt",
						// then "abc.tx", and so on. The first listed name that contains the prefix
						// and is not already a hit is used. If nothing matches, the name stays as
						// parsed.
						for (int k = 0; k < file.Length; k++)
						{
							string wild_str = file.Substring(0, file.Length - k);
							for (int l = 0; l < filenamelist.Count; l++)
							{
								string copy = filenamelist[l];
								if (copy.Contains(wild_str) && 
									!hitfilelist.Contains(path + "/" + copy))
								{
									file = copy;
									found = true;
									break;
								}
							}
							if (found)
								break;
						}
					}
					filenamelist = new List<string>();

					string command;
					hitfilelist.Add(path + "/" + file);
					if (i - num0 < hitct)
					{
						// The link index is relative to the page start, so it lines up with
						// hitfilelist.
						command = string.Format("doc#{0}", i - num0);
						buf.Append(string.Format("<br><a href=\"{0}\"><B><font color=\"#0099cc\">/{1}</font></B></a> {2}<br>",
							command, WebUtility.HtmlEncode(fullPath), WebUtility.HtmlEncode(loc)));

						// The score link comes first, then param, then buf. buf holds the body
						// lines read before this path line plus the path link just appended.
						string s1 = string.Format(
							"<a href=\"{0}\"><B><font color=\"#0000FF\">{1}</font></B></a> {2}<br>{3}",
							command, WebUtility.HtmlEncode(score), WebUtility.HtmlEncode(param), buf.ToString()
						);
						recordtext.Append(s1 + "<br><br>");
						buf.Length = 0;
						wrt_ct++;
					}

					if (setmap)
					{
						m_keys.Add(path);
						m_values.Add(file);
						// A page closes each time the hit count reaches a multiple of maxresults.
						// With 10 per page, page 0 closes after hit 10 and page 1 after hit 20.
						if ((i - num0 + 1) % hitct == 0)
						{
							infomap.Add(num1, list1);
							list1 = new List<string>();
							num1++;
						}
					}
					i++;
				}
				num2++;
				// Advances the progress bar about every ninth of the input lines, using integer
				// division.
				if (setmap && num2 >= (list0.Count * progstep / 9))
				{
					form1.Invoke(form1.progDelegate, 1);
					progstep++;
				}
			}
			if (setmap)
			{
				totalhitfiles = i;
				// Leftover lines after the last full page form one more page. maxpage is the index
				// of the last stored page.
				if (num1 > 0)
				{
					if (list1.Count != 0)
					{
						infomap.Add(num1, list1);
						maxpage = num1;
					}
					else
						maxpage = num1 - 1;
				}
				form1.Invoke(form1.progDelegate, 2);
			}
			if (i - num0 > 0)
			{
				// wrt_ct starts at num0 and counts rendered hits. Page two with 10 hits per page
				// therefore shows "11 - 20".
				s0 = (Form1.org_lang == 1) ?
					string.Format("Present list: {0} - {1} / Total: {2}",
						num0 + 1, wrt_ct, totalhitfiles) :
					string.Format("現在のリスト:{0} - {1} / 総数：{2}",
						num0 + 1, wrt_ct, totalhitfiles);
				recordtext.Append(s0);
			}
			// Setting DocumentText triggers navigation, which raises the Navigated handler that
			// updates the toolbar and menu.
			DocumentText = GetInfoText();
		}

		/// <summary>
		/// index selects the move: 0 previous, 1 next, 2 first, 3 last. The page changes only if
		/// the target exists. Asking for previous on the first page or next on the last shows a
		/// message.
		/// </summary>
		public void ShowInfo(int index)
		{
			int hitct = Form1.maxresults;
			if (((index == 0) || (index == 2)) && currentpage > 0 ||
				((index == 1) || (index == 3)) && currentpage < infomap.Count - 1)
			{
				switch (index)
				{
					case 0:
						currentpage--;
						break;
					case 1:
						currentpage++;
						break;
					case 2:
						currentpage = 0;
						break;
					case 3:
						currentpage = infomap.Count - 1;
						break;
				}
				List<string>[] data = new List<string>[infomap.Count];
				infomap.Values.CopyTo(data, 0);
				// Keys are page numbers, so IndexOfKey finds the page's lines, and currentpage *
				// hitct is the overall index of its first hit.
				ArrangeInfo(currentpage * hitct, data[infomap.IndexOfKey(currentpage)], false);
			}
			else if ((index == 0) && (currentpage == 0) ||
					 (index == 1) && (currentpage == infomap.Count - 1))
			{
				string message = (Form1.org_lang == 1) ? "No more data" : "データがありません。";
				MessageBox.Show(message, "",
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);
			}
		}

		public void ChangeInfoFont()
		{
			if (recordtext.Length == 0)
				return;

			DocumentText = GetInfoText();
		}

		string GetInfoText()
		{
			Int32 len = recordtext.Length;
			if (len == 0)
				return string.Empty;

			Form1 form1 = (Form1)myForm;

			// Shift_JIS is declared for org_lang 0; any other value gets ISO-2022-JP.
			string charset = (Form1.org_lang == 0) ? "Shift_JIS" : "ISO-2022-JP";
			string meta = string.Format("<meta http-equiv=\"Content-Type\" content=\"text/html; charset={0}\">\r", charset);

			// Slots hold tag pairs: 1/2 color, 3/4 bold, 5/6 italic, 7/8 underline. Slot 0 closes
			// the size font. Closing tags are written in reverse order so the tags stay nested.
			string[] nest = { "", "", "", "", "", "", "", "", "" };
			nest[0] = "</font>";

			// The color's text is matched by substring against each name in the order shown, and
			// the first match sets the color.
			string str_color = Form1.m_forecolor[5].ToString();
			if (str_color != string.Empty)
			{
				if (str_color.ToUpper().Contains("RED"))
				{
					nest[1] = "<font color=\"#FF0000\">";
				}
				else if (str_color.ToUpper().Contains("GREEN"))
				{
					nest[1] = "<font color=\"#00FF00\">";
				}
				else if (str_color.ToUpper().Contains("BLUE"))
				{
					nest[1] = "<font color=\"#0000FF\">";
				}
				else if (str_color.ToUpper().Contains("YELLOW"))
				{
					nest[1] = "<font color=\"#FFFF00\">";
				}
				else if (str_color.ToUpper().Contains("LIGHT MAGENTA"))
				{
					nest[1] = "<font color=\"#FF00FF\">";
				}
				else if (str_color.ToUpper().Contains("CYAN"))
				{
					nest[1] = "<font color=\"#00FFFF\">";
				}
				else if (str_color.ToUpper().Contains("GREY"))
				{
					nest[1] = "<font color=\"#808080\">";
				}
				else if (str_color.ToUpper().Contains("LIGHT GREY"))
				{
					nest[1] = "<font color=\"#D3D3D3\">";
				}

				nest[2] = "</font>";
			}
			if (Form1.m_font[5].Bold)
			{
				nest[3] = "<B>";
				nest[4] = "</B>";
			}
			if (Form1.m_font[5].Italic)
			{
				nest[5] = "<I>";
				nest[6] = "</I>";
			}
			if (Form1.m_font[5].Underline)
			{
				nest[7] = "<U>";
				nest[8] = "</U>";
			}
			// The HTML font size is the point size minus 7, so a 9-point font gives size 2.
			float fsize = Form1.m_font[5].Size - 7;
			string s = meta;
			s += string.Format("<font face=\"{0}\"><font size=\"{1}\">", Form1.m_font[5].Name, fsize.ToString());
			s += nest[1] + nest[3] + nest[5] + nest[7];
			s += recordtext.ToString();
			s += nest[8] + nest[6] + nest[4] + nest[2] + nest[0];
			s += "</font>";
			return s;
		}

		public void ClearInfoText()
		{
			recordtext.Length = 0;
			try
			{
				HtmlDocument document = Document;
				if (document != null)
				{
					// Replaces the shown page with an empty document. Any error is sent to the
					// form's status delegate instead of being thrown.
					document.OpenNew(true);
					document.Write("");
				}
			}
			catch (Exception exc)
			{
				Form1 form1 = (Form1)myForm;
				form1.Invoke(form1.demoDelegate2, 1, exc.Message);
			}
		}

		public void ClearInfoMap()
		{
			infomap.Clear();
		}

		public int GetCurrentPage()
		{
			return currentpage;
		}
		public int GetMaxPage()
		{
			return maxpage;
		}
	}
}
