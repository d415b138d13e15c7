/*
 * Rescans a folder tree on a worker thread and brings the main window's folder-to-file index and
 * per-folder timestamp map up to date. ThreadProc pulls both maps from the form's sortedFileList
 * and runs the recursive DoIt scan from Form1.targetDir. It then calls FollowThread, both on
 * completion and on ThreadAbortException, which writes the maps back, reports the counts and
 * signals the end of the update. DoIt compares each folder with its stored list, counting new,
 * changed and deleted files, and drops vanished subfolders and their descendants. It recurses into
 * subfolders according to the update mode. The counters, reject flag and maps are instance state
 * shared by the three methods, and all UI work goes through Invoke on the form's delegates.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace CatchFileII
{
    /// <summary>
    /// Holds the working state of one update run. ThreadProc takes its mode as an object, matching
    /// a parameterized thread start.
    /// </summary>
    public class UpdateFileList
    {
        /// <summary>
        /// Main window; every method casts it to Form1 to reach its lists, controls and delegates.
        /// </summary>
        private Form myForm;

        int updatemode; // 0=index-updating, 1=file-renewing, 2=one-side synchronizing
        int updatedfiles; // the count of updated files
        int newfiles; // the count of new files
        int deletedfiles; // the count of deleted files
        int deleteddir; // the count of deleted directories
        int newdir; // the count of directories added
        bool reject; // if true, reject updating datamap

        /// <summary>
        /// Values are file names relative to the key folder, since DoIt strips the folder prefix
        /// from each full path.
        /// </summary>
        SortedList<string, List<string>> map0; // the map of directoryname(key)-and-filename(value)
        /// <summary>
        /// Holds ticks per folder path. DoIt stores the largest of the old stamp, the files' write
        /// times and the folder's last access time.
        /// </summary>
        SortedList<string, long> datemap; // the date map;
        /// <summary>
        /// Folders reached during this run, handed to the tree view and list view in FollowThread.
        /// </summary>
        List<string> dirlist0; // directory list

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="form">メインウインドウ</param>
        public UpdateFileList(Form form) { myForm = form; }

        /// <summary>
        /// Entry point of the worker thread. Progress text is shown only when mode &gt; 0.
        /// FollowThread runs whether DoIt finishes or is aborted, so results gathered so far are
        /// still committed.
        /// </summary>
        public void ThreadProc(Object mode)
        {
            Form1 myForm1 = (Form1)myForm;

            // 作業ファイルを作る （MainFormに更新要求があった場合）
            map0 = new SortedList<string, List<string>>();
            datemap = new SortedList<string, long>();
            dirlist0 = new List<string>();
            // The fresh instances above are replaced by the lists held in sortedFileList, so DoIt
            // edits those in place; only dirlist0 starts empty on each run.
            map0 = myForm1.sortedFileList.Get(0);
            datemap = myForm1.sortedFileList.GetDateList();
            // Unboxing requires a boxed int, otherwise an InvalidCastException is thrown outside
            // the try block.
            updatemode = (int)mode;

            // 変数を初期化
            updatedfiles = newfiles = deletedfiles = deleteddir = newdir = 0;
            reject = false;
            
            // 更新ファイルを調べる
            try
            {
                string tarDir = Form1.targetDir;

                // Search index file name (empty while no list file was ever saved or loaded)
                string config_file_name = (Form1.filecomboitems[1].Count > 0) ? Form1.filecomboitems[1][0] : string.Empty;

                // org_lang 1 selects English text and any other value selects Japanese, a rule
                // repeated throughout.
                string str = (Form1.org_lang == 1) ? (
                    string.Format("Loaded index file  : {0}\nDirectory to update: {1}\n\n", config_file_name, Form1.targetDir) +
                    string.Format("Now updating the index of {0}...\n", Form1.targetDir)) : (
                    string.Format("リストファイル：{0}\n更新フォルダ：{1}\n\n", config_file_name, Form1.targetDir) +
                    string.Format("{0} を更新中...\n", Form1.targetDir));

                // 説明表示を開く
                if (updatemode > 0) myForm1.Invoke(myForm1.demoDelegate1, 1, str);

                // インデクスを作る
                DoIt(tarDir);

                // 説明を一行、つけたす
                if (updatemode > 0) myForm1.Invoke(myForm1.demoDelegate2, 1, "'Update File Index' thread completed.");

                FollowThread();
            }
            catch (System.Threading.ThreadAbortException) // こっちに更新そして、スレッド中止
            {
                // 説明を一行、つけたす
                if (updatemode > 0)
                {
                    myForm1.Invoke(myForm1.demoDelegate2, 1, "'Update File Index' thread aborted.");
                    string str = (Form1.org_lang == 1) ? "Now processing...\n" : "処理中...";
                    myForm1.Invoke(myForm1.demoDelegate1, 2, str);
                }

                // An abort can stop DoIt between folders, so the maps may mix rescanned and old
                // entries; FollowThread commits them as they are.
                FollowThread();
            }
        }

        private void FollowThread() // 中止にも完了にも続く
        {
            Form1 myForm1 = (Form1)myForm;

            // This single empty list instance becomes the value for every folder added in the loop
            // below.
            List<string> sublist = new List<string>();
            List<string> sublist2 = new List<string>();
            // 変更点は、マップ０に反映、表示は、リストビューへ・・・
            sublist2 = myForm1.treeView1.AddSubdirList(0, Form1.targetDir, dirlist0, map0);
            for (int i = 0; i < sublist2.Count; i++)
            {
                if (!map0.ContainsKey(sublist2[i]))
                {
                    map0.Add(sublist2[i], sublist);
                    newdir++;
                }
            }
            // テンポラリーを移し変える
            myForm1.sortedFileList.Set(0, map0);
            myForm1.sortedFileList.SetDateList(datemap);

            // x comes from this run's counters and y from the list view's own update; filemode 0
            // reports x, any other mode reports y.
            int x = updatedfiles + newfiles + deletedfiles;
            int y = myForm1.listView1.UpdateFileListMap1(true, Form1.targetDir, dirlist0);
            int upfiles = (Form1.filemode == 0) ? x : y;

            // The summary is written only in modes 1 and 2; mode 0 updates silently.
            if (updatemode != 0)
            {
                string str;
                if (upfiles == 0)
                {
                    str = (Form1.org_lang == 1) ? ("No updated file exists.\n") : ("追加・修正ファイルはありません。\n");
                    // With no file changes, folder additions and deletions are still appended to
                    // the message.
                    if (newdir > 0) str += (Form1.org_lang == 1) ?
                        string.Format("{0} subfolder(s) added", newdir) :
                        string.Format("{0} 個の新規フォルダが見つかりました。", newdir);
                    if (deleteddir > 0) str += (Form1.org_lang == 1) ?
                        string.Format("{0} subfolder(s) deleted", deleteddir) :
                        string.Format("{0} 個のフォルダが削除されました。", deleteddir);
                }
                else
                {
                    str = (Form1.org_lang == 1) ?
                        string.Format("{0} updated files are added to the list of {1};\n\n\tnew file    : {2}\n\tdeleted file: {3}\n\tupdated file: {4}\n\n"
                        + "You can save the file index by 'Search → Save File Index' menu or popup menu on the file tree view.\n",
                        upfiles, Form1.targetDir, newfiles, deletedfiles, updatedfiles) :
                        string.Format("{0} 個のファイル情報が {1} " + "のリストに追加・修正されました。\n\n\t新ファイルの数: {2}\n\t削除ファイル数: {3}\n\t更新ファイル数: {4}\n\n"
                        + "ファイルリストは、「検索 → ファイルリスト保存」メニュー、又はマウスの右クリックで現れるポップアップメニューで保存出来ます。\n",
                        upfiles, Form1.targetDir, newfiles, deletedfiles, updatedfiles);
                }
                // テキストボックスに説明を打込む
                myForm1.Invoke(myForm1.demoDelegate1, 2, str);
            }

            // プログレスバーを０にする
            myForm1.Invoke(myForm1.progDelegate, 2);

            if (upfiles == 0)
            {
                // The end-update delegate's flag is true only when folders were added or deleted,
                // since no file changed here.
                if (reject == false)
                {
                    if (newdir > 0 || deleteddir > 0)
                        myForm1.Invoke(myForm1.endUpdateDelegate, true, updatemode); // by action
                    else
                        myForm1.Invoke(myForm1.endUpdateDelegate, false, updatemode); // by action
                }
                else
                {
                    // When a scan error set reject, modes 1 and 2 disable the kill control, show
                    // tab 1 and return without calling the end-update delegate; mode 0 does
                    // nothing further.
                    if (updatemode != 0)
                    {
                        myForm1.Invoke(myForm1.unenableKillDelegate);
                        // タブ１（ファイルリスト）を表示
                        myForm1.Invoke(myForm1.selectTabDelegate, 1);
                        return;
                    }
                }
            }
            else
            {
                // x is reused for the list view's total size for the current filemode, stored in
                // totalfiles before signalling the end of the update.
                x = myForm1.listView1.GetTotalFileSize(Form1.filemode);

                // 呼びたす (2回目以降の画像、テキストのみ)
                Form1.totalfiles[Form1.filemode] = x;
                myForm1.Invoke(myForm1.endUpdateDelegate, true, updatemode); // by action
            }

        }

        /// <summary>
        /// Doではファイルリストを作らず、再帰呼出しは同じ
        /// </summary>
        /// <param name="this_dir"></param>
        private void DoIt(string this_dir)
        {
            // Updates map0 and datemap for one folder, removes index entries of vanished
            // subfolders, then recurses unless the mode forbids it.
            Form1 myForm1 = (Form1)myForm;

            int psnt = 0;
            int psnt_flag = 1;
            // Snapshot of map0's values in key order, so list0[map0.IndexOfKey(dir)] gives dir's
            // file list while map0 is unchanged.
            List<string>[] list0 = new List<string>[map0.Count];

            // 作る---ファイルマップ
            map0.Values.CopyTo(list0, 0);

            // A vanished folder has all its stored files counted as deleted, and its entries are
            // dropped from both maps.
            if (Directory.Exists(this_dir) == false) // ディレクトリがなくなっていたら
            {
                // テンポラリから削除する
                if (map0.ContainsKey(this_dir))
                {
                    deletedfiles += list0[map0.IndexOfKey(this_dir)].Count;
                    map0.Remove(this_dir);
                }
                if (datemap.ContainsKey(this_dir))
                {
                    datemap.Remove(this_dir);
                }

                return;
            }

            // Stays empty for a folder not yet in the index, so every file found there counts as
            // new.
            List<string> prev_list = new List<string>();
            if (map0.ContainsKey(this_dir))
            {
                prev_list = list0[map0.IndexOfKey(this_dir)];
            }

            // 最終ファイル時刻を

            long lastTime = 0;
            long preModTicks;
            long modTicks = lastTime;
            // preModTicks is the folder's stored stamp, or 0 if it has none; files newer than it
            // count as updated.
            preModTicks = lastTime;

            System.DateTime nowDate = System.DateTime.Now;
            long longNow = nowDate.Ticks;

            long[] longs = new long[datemap.Count];
            datemap.Values.CopyTo(longs, 0);

            if (datemap.ContainsKey(this_dir))
            {
                preModTicks = longs[datemap.IndexOfKey(this_dir)];
                // A stored stamp later than now is reset to 0, which makes every already-listed
                // file with a positive write time count as updated.
                preModTicks = (preModTicks < longNow) ? preModTicks : 0; // ミスは場合によって強制的に0 にリセット
                lastTime = preModTicks;
            }

            string str;
            string strfolder = myForm1.GetFolderWithSep(this_dir);
            List<string> sublist = new List<string>();

            // Keeps previously listed names whose files still exist, dropping duplicates, and
            // counts the rest as deleted.
            for (int i = 0; i < prev_list.Count; i++)
            {
                str = prev_list[i];
                if (File.Exists(strfolder + str))
                {
                    if (sublist.Contains(str) == false)
                        sublist.Add(str);
                }
                else
                {
                    deletedfiles++; // ファイルが削除された
                }
            }

            bool multi2; // マルチバイト文字チェック計算変数（２番目）
            DateTime dateTimeWrite;
            List<string> dirlist = new List<string>();// サブディレクトリ
            List<string> chkdir = new List<string>();// 再帰呼出しから外すフォルダ

            // ファイルを取る
            try
            {
                string[] filelist = Directory.GetFiles(this_dir);
                for (int i = 0; i < filelist.Length; i++)
                {
                    // If a file vanishes before this check, modTicks keeps the previous
                    // iteration's value (0 for the first file).
                    if (System.IO.File.Exists(filelist[i]))
                    {
                        dateTimeWrite = File.GetLastWriteTime(filelist[i]);
                        modTicks = dateTimeWrite.Ticks;
                    }

                    // ２番目のマルチバイト文字チェック
                    multi2 = sublist.Contains(filelist[i].Substring(strfolder.Length));

                    // リストにファイル追加
                    if (multi2 == false)
                    {
                        // The name is stored relative to the folder: with strfolder "C:\a\",
                        // "C:\a\x.txt" is stored as "x.txt".
                        sublist.Add(filelist[i].Substring(strfolder.Length));
                        newfiles++;
                    }
                    else if (modTicks > preModTicks) // ファイルの修正
                    {
                        // A known file counts as updated only when its write time is later than
                        // the folder's stored stamp.
                        updatedfiles++;
                    }

                    // lastTime tracks the newest write time seen, starting from the stored stamp.
                    lastTime = (lastTime < modTicks) ? modTicks : lastTime;
                }

                // ディレクトリを取る
                string[] subdir = Directory.GetDirectories(this_dir);
                for (int i = 0; i < subdir.Length; i++)
                {
                    if (System.IO.Directory.Exists(subdir[i]))
                    {
                        // In mode 2, subfolders already present in the tree view go into chkdir
                        // and are not rescanned.
                        if (updatemode == 2)  // 一方のみ同期
                        {
                            TreeNode tnode = myForm1.treeView1.GetItemId(subdir[i]);
                            if (tnode != null)
                            {
                                chkdir.Add(subdir[i]);
                            }
                        }

                        // ファイルリスト同期機能を文章ファイル＋テキストモードのみに用いる
                        if (Form1.dataDir.Equals(this_dir) && Form1.filemode == 1)
                        {
                            // Subfolders of dataDir already in list 1 are also skipped when
                            // filemode is 1.
                            if (myForm1.sortedFileList.Get(1).ContainsKey(subdir[i]))
                                chkdir.Add(subdir[i]);
                        }
                        dirlist.Add(subdir[i]);
                    }
                }

            }
            catch (Exception exc)
            {
                // On an enumeration error, the folder's maps are left unchanged and none of its
                // subfolders are visited. FollowThread sees reject and skips the normal end-update
                // call.
                myForm1.Invoke(myForm1.demoDelegate2, 1, exc.Message);
                myForm1.Invoke(myForm1.progDelegate, 2);
                reject = true;
                return;
            }

            string str_tmp = "";
            List<string> del_list = new List<string>();
            string tmpstr;

            // 作る ディレクトリリスト
            dateTimeWrite = Directory.GetLastAccessTime(this_dir);
            modTicks = dateTimeWrite.Ticks;
            // An access time later than now is reset to 0, so it cannot raise the stamp.
            modTicks = (modTicks < longNow) ? modTicks : 0;
            if (lastTime < modTicks)
                lastTime = modTicks;
            // テンポラリから削除し、追加
            if (datemap.ContainsKey(this_dir))
            {
                datemap.Remove(this_dir);
            }
            // datemap gets the newest of the stored stamp, the file write times and the folder
            // access time.
            datemap.Add(this_dir, lastTime);
            if (map0.ContainsKey(this_dir))
            {
                map0.Remove(this_dir);
            }
            else
            {
                // A folder counts as new when it had no entry before this scan.
                newdir++; // 追加フォルダの数
            }
            map0.Add(this_dir, sublist);

            if (dirlist0.Contains(this_dir) == false)
            {
                dirlist0.Add(this_dir);
            }

            // Mode 0 never recurses; it only adds the direct subfolders to dirlist0, without a
            // duplicate check.
            if (updatemode == 0)
            {
                for (int i = 0; i < dirlist.Count; i++)
                {
                    dirlist0.Add(dirlist[i]);
                }
            }

            // Sorted snapshot of map0's keys, used for the deletion checks; map0 is not changed
            // until the removal loop further down.
            string[] tarstr = new string[map0.Count];
            map0.Keys.CopyTo(tarstr, 0);

            // 削除したフォルダをチェック
            int start = map0.IndexOfKey(this_dir);
            // Walks the keys after this_dir while they equal it or contain its path, and stops at
            // the first key that does neither.
            for (int i = start; i < tarstr.Length; i++)
            {
                if (!tarstr[i].Equals(this_dir) && !tarstr[i].Contains(this_dir)) break;
                if (tarstr[i].Contains(strfolder) && !tarstr[i].Equals(this_dir))
                {
                    str_tmp = tarstr[i].Substring(strfolder.Length);
                    // multi2 true means keep the entry; false marks it for deletion unless it is
                    // one of the current subfolders.
                    multi2 = true;
                    if (str_tmp != string.Empty)
                    {

                        // A key with no separator after the prefix is a direct child, which stays
                        // only if listed in dirlist.
                        if (str_tmp.Contains(Path.DirectorySeparatorChar.ToString()) == false)
                        {
                            multi2 = false;
                        }
                        else
                        {
                            // Checks the key's path one prefix at a time: a missing folder marks
                            // the entry for deletion, and an intermediate folder with its own map0
                            // entry ends the check with the key kept.
                            int sepindx = str_tmp.IndexOf(Path.DirectorySeparatorChar);
                            tmpstr = str_tmp.Substring(0, sepindx);

                            while (true)
                            {
                                string curdir = strfolder + tmpstr;
                                if (Directory.Exists(curdir) == false)
                                {
                                    multi2 = false;
                                    break;
                                }
                                if (map0.ContainsKey(curdir))
                                {
                                    // Reaching the key itself (same index) means no indexed folder
                                    // lies between it and this_dir, so it becomes a deletion
                                    // candidate.
                                    if (i != map0.IndexOfKey(curdir))
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        multi2 = false;
                                        break;
                                    }
                                }

                                tmpstr = tarstr[i].Substring(curdir.Length + 1);
                                int nextsep;
                                if (tmpstr.Contains(Path.DirectorySeparatorChar.ToString()) == true)
                                    nextsep = tmpstr.IndexOf(Path.DirectorySeparatorChar);
                                else
                                    nextsep = tmpstr.Length;

                                sepindx += nextsep + 1;
                                // With this_dir "C:\a" and key "C:\a\b\c", str_tmp is "b\c". The
                                // prefix "b" gives curdir "C:\a\b". If that folder is not in map0,
                                // the remainder is "c", so sepindx becomes 1+1+1=3 and the next
                                // prefix is "b\c".
                                tmpstr = str_tmp.Substring(0, sepindx);
                            }
                        }

                        if (multi2 == false && dirlist.Contains(tarstr[i]) == false)
                        {
                            // dirlist に記載した部分を取らない
                            del_list.Add(tarstr[i]);
                        }

                    }
                }
            }

            // Only the marked folders are counted here, not the descendants removed with them.
            deleteddir += del_list.Count;

            // prev_list is reused to gather each marked folder plus its descendant keys.
            prev_list = new List<string>();
            for (int i = 0; i < del_list.Count; i++)
            {
                str = del_list[i];
                prev_list.Add(str); // 親を加える

                tmpstr = myForm1.GetFolderWithSep(str);
                if (map0.ContainsKey(str))
                {
                    start = map0.IndexOfKey(str);

                    // Indices from map0 still match tarstr, because all removals are deferred to
                    // the next loop.
                    for (int j = start; j < tarstr.Length; j++)
                    {
                        if (!tarstr[j].Equals(str) && !tarstr[j].Contains(str)) break;
                        if (tarstr[j].Contains(tmpstr) && !tarstr[j].Equals(str))
                        {
                            prev_list.Add(tarstr[j]); // 派生物を加える
                        }
                    }
                }
            }

            // ContainsKey skips paths gathered twice; each removed folder's files count as
            // deleted.
            for (int i = 0; i < prev_list.Count; i++)
            {
                str = prev_list[i];
                if (map0.ContainsKey(str))
                {
                    deletedfiles += map0[str].Count;
                    map0.Remove(str); // ディレクトリ削除
                }
            }

            // 新規、更新フォルダを再帰呼出し
            if (updatemode != 0)
            {
                // Mode 1 recurses through the whole tree; mode 2 scans only folders directly below
                // targetDir.
                for (int i = 0; i < dirlist.Count; i++)
                {
                    str = dirlist[i];

                    // Folders placed in chkdir during enumeration are not rescanned.
                    if (!chkdir.Contains(str))
                    {
                        tmpstr = "Now updating the index of " + str + "...";
                        myForm1.Invoke(myForm1.demoDelegate2, 1, tmpstr); // アクションを更新

                        // Only the top-level call writes per-folder text and advances the progress
                        // bar.
                        if (this_dir.Equals(Form1.targetDir)) // 説明文を書込む
                        {

                            tmpstr = (Form1.org_lang == 1) ?
                                (string.Format("Now updating the index of {0}...\n", str)) :
                                string.Format("{0} を更新中...\n", str);

                            myForm1.Invoke(myForm1.demoDelegate1, 2, tmpstr);

                            // 10% ごとプログレスバーを移す
                            if (psnt >= (int)(dirlist.Count * psnt_flag / 9))
                            {
                                // The threshold is dirlist.Count*psnt_flag/9 in integer math; with
                                // 18 subfolders it is 2, 4, 6 and so on. The bar therefore steps
                                // at psnt 2, 4, …, 16, eight steps in all.
                                myForm1.Invoke(myForm1.progDelegate, 1);
                                psnt_flag++;
                            }
                            psnt++;

                        }
                        else if (updatemode == 2) continue;

                        // In mode 2, a call below the top level reaches the continue above
                        // instead, so recursion stops one level under targetDir.
                        DoIt(str); // 再帰
                    }
                }
            }

        }
    }

}
