using System;
using System.Collections;
using System.IO;

namespace GARRETRA.EG.Controls.StyleEditor
{
	/// <summary>
	/// Finds the style sheets (*.css) in the built-in styles folder. The first style is always the
	/// default one, which has no URL (the results keep their own look).
	/// </summary>
	public class StyleFinder
	{
		public enum eCategory
		{
			Default,
			standard
		}

		public const string DefaultStyleName = "Default";

		private string builtInStylesPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Styles");
		private ArrayList styles = new ArrayList();

		public string BuiltInStylesPath
		{
			get { return builtInStylesPath; }
			set { builtInStylesPath = value; }
		}

		// StyleInfo items, the default style first, then the built-in ones by name.
		public ArrayList Styles
		{
			get { return styles; }
		}

		public void BuildStyleList()
		{
			styles.Clear();
			styles.Add(new StyleInfo(DefaultStyleName, "", eCategory.Default));
			if (builtInStylesPath == null || !Directory.Exists(builtInStylesPath))
			{
				return;
			}
			string[] files = Directory.GetFiles(builtInStylesPath, "*.css");
			Array.Sort(files, StringComparer.OrdinalIgnoreCase);
			foreach (string file in files)
			{
				styles.Add(new StyleInfo(Path.GetFileNameWithoutExtension(file), file, eCategory.standard));
			}
		}

		// An empty URL means the default style; null when no style has this URL.
		public StyleInfo FindStyleByUrl(string url)
		{
			if (url == null || url.Length == 0)
			{
				return styles.Count > 0 ? (StyleInfo)styles[0] : new StyleInfo(DefaultStyleName, "", eCategory.Default);
			}
			foreach (StyleInfo style in styles)
			{
				if (String.Compare(style.URL, url, true) == 0)
				{
					return style;
				}
			}
			return null;
		}
	}
}
