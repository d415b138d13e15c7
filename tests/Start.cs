using System.IO;
using System.Linq;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CatchFileII.Tests
{
	/// <summary>Helpers for driving the real Form1 as its menus do.</summary>
	static class Ui
	{
		/// <summary>A new main window. importMode is the setting read at start (1 loads the saved
		/// list, 2 the index); an earlier test's exit may have saved another.</summary>
		public static Form1 Open(int importMode = 0)
		{
			Properties.Settings.Default["ImportMode"] = importMode;
			var form = new Form1();
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>Runs a private handler of Form1 (a menu item's Click) by name.</summary>
		public static object Call(object target, string method, params object[] args)
		{
			var m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
				.First(x => x.Name == method && x.GetParameters().Length == args.Length);
			return m.Invoke(target, args);
		}

		public static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
		}
	}

	public class Start
	{
		[Fact]
		public void MainWindowHasMenusToolbarsTabsAndStatusBar()
		{
			var form = Ui.Open();
			try
			{
				var tabs = Ui.Field<TabControl>(form, "tabControl1");
				Assert.Equal(8, tabs.TabPages.Count);
				var menu = Ui.Field<MenuStrip>(form, "menuStrip1");
				Assert.Equal(8, menu.Items.Count);
				// Edit and View are filled for the shown tab
				Assert.NotEmpty(((ToolStripMenuItem)menu.Items[2]).DropDownItems);
				Assert.NotEmpty(((ToolStripMenuItem)menu.Items[3]).DropDownItems);
				Assert.True(Ui.Field<StatusStrip>(form, "statusStrip1").Visible);
				Assert.True(form.toolStripButton.Length > 28);
			}
			finally
			{
				form.Dispose();
			}
		}

		[Fact]
		public void QuitExecutionEndsTheRunningWorker()
		{
			var form = Ui.Open();
			try
			{
				var worker = new Thread(() => Thread.Sleep(Timeout.Infinite));
				worker.Start();
				Form1.currentThread = worker;
				Ui.Call(form, "EnableKillProcess");
				Assert.True(form.toolStripButton[0].Enabled);

				Ui.Call(form, "実行中止QToolStripMenuItem_Click", null, System.EventArgs.Empty);

				Assert.True(worker.Join(5000));
				Assert.False(form.toolStripButton[0].Enabled);
			}
			finally
			{
				form.Dispose();
			}
		}

		[Fact]
		public void ExitSavesTheSettingsAndClosesTheWindow()
		{
			var form = Ui.Open();
			Form1.maxresults = 37;
			Ui.Call(form, "終了XToolStripMenuItem_Click", null, System.EventArgs.Empty);
			Assert.True(form.IsDisposed || !form.Visible);
			Properties.Settings.Default.Reload();
			Assert.Equal(37, (int)Properties.Settings.Default["MaxResult"]);
		}
	}
}
