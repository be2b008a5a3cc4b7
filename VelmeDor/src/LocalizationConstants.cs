using System.Collections.Generic;
using System.Globalization;

namespace VelmeDor
{
    /// <summary>
    /// global constants
    /// </summary>
    public static class C
    {
        /// <summary>
        /// Server default
        /// </summary>
        public const string ServerDefault = "Server default"; //use this if te language is not to be localized.
        /// <summary>
        /// client
        /// </summary>
        public const string ClientDefault = "Client default"; //use this if te language is not to be localized.

        /// <summary>
        /// Englist
        /// </summary>
        public const string L_English = "English";
        /// <summary>
        /// hungarian
        /// </summary>
        public const string L_Hungarian = "Magyar";
        /// <summary>
        /// german
        /// </summary>
        public const string L_German = "Deutsch";
        /// <summary>
        /// french
        /// </summary>
        public const string L_French = "Français";
        /// <summary>
        /// russian
        /// </summary>
        public const string L_Russian = "Russian";
        /// <summary>
        /// spanish
        /// </summary>
        public const string L_Spanish = "Español";
        /// <summary>
        /// polish
        /// </summary>
        public const string L_Polish = "Polish";
        /// <summary>
        /// japanese
        /// </summary>
        public const string L_Japanese = "Japanese";
        /// <summary>
        /// greek
        /// </summary>
        public const string L_Greek= "Greek";
        /// <summary>
        /// hebrew
        /// </summary>
        public const string L_Hebrew = "Hebrew";
        /// <summary>
        /// Turkish
        /// </summary>
        public const string L_Turkish = "Turkish";
        /// <summary>
        /// Simple Chinese
        /// </summary>
        public const string L_SimplifiedChinese_CN = "Simplified Chinese";
        /// <summary>
        /// Trad chinese
        /// </summary>
        public const string L_TradChinese_Hk = "Trad. Chinese";
        /// <summary>
        /// Czech
        /// </summary>
        public const string L_Czech = "Čeština";
        /// <summary>
        /// Italian
        /// </summary>
        public const string L_Italian = "Italiano";
        /// <summary>
        /// Brazil
        /// </summary>
        public const string L_Brazil = "Portugues do Brasil";
        /// <summary>
        /// Croatian
        /// </summary>
        public const string L_Croatian = "Hrvatski";
        /// <summary>
        /// Slovenian
        /// </summary>
        public const string L_Slovenian = "Slovenščina";
        /// <summary>
        /// Dutch
        /// </summary>
        public const string L_Dutch = "Nederlands";

        /// <summary>
        /// Eng code
        /// </summary>
        public const string LCODE_English_US = "en-US";
        /// <summary>
        /// hungarian code
        /// </summary>
        public const string LCODE_Hungarian = "hu-HU";
        /// <summary>
        /// gernmna code
        /// </summary>
        public const string LCODE_German = "de-DE";
        /// <summary>
        /// frenech code
        /// </summary>
        public const string LCODE_French = "fr-FR";
        /// <summary>
        /// russian
        /// </summary>
        public const string LCODE_Russian = "ru-RU";
        /// <summary>
        /// spanish
        /// </summary>
        public const string LCODE_Spanish = "es-ES";
        /// <summary>
        /// polish
        /// </summary>
        public const string LCODE_Polish = "pl-PL";
        /// <summary>
        /// japanese
        /// </summary>
        public const string LCODE_Japanese = "ja-JP";
        /// <summary>
        /// greek
        /// </summary>
        public const string LCODE_Greek = "el-GR";
        /// <summary>
        /// hebrew
        /// </summary>
        public const string LCODE_Hebrew = "he-IL";
        /// <summary>
        /// turkish
        /// </summary>
        public const string LCODE_Turkish = "tr-TR";
        /// <summary>
        /// simple chinese
        /// </summary>
        public const string LCODE_SimplifiedChinese_CN = "zh-CN";
        /// <summary>
        /// trad chinese
        /// </summary>
        public const string LCODE_TradChinese_Hk = "zh-CHT";
        /// <summary>
        /// czech
        /// </summary>
        public const string LCODE_Czech = "cs-CZ";
        /// <summary>
        /// italian
        /// </summary>
        public const string LCODE_Italian = "it-IT";
        /// <summary>
        /// brazil
        /// </summary>
        public const string LCODE_Brazil = "pt-BR";
        /// <summary>
        /// croatia
        /// </summary>
        public const string LCODE_Croatian = "hr-HR";
        /// <summary>
        /// slovenian
        /// </summary>
        public const string LCODE_Slovenian = "sl-SI";
        /// <summary>
        /// dutch
        /// </summary>
        public const string LCODE_Dutch = "nl-NL";


