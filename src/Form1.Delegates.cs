/*
 * Declares the delegate types nested in Form1 and a color table that sets the gradient colors for
 * tool strips and menu strips. The tool strip gradient runs from a fixed light color through two
 * system colors. The menu strip gradient goes from a fixed gray to the system control color.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using CatchFileII;
using Microsoft.Win32;

namespace CatchFileII
{
	/// <summary>
	/// フォーム クラスの概要の説明です。
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Each public delegate fixes a void signature that outside code can name as Form1 nested
		/// types.
		/// </summary>
		public delegate void CheckViewSortDelegate(int flags);
		public delegate void DemoDelegate(int flags, string str);
		public delegate void EndDerivativesDelegate();
		public delegate void EndExtractDelegate();
		public delegate void EndNmzSearchDelegate();
		public delegate void EndOpenNmzDelegate();
		public delegate void EndRelativesDelegate();
		public delegate void EndSaveDelegate();
		public delegate void EndSearchDelegate();
		public delegate void EndUpdateDelegate(bool update, int mode);
		public delegate void FileListDelegate(bool update);
		public delegate void ProgDelegate(int flags);
		public delegate void SelectTabDelegate(int num);
		public delegate void SetMenuEditDelegate(TabPage page);
		public delegate void SetMenuViewDelegate(TabPage page);
		public delegate void SetToolbarDelegate(TabPage page);
		public delegate void ShowHitListDelegate();		
		public delegate void StartWatcherDelegate(string dir);
		public delegate void StopWatcherDelegate();
		public delegate void UnenableKillDelegate();

		/// <summary>
		/// These private delegates can only be named inside Form1.
		/// </summary>
		private delegate void ClearDataDelegate(int flags);
		private delegate void EnableKillDelegate();
		private delegate void SetMenuSaveDelegate(TabPage page);
		private delegate void ShowSearchFileDlgDelegate(string title);
		private delegate void StartNmzSearchDelegate();
	}

	/// <summary>
	/// ProfessionalColorTable を継承して、スタイルをカスタマイズします
	/// </summary>
	public class CustomProfessionalRenderer : ProfessionalColorTable
	{
		/// <summary>
		/// 編集のドロップダウン時
		/// </summary>
		public override Color ToolStripGradientBegin
		{
			// A fixed color starts the gradient, so it stays the same whatever the Windows color
			// scheme.
			get
			{
			return Color.WhiteSmoke;
			}
		}

		/// <summary>
		/// 編集のドロップダウン時
		/// </summary>
		public override Color ToolStripGradientMiddle
		{
			// System colors follow the user's theme, so the middle and end of this gradient can
			// change with it.
			get
			{
				return SystemColors.Control;
			}
		}

		/// <summary>
		/// 編集のドロップダウン時
		/// </summary>
		public override Color ToolStripGradientEnd
		{
			get
			{
				return SystemColors.ControlDark;
			}
		}

		/// <summary>
		/// プロパティ
		/// </summary>
		public override Color MenuStripGradientBegin
		{
			// This fixed light gray starts a gradient that ends on the system control color.
			get
			{
				return Color.Gainsboro;
			}
		}

		/// <summary>
		/// プロパティ
		/// </summary>
		public override Color MenuStripGradientEnd
		{
			get
			{
				return SystemColors.Control;
			}
		}
	}
}
