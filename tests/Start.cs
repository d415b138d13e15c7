using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CatchFileII.Tests
{
	/// <summary>Helpers for driving the real Form1 as its menus do.</summary>
	static class Ui
	{
		public static Form1 Open()
		{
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
				Assert.True(Ui.Field<StatusStrip>(form, "statusStrip1").Visible);
				Assert.True(form.toolStripButton.Length > 28);
			}
			finally
			{
				form.Dispose();
			}
		}
	}
}
