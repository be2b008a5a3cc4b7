using System.Collections.Generic;
using System.Linq;

namespace BXMobileClientFramework.Utilities
{
	/// <summary>
	/// Reads a CSS-like text ("top: 100; color: RGB(255,0,0); lines:2") into a new T: each
	/// "alias:value" (or "alias=value") pair, separated by ';', sets the property of the
	/// parameter with that alias through its conversion method. Unknown aliases are skipped.
	/// </summary>
	public class CSSLikeTranslator<T> where T : new()
	{
		private CSSLikeParameterDesc[] myDescs;

		public CSSLikeTranslator(CSSLikeParameterDesc[] descs)
		{
			myDescs = descs;
		}

		public T Translate(string text)
		{
			T result = new T();
			if (string.IsNullOrEmpty(text))
				return result;

			foreach (string part in text.Split(';'))
			{
				int pos = part.IndexOfAny(new char[] { ':', '=' });
				if (pos < 0)
					continue;
				string alias = part.Substring(0, pos).Trim();
				string value = part.Substring(pos + 1).Trim();
				foreach (CSSLikeParameterDesc desc in myDescs.Where(d => d.Aliases.Contains(alias)))
					typeof(T).GetProperty(desc.name).SetValue(result, desc.TranslatorFunc(value), null);
			}
			return result;
		}
	}
}