        /// <summary>
        /// available languages
        /// </summary>
        public static Dictionary<string, string> Languages = new Dictionary<string, string>()
        {
           {ServerDefault,             LCODE_English_US},
           {ClientDefault,              System.Globalization.CultureInfo.CurrentUICulture.Name},
           {L_English,                 LCODE_English_US},
           {L_German,                  LCODE_German},
           {L_Hungarian,               LCODE_Hungarian},
           {L_Italian,                 LCODE_Italian},
           {L_Brazil,                  LCODE_Brazil},
           {L_French,                  LCODE_French},           
           {L_Russian,                 LCODE_Russian},
           {L_Spanish,                 LCODE_Spanish},
           {L_Czech,                   LCODE_Czech},
           {L_Polish,                  LCODE_Polish},
           {L_Japanese,                LCODE_Japanese},
           {L_Greek,                   LCODE_Greek},
           {L_Hebrew,                  LCODE_Hebrew},
           {L_Turkish,                 LCODE_Turkish},
           {L_TradChinese_Hk,          LCODE_TradChinese_Hk},
           {L_SimplifiedChinese_CN,    LCODE_SimplifiedChinese_CN},
           {L_Croatian,                LCODE_Croatian},
           {L_Slovenian,               LCODE_Slovenian},
           {L_Dutch,                   LCODE_Dutch},
        };


        /// <summary>
        /// normal
        /// </summary>
        public const string WCODE_Normal = "Norm";
        /// <summary>
        /// maximized
        /// </summary>
        public const string WCODE_MaximizedNoBorder = "MaxBL";
        /// <summary>
        /// desktop
        /// </summary>
        public const string WCODE_DesktopFull = "DFull";

        /// <summary>
        /// normal
        /// </summary>
        public const string W_Normal = "Normal";
        /// <summary>
        /// maximized
        /// </summary>
        public const string W_MaximizedNoBorder = "Maximized Borderless";
        /// <summary>
        /// desktop
        /// </summary>
        public const string W_DesktopFull = "Desktop Fullscreen";


        /// <summary>
        /// available layouts
        /// </summary>
        public static Dictionary<string, string> WindowLayouts = new Dictionary<string, string>()
        {
            {W_Normal,                   WCODE_Normal},
            {W_MaximizedNoBorder,        WCODE_MaximizedNoBorder},
            {W_DesktopFull,              WCODE_DesktopFull}
        };


        /// <summary>
        /// These three codes are strings, not numbers, so any comparison or sort on them is a text
        /// comparison. Text order matches the numeric order 0, 1, 2 only while every code stays a
        /// single digit. A code such as "10" would sort between "1" and "2".
        /// </summary>
        public const string StatusForOrderingOpen = "0";
        /// <summary>
        /// This is the middle status, between open and closed. Anything that relies on the order of
        /// the three codes assumes it stays here.
        /// </summary>
        public const string StatusForOrderingPicked = "1";
        /// <summary>
        /// This is the highest of the three status codes. A check of the form "status is at least
        /// this value" catches only this one code.
        /// </summary>
        public const string StatusForOrderingClosed = "2";

        /// <summary>
        /// This separator has spaces on both sides, so it is three characters, not one. Code that
        /// splits on it gets pieces without the surrounding spaces. Splitting on "*" alone would
        /// leave those spaces on each piece.
        /// </summary>
        public const string ItemSeparator = " * ";
        /// <summary>
        /// This value is the same as ItemSeparator. When item text and bin location text are joined
        /// into one string, the separator alone cannot show which kind of text a piece was.
        /// Changing either value makes them different, and any code that splits with one while
        /// joining with the other then stops matching.
        /// </summary>
        public const string BinLocationSeparator = " * ";


        /// <summary>
        /// Unlike the constants around it, this is a static field, not a const. Callers read it at
        /// run time, so its value is not copied into their assemblies. It can also be reassigned
        /// while the program runs, and every reader sees the new value.
        /// </summary>
        public static string COUNTRYCODE_Korean = "KR";
        /// <summary>
        /// This is a static field like COUNTRYCODE_Korean, so the same rules apply. It is read at
        /// run time and can be reassigned while the program runs.
        /// </summary>
        public static string COUNTRYCODE_Brazilian = "BR";
        /// <summary>
        /// recommendation start
        /// </summary>
        public const string RecommendationStart = "<";
        /// <summary>
        /// recommendation end
        /// </summary>
        public const string RecommendationEnd = ">";
    }
}
