/*
 * Runs the namazu.exe full-text search engine against the index folder in Form1.targetDir and
 * turns its output into hit lists and keyword tables on the form. DoNmzSearch does the main
 * search. Depending on Form1.nmzSearchMode, it then runs a derivatives search over words from the
 * index word list NMZ.w, or a relatives search that pairs the query with each keyword of table 0.
 * ExtractTerm surveys NMZ.w on its own. Every count comes from DoNmzExec with -c and is read back
 * from Form1.cmd_output. The search methods fill the shared m_map and hitnum, then a matching
 * Follow method hands them to listView2 and reports to the user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Threading;

namespace CatchFileII {
    // Full-text search class using namazu
    public class NmzSearch {
        /// <summary>
        /// Stored as Form but cast to Form1 by every method, so the constructor must receive a
        /// Form1.
        /// </summary>
        private  Form myForm;
        /// <summary>
        /// Number of rows counted by the last search: derivatives or surveyed keywords kept, or
        /// relatives with at least one hit. The value -1 marks an aborted search or a missing
        /// NMZ.w, which makes the Follow methods skip listing results.
        /// </summary>
        private  int hitnum;
        /// <summary>
        /// Trimmed query set by DoNmzSearch; DerivativesSearch, RelativesSearch and their Follow
        /// methods read it, so it only holds the current query after DoNmzSearch has run.
        /// </summary>
        private string querytext;
        /// <summary>
        /// Each row is [term, namazu -c output lines..., "0"], so index 0 is the term and index 1
        /// the hit count; a new map is made by each search, and the key gives the row's place in
        /// the table.
        /// </summary>
        private SortedList<int, List<string>> m_map;    // Hits data

        // constructor
        public NmzSearch(Form form) {
            myForm = form;
        }

        // Thread to invoke full-text search
        // [Argument] query = search term
        public void DoNmzSearch(Object query) {
            Form1 f1 = (Form1)myForm;

            // Clears the form's lists (each with argument 1) before a new search, so old hits are
            // not mixed with the new ones.
            f1.treeView1.ClearExpandList(1);
            f1.sortedFileList.Clear(1);
            f1.listView1.ClearListMap();
            f1.listView1.ClearCurrentItems();
            f1.Invoke(f1.demoDelegate2, new object[] { 1, "'Namazu Full-text Search' thread started. Wait a while..." });
            f1.Invoke(f1.progDelegate, new object[] { 1 });

            // option string
            string option = (Form1.resultstyle == 0) ? "-a" : "-s";
            // Trimmed once here and kept in querytext because the follow-up searches and their
            // messages reuse it.
            querytext = query.ToString().Trim();

            try {
                // Do 'namazu.exe' ( Full-text search program )
                f1.ClearCmdOutput();
                // With -a or -s the output lines are collected for showHitListDelegate, which
                // displays them once the process has finished.
                DoNmzExec(option, querytext);

                // set filemode
                Form1.filemode = 1;

                // do more...
                f1.Invoke(f1.progDelegate, new object[] { 2 });
                f1.Invoke(f1.showHitListDelegate);
                f1.ClearCmdOutput();
                f1.Invoke(f1.demoDelegate2, new object[] { 1, "'Namazu Full-Text Search' thread completed." });

                // Mode 1 lists index words containing the query, mode 2 correlates the query with
                // the keywords in table 0, and any other mode ends after the plain search.
                if(Form1.nmzSearchMode == 1) {
                    f1.Invoke(f1.demoDelegate2, new object[] { 1, "'Derivatives Search' started. Wait a while..." });
                    DerivativesSearch();
                    FollowDerivativesThread();
                } else if(Form1.nmzSearchMode == 2) {
                    // 'Get Keywords' is not executed.
                    if(f1.listView2.Items.Count <= 1 && f1.listView2.Items[0].Text == String.Empty) {
                        // A table holding at most one item whose first text is empty counts as
                        // having no keywords, so the relatives search is not started and the
                        // controls are reset at once.
                        string message = (Form1.org_lang == 1) ?
                            string.Format("No keywords in '{0}' table to correlate to '{1}'.\nInput keywords either by 'Get Keywords' menu, 'Load Surveyed Keywords' menu, or entering keywords directly from keyboard.", f1.tabPage7.Text, querytext) :
                            string.Format("「{0}」リストに\"{1}\"との相関を調べるキーワードがありません。\n｢キーワード抽出」又は「キーワード読込」メニューでキーワードを読込むか、\nキーボードから直接キーワードを入力して下さい。", f1.tabPage7.Text, querytext);
                        MessageBox.Show(message, (Form1.org_lang == 1) ? "Error" : "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        f1.Invoke(f1.unenableKillDelegate);
                        f1.Invoke(f1.endNmzSearchDelegate);
                    } else {
                        f1.Invoke(f1.demoDelegate2, new object[] { 1, "'Relatives Search' started. Wait a while..." });
                        RelativesSearch();
                        FollowRelativesThread();
                    }
                } else {
                    f1.Invoke(f1.unenableKillDelegate);
                    f1.Invoke(f1.endNmzSearchDelegate);
                }
            } catch(ThreadAbortException) {
                // On abort the status and progress are reset first; hitnum is set to -1 so the
                // Follow method called below only re-enables the controls and shows no result
                // message.
                f1.Invoke(f1.demoDelegate2, new object[] { 1, "'Nmz Full-Text Search' thread aborted." });
                f1.Invoke(f1.progDelegate, new object[] { 2 });
                f1.Invoke(f1.unenableKillDelegate);
                f1.Invoke(f1.endNmzSearchDelegate);

                hitnum = -1;
                if(Form1.nmzSearchMode == 1) {
                    FollowDerivativesThread();
                    f1.Invoke(f1.demoDelegate2, new object[] { 1, "'Derivatives Search' aborted." });
                } else if(Form1.nmzSearchMode == 2) {
                    FollowRelativesThread();
                    f1.Invoke(f1.demoDelegate2, new object[] { 1, "'Relatives Search' aborted." });
                }
            }
        }

        // Perform namazu.exe
        // ( str : search option (-c)(-a)(-s), query : search query )
        public void DoNmzExec(string str, string query) {
            Form1 f1 = (Form1)myForm;
            // The query becomes one quoted argument with a trailing space, so spaces and operators
            // inside it reach namazu as a single query string.
            query = string.Format("\"{0}\" ", EscapeArgument(query));
            string sorttype = String.Empty;
            // 0 keeps namazu's default order, 1 and 2 add --late or --early, and any other value
            // leaves the sort option empty.
            switch(Form1.sorttype) {
                case 0: sorttype = ""; break;
                case 1: sorttype = "--late "; break;
                case 2: sorttype = "--early "; break;
            }

            // exec file
            string execfile = "namazu.exe";
            string fileoption = "--max=10000 ";
            // Example: str "-c", sorttype 1, query foo and target folder idx give the arguments
            // --max=10000 -c --late "foo" "idx".
            string option = fileoption + str + " " + sorttype + query + "\"" + EscapeArgument(Form1.targetDir) + "\"";
            // Count queries (-c) use redirect mode 2 and all others mode 1; MyProcess decides what
            // each mode does with the output.
            int redirectmode = (str.Equals("-c")) ? 2 : 1;

            // Do exec
            MyProcess mp = new MyProcess(f1);
            // Results come back through Form1.cmd_output, not a return value, so callers read that
            // list right after this call.
            mp.DoExecWithRedirect(execfile, option, redirectmode);
        }

        // Escapes a value for use inside a double-quoted command-line argument
        private static string EscapeArgument(string value) {
            // Null and empty are returned unchanged, which puts nothing between the caller's
            // quotes.
            if(string.IsNullOrEmpty(value)) return value;
            StringBuilder sb = new StringBuilder();
            // Backslashes are held back until the next character shows whether they precede a
            // quote.
            int backslashes = 0;
            foreach(char c in value) {
                if(c == '\\') {
                    backslashes++;
                    continue;
                }
                if(c == '"') {
                    // Backslashes before a quote are doubled and one more escapes the quote
                    // itself: a\"b becomes a\\\"b, which the Windows command-line parser reads
                    // back as a\"b.
                    sb.Append('\\', backslashes * 2 + 1);
                } else {
                    sb.Append('\\', backslashes);
                }
                sb.Append(c);
                backslashes = 0;
            }
            // Trailing backslashes are doubled because the caller appends a closing quote: C:\dir\
            // becomes C:\dir\\, so "C:\dir\\" is read as C:\dir\ and the quote still ends the
            // argument.
            sb.Append('\\', backslashes * 2);
            return sb.ToString();
        }

        //-----------------------------------------------
        // 【機能】派生語検索を行う
        //-----------------------------------------------
        private void DerivativesSearch() {
            // Works on a local copy so that stripping symbols does not change querytext, which the
            // messages still show.
            string query = querytext;

            Form1 f1 = (Form1)myForm;
            f1.Invoke(f1.demoDelegate2, new object[] { 1, String.Format("'Search process' for \"{0}\" derivatives started. Wait a while...", query) });

            // 入力語にある記号はことごとく除く
            if(query.Contains("*")) query = query.Replace("*", "");
            // The full-width asterisk is removed too; after stripping, the bare word is matched as
            // a substring of each index word.
            if(query.Contains("＊")) query = query.Replace("＊", "");
            if(query.Contains("{")) query = query.Replace("{", "");
            if(query.Contains("}")) query = query.Replace("}", "");

            // load raw index
            List<string> term = new List<string>();
            string folder = f1.GetFolderWithSep(Form1.targetDir);
            string filename = folder + "NMZ.w";
            // The error has already been shown by WordListExists; hitnum -1 makes
            // FollowDerivativesThread show nothing more.
            if(!WordListExists(filename)) {
                hitnum = -1;
                return;
            }
            // NMZ.w is read with code page 51932 (EUC-JP), one index word per line.
            StreamReader rawIndex = new StreamReader(filename, Encoding.GetEncoding(51932));
            try {
                string line;
                // Reading ends at an empty line or when an exception leaves the loop; such an
                // exception is swallowed after a status message and the words gathered so far are
                // still used.
                while((line = rawIndex.ReadLine()) != String.Empty) {
                    line = line.Trim();
                    // Only longer words containing the query are taken: for query "cat", "cats"
                    // and "catalog" qualify but "cat" itself does not.
                    if(line.Contains(query) && !line.Equals(query)) term.Add(line);
                }
            } catch(Exception) {
                f1.Invoke(f1.demoDelegate2, new object[] { 1, "Now processing..." });
            } finally {
                rawIndex.Close();
            }

            int i, count = 0, step = 0;
            hitnum = 0;
            m_map = new SortedList<int, List<string>>();

            List<string> results = new List<string>();
            f1.ClearCmdOutput();
            for(i = 0; i < term.Count; i++) {    // term : hitした語(派生語)
                string line = term[i];
                line = line.Trim();
                if(line == String.Empty) continue;
                // Each candidate is counted separately with -c, so namazu runs once per word.
                DoNmzExec("-c", line);
                results = Form1.cmd_output;

                // namazu -c prints only the number of hits, so the first output line is parsed as
                // the count; a non-numeric first line makes int.Parse throw a FormatException.
                int hitresult = int.Parse(results[0]);
                results.Insert(0, line);      // 検索語を'リスト'に入れる
                results.Add("0");             // hits数が'0'をリストに入れる
                // Words with zero hits are dropped and kept words take consecutive keys 0, 1, 2
                // and so on, so hitnum ends equal to the number of rows.
                if(hitresult > 0) {
                    m_map.Add(hitnum, results);
                    hitnum++;
                }
            }
            f1.Invoke(f1.progDelegate, new object[] { 2 });

            ++count;
            if(count >= term.Count * step / 9) {
                f1.Invoke(f1.progDelegate, new object[] { 1 });
                ++step;
            }

            f1.Invoke(f1.progDelegate, new object[] { 2 });
            f1.Invoke(f1.demoDelegate2, new object[] { 1, String.Format("'Search process' for \"{0}\" derivatives completed.", query) });
        }

        private void FollowDerivativesThread() {
            Form1 f1 = (Form1)myForm;

            // Controls are reset whatever the outcome; with hitnum -1 neither message below is
            // shown.
            f1.Invoke(f1.unenableKillDelegate);
            f1.Invoke(f1.endNmzSearchDelegate);
            // Rows go to keyword table 0, replacing its map, source name and source number before
            // setKwdListDelegate redraws the table through the list's Invoke.
            if(hitnum > 0) {
                f1.listView2.ClearKwdListMap(0);
                f1.listView2.SetKwdListMap(0, m_map);
                f1.listView2.ClearKwdSrcName(0);
                f1.listView2.ClearKwdSrcNum(0);
                f1.listView2.Invoke(f1.listView2.setKwdListDelegate, new object[] { 0 });
                List<string> data = new List<string>();
                data.Add("0");
                f1.listView2.SetKwdSrcNum(0, data);
                f1.Invoke(f1.endDerivativesDelegate);

                string message = (Form1.org_lang == 1) ?
                    string.Format("{0} Derivatives of '{1}' were listed in {2} table.", hitnum, querytext, f1.tabPage7.Text) :
                    string.Format("{0} 件の\"{1}\"の派生語を「{2}」リストに表示しました。", hitnum, querytext, f1.tabPage7.Text);
                MessageBox.Show(message, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } else if(hitnum == 0) {
                // Zero derivatives gives a warning instead of a listing, and table 0 keeps its
                // previous contents.
                string message = (Form1.org_lang == 1) ?
                    string.Format("No derivatives of '{0}'.", querytext) :
                    string.Format("\"{0}\"の派生語はありません。", querytext);
                MessageBox.Show(message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        //-----------------------------------------------
        // 【機能】関連語検索を行う
        //【対象】querytext : 関連語を求めたいキーワードを含む文字列(ORでつなぐことによって複数指定が可能)
        //-----------------------------------------------
        void RelativesSearch() {
            Form1 f1 = (Form1)myForm;
            f1.Invoke(f1.demoDelegate2, new object[] { 1, String.Format("'Search process' for \"{0}\" relatives started. Wait a while...", querytext) });

            // 現在の入力語をスペースで区切って要素に格納していく
            string[] str_array = querytext.Split(' ');
            // The query is split on single spaces, so operator words such as OR become entries as
            // well; these entries only serve to skip keywords equal to a query word.
            for(int i = 0; i < str_array.Length; i++) {
                str_array[i] = str_array[i].Trim();
            }

            m_map = new SortedList<int, List<string>>();

            // Get keyword table
            SortedList<int, List<string>> keywordtable = f1.listView2.GetKwdListMap(0);
            // Copies table 0's rows into an array in key order; the first element of each row is
            // the keyword.
            List<string>[] value_array = new List<string>[keywordtable.Count];
            keywordtable.Values.CopyTo(value_array, 0);

            f1.ClearCmdOutput();
            hitnum = 0;
            int count = 0;
            int step = 0;
            for(int i = 0; i < value_array.Length; i++) {   // 各ロットごと
                // Empty rows are skipped without a search and get no key in m_map.
                if(value_array[i].Count == 0) continue;
                bool Flag = false;
                string value = value_array[i][0];
                // Empty keywords and keywords equal to any query word, ignoring case, are skipped,
                // so the query is not correlated with itself.
                if(value == String.Empty) Flag = true;
                for(int j = 0; j < str_array.Length; j++) {
                    if(value.ToLower().Equals(str_array[j].ToLower())) {
                        Flag = true;
                        break;
                    }
                }
                if(!Flag) {
                    // 検索語
                    string line = String.Format("( {0} ) {1}", querytext, value);
                    // Example: querytext "apple OR pear" and keyword "tree" give "( apple OR pear
                    // ) tree"; namazu joins the two parts with its default AND, so the count is of
                    // documents matching both.
                    DoNmzExec("-c", line);
                    // Every searched keyword gets a row even with zero hits, keyed by count, so
                    // the table shows each keyword's count while hitnum counts only those with
                    // hits.
                    m_map.Add(count, Form1.cmd_output);    // 検索結果
                    // The Count check keeps an empty output from being parsed.
                    if((m_map.Values[count].Count > 0) && int.Parse(m_map.Values[count][0]) > 0) {
                        hitnum++;
                    }
                    m_map.Values[count].Insert(0, value);    // 検索語を挿入
                    m_map.Values[count].Add("0");    // デフォルトで'省く'フラグは0
                    count++;
                }
                // Progress is signalled roughly every tenth of the table: with 50 keywords at
                // counts 0, 5, 10 and so on, since step rises after each signal.
                if(count >= value_array.Length * step / 10) {
                    f1.Invoke(f1.progDelegate, new object[] { 1 });
                    ++step;
                }
            }
            f1.Invoke(f1.progDelegate, new object[] { 2 });
            f1.Invoke(f1.demoDelegate2, new object[] { 1, String.Format("'Search process' for \"{0}\" relatives completed.", querytext) });
        }

        private void FollowRelativesThread() {
            Form1 f1 = (Form1)myForm;

            f1.Invoke(f1.unenableKillDelegate);
            f1.Invoke(f1.endNmzSearchDelegate);
            // After an abort hitnum is -1 and table 1 is left as it was.
            if(hitnum < 0) return;  // 現在強制終了(abort)しているとき...

            // 関連語検索で最初に引いた入力語をリストの先頭に加える
            List<string> query = new List<string>();
            query.Add(querytext);
            query.Add("-1");
            query.Add("0");
            // Key -1 sorts before all search rows, whose keys start at 0, so the query itself
            // heads table 1; "-1" sits where a hit count normally is.
            m_map.Add(-1, query);
            f1.listView2.ClearKwdListMap(1);
            f1.listView2.SetKwdListMap(1, m_map);
            f1.listView2.ClearKwdSrcName(1);
            f1.listView2.ClearKwdSrcNum(1);
            // Filled like the derivatives listing but into table 1, so table 0 keeps the keywords
            // the rows came from.
            f1.listView2.Invoke(f1.listView2.setKwdListDelegate, new object[] { 1 });
            List<string> data = new List<string>();
            data.Insert(0, "0");
            f1.listView2.SetKwdSrcNum(1, data);
            f1.Invoke(f1.endRelativesDelegate);

            string message = (Form1.org_lang == 1) ?
                string.Format("Correlations between '{0}' and keywords in '{1}' table\nwere listed in '{2}' table.", querytext, f1.tabPage7.Text, f1.tabPage8.Text) :
                string.Format("\"{0}\" と「{1}」リスト中のキーワードの相関を\n「{2}」リストに表示しました。", querytext, f1.tabPage7.Text, f1.tabPage8.Text);
            // Zero hits still lists the zero-count rows but adds a no-correlation note to the
            // message.
            if(hitnum > 0) {
                MessageBox.Show(message, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } else if(hitnum == 0) {        // 一つもなかったら...
                string message2 = (Form1.org_lang == 1) ?
                    "\nNo correlation exists." :
                    "\nキーワードの相関はありません。";
                MessageBox.Show(message + "\n" + message2, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        // Tells the user when the index has no NMZ.w, the word list that both readers of the index need
        private static bool WordListExists(string filename) {
            // Shows the error itself, so callers only need to stop on false.
            if(File.Exists(filename)) return true;
            string message = (Form1.org_lang == 1) ?
                "No keywords file (NMZ.w) exists" :
                "キーワードファイル(NMZ.w)が見当たりません。";
            MessageBox.Show(message, (Form1.org_lang == 1) ? "Error" : "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        //-----------------------------------------------
        // 【機能】Sortedlistオブジェクトを利用したキーワード抽出改良版
        //-----------------------------------------------
        public void ExtractTerm(Object minresult) {
            Form1 f1 = (Form1)myForm;

            // check whether 'NMZ.w' exists or not
            string folder = f1.GetFolderWithSep(Form1.targetDir);
            string filename = folder + "NMZ.w";
            // Without NMZ.w the controls are reset immediately, before any status or progress is
            // shown.
            if(!WordListExists(filename)) {
                f1.Invoke(f1.unenableKillDelegate);
                f1.Invoke(f1.endNmzSearchDelegate);
                return;
            }

            f1.Invoke(f1.demoDelegate2, new object[] { 1, String.Format("'Survey keywords' in {0} started. Wait a while...", Form1.targetDir) });
            f1.Invoke(f1.progDelegate, new object[] { 1 });

            try {
                // load raw masterdata file
                List<string> term = new List<string>();
                // Read as in DerivativesSearch: EUC-JP, ending at an empty line or a swallowed
                // exception.
                StreamReader rawIndex = new StreamReader(filename, Encoding.GetEncoding(51932));
                try {
                    string line;
                    while((line = rawIndex.ReadLine()) != String.Empty) {
                        line = line.Trim();
                        if(line == String.Empty) continue;
                        // Words containing any of the listed punctuation marks, brackets or
                        // symbols are skipped.
                        if((line != null) &&
                            !(line.Contains("{")) && !(line.Contains("|")) && !(line.Contains("}")) && !(line.Contains("、")) && !(line.Contains("。")) &&
                            !(line.Contains("＞")) && !(line.Contains("＜")) && !(line.Contains("・")) && !(line.Contains("…")) && !(line.Contains("〔")) &&
                            !(line.Contains("〕")) && !(line.Contains("［")) && !(line.Contains("］")) && !(line.Contains("《")) && !(line.Contains("》")) &&
                            !(line.Contains("「")) && !(line.Contains("」")) && !(line.Contains("【")) && !(line.Contains("】")) && !(line.Contains("『")) &&
                            !(line.Contains("』")) && !(line.Contains("?}")) && !(line.Contains("?~")) && !(line.Contains("≠")) && !(line.Contains("▲")) &&
                            !(line.Contains("▼")) && !(line.Contains("Δ")) && !(line.Contains("▽")) && !(line.Contains("○")) && !(line.Contains("●")) &&
                            !(line.Contains("◆")) && !(line.Contains("◇")) && !(line.Contains("■")) && !(line.Contains("□")) && !(line.Contains("※")) &&
                            !(line.Contains("≡")) && !(line.Contains("℃")) && !(line.Contains("〒")) && !(line.Contains("→")) && !(line.Contains("⇒")) &&
                            !(line.Contains("⇔")) && !(line.Contains("Å")) && !(line.Contains("≦")) && !(line.Contains("≧")) && !(line.Contains("@")) &&
                            !(line.Contains("＠")) && !(line.Contains("～"))
                            ) {
                            byte[] bytes = Encoding.GetEncoding(51932).GetBytes(line);
                            if(bytes.Length >= 1) {
                                byte b0 = bytes[0];     // 最初の文字
                                // The first EUC-JP byte drops words starting with an ASCII space,
                                // digit or symbol: 32–64 covers space, digits, punctuation and @,
                                // while 91–96 and 123–126 cover the other ASCII symbols. "Apple"
                                // (65) and multibyte words (lead byte above 127) are kept, but
                                // "3D" (51) is not.
                                if(!((b0 >= 32 && b0 <= 64) || (b0 >= 91 && b0 <= 96) || (b0 >= 123 && b0 <= 126))) {   // 記号は省く
                                    term.Add(line);
                                }
                            }
                        }
                    }
                } catch(Exception) {
                    f1.Invoke(f1.demoDelegate2, new object[] { 1, "Now processing..." });
                } finally {
                    rawIndex.Close();
                }

                f1.ClearCmdOutput();

                m_map = new SortedList<int, List<string>>();
                int count = 0;
                int step = 0;
                hitnum = 0;
                for(int i = 0; i < term.Count; i++) {
                    string line = term[i];

                    DoNmzExec("-c", line);
                    List<string> results = Form1.cmd_output;

                    // As in DerivativesSearch, the first line of the -c output is the hit count.
                    int hitresult = int.Parse(results[0]);
                    results.Insert(0, line);      // 検索語を'リスト'に入れる
                    results.Add("0");             // hits数が'0'をリストに入れる
                    // minresult must be a boxed int. A word is kept when its count reaches it:
                    // with minresult 3, a word with 2 hits is dropped and one with 3 is kept.
                    if(hitresult >= (int)minresult) {
                        m_map.Add(hitnum, results);
                        hitnum++;
                    }

                    ++count;
                    // Progress is signalled about every ninth of the words: with 90 words at
                    // counts 0, 10, 20 and so on.
                    if(count >= term.Count * step / 9) {
                        f1.Invoke(f1.progDelegate, new object[] { 1 });
                        ++step;
                    }
                }
                f1.Invoke(f1.progDelegate, new object[] { 2 });
                FollowExtractTermThread();
            } catch(ThreadAbortException) {
                f1.Invoke(f1.demoDelegate2, new object[] { 1, "'Survey keywords' thread aborted." });
                f1.Invoke(f1.progDelegate, new object[] { 2 });
                // hitnum and m_map keep whatever was stored before the abort, so rows already
                // gathered are still listed and offered for export; an abort before they were
                // reset leaves the previous search's values.
                FollowExtractTermThread();
            }
        }

        private void FollowExtractTermThread() {
            Form1 f1 = (Form1)myForm;

            f1.Invoke(f1.unenableKillDelegate);
            f1.Invoke(f1.endNmzSearchDelegate);
            // Listed words fill keyword table 0 the same way as the derivatives listing, then the
            // user is asked whether to export them.
            if(hitnum > 0) {
                f1.listView2.ClearKwdListMap(0);
                f1.listView2.SetKwdListMap(0, m_map);
                f1.listView2.ClearKwdSrcName(0);
                f1.listView2.ClearKwdSrcNum(0);
                f1.listView2.Invoke(f1.listView2.setKwdListDelegate, new object[] { 0 });
                List<string> data = new List<string>();
                data.Add("0");
                f1.listView2.SetKwdSrcNum(0, data);
                f1.Invoke(f1.endExtractDelegate);

                // Message
                string caption = (Form1.org_lang != 1) ? "抽出キーワードの保存" : "Export Surveyed Keywords";
                // The language test is written as != 1 here but maps the same way as elsewhere:
                // org_lang 1 gives English.
                string message = (Form1.org_lang != 1) ?
                    string.Format("{0} 件のキーワードを「{1}」リストに抽出しました。\n\nリストを保存しますか？", hitnum, f1.tabPage7.Text) :
                    string.Format("{0} Keywords were listed in '{1}' table.\n\nExport them?", hitnum, f1.tabPage7.Text);
                // Asks to save listed keywords
                DialogResult result = MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if(result == DialogResult.Yes) {
                    // Export of table 0 starts only on Yes.
                    f1.listView2.StartExportKwd(0);
                }
            } else if(Form1.cmd_output.Count > 0) {
                // The warning appears only while Form1.cmd_output still holds lines from the last
                // count, so a survey that ran no count ends without a message.
                string stat = (Form1.org_lang != 1) ? "抽出キーワードはありません。" : "No keywords found!";
                MessageBox.Show(stat, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Cleared last so the next search starts from an empty output list.
            f1.ClearCmdOutput();
        }
    }
}
