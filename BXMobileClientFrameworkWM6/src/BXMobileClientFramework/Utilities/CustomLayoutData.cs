using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System;
namespace BXMobileClientFramework.Utilities
{
	/// <summary>
	/// Data for custom screen fields layout
	/// </summary>
	public class CustomLayoutData
	{
		/// <summary>
		/// Left coordinate in per mille
		/// </summary>
		public int? LeftPercent { get; set; }
		/// <summary>
		/// Top coordinate in per mille
		/// </summary>
		public int? TopPercent { get; set; }
		/// <summary>
		/// Width in per mille
		/// </summary>
		public int? WidthPercent { get; set; }
		/// <summary>
		/// Height in per mille
		/// </summary>
		public int? HeightPercent { get; set; }
		/// <summary>
		/// Font size
		/// </summary>
		public float? FontSize { get; set; }
		/// <summary>
		/// Forecolor of the control
		/// </summary>
		public Color? ForeColor { get; set; }
		/// <summary>
		/// Backcolor of the control
		/// </summary>
		public Color? BackColor { get; set; }
		/// <summary>
		/// Number of lines used
		/// </summary>
		public int? Lines { get; set; }

		/// <summary>
		/// CSS-Like parameter description.
		/// </summary>
		public static CSSLikeTranslator<CustomLayoutData> importer;

		static CustomLayoutData()
		{
			// describe all parameters including their aliases and a conversion method
			CSSLikeParameterDesc[] descs = new CSSLikeParameterDesc[]
				                               {
					                               new CSSLikeParameterDesc("LeftPercent", String2Integer, "X", "x", "Left", "left"),
					                               new CSSLikeParameterDesc("TopPercent", String2Integer, "Y", "y", "Top", "top"),
					                               new CSSLikeParameterDesc("WidthPercent", String2Integer, "W", "w", "Width", "width"),
					                               new CSSLikeParameterDesc("HeightPercent", String2Integer, "H", "h", "Height", "height"),
					                               new CSSLikeParameterDesc("ForeColor", String2Color,"Fcolor", "color","ForeColor", "c"),
					                               new CSSLikeParameterDesc("FontSize", String2Float, "F", "f", "Font", "font"),
					                               new CSSLikeParameterDesc("Lines", String2Integer, "L", "l", "Lines", "lines")
				                               };
			// Only these parameters are read from the text; the parameter list has no entry for
			// BackColor.
			importer = new CSSLikeTranslator<CustomLayoutData>(descs);
		}

		private static object String2Color(string s)
		{
			string ss = s;
			// Only the exact "RGB(r,g,b)" form gives a colour, e.g. "RGB(255,0,0)" is red; any
			// other text gives black.
			if (ss.StartsWith("RGB("))
			{
				ss = ss.Remove(0, 4);
				// Drops the last character, expected to be the closing bracket.
				ss = ss.Remove(ss.Length - 1, 1);
				string[] sss = ss.Split(',');
				return Color.FromArgb(Convert.ToInt32(sss[0]), Convert.ToInt32(sss[1]), Convert.ToInt32(sss[2]));
			}
			return Color.Black;
		}

		private static object String2Integer(string s)
		{
			// Only the part before the first space counts, e.g. "120 px" gives 120; text that is
			// not a number throws.
			return Convert.ToInt32(s.Split(' ')[0]);
		}

		private static object String2Float(string s)
		{
			return Convert.ToSingle(s.Split(' ')[0]);
		}
	}

	/// <summary>
	/// Small structure for detailed description of the 
	/// CSS-Like parameters
	/// </summary>
	public struct CSSLikeParameterDesc
	{
		/// <summary>
		/// Aliases of the name
		/// </summary>
		public List<string> Aliases;

		/// <summary>
		/// Name of the parameter
		/// </summary>
		public string name;

		/// <summary>
		/// Conversion method for the string parameter.
		/// The string parameter should not contain the name with the "=" sign.
		/// E.g. Top=100 the string parameter would be just "100"
		/// </summary>
		public Func<string, object> TranslatorFunc;

		/// <summary>
		/// A constructor
		/// </summary>
		/// <param name="name">The parameter name</param>
		/// <param name="translatorFunc">The general method which converts a valid
		/// string value into a plain object.</param>
		/// <param name="Aliases">All aliases the parameter can have.</param>
		public CSSLikeParameterDesc(string name, Func<string, object> translatorFunc, params string[] Aliases)
		{
			this.name = name;
			this.TranslatorFunc = translatorFunc;
			// Parameter names are not among the aliases unless listed again, as "Lines" is.
			this.Aliases = Aliases.ToList();
		}
	}
}
