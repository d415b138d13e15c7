/*
 * Checks the rules of the Namazu search without running namazu. Output builds the lines namazu
 * prints for a hit list, Form1.cmd_output carries them, and ImportSearchRecord turns them into the
 * hit map in slot 1 of sortedFileList and the hit pages. OpenWithIndexFiles fills slot 0 and the
 * static folders that import and the word searches read. The derivative and related searches are
 * driven through a private query field, and their rows are read back from m_map. Form1's statics
 * such as maxresults and cmd_output are shared, so each test sets the ones it relies on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CatchFileII.Tests
{
	public class NamazuRules
	{
		/// <summary>namazu's hit list as the stand-in prints it (-a, Japanese messages).</summary>
		static List<string> Output(params string[] paths)
		{
			// The header: a title, a blank line, the reference hit count, which is always the
			// number of paths, and another blank line.
			var lines = new List<string> { "検索結果", "", string.Format("参考ヒット数:  [ banana: {0} ] ", paths.Length), "" };
			// With no paths only the no-match message follows, with no hit blocks and no page
			// footer.
			if (paths.Length == 0)
				lines.Add("検索式にマッチする文書はありませんでした。");
			else
				lines.AddRange(new[] { string.Format("検索式にマッチする {0} 個の文書が見つかりました。", paths.Length), "" });
			for (int i = 0; i < paths.Length; i++)
			{
				// Each hit is a numbered title with the file name, author, date, summary, and the
				// full path with its size, followed by four blank lines.
				lines.AddRange(new[] { string.Format("{0}. {1} (スコア: 2)", i + 1, Path.GetFileName(paths[i])), "著者: unknown",
					"日付: Sun, 13 Dec 2026 19:17:27 +0000", "apple banana", paths[i] + " (19 bytes)", "", "", "", "" });
			}
			if (paths.Length > 0)
				lines.AddRange(new[] { string.Format("現在のリスト: 1 - {0}", paths.Length), "" });
			return lines;
		}

		/// <summary>A window whose slot 0 holds the test index's files, as OpenNmz leaves it.</summary>
		static Form1 OpenWithIndexFiles()
		{
			var form = Ui.Open();
			var map0 = new SortedList<string, List<string>>();
			map0.Add(Nmz.Data, Enumerable.Range(0, 10).Select(i => "a" + i + ".txt").ToList());
			map0.Add(Path.Combine(Nmz.Data, "sub"), new List<string> { "p1.txt", "p2.txt" });
			// Slot 0 keys each folder to its files, as an opened index leaves it; hits are mapped
			// onto these names.
			form.sortedFileList.Set(0, map0);
			// dataDir and targetDir are static, so every test that opens this way sets them again.
			Form1.dataDir = Nmz.Data;
			Form1.targetDir = Nmz.Index;
			return form;
		}

		[Fact]
		public void HitsMapToTheIndexFoldersAndSplitIntoPages()
		{
			var form = OpenWithIndexFiles();
			try
			{
				// Three hits at two per page make two pages: the last page index is 1, and
				// ShowInfo(1) shows only the third hit.
				Form1.maxresults = 2;
				// the third hit names a file the index does not list: it maps to the listed p1.txt
				Form1.cmd_output = Output(Path.Combine(Nmz.Data, "a1.txt"), Path.Combine(Nmz.Data, "a2.txt"), Path.Combine(Nmz.Data, "sub", "p1.txt.1"));
				form.webBrowser1.ImportSearchRecord();

				Assert.Equal(3, Form1.totalfiles[Form1.filemode]);
				Assert.Equal(new[] { "a1.txt", "a2.txt" }, form.sortedFileList.Get(1)[Nmz.Data]);
				Assert.Equal(new[] { "p1.txt" }, form.sortedFileList.Get(1)[Path.Combine(Nmz.Data, "sub")]);
				Assert.Equal(1, form.webBrowser1.GetMaxPage());
				string page = Nmz.Page(form);
				Assert.Contains("doc#1", page);
				Assert.DoesNotContain("doc#2", page);
				Assert.Contains("現在のリスト:1 - 2 / 総数：3", page);
				form.webBrowser1.ShowInfo(1);
				Assert.Contains("現在のリスト:3 - 3 / 総数：3", Nmz.Page(form));
			}
			finally
			{
				form.Dispose();
			}
		}

		[Fact]
		public void NoHitsGiveAPageWithoutLinks()
		{
			var form = OpenWithIndexFiles();
			try
			{
				Form1.cmd_output = Output();
				form.webBrowser1.ImportSearchRecord();

				Assert.Equal(0, Form1.totalfiles[Form1.filemode]);
				Assert.Empty(form.sortedFileList.Get(1));
				string page = Nmz.Page(form);
				Assert.Contains("検索式にマッチする文書はありませんでした。", page);
				Assert.DoesNotContain("doc#", page);
			}
			finally
			{
				form.Dispose();
			}
		}

		[Fact]
		public void StatusOfAnotherIndexFolderIsRefused()
		{
			// A copied NMZ.status still names Nmz.Index rather than this folder, so opening it
			// must fail with an error dialog.
			string other = Path.Combine(Nmz.Root, "copy");
			Directory.CreateDirectory(other);
			File.Copy(Path.Combine(Nmz.Index, "NMZ.status"), Path.Combine(other, "NMZ.status"), true);
			var form = Ui.Open();
			try
			{
				form.SetFileComboItems(2, other);
				using (var answer = new Nmz.Answer(f => false))
				{
					Ui.Call(form, "StartOpenNmzThread", 2);
					Assert.Equal(new[] { "エラー" }, answer.Captions);
				}
				// A refused index leaves the search mode and data folder off the test index's
				// values.
				Assert.NotEqual(2, Form1.searchmode);
				Assert.NotEqual(Nmz.Data, Form1.dataDir);
			}
			finally
			{
				form.Dispose();
			}
		}

		[Fact]
		public void QueryIsEscapedForItsQuotedArgument()
		{
			var nmz = new NmzSearch(null);
			// A quote gets a backslash, and backslashes are doubled only before a quote or at the
			// end: a\b\ becomes a\b\\.
			Assert.Equal("say \\\"hi\\\"", Ui.Call(nmz, "EscapeArgument", "say \"hi\""));
			Assert.Equal("a\\\\\\\"b", Ui.Call(nmz, "EscapeArgument", "a\\\"b"));
			Assert.Equal("a\\b\\\\", Ui.Call(nmz, "EscapeArgument", "a\\b\\"));
		}

		[Fact]
		public void DerivativesAreTheIndexWordsHoldingTheQueryWithoutItsSymbols()
		{
			var form = OpenWithIndexFiles();
			try
			{
				var nmz = new NmzSearch(form);
				// The query is a private field; the braces and star are stripped before words
				// holding apple are looked up.
				typeof(NmzSearch).GetField("querytext", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(nmz, "{apple*}");
				Ui.Call(nmz, "DerivativesSearch");

				var rows = Ui.Field<SortedList<int, List<string>>>(nmz, "m_map").Values;
				// Each row holds the word, its hit count and 0.
				Assert.Equal(new[] { "applepie 1 0", "pineapple 1 0" }, rows.Select(r => string.Join(" ", r)));
			}
			finally
			{
				form.Dispose();
			}
		}

		[Fact]
		public void RelatedWordsSkipTheQueryAndEmptyKeywords()
		{
			var form = OpenWithIndexFiles();
			try
			{
				var list0 = new SortedList<int, List<string>>();
				// Cherry differs from the query only in case and is still skipped, as is the empty
				// keyword.
				foreach (string word in new[] { "Cherry", "", "applepie", "banana" })
					list0.Add(list0.Count, new List<string> { word, "1", "0" });
				form.listView2.SetKwdListMap(0, list0);
				var nmz = new NmzSearch(form);
				typeof(NmzSearch).GetField("querytext", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(nmz, "cherry");
				Ui.Call(nmz, "RelativesSearch");

				// "( cherry ) applepie" and "( cherry ) banana" each hit one file of sub/
				var rows = Ui.Field<SortedList<int, List<string>>>(nmz, "m_map").Values;
				Assert.Equal(new[] { "applepie 1 0", "banana 1 0" }, rows.Select(r => string.Join(" ", r)));
			}
			finally
			{
				form.Dispose();
			}
		}
	}
}
