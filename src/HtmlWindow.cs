/*
 * A WebBrowser control that reports its navigation back to its owning Form1. Before navigating, it
 * writes the address into the form's combo box, or, when webview is 0, cancels http links and
 * hands them to MyProcess. After navigating, it refreshes the form's menus and toolbar for the web
 * tab and records the page addresses. LoadPage starts a navigation, and GetSourceCode decodes the
 * loaded document's bytes.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;


namespace CatchFileII
{
    public class HtmlWindow : WebBrowser
    {
        private Form myForm;
        private string targetPage;
        private string orgPage;

        public HtmlWindow(Form form)
        {
            myForm = form;
        }

        // EventHandler
        public void webBrowser2_Navigating(Object sender, WebBrowserNavigatingEventArgs e)
        {
            // The form passed to the constructor must be a Form1; any other form makes this cast
            // throw.
            Form1 form1 = (Form1)myForm;
            string url = e.Url.ToString();

            if (url.Contains("http:"))
            {
                if (Form1.webview == 0)
                {
                    // With webview 0, http pages are not shown here; the navigation is cancelled
                    // and the address is run through MyProcess asynchronously.
                    e.Cancel = true;

                    MyProcess mc = new MyProcess(form1);
                    mc.DoAsyncExec(url, "");
                }
                else
                {
                    if (!form1.webCombobox0.Items.Contains(url))
                    {
                        form1.webCombobox0.Text = url;
                    }
                    form1.webButton1.Enabled = true;

                    if (!Form1.viewTitle)
                    {
                        // Unless viewTitle is set, timer2 is armed in mode 3 at 300 ms, and
                        // Navigated turns it off again.
                        Form1.timermode2 = 3;
                        form1.timer2.Interval = 300;
                        form1.timer2.Enabled = true;
                    }
                }
            }
            else
            {
                if (!form1.webCombobox0.Items.Contains(url))
                {
                    form1.webCombobox0.Text = url;
                }
                form1.webButton1.Enabled = true;
            }

        }

        public void webBrowser2_Navigated(Object sender, WebBrowserNavigatedEventArgs e)
        {
            Form1 form1 = (Form1)myForm;

            form1.SetMenuViewItems(form1.tabPage3);
            form1.SetToolbarItems(form1.tabPage3);

            form1.webButton1.Enabled = false;

            // viewTitle skips the timer stop and progress call for one navigation only, because it
            // is cleared here.
            if (!Form1.viewTitle)
            {
                form1.timer2.Enabled = false;
                form1.Invoke(form1.progDelegate, new Object[] { 2 });
            }
            else
            {
                Form1.viewTitle = false;
            }

            // A nonzero navimode skips recording the page address once and is then reset to 0.
            if (Form1.navimode == 0)
            {
                orgPage = e.Url.ToString();
                targetPage = e.Url.LocalPath;
            }
            else
            {
                Form1.navimode = 0;
            }
        }

        public void LoadPage(string str)
        {
            // Empty or null input returns before Navigate, so the combo box is left untouched.
            if (str == string.Empty || str == null)
            {
                return;
            }

            Navigate(str);

            Form1 form1 = (Form1)myForm;
            form1.webCombobox0.Text = str;

            if (!form1.webCombobox0.Items.Contains(str))
            {
                // New addresses go to the top of the history list; an address already in it is not
                // added twice.
                form1.webCombobox0.Items.Insert(0, str);
            }

        }

        public void ClearPage()
        {
            try
            {
                // Any exception while clearing is swallowed, and the page stays as it was.
                if (DocumentText.Length > 0)
                {
                    DocumentText = string.Empty;
                }
            }
            catch (System.Exception)
            {
                ;
            }
        }


        public string GetSourceCode()
        {
            // Original Web Source Code
            Stream s = DocumentStream;
            // No document (always so where the control has no engine) gives no stream; the
            // caller then reports an empty view.
            if (s == null) return string.Empty;
            // The stream is rewound and read in full into a buffer sized to its length; a short
            // Read only advances the offset, and an early end of the stream stops the loop.
            s.Position = 0;
            byte[] byteSource = new byte[s.Length];
            int len = (int)s.Length;
            int offset = 0;
            while (len > 0)
            {
                int readLen = s.Read(byteSource, offset, len);
                if (readLen == 0) break;
                offset += readLen;
                len -= readLen;
            }
            s.Close();

            // エンコード設定を取得
            HtmlDocument document = Document;
            // The bytes are decoded with the charset the document declares, so the source matches
            // the page's encoding.
            Encoding encoding = Encoding.GetEncoding(document.Encoding);
            string sources = encoding.GetString(byteSource);

            return sources;
        }

        public string GetOrgPage()
        {
            return orgPage;
        }

        public string GetTargetPage()
        {
            return targetPage;
        }

        public void SetTargetPage(string str)
        {
            targetPage = str;
        }
    }
}
