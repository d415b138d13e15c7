/*
 * Starts external programs and reports on them to the main form, calling its delegates through
 * Form.Invoke so that each update runs on the form's thread. DoAsyncExec launches a command
 * without waiting. DoExecWithRedirect either reads all standard output into Form1.cmd_output
 * before returning, or starts asynchronous reading handled by OutputHandler, which forwards lines,
 * moves the progress bar and signals completion. Each start stores the process id in taskid, which
 * KillProcess later uses to stop the most recently started process. exefile and turn are shared
 * between DoExecWithRedirect and OutputHandler, so every redirected run resets them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

namespace CatchFileII
{
    /* run external commands using the Process class */
    public class MyProcess
    {
        /// <summary>
        /// Cast to Form1 wherever used; it supplies demoDelegate1, demoDelegate2, progDelegate and
        /// unenableKillDelegate.
        /// </summary>
        private Form myForm;
        /* command executable file */
        private string exefile;
        /* command string */
        private string cmd;
        /* progress counter */
        private int turn;
        /* PID of the process */
        private int taskid;

        /* constructor */
        public MyProcess(Form form)
        {
            myForm = form;
        }

        /// <summary>
        /// Starts the command with no window and returns without waiting. Close only releases the
        /// Process object, so the launched program keeps running after the 'terminated' message is
        /// posted. When Start throws, its message is posted and taskid keeps its previous value.
        /// </summary>
        public void DoAsyncExec(string file, string str)
        {
            Form1 form = (Form1)myForm;
            Process p = new Process();
            cmd = str;

            try
            {
                p.StartInfo.FileName = file;
                p.StartInfo.CreateNoWindow = true;
                
                // An empty argument string leaves Arguments at its default.
                if (cmd != string.Empty)
                    p.StartInfo.Arguments = cmd;

                p.Start();
                taskid = p.Id;
                form.Invoke(form.demoDelegate2, 1, string.Format("Process '{0}' started.", cmd));
            }
            catch (Exception e)
            {
                form.Invoke(form.demoDelegate2, 1, e.Message);
            }

            p.Close();
            form.Invoke(form.demoDelegate2, 1, string.Format("Process '{0}' terminated.", str));
        }

        /// <summary>
        /// sync selects the mode. Below 2, the progress bar is driven for each line; below 3,
        /// output is read to the end on the calling thread. With 1 or 2, empty output is treated as
        /// a failed search, and 3 or more switches to event-driven reading. UseShellExecute is
        /// false because output redirection requires it.
        /// </summary>
        public void DoExecWithRedirect(string file, string str, int sync)
        {
            Form1 form = (Form1)myForm;
            cmd = str;
            exefile = file;
            /* declare and initilize a Process object */
            Process p = new Process();
            p.StartInfo.FileName = exefile;
            p.StartInfo.Arguments = cmd;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.CreateNoWindow = true;

            /* counter */
            turn = 1;

            /* if catching the return code (return data list) */
            if (sync < 3)
            {
                /* make the progress bar of searching in motion */
                if (sync < 2)
                    form.Invoke(form.progDelegate, 1);

                try
                {
                    /* execute external command with Process redirect mode */
                    p.Start();
                    taskid = p.Id;
                    StreamReader reader = p.StandardOutput;

                    try
                    {
                        /* read the data queue row by row, and add it into the list for output */
                        List<string> list = new List<string>();
                        string dataRow;
                        // ReadLine returns null once the process closes its output, so this loop
                        // blocks until the command finishes writing.
                        while ((dataRow = reader.ReadLine()) != null)
                        {
                            list.Add(dataRow);

                            if (sync < 2)
                                form.Invoke(form.progDelegate, 1);
                        }
                        // cmd_output is replaced only after a complete read; if reading fails it
                        // keeps the previous run's lines, and the empty check below sees those.
                        Form1.cmd_output = list;
                        form.Invoke(form.demoDelegate2, 1, string.Format("Process '{0}' terminated.", str));
                    }
                    catch (Exception e)
                    {
                        form.Invoke(form.demoDelegate2, 1, e.Message);
                    }
                    finally
                    {
                        /* close Reader */
                        reader.Close();
                    }
                }
                catch (Exception e)
                {
                    form.Invoke(form.demoDelegate2, 1, e.Message);
                }

                if (sync < 2)
                    form.Invoke(form.progDelegate, 2);
                // An empty result shows a hint about the Namazu setup, then aborts
                // Form1.currentThread if it is still alive.
                if ((sync == 1 || sync == 2) && Form1.cmd_output.Count < 1)
                {
                    str = Form1.org_lang == 1 ? "Namazu hit list file is empty.\nMake sure 'Namazu for Win32' you have installed can operate normally.\n(Does a configure file 'namazurc' exist in ..\\namazu\\etc\\namazu\\?)"
                                              : "検索結果のファイルが空です。\nインストールした Namazu (Namazu for Win32) が正常に動作するか確認して下さい。\n(設定ファイル namazurc が、..\\namazu\\etc\\namazu\\に設定されていますか?)";
                    MessageBox.Show(str, Form1.org_lang == 1 ? "Error" : "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (Form1.currentThread.IsAlive)
                        Form1.currentThread.Abort();
                }
            }
            /* else redirect mode: receive output data by EventHander */
            else
            {
                // Starts the progress display before launching; OutputHandler advances and stops
                // it.
                form.Invoke(form.progDelegate, 1);

                // The handler is attached before Start and BeginOutputReadLine, so every line
                // reaches OutputHandler on a worker thread, followed by one final call whose Data
                // is null at end of stream.
                try
                {
                    /* declare and add a OutPutClass handler */
                    p.OutputDataReceived += new DataReceivedEventHandler(OutputHandler);

                    /* execute external command with Process redirect mode */
                    p.Start();
                    taskid = p.Id;

                    /* read out put data using with event handler */
                    p.BeginOutputReadLine();
                }
                catch (Exception e)
                {
                    form.Invoke(form.demoDelegate2, 1, e.Message);
                }
            }

            /* close the Process object; in redirect mode it stays open, as closing it ends the output events */
            if (sync < 3)
                p.Close();
        }

        /**************************************************/
        /**** Force breaking for processing shell script **/
        /**************************************************/
        public void KillProcess()
        {
            // Acts on the id of the most recently started process; a process that has already
            // exited is left alone with no message.
            Form1 form = (Form1)myForm;
            try
            {
                // GetProcessById throws ArgumentException when no process has the id; its message
                // is shown.
                Process p = Process.GetProcessById(taskid);

                if (p.HasExited) return;

                // Refresh drops cached process information before Kill. WaitForExit makes the
                // 'aborted' message and the progress stop appear only after the process is gone.
                p.Refresh();
                p.Kill();
                p.WaitForExit();
                p.Close();
                form.Invoke(form.demoDelegate2, 1, "Process aborted.");
                form.Invoke(form.progDelegate, 2);
            }
            catch (Exception e)
            {
                form.Invoke(form.demoDelegate2, 1, e.Message);
            }
        }

        /* event handler for Redirect mode (called when catching the return value) */
        private void OutputHandler(Object sender, DataReceivedEventArgs outLine)
        {
            Form1 form = (Form1)myForm;
            bool notError = true;
            string data = outLine.Data;

            // Empty lines are dropped without any update.
            if (data != null && data != string.Empty)
            {
                string gt = " - /";
                // Only mknmz.bat output is classified. Lines containing " - /" or "Use of
                // uninitialized" go to the status line through demoDelegate2; other lines are
                // appended with a newline through demoDelegate1. For an English interface,
                // mknmz.bat lines first pass through ModifyLine.
                if (exefile.Equals("mknmz.bat"))
                {
                    if (data.Contains(gt) || data.Contains("Use of uninitialized"))
                        notError = false;
                    if (Form1.org_lang == 1)
                        data = ModifyLine(data);
                }
                if (notError)
                    form.Invoke(form.demoDelegate1, 2, data + "\n");
                else
                    form.Invoke(form.demoDelegate2, 1, data);

                // Such a line must begin with exactly two integers separated by "/" before " - /";
                // any other count of parts or non-numeric text makes Int32.Parse or the
                // two-element array throw.
                if (!notError && data.Contains(gt))
                {
                    gt = data.Substring(0, data.IndexOf(gt));
                    string[] nf = gt.Split('/');
                    int[] value = new int[2];
                    int i = 0;
                    foreach (string s in nf)
                        value[i++] = Int32.Parse(s);

                    /* set progressbar value */
                    if (value[0] >= (turn * value[1] / 9))
                    {
                        // Example: the prefix of "30/90 - /docs/a.txt" gives 30 and 90; with turn
                        // 1 the threshold is 1*90/9 = 10, so the bar steps and turn becomes 2.
                        // Later thresholds are 20, 30 and so on, giving about nine steps, at most
                        // one per line.
                        form.Invoke(form.progDelegate, 1);
                        turn++;
                    }
                }
            }

            /* the end of the output (Data null) ends the run */
            if (data == null)
            {
                // Null Data marks the end of the output stream: the completion message is posted,
                // the progress bar is stopped and unenableKillDelegate is invoked.
                form.Invoke(form.demoDelegate2, 1, "'Make NMZ Index' thread completed");
                form.Invoke(form.progDelegate, 2);
                form.Invoke(form.unenableKillDelegate);
            }
        }

        /* convert Japanese string to English */
        private string ModifyLine(string line)
        {
            // Replaces known Japanese phrases in mknmz output with English text, one pair at a
            // time in this order, each applied to the line as already changed by earlier pairs.
            // Text matching no pair is returned unchanged.
            string jstr = "検索対象のファイルを調べています...";
            string estr = "Now reviewing target files...";
            if (line.Contains(jstr))
                line = line.Replace(jstr, estr);
            jstr = "個のファイルがインデックス作成の対象として見つかりました";
            estr = " files exist as possible candidates for indexing.";
            if (line.Contains(jstr))
                line = line.Replace(jstr, estr);
            jstr = "インデックスを書き出しています...";
            estr = "Now exporting indexes...";
            if (line.Contains(jstr))
                line = line.Replace(jstr, estr);
            jstr = "基本";
            estr = "Fundamentals";
            if (line.Contains(jstr))
                line = line.Replace(jstr, estr);
            jstr = "日付:";
            estr = "Date:      ";
            if (line.Contains(jstr))
                line = line.Replace(jstr, estr);
            jstr = "追加された文書の数:";
            estr = "Added documents:  ";
            if (line.Contains(jstr))
                line = line.Replace(jstr, estr);
            jstr = "サイズ";
            estr = "Size";
            if (line.Contains(jstr))
                line = line.Replace(jstr, estr);
            jstr = "合計の文書数:";
            estr = "Total documents:";
            if (line.Contains(jstr))
                line = line.Replace(jstr, estr);
            jstr = "追加キーワード数:";
            estr = "Added keywords:  ";
            if (line.Contains(jstr))
                line = line.Replace(jstr, estr);
            jstr = "合計キーワード数:";
            estr = "Total keywords:   ";
            if (line.Contains(jstr))
                line = line.Replace(jstr, estr);
            jstr = "わかち書き:";
            estr = "Wakatigaki:    ";
            if (line.Contains(jstr))
                line = line.Replace(jstr, estr);
            jstr = "経過時間 (秒):";
            estr = "Time(s):          ";
            if (line.Contains(jstr))
                line = line.Replace(jstr, estr);
            jstr = "ファイル/秒:";
            estr = "Files/second:   ";
            if (line.Contains(jstr))
                line = line.Replace(jstr, estr);
            jstr = "システム:";
            estr = "System:      ";
            if (line.Contains(jstr))
                line = line.Replace(jstr, estr);

            return line;
        }
    }
}
