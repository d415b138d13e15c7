/*
 * Builds or searches a folder-to-file-name index on a worker thread and reports progress and
 * results to Form1 through its Invoke delegates. ThreadProc resets the counters and maps, prints a
 * header describing the target and match options, and picks Form1.filemode before it calls DoIt.
 * DoIt then does one of three things: it walks the disk recursively (type 0), parses a saved list
 * file that is plain or gzip-compressed (type 1), or filters the slot-0 index already held by
 * sortedFileList (types 2 to 5). GetHitCount matches one folder's names and folder title, storing
 * hits in map1 and adding to the counters. FollowThread runs after DoIt on both completion and
 * abort, stores map0 and map1 back into sortedFileList, prints the hit totals and signals the form
 * that the search ended.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;

namespace CatchFileII {
	public class SearchFile {
		/// <summary>
		/// Every method casts this to Form1, so the constructor must be given a Form1 instance.
		/// </summary>
		private Form myForm = null;

		/// <summary>
		/// ThreadProc and DoIt also handle the value 5, which roots the search at the first slot-0
		/// key.
		/// </summary>
		private int searchtype = 0;			// 検索方法（0: directory, 1: file, 2: keyword 3: path 4: keyword(dir did not changed)）
		/// <summary>
		/// Copied from Form1.dataDir when a run starts; type 1 replaces it with the path after
		/// #rootDir# in the list file, and type 0 compares against it to recognise the top-level
		/// call.
		/// </summary>
		private string data_dir = string.Empty;
		private long hitfiles = 0;          // ヒットしたファイルの数
		private long hitdirs = 0;           // ヒットしたディレクトリの数
		/// <summary>
		/// When a folder's title matches, GetHitCount adds all of that folder's files here, not
		/// only the matching ones.
		/// </summary>
		private long total_files = 0;		// ターゲットフォルダ中のファイル（ヒットのあかしが付いたものだけ）総数
		private bool allfiles = false;
		private bool success = false;

		/// <summary>
		/// Folder path mapped to its file names for the full index; FollowThread stores it as slot
		/// 0 of sortedFileList.
		/// </summary>
		private SortedList<string, List<string>> map0 = null;
		/// <summary>
		/// Folder path mapped to its matching names for partial results (slot 1); Add throws on a
		/// repeated key, so each folder may be added once per run.
		/// </summary>
		private SortedList<string, List<string>> map1 = null;
		/// <summary>
		/// Values are DateTime ticks.
		/// </summary>
		private SortedList<string, long> datemap = null;	// 作成・検索処理したフォルダの登録時間を記録する
		/// <summary>
		/// Folders handed to treeView1.AddSubdirList in FollowThread; a type-0 scan stores the data
		/// root once, followed by its direct children.
		/// </summary>
		List<string> dirlist = null;

		public SearchFile(Form form) {
			this.myForm = form;
		}

		// pagefileに対するスレッド（ファイル検索中も描画を続けられるようにする）
		public void ThreadProc(object type) {
			Form1 myForm = (Form1)this.myForm;
			// ThreadProc runs off the UI thread, so every form update goes through Invoke.
			myForm.Invoke(myForm.demoDelegate2, 1, "'Search Files' thread started. Wait a while...");
			// s_dir以下から、検索語にヒットするファイル・フォルダ名を集める
			this.total_files = this.hitfiles = this.hitdirs = 0;
			// Fresh collections on each run keep results from an earlier search out of this one.
			this.map0 = new SortedList<string, List<string>>();
			this.map1 = new SortedList<string, List<string>>();
			this.datemap = new SortedList<string, long>();
			this.dirlist = new List<string>();
			this.allfiles = myForm.IsAllFilesSelected();
			// type arrives boxed; the unboxing cast throws unless it is a boxed int.
			this.searchtype = (int)type;
			try {
				// Four header pieces: target, search name, case option and target kind. They start
				// empty so a branch that matches nothing prints nothing.
				string[] temp_str = new string[4];
				for (int i = 0; i < temp_str.Length; i++) {
					temp_str[i] = string.Empty;
				}
				string s = string.Empty;
				
				// The partial-result slot 1 is cleared for every type; slot 0 and the date list
				// are cleared only when the index itself is rebuilt (types 0 and 1).
				myForm.sortedFileList.Clear(1);
				myForm.treeView1.ClearExpandList(1);
				if (this.searchtype == 0 || this.searchtype == 1) {		// create folder index or create file index
					myForm.sortedFileList.Clear(0);
					myForm.sortedFileList.ClearDateList();
					myForm.treeView1.ClearExpandList(0);
					if (this.searchtype == 0) {
						// A fresh disk scan makes the search folder the new data root.
						Form1.dataDir = Form1.searchDir;
						temp_str[0] = (Form1.org_lang == 1) ? string.Format("Target directory     : {0}\n", Form1.searchDir)
															: string.Format("検索フォルダ　：{0}\n", Form1.searchDir);
					} else if (this.searchtype == 1) {
						temp_str[0] = (Form1.org_lang == 1) ? string.Format("Loaded index file    : {0}\n", Form1.searchDir)
															: string.Format("リストファイル：{0}\n", Form1.searchDir);
					}
				} else if (this.searchtype > 1) {	// search group 2,3,4,5
					temp_str[0] = (Form1.org_lang == 1) ? string.Format("Search target        : {0}\n", Form1.searchDir)
														: string.Format("検索範囲　　　：{0}\n", Form1.searchDir);
				}
				if (Form1.org_lang == 1) {
					temp_str[1] = string.Format("Reference file name: {0}", Form1.filecomboitems[3][0]);
					temp_str[2] = Form1.matchcase ? " (Case sensitive)\n" 
												  : " (Case insensitive)\n";
				} else {
					temp_str[1] = string.Format("検索名　　　　：{0}", Form1.filecomboitems[3][0]);
					temp_str[2] = Form1.matchcase ? "（大文字と小文字を区別する）\n" 
												  : "（大文字と小文字を区別しない）\n";
				}
				if (Form1.searchtarget == 0) {
					temp_str[3] = (Form1.org_lang == 1) ? "Reference target    : Files only\n" : "検索対象　　　：ファイルのみ\n";
				} else if (Form1.searchtarget == 1) {
					temp_str[3] = (Form1.org_lang == 1) ? "Reference target    : Both files and folders\n" : "検索対象　　　：ファイルとフォルダの両方\n";
				} else if (Form1.searchtarget == 2) {
					temp_str[3] = (Form1.org_lang == 1) ? "Reference target    : Folders only\n" : "検索対象　　　：フォルダのみ\n";
				}
				this.data_dir = Form1.dataDir;
				// filemode 0 sends results to slot 0, the complete index; filemode 1 sends them to
				// slot 1. For example, type 2 on the data root with all files selected gives 0,
				// while the same search on a subfolder gives 1; type 3 always gives 1.
				if (this.searchtype == 0 || this.searchtype == 1 || this.searchtype == 5) {	// 0: create folder index, 1: create file index, 5: search public
					Form1.filemode = this.allfiles ? 0 : 1;
				} else if (this.searchtype == 2 || this.searchtype == 4) {	// 2: keyword, 4: path (reload current)
					if (this.data_dir.Equals(Form1.targetDir) && this.allfiles) {	// all files
						Form1.filemode = 0;		// mode0がsortedMap2（全ファイルデータの収容箱）
					} else {	// partial
						Form1.filemode = 1;		// mode1がsortedMap3（部分検索の際の収容箱）
					}
				} else if (this.searchtype == 3) {	// path
					Form1.filemode = 1;		// mode1がsortedMap3（部分検索の際の収容箱）
				}
				myForm.Invoke(myForm.demoDelegate1, 1, string.Format("{0}{1}{2}{3}\n", temp_str[0], temp_str[1], temp_str[2], temp_str[3]));
				if (this.searchtype == 0) {				// フォルダ名作成
					s = (Form1.org_lang == 1) ? string.Format("Now making folder index of {0}...\n", Form1.searchDir)
											  : string.Format("{0} のファイルリストを作成中...\n",   Form1.searchDir);					
				} else if (this.searchtype == 1) {		// ファイル名作成
					s = (Form1.org_lang == 1) ? string.Format("Now loading the list of {0}.\n", Form1.searchDir)
										      : string.Format("{0} のリストを読込み中...\n",   Form1.searchDir);
				} else if (this.searchtype > 1) {
					s = (Form1.org_lang == 1) ? "Now processing...\n" : "ファイル情報を処理しています...\n";
				}
				myForm.Invoke(myForm.demoDelegate1, 2, s);
				myForm.Invoke(myForm.progDelegate, 1);
				// Set before DoIt because the type-1 path clears it on read errors; FollowThread
				// then starts the watcher instead of refreshing the file list.
				this.success = true;
				DoIt(Form1.searchDir);
				if (this.success) {
					myForm.Invoke(myForm.demoDelegate2, 1, "'Search File' thread completed.");
				}
				// FollowThread is also called after ThreadAbortException, so the form receives
				// endSearchDelegate and the progress-end call even when cancelled.
				FollowThread();
			} catch (System.Threading.ThreadAbortException e) {
				myForm.Invoke(myForm.demoDelegate2, 1, "'Search File' thread aborted.");
				FollowThread();
			}
		}

		// スレッドの終了後に実行する部分
		public void FollowThread() {
			Form1 myForm = (Form1)this.myForm;
			List<string> emptylist = new List<string>();
			string[] temp_str = new string[3];
			if (this.searchtype == 0 || this.searchtype == 1) {
				// Only types 0 and 1 fill datemap, so only they replace the stored date list.
				myForm.sortedFileList.SetDateList(this.datemap);
			}
			// Types 0 to 3 publish map0 as slot 0. Any folder returned by the tree but absent from
			// map0 gets the shared empty list, so every returned folder has a key.
			if (this.searchtype < 4) {
				List<string> l = new List<string>();
				if (this.dirlist.Count > 0) {
					l = myForm.treeView1.AddSubdirList(0, Form1.searchDir, dirlist, map0);
				}
				for (int i = 0; i < l.Count; i++) {
					if (!map0.ContainsKey(l[i])) {
						map0.Add(l[i], emptylist);
					}
				}
				myForm.sortedFileList.Set(0, map0);
			}
			// Each slot-0 key from searchDir onward that is not yet in map1 is added with an empty
			// list when GetFolderWithSep of it occurs inside an existing map1 key. This gives
			// folders containing hits their own entries in the partial map.
			if (Form1.filemode == 1) {						// 部分検索の際にフォルダ・ファイルのマップを作って並び替え
				string[] s = myForm.sortedFileList.GetKeys(0);
				int j = map0.IndexOfKey(Form1.searchDir);
				for (int k = j; k < s.Length; k++) {
					if (!map1.Keys.Contains(s[k])) {			// map1（部分一致検索結果のフォルダマップ）にs[k]がまだ入っていないものは
						for (int l = 0; l < map1.Count; l++) {
							if (map1.Keys[l].Contains(myForm.GetFolderWithSep(s[k]))) {
								map1.Add(s[k], new List<string>());
								// Breaking right after Add is required, because Add inserts into
								// the sorted map1 that the inner loop is indexing.
								break;
							}
						}
					}
					
				}
				myForm.sortedFileList.Set(1, map1);
				Form1.totalfiles[0] = myForm.listView1.GetTotalFileSize(0);
			}
			Form1.currentDir = string.Empty;
			if (this.hitfiles > 0 || this.hitdirs > 0) {
				if (Form1.org_lang == 1) {
					temp_str[0] = (this.hitfiles > 1) ? string.Format("{0} Files hit\n", this.hitfiles) : string.Format("{0} File hits\n", this.hitfiles);
					temp_str[1] = (this.hitdirs  > 1) ? string.Format("{0} Folders hit\n", this.hitdirs) : string.Format("{0} Folder hits\n", this.hitdirs);
				} else {
					temp_str[0] = string.Format("検索範囲に該当する {0} 個のファイルがありました。\n", this.hitfiles);
					temp_str[1] = string.Format("検索範囲に該当する {0} 個のフォルダがありました。\n", this.hitdirs);
				}
				if (Form1.searchtarget == 0) {			// 検索対象がfilesのみの場合
					myForm.Invoke(myForm.demoDelegate1, 2, temp_str[0]);
				} else if (Form1.searchtarget == 1) {	// 検索対象が、files & dirs
					// In both-files-and-folders mode, total_files also counts the unmatched files
					// of matching folders. If hitfiles is 3 and total_files is 10, the message
					// reports 7 more files.
					if (this.total_files == this.hitfiles) {
						temp_str[2] = temp_str[1];
					} else if (Form1.org_lang == 1) {
						temp_str[2] = ((this.total_files - this.hitfiles) > 1)
													? string.Format("{0}Except {1} reference files, ", temp_str[1], this.hitfiles)
													+ string.Format("{0} more files are existing in the target folder.\n", (this.total_files - this.hitfiles))
													: string.Format("{0}Except {1} reference file, ", temp_str[1], this.hitfiles)
													+ string.Format("{0} more file is existing in the target folder.\n", (this.total_files - this.hitfiles));
					} else {
						temp_str[2] = string.Format("{0}検索フォルダには、{1} 個の該当ファイル以外に ", temp_str[1], this.hitfiles)
													+ string.Format("{0} 個のファイルがあります。\n", (this.total_files - this.hitfiles));
					}
					myForm.Invoke(myForm.demoDelegate1, 2, temp_str[0] + temp_str[2]);
				} else if (Form1.searchtarget == 2) {	// 検索対象がdirsのみの場合
					myForm.Invoke(myForm.demoDelegate1, 2, temp_str[1]);
				}
			} else {
				// With no hits, the current mode's slot is replaced by a map holding only
				// searchDir with an empty list.
				this.map0 = new SortedList<string, List<string>>();
				this.map0.Add(Form1.searchDir, new List<string>());
				myForm.sortedFileList.Set(Form1.filemode, this.map0);					// ここ重要：ファイルマップのセット
				temp_str[0] = (Form1.org_lang == 1) ? "No reference file found.\n" : "該当するものはありません。\n";
				myForm.Invoke(myForm.demoDelegate1, 2, temp_str[0]);
			}
			Form1.currentdirpath = Form1.searchDir;
			// The total is stored under the slot chosen by filemode, so it matches the map that
			// was just published.
			Form1.totalfiles[Form1.filemode] = this.total_files;
			myForm.Invoke(myForm.endSearchDelegate);
			// A successful run refreshes the file list; a failed one, such as a list file that
			// could not be read, starts the watcher on searchDir instead.
			if (success) {
				myForm.Invoke(myForm.fileListDelegate, false);
			} else {
				myForm.Invoke(myForm.startWatcherDelegate, Form1.searchDir);
			}
			myForm.Invoke(myForm.progDelegate, 2);
		}

		public void DoIt(string this_dir) {
			Form1 myForm = (Form1)this.myForm;
			String dispStr = string.Empty;
			int count = 0;
			int temp_int = 0;
			List<string> dirlist = new List<string>();
			List<string> filelist = new List<string>();
			string[] temp_array = null;
			DateTime dt;
			long ticks;
			// Its ticks serve as the offset that turns second counts in list files into DateTime
			// ticks.
			DateTime d_base = new DateTime(1970, 1, 1, 0, 0, 0, 0);	// 1970/1/1
			long base_ticks = d_base.Ticks;
			// Stays true until a #rootDir# line is seen; any earlier '#' line marks a list without
			// a root and stops parsing.
			bool old_file = true;
			int listsize = 0;

			if (this.searchtype == 0) {				// フォルダ名作成
				try {
					// File names are stored relative to this_dir. Under "C:\a", "C:\a\x.txt"
					// becomes "x.txt"; under "C:\", "C:\x.txt" becomes "x.txt" because no
					// separator is skipped.
					temp_array = System.IO.Directory.GetFiles(this_dir);
					for (int i = 0; i < temp_array.Length; i++ ) {
						if (this_dir.EndsWith("\\")) {
							filelist.Add(temp_array[i].Substring(this_dir.Length));
						} else {
							filelist.Add(temp_array[i].Substring(this_dir.Length + 1));
						}
					}
					temp_array = System.IO.Directory.GetDirectories(this_dir);
					for (int i = 0; i < temp_array.Length; i++) {
						dirlist.Add(temp_array[i]);

						if (this_dir.Equals(this.data_dir)) {	// もし引数がデータのルートと同じだったら最初だけ引数を登録して、
							if (!this.dirlist.Contains(this_dir)) this.dirlist.Add(this_dir);
							this.dirlist.Add(temp_array[i]);		// 続いて子要素のディレクトリを登録する
						}
					}
					// The entry is added only after both listings succeed, so a folder whose
					// listing throws gets no map0 key.
					this.map0.Add(this_dir, filelist);
					dt = System.IO.Directory.GetLastAccessTime(this_dir);	// 最終アクセス日としてフォルダの登録時間を取る
					ticks = dt.Ticks;
					this.datemap.Add(this_dir, ticks);

					// With all files selected, every file and folder counts as a hit; otherwise
					// GetHitCount filters them by the search name.
					if (this.allfiles) {
						this.total_files += filelist.Count;
						this.hitfiles += filelist.Count;
						this.hitdirs++;
					} else {
						GetHitCount(this_dir, filelist);
					}
					if (this_dir.Equals(this.data_dir)) {
						dispStr = (Form1.org_lang == 1) ? "Folder indexing completed.\nYou can quit the job safely by clicking 'File.Quit Execution' menu or 'Cancel' buttom on the toolbar whenever you want to intercept indexing files in order to save time.\nYou can save the file index by 'Search → Save File Index' menu or popup menu on the file tree view.\n\n"
														: "フォルダリストの作成が終了しました。\nファイルリストを作成中...\nファイルリストの作成に時間がかかる場合はいつでも中止できます（「ファイル → 実行中止」メニュー、又はツールバーの「中止」ボタン）。\n中止時点までに読込んだリストは「検索 → ファイルリスト保存」メニューで保存出来ます。\n\n";
						myForm.Invoke(myForm.demoDelegate1, 2, dispStr);
					}
					// Recursion is depth-first. Status and progress are reported only for the
					// root's children: with 20 children, progress fires at counts 0, 2, 4 and so
					// on up to 18, which is ten calls.
					for (int i = 0; i < dirlist.Count; i++) {
						string t_str = dirlist[i];
						if (this_dir.Equals(this.data_dir)) {
							dispStr = (Form1.org_lang == 1) ? string.Format("Now surveying {0}...", t_str) : string.Format("{0} を検索中...", t_str);
							myForm.Invoke(myForm.demoDelegate2, 1, dispStr);
							if (count >= dirlist.Count * temp_int / 10) {
								myForm.Invoke(myForm.progDelegate, 1);
								temp_int++;
							}
							count++;
						}
						DoIt(t_str);
					}
				} catch (Exception e) {
					myForm.Invoke(myForm.demoDelegate2, 1, e.Message);
				}
			} else if (this.searchtype == 1) {		// ファイル名作成

				List<string> lst = new List<string>();
				string safedir = string.Empty;
				int compress = -1;
				if (File.Exists(this_dir)) {
					// The list file is read as Shift_JIS whether it is plain or compressed.
					System.Text.Encoding enc = System.Text.Encoding.GetEncoding("Shift_JIS");
					try {
						StreamReader sr = new StreamReader(this_dir, enc);
						string sdir = sr.ReadLine();
						// A first line containing #rootDir# marks a plain list; anything else is
						// treated as a gzip stream of the whole file.
						if (sdir.Contains("#rootDir#")) {
							compress = 0;
							lst.Add(sdir);
							while ((sdir = sr.ReadLine()) != null) lst.Add(sdir);
						} else {
							compress = 1;
							FileStream fs = new FileStream(this_dir, FileMode.Open, FileAccess.Read, FileShare.Read);
							byte[] bs = new byte[fs.Length];
							temp_int = fs.Read(bs, 0, bs.Length);
							fs.Close();
							// A short read ends DoIt with a status message before any
							// decompression.
							if (temp_int != bs.Length) {
								myForm.Invoke(myForm.demoDelegate2, 1, "Loading a list file failed.");
								return;
							}
							MemoryStream ms = new MemoryStream(bs);
							GZipStream gs = new GZipStream(ms, CompressionMode.Decompress);
							int count2 = 0;
							temp_int = 0;
							List<int> li = new List<int>();
							// Decompression reads one byte at a time. Progress compares the
							// decompressed count with the compressed size, so a 1000-byte file
							// that inflates to 5000 bytes makes about 50 progress calls.
							int num = gs.ReadByte();
							
							if (num >= 0) {
								li.Add(num);
								count2++;
							}
							for(int i = 0;;i++) {
								if (count2 >= bs.Length * temp_int / 10) {
									myForm.Invoke(myForm.progDelegate, 1);
									temp_int++;
								}
								num = gs.ReadByte();
								if (num < 0) break;
								li.Add(num);
								count2++;
							}
							byte[] bs2 = new byte[li.Count];
							for (int i = 0; i < li.Count; i++) {
								bs2.SetValue((byte)li[i], i);
							}
							gs.Close();
							ms.Close();
							safedir = enc.GetString(bs2);
							safedir.Trim();
							// Lines are split on either "\r\n" or '\n'. Trim
							// has no effect here because its result is discarded.
							string[] temp_strary = safedir.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
							for (int i = 0; i < temp_strary.Length; i++) {
								lst.Add(temp_strary[i]);
							}
							safedir = string.Empty;
							sdir = lst[0];
							// After decompression, the first line must still carry #rootDir# or
							// the load counts as failed.
							if (!sdir.Contains("#rootDir#")) success = false;
						}
						sr.Close();
					} catch (Exception e) {
						this.success = false;
						dispStr = (Form1.org_lang == 1) ? string.Format("Problems in reading file '{0}'", this_dir) : string.Format("{0} の読込みに問題が生じました。", this_dir);
						System.Windows.Forms.MessageBox.Show(dispStr,
							(Form1.org_lang == 1) ? "Error" : "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					if (compress == 1) {
						myForm.Invoke(myForm.progDelegate, 2);
					}
				} else {
					this.success = false;
					dispStr = (Form1.org_lang == 1) ? string.Format("Can't find '{0}'.", this_dir) : string.Format("ファイル '{0}' が見つかりません。", this_dir);
					System.Windows.Forms.MessageBox.Show(dispStr, "",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				}
				// On any read failure DoIt returns here; ThreadProc still runs FollowThread
				// afterwards.
				if (!this.success) {
					myForm.Invoke(myForm.demoDelegate1, 2, dispStr);
					myForm.Invoke(myForm.demoDelegate2, 1, "'Search File' thread aborted.");
					return;
				}

				count = 0;
				listsize = lst.Count;
				string key = string.Empty;
				string date_str = null;
				// Lines starting with '#' are markers and every other line is a file name added to
				// the current folder. A folder's entry is stored in map0 and datemap only when the
				// next folder header arrives, so the folder still open at #endOfData# or at the
				// end of the list is not stored.
				for (int i = 0; i < listsize; i++) {
					string t_str = lst[i];
					if (t_str.IndexOf('#') == 0) {
						if (t_str.Contains("#rootDir#")) {			// #rootDir#はリストファイルの最初に一回だけ入る
							old_file = false;
							// The root path is whatever follows the last '#', for example
							// "C:\data" from "#rootDir#C:\data".
							this.data_dir = t_str.Substring(t_str.LastIndexOf('#') + 1);
							Form1.searchDir = this.data_dir;
							Form1.dataDir = this.data_dir;
							temp_int = myForm.GetFolderWithSep(this.data_dir).Length;
						}
						if (old_file) {
							dispStr = (Form1.org_lang == 1) ? string.Format("No file list available in {0}", this_dir) : string.Format("{0} \nにはファイルのリストがありません。", this_dir);
							System.Windows.Forms.MessageBox.Show(dispStr, (Form1.org_lang == 1) ? "Error" : "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return;
						}
						// Only lines starting with '#' that contain a folder separator, or that
						// are exactly "##", start a new folder. Other '#' lines, such as "#rootDir#"
						// and "#endOfData#", never change the key.
						if (!t_str.Contains("#rootDir#") && !t_str.Contains("#endOfData#") && (t_str.IndexOf(Path.DirectorySeparatorChar) >= 0 || t_str.Equals("##"))) {
							if (key != string.Empty) {	// まだ空白でなかったら、登録する
								if (!this.map0.ContainsKey(key)) this.map0.Add(key, filelist);
								// A header with no date gives the 1970 base. A value below
								// base_ticks is read as seconds, so 12345 becomes 12345 ×
								// 10,000,000 ticks added to base_ticks.
								ticks = (date_str != null) ? long.Parse(date_str) : base_ticks;
								if (ticks < base_ticks) ticks = ticks * 10000000 + base_ticks;	// 秒単位で記録された日時を変換
								if (!this.datemap.ContainsKey(key)) this.datemap.Add(key, ticks);
								if (i >= listsize * count / 10) {
									myForm.Invoke(myForm.progDelegate, 1);
									count++;
								}

								if (this.allfiles) {
									this.hitdirs++;
									this.total_files += filelist.Count;
									this.hitfiles += filelist.Count;
								} else {
									GetHitCount(key, filelist);
								}
							}
							// "#C:\a#12345" gives key "C:\a" and date "12345". "##" gives an empty
							// key, so the file lines after it are never stored.
							key = t_str.Substring(1, t_str.LastIndexOf('#') - 1);	// キーとして#を剥がしたものを入れる
							date_str = t_str.EndsWith("#") ? null : t_str.Substring(t_str.LastIndexOf('#') + 1);
							filelist = new List<string>();
						}
					} else {			// #ではじまらないものはファイルリスト列として認める
						filelist.Add(t_str);
					}
					if (t_str.Contains("#endOfData#")) break;
					// This check shares count with the per-folder check above, so both advance the
					// same progress thresholds.
					if (i >= listsize * count / 9) {
						myForm.Invoke(myForm.progDelegate, 1);
						count++;
					}
				}
				// savetype records whether the list was plain (0) or gzip (1).
				this.dirlist = myForm.treeView1.GetSubdirList(this.data_dir);
				Form1.savetype = compress;
				myForm.SetFileComboItems(0, this.data_dir);
			} else if (this.searchtype > 1) {
					// kind 2&4: キーワード検索、4: パス（さかのぼり・進む）
					// kind 3: パス（直接入力・空白・移動先末尾に "\" ドリブン・ファイルドリブン）
					// kind 5: パス（デスクトップ、マイコンピュータ、マイドキュメント）

				string[] items = myForm.sortedFileList.GetKeys(0);
				if (this.searchtype == 2 || this.searchtype == 4) {
					// Right after a full index, every folder of the root already counts as a hit,
					// so the whole slot-0 map is reused as the result; map0 takes it too, since
					// FollowThread stores map0 back into slot 0.
					if (this_dir.Equals(this.data_dir) && this.allfiles) {	// 全ファイル検索を掛けた直後にパス移動以外の処理をした場合
						// Right after a full index, every folder of the root already counts as a
						// hit, so the whole slot-0 map is reused and map0 takes it too, since
						// FollowThread stores map0 back into slot 0.
						this.map0 = this.map1 = myForm.sortedFileList.Get(0);
						this.hitfiles = myForm.listView1.GetTotalFileSize(0);
						this.total_files = this.hitfiles;
						this.hitdirs = this.map1.Count;
						return;
					}
				} else if (this.searchtype == 5) {						// デスクトップ、マイドキュメントの場合はルートアイテムはデスクトップ
					// The search root becomes the first slot-0 key.
					Form1.searchDir = items[0];
					this_dir = Form1.searchDir;
					if (this.allfiles) {
						this.map1 = myForm.sortedFileList.Get(0);
						this.hitfiles = myForm.listView1.GetTotalFileSize(0);
						this.total_files = this.hitfiles;
						this.hitdirs = this.map1.Count;
						return;
					}
				}
				this.map0 = myForm.sortedFileList.Get(0);									// 全ファイルデータからfilelistを取り出す
				List<string>[] filelists = myForm.sortedFileList.GetValues(0);

				int start = this.map0.IndexOfKey(this_dir);
				string dir_sep = myForm.GetFolderWithSep(this_dir);
				for (int i = start; i < items.Length; i++) {								// foldersから各pathを取り出して、
					// The scan stops at the first key that neither equals this_dir nor contains
					// it.
					if (!items[i].Equals(this_dir) && !items[i].Contains(this_dir)) break;	// フォルダ名と合致せず、かつサブディレクトリでないものはブレークする
					// Requiring the separator form keeps "C:\ab" from being treated as a child of
					// "C:\a".
					if (items[i].Equals(this_dir) || items[i].Contains(dir_sep)) {		// くっつきは引っかからない様にする
						// Status text appears only for keys with no backslash after this_dir; with
						// this_dir "C:\a\", "C:\a\b" is shown and "C:\a\b\c" is not.
						if (!items[i].Equals(this_dir) && !items[i].Substring(this_dir.Length).Contains("\\")) {
							dispStr = (Form1.org_lang == 1) ? string.Format("Now serveying {0}...", items[i]) : string.Format("{0}\tを検索中...", items[i]);
							myForm.Invoke(myForm.demoDelegate2, 1, dispStr);
						}
						filelist = filelists[i];
						// filemode 0 counts every folder as a hit; filemode 1 copies each folder
						// into map1 when all files are selected and otherwise filters it through
						// GetHitCount.
						if (Form1.filemode == 0) {
							this.hitfiles += filelist.Count;
							this.total_files = this.hitfiles;
							this.hitdirs++;
						} else {
							if (this.allfiles) {
								this.map1.Add(items[i], filelist);
								this.hitfiles += filelist.Count;
								this.total_files = this.hitfiles;
								this.hitdirs++;
							} else {
								GetHitCount(items[i], filelist);
							}
						}
						
						// The threshold compares the absolute index i with a size counted from
						// start.
						if (i >= (items.Length - start) * count / 10) {
							myForm.Invoke(myForm.progDelegate, 1);
							count++;
						}
					}
				}
				// dirlist is filled only when something hit, so FollowThread adds tree entries
				// only then.
				if (this.hitfiles > 0 || this.hitdirs > 0) {
					this.dirlist = myForm.treeView1.GetSubdirList(Form1.searchDir);
				}
			}
		}

		/// <summary>
		/// Matches one folder, using the Ordinary methods when searchexpress is 0 and the Regular
		/// methods otherwise; the folder test uses the tree node title for str.
		/// </summary>
		public void GetHitCount(string str, List<string> filelist) {
			Form1 myForm = (Form1)this.myForm;
			int temp_int1, temp_int2;					// temp_int1は検索に該当したファイル数、temp_int2は検索に該当した数を含むファイルの総数
			temp_int1 = temp_int2 = 0;
			List<string> names = new List<string>();
			if (Form1.searchtarget == 0 || Form1.searchtarget == 1) {	// file：検索対象フォルダ内のファイル、both：both files and folders
				if (filelist.Count > 0) {
					names = (Form1.searchexpress == 0) ? myForm.OrdinaryHitList(filelist) : myForm.RegularHitList(filelist);
					if (names.Count > 0) {
						// Matching file names go into map1, counting toward both hitfiles and
						// total_files.
						this.map1.Add(str, names);
						temp_int1 = names.Count;
						temp_int2 = temp_int1;
					}
				}
			}
			if (Form1.searchtarget == 1 || Form1.searchtarget == 2) {	// dir：検索対象フォルダ内のフォルダ、both：both files and folders
				bool b = (Form1.searchexpress == 0) ? myForm.IsOrdinaryHit(myForm.treeView1.GetNodeTitle(str))
													: myForm.IsRegularHit(myForm.treeView1.GetNodeTitle(str));
				if (b) {
					this.hitdirs++;
					// The folder may already be in map1 from the file match, and Add would throw
					// on a repeated key, so that entry is removed first.
					if (map1.ContainsKey(str)) {			// すでにmap1が当該フォルダを含んでいればいったん消去
						map1.Remove(str);
					}
					this.map1.Add(str, filelist);
					// A folder hit stores and counts the whole folder. With 10 files of which 3
					// match by name, hitfiles grows by 3, total_files by 10 and hitdirs by 1, and
					// map1 holds all 10 names.
					temp_int2 = filelist.Count;
				}
			}
			this.hitfiles += temp_int1;
			this.total_files += temp_int2;
		}
	}
}
