namespace CatchFileII
{
	/// <summary>Which keyword list: the surveyed (first string) list or the related list.</summary>
	public enum KwdListParams { DATA_FSTR = 0, DATA_RELT = 1 }

	/// <summary>Columns of a keyword row; the related list keeps its count and date in the
	/// places the surveyed list keeps its meaning and reference name.</summary>
	public enum KwdListCol { KEYWORD = 0, MEANINGS = 1, REF_NUM = 1, REF_NAME = 2, REF_DATE = 2 }

	/// <summary>Answers of the save prompt for a keyword list.</summary>
	public enum SaveAlertRet { NO_ALERT = 0, EXPORTING = 1, CANCEL = 2 }

	/// <summary>preferences[] slot of the surveyed keyword file; the related one follows it.</summary>
	public enum Pref { KWD_FSTR_PATH = 8 }

	public enum KwdChangeMode { ADD_BY_SAME_FILE = 1 }

	public enum PasteLineMode { IF_UNDO = 0, INDIVISUAL = 1 }

	/// <summary>Indexes of Form1.toolStripButton: 9 is Undo, 28 the Namazu search button.</summary>
	public enum TBButtonID { CANCEL = 9, NMZ_SEARCH = 28 }

	public enum CultureCode { JA = 0, EN = 1 }

	/// <summary>Keyword list index passed to the TermList methods.</summary>
	public static class ListType
	{
		public const int relate = 1;
	}

	/// <summary>Context menu index passed to Form1.ResetContextMenuItems.</summary>
	public static class ContextMenuType
	{
		public const int list3 = 4;
	}

	/// <summary>Codes the keyword lists pass to SetContextMenuItems4, SetStripStatusLabel
	/// (status label number) and SetProgressBar (1 step, else zero).</summary>
	public static class FromForm
	{
		public const int MENU_ON_KWD = 0;
		public const int RESULT_MESSAGES = 1;
		public const int COMMON_INFO = 2;
		public const int SET_PROGBAR = 1;
		public const int SET_PROGZERO = 2;
	}

	public partial class Form1
	{
		public enum Lang { Japanese = 0, English = 1 }
		public enum SearchMode { Default = 0, File = 1, Index = 2 }
		/// <summary>Number of history entries kept in a combo box.</summary>
		public enum Combo { Items = 10 }
		public enum Preferences { mknmzcmd = 7 }
		public enum TreeView { NameList = 0, PathList = 1 }
		public enum Tab { General = 0 }
		public enum TabMode { Normal = 0 }
		/// <summary>Argument of SelectTabControl (tab number from 1).</summary>
		public enum Page { TEXT = 4 }
		/// <summary>Indexes of m_font / m_forecolor (Text) and m_backcolor (Tool, the text view's slot).</summary>
		public new enum Menu { Tool = 2, Text = 3 }
		/// <summary>Indexes of the views in m_font and the tab-dependent menus.</summary>
		public new enum TabIndex { List = 1, Hex = 2, Text = 3, Image = 4, Browser = 5, HitList1 = 6, HitList2 = 7 }
	}
}
