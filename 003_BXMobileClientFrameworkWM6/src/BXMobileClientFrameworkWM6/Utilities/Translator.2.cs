using System;
using System.Reflection;
using AppLogicBaseCustomization;
using System.Windows.Forms;
using BxServiceCommon.Data;
using System.Globalization;

namespace BXMobileClientFrameworkWM6.Utilities
{
    public class Translator
    {
        static Type TranslatorType { get; set; }

        public static CultureInfo InitializeTranslatorEngine(Type translatorType, string language)
        {
            TranslatorType = translatorType;
            CultureInfo ci = null;
			try
			{
			    // "zh-CHT" is handled by setting the flag and building the culture from "en-ZW"
			    // instead.
			    if (language == "zh-CHT")
			    {
			        IsHackedChinese = true;
			        language = "en-ZW";
			    }
			    ci = new CultureInfo(language);
			}
			catch (System.Exception ex)
			{
				ci = null;
				MessageBox.Show(ex.Message);
			}
            
			// Any culture that cannot be created falls back to en-US after the message is shown.
			if (ci == null)
				ci = new CultureInfo("en-US");

			
            PropertyInfo pi = translatorType.GetProperty("Culture");
            // Sets the static Culture property of the translator type; that type must have one.
            pi.SetValue(null, ci, null);
            return ci;
        }
        public static string GetTranslatedText(string text)
        {
            return GetTranslatedText(text, null);
        }
        /// <summary>
        /// Does a text translation. It will also process {0}, {1}, etc. format and will replace
        /// it with an arg[0], args[1], etc.
        /// </summary>
        /// <param name="text">The text to be translated.</param>
        /// <param name="args">Arguments to be cast instead of {i} strings.</param>
        /// <returns>Translated text.</returns>
        public static string GetTranslatedText(string text, params object[] args)
        {
            // Before the engine is set up, and for null or empty text, the text comes back
            // unchanged.
            if (null == TranslatorType)
                return text;
            if (string.IsNullOrEmpty(text))
                return text;

            string normalizedText = "";
            bool nextIsUpper = true;

            // make translatable alias from the given text
            text = text.Trim(new char[] { '[', ']' });
            // Drops every non-letter and capitalizes the letter after it, e.g. "[first name:]"
            // gives the property name "FirstName".
            for (int i = 0; i < text.Length; i++)
            {
                if (' ' == text[i])
                    nextIsUpper = true;
                if (!char.IsLetter(text[i]))
                    nextIsUpper = true;
                else 
                {
                    normalizedText += nextIsUpper ? char.ToUpper(text[i]) : text[i];
                    nextIsUpper = false;
                }
            }

            try
            {
                // assing the returned translated string. If something goes wrong a try-catch clause will
                // format the string properly "[String]" with brackets. This does not happen very often.
				PropertyInfo pi = TranslatorType.GetProperty(normalizedText);
				object o = pi == null ? null : pi.GetValue(null, null);
				// A missing key comes back as the bracket-trimmed text in brackets, e.g. "[first
				// name:]".
				if (o == null)
					return String.Format("[{0}]", text);
				string translation = o.ToString();

                // Now use the args argument to fill-in the {1}, {2} etc string
                if (args != null)
                {
                    int counter = 0;
                    foreach (var item in args)
                    {
                        // Placeholders are replaced by position, so args[0] fills every "{0}".
                        translation = translation.Replace("{" + counter.ToString() + "}", Utility.ToUIString(item));
                        counter++;
                    }
                }
                
                return translation;
            }
            catch
            {
                // put the returned string into brackets.
                return String.Format("[{0}]",text);
            }
        }


        static bool isHackedChinese;

        public static bool IsHackedChinese
        {
            get { return isHackedChinese; }
            set { isHackedChinese = value; }
        }
    }
}
