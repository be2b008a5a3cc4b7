/*
 * Looks up UI strings as static properties on a resource type chosen at startup, after setting
 * that type's Culture from a language name. Text is turned into a property name, read by
 * reflection and filled with arguments. Anything it cannot resolve comes back wrapped in brackets.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using AppLogicBaseCustomization;
using BxServiceCommon.Data;

namespace BXMobileClientFrameworkWM6.Utilities
{
    public partial class Translator
    {
        //Note, that DotFuscator can chage property names. In this case we miss translation and receive error


        #region PublicMethods

        public static CultureInfo InitializeTranslatorEngine(Type translatorType, string language)
        {
            // The type needs a public static Culture property, which is set at the end; an unknown
            // language shows the error and falls back to en-US.
            TranslatorType = translatorType;
            CultureInfo culture = null;
            try
            {
                // zh-CHT maps to the en-ZW culture and sets IsHackedChinese, which nothing here
                // resets.
                if (language == "zh-CHT")
                {
                    IsHackedChinese = true;
                    language = "en-ZW";
                }
                    
                culture = new CultureInfo(language);
            }
            catch (Exception ex)
            {
                culture = null;
                MessageBox.Show(ex.Message);
            }

            if (culture == null)
                culture = new CultureInfo("en-US");

            translatorType.GetProperty("Culture").SetValue(null, culture, null);
            
            return culture;
        }

        public static string GetTranslatedText(string text)
        {
            // null binds to the params array itself, so no placeholders are replaced.
            return GetTranslatedText(text, null);
        }

        public static string GetTranslatedText(string text, params object[] args)
        {
            if (TranslatorType == null)
                return text;
            
            else if (string.IsNullOrEmpty(text))
                return text;

            else
            {
                string s = "";
                bool previousWasSpace = true;
                // Trim text from [, ] etc.
                text = text.Trim(new char[] { '[', ']' });

                // Builds the property name from letters only, capitalizing each letter that
                // follows a space or a non-letter: "[item no. 2]" becomes "ItemNo".
                for (int i = 0; i < text.Length; i++)
                {
                    if (text[i] == ' ')
                        previousWasSpace = true;

                    // Only letters allowed in the name of a static property.
                    if (Char.IsLetter(text[i]))
                    {
                        s += previousWasSpace ? Char.ToUpper(text[i]) : text[i];
                        previousWasSpace = false;
                    }
                    else
                        previousWasSpace = true;
                }
                PropertyInfo pi;
                try
                {
                    pi = TranslatorType.GetProperty(s);
                    object value = pi == null ? null : pi.GetValue(null, null);

                    // A missing property or a null value returns the trimmed text in brackets.
                    if (value == null)
                        return string.Format("[{0}]", text);

                    string ss = value.ToString();

                    if (args != null)
                    {
                        int n = 0;

                        foreach (var arg in args)
                        {
                            // Placeholders are filled by plain string replacement, not
                            // string.Format, so {0} through {n-1} are filled and any other braces
                            // stay as written.
                            ss = ss.Replace("{" + n.ToString() + "}", Utility.ToUIString(arg));
                            n++;
                        }
                    }
                    return ss;
                }
                catch
                {
                    return String.Format("[{0}]", text);
                }
            }
        }

        #endregion


        private static Type TranslatorType { get; set; }

        public static bool IsHackedChinese { get; set; }
    }
}
