/*
 * Declares typed accessors over ApplicationSettingsBase. Each property reads and writes the base
 * indexer under its own name, and its attributes make the value per user with a default given as a
 * string. The base class converts that string to the declared type while no saved value exists,
 * and it keeps changed values until Save writes them. Most ints default to 0, colours default to
 * Black text on a White background, and list-like options are single comma-separated strings.
 */
using System.Configuration;
using System.Drawing;

namespace CatchFileII.Properties
{
	/// <summary>
	/// The user settings that Form1 reads at start (GetPreferences) and writes on exit (SavePref).
	/// Each key the program names through the indexer is declared here with its default.
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		/// <summary>
		/// Built once when the type is first used. Synchronized wraps it so that reads and writes
		/// from several threads go through one lock.
		/// </summary>
		private static Settings defaultInstance = (Settings)Synchronized(new Settings());

		/// <summary>
		/// Every caller that goes through Default shares these values, so one Save writes the
		/// changes any of them made.
		/// </summary>
		public static Settings Default
		{
			get { return defaultInstance; }
		}

		/// <summary>
		/// UserScopedSetting makes the value writable and stored per user. The default string is
		/// used only while no saved value exists, so editing a default later leaves values that
		/// users already saved unchanged.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int TreeStyle
		{
			// The indexer key must equal the property name exactly, because the base class looks
			// settings up by that name. A mismatched string throws
			// SettingsPropertyNotFoundException on first access. The indexer returns object, so
			// the cast unboxes the stored int.
			get { return (int)this["TreeStyle"]; }
			// Assigning changes only the in-memory value; it is written out when Save is called on
			// the instance.
			set { this["TreeStyle"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int FileStyle
		{
			get { return (int)this["FileStyle"]; }
			set { this["FileStyle"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int HexCodeStyle
		{
			get { return (int)this["HexCodeStyle"]; }
			set { this["HexCodeStyle"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int TextStyle
		{
			get { return (int)this["TextStyle"]; }
			set { this["TextStyle"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int ImageStyle
		{
			get { return (int)this["ImageStyle"]; }
			set { this["ImageStyle"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int InfoStyle
		{
			get { return (int)this["InfoStyle"]; }
			set { this["InfoStyle"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int SurvydStyle
		{
			get { return (int)this["SurvydStyle"]; }
			set { this["SurvydStyle"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int RelateStyle
		{
			get { return (int)this["RelateStyle"]; }
			set { this["RelateStyle"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int ImportMode
		{
			get { return (int)this["ImportMode"]; }
			set { this["ImportMode"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int Language
		{
			get { return (int)this["Language"]; }
			set { this["Language"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int NodeStyle
		{
			get { return (int)this["NodeStyle"]; }
			set { this["NodeStyle"] = value; }
		}
		/// <summary>
		/// Apart from MaxResult, this is the only int setting whose default is not 0.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("1")]
		public int RootLine
		{
			get { return (int)this["RootLine"]; }
			set { this["RootLine"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int TreeMode
		{
			get { return (int)this["TreeMode"]; }
			set { this["TreeMode"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int TabMode
		{
			get { return (int)this["TabMode"]; }
			set { this["TabMode"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int Target
		{
			get { return (int)this["Target"]; }
			set { this["Target"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int TimeMode_New
		{
			get { return (int)this["TimeMode_New"]; }
			set { this["TimeMode_New"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int DateTime
		{
			// Inside this class the simple name DateTime resolves to this int property, so code
			// added here that needs the System type must use its full name.
			get { return (int)this["DateTime"]; }
			set { this["DateTime"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int EditHex
		{
			get { return (int)this["EditHex"]; }
			set { this["EditHex"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int WebView
		{
			get { return (int)this["WebView"]; }
			set { this["WebView"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int Exportmode
		{
			get { return (int)this["Exportmode"]; }
			set { this["Exportmode"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int Exemode
		{
			get { return (int)this["Exemode"]; }
			set { this["Exemode"] = value; }
		}
		/// <summary>
		/// Defaults to 20.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("20")]
		public int MaxResult
		{
			get { return (int)this["MaxResult"]; }
			set { this["MaxResult"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int SortType
		{
			get { return (int)this["SortType"]; }
			set { this["SortType"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int ResultStyle
		{
			get { return (int)this["ResultStyle"]; }
			set { this["ResultStyle"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int CorrelMode
		{
			get { return (int)this["CorrelMode"]; }
			set { this["CorrelMode"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int CorrelFocus
		{
			get { return (int)this["CorrelFocus"]; }
			set { this["CorrelFocus"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int CorrelArrange
		{
			get { return (int)this["CorrelArrange"]; }
			set { this["CorrelArrange"] = value; }
		}
		/// <summary>
		/// The Font converter reads the default as a family name and a size: "MS UI Gothic, 9pt"
		/// gives that family at 9 points. Every get returns the same stored Font object.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("MS UI Gothic, 9pt")]
		public Font TreeFont
		{
			get { return (Font)this["TreeFont"]; }
			set { this["TreeFont"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("Black")]
		public Color TreeColor
		{
			get { return (Color)this["TreeColor"]; }
			set { this["TreeColor"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("MS UI Gothic, 9pt")]
		public Font FileFont
		{
			get { return (Font)this["FileFont"]; }
			set { this["FileFont"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("Black")]
		public Color FileColor
		{
			get { return (Color)this["FileColor"]; }
			set { this["FileColor"] = value; }
		}
		/// <summary>
		/// The family name is written in full-width characters and has to match an installed family
		/// exactly. At 11.25pt it is larger than the 9pt of the other font defaults.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("ＭＳ ゴシック, 11.25pt")]
		public Font HexCodeFont
		{
			get { return (Font)this["HexCodeFont"]; }
			set { this["HexCodeFont"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("Black")]
		public Color HexCodeColor
		{
			get { return (Color)this["HexCodeColor"]; }
			set { this["HexCodeColor"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("MS UI Gothic, 9pt")]
		public Font TextFont
		{
			get { return (Font)this["TextFont"]; }
			set { this["TextFont"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("Black")]
		public Color TextColor
		{
			get { return (Color)this["TextColor"]; }
			set { this["TextColor"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("MS UI Gothic, 9pt")]
		public Font ImageFont
		{
			get { return (Font)this["ImageFont"]; }
			set { this["ImageFont"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("Black")]
		public Color ImageColor
		{
			get { return (Color)this["ImageColor"]; }
			set { this["ImageColor"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("MS UI Gothic, 9pt")]
		public Font InfoFont
		{
			get { return (Font)this["InfoFont"]; }
			set { this["InfoFont"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("Black")]
		public Color InfoColor
		{
			get { return (Color)this["InfoColor"]; }
			set { this["InfoColor"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("MS UI Gothic, 9pt")]
		public Font SurvydFont
		{
			get { return (Font)this["SurvydFont"]; }
			set { this["SurvydFont"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("Black")]
		public Color SurvydColor
		{
			get { return (Color)this["SurvydColor"]; }
			set { this["SurvydColor"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("MS UI Gothic, 9pt")]
		public Font RelateFont
		{
			get { return (Font)this["RelateFont"]; }
			set { this["RelateFont"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("Black")]
		public Color RelateColor
		{
			get { return (Color)this["RelateColor"]; }
			set { this["RelateColor"] = value; }
		}
		/// <summary>
		/// Background colours exist for Tree, File, Text, Image, Survyd and Relate, and all default
		/// to White. HexCode and Info have only a text colour.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("White")]
		public Color TreeBColor
		{
			get { return (Color)this["TreeBColor"]; }
			set { this["TreeBColor"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("White")]
		public Color FileBColor
		{
			get { return (Color)this["FileBColor"]; }
			set { this["FileBColor"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("White")]
		public Color TextBColor
		{
			get { return (Color)this["TextBColor"]; }
			set { this["TextBColor"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("White")]
		public Color ImageBColor
		{
			get { return (Color)this["ImageBColor"]; }
			set { this["ImageBColor"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("White")]
		public Color SurvydBColor
		{
			get { return (Color)this["SurvydBColor"]; }
			set { this["SurvydBColor"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("White")]
		public Color RelateBColor
		{
			get { return (Color)this["RelateBColor"]; }
			set { this["RelateBColor"] = value; }
		}
		/// <summary>
		/// Extensions are listed without dots and separated by commas with no spaces, so splitting
		/// on ',' gives "exe", "bat" and "lnk".
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("exe,bat,lnk")]
		public string Exec
		{
			get { return (string)this["Exec"]; }
			set { this["Exec"] = value; }
		}
		/// <summary>
		/// Uses the same comma-separated form, and besides text types it also lists image types
		/// such as bmp, png and ico.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("txt,text,log,csv,ini,xml,htm,html,rtf,c,h,cs,bmp,gif,jpg,jpeg,png,tif,tiff,ico")]
		public string Text
		{
			get { return (string)this["Text"]; }
			set { this["Text"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string Ext
		{
			get { return (string)this["Ext"]; }
			set { this["Ext"] = value; }
		}
		/// <summary>
		/// Inside this class the simple name Application means this string property, even if
		/// System.Windows.Forms is imported here later.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string Application
		{
			get { return (string)this["Application"]; }
			set { this["Application"] = value; }
		}
		/// <summary>
		/// Stored as one string rather than as separate ints. Whoever reads it must split and parse
		/// the six comma-separated default fields, and nothing here checks their count or form.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("0,800,600,200,0,0")]
		public string Window
		{
			get { return (string)this["Window"]; }
			set { this["Window"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string MknmzCmd
		{
			get { return (string)this["MknmzCmd"]; }
			set { this["MknmzCmd"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string Kwd
		{
			get { return (string)this["Kwd"]; }
			set { this["Kwd"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string Rel
		{
			get { return (string)this["Rel"]; }
			set { this["Rel"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string Cor
		{
			get { return (string)this["Cor"]; }
			set { this["Cor"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string ItemColor
		{
			get { return (string)this["ItemColor"]; }
			set { this["ItemColor"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string DataDir
		{
			get { return (string)this["DataDir"]; }
			set { this["DataDir"] = value; }
		}
		/// <summary>
		/// Inside this class FileList names this string property and hides any CatchFileII type
		/// with the same name.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string FileList
		{
			get { return (string)this["FileList"]; }
			set { this["FileList"] = value; }
		}
		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string NMZIndex
		{
			get { return (string)this["NMZIndex"]; }
			set { this["NMZIndex"] = value; }
		}
		/// <summary>
		/// Three comma-separated fields, all 0 by default, in the same single-string form as
		/// Window.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("0,0,0")]
		public string ToolBar
		{
			get { return (string)this["ToolBar"]; }
			set { this["ToolBar"] = value; }
		}
		/// <summary>
		/// Three comma-separated values, 50, 70 and 90 by default. A new setting needs its own
		/// property with both attributes, or the indexer cannot find its key.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("50,70,90")]
		public string Correlation
		{
			get { return (string)this["Correlation"]; }
			set { this["Correlation"] = value; }
		}
	}
}
