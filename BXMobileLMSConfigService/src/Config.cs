/*
 * Stores named string settings either in the registry or in a key=value text file, and picks the
 * store once per process. Config holds a registry key path, a value name and a default, and its
 * Value property checks PermanentFolder on every access. PermanentFolder probes a fixed folder
 * list only on Windows CE when HKLM\SYSTEM\Versions is absent, and caches the first folder that
 * exists or "" if none does. When a folder is found, values go to the ini file in it under the key
 * "KeyName:ValueName"; otherwise they go through Registry.GetValue and Registry.SetValue.
 * ConfigManager builds one Config per setting and makes sure a device ID exists.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Microsoft.Win32;

namespace BXMobileLMSConfigService
{
    public class Config
    {
        /// <summary>
        /// Probed in this order, and the first folder that exists wins, so the order sets which
        /// folder is used.
        /// </summary>
        private static readonly string[] folderList = new string[]{
            "Flash Disk",
            "Aplication"
        };

        private const string iniFileName = "BXMobileStore.ini";
          
        /// <summary>
        /// Shared by all Config instances: null means not yet probed, and "" means no folder was
        /// found so the registry is used.
        /// </summary>
        private static string permanentFolder = null;
        private string myKeyName;
        private string myValueName;
        private string myDefaultValue;

        public string KeyName
        {
            get
            {
                return myKeyName;
            }
        }

        public string ValueName
        {
            get
            {
                return myValueName;
            }
        }

        public string DefaultValue
        {
            get
            {
                return myDefaultValue;
            }
        }

        public static string PermanentFolder
        {
            get
            {
                if (permanentFolder == null)
                {
                    // Setting "" before the probe makes it run at most once, even when no folder
                    // exists, because the null check above never matches again.
                    permanentFolder = "";
                    if (IsWindowsCE)
                    {
                        for (int i = 0; i < folderList.Length; ++i)
                        {
                            if (Directory.Exists(folderList[i]))
                            {
                                permanentFolder = folderList[i];
                                break;
                            }
                        }
                    }
                }

                return permanentFolder;
            }
        }

        private static Boolean WindowsMobileKeyExists()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey("SYSTEM\\Versions");
            return key != null;
        }

        private static Boolean IsWindowsCE
        {
            get
            {
                // True only when the platform is WinCE and the SYSTEM\Versions subkey of HKLM
                // cannot be opened.
                return ((System.Environment.OSVersion.Platform == PlatformID.WinCE) && (!WindowsMobileKeyExists()));
            }
        }

        /// <summary>
        /// Returns the value from the first line whose text before the first '=' equals key and
        /// which holds exactly one '='. For example, "HKEY_CURRENT_USER:Timeout=30" gives "30",
        /// while "k=a=b" is skipped. A missing file or no match gives defaultValue, but "k=" gives
        /// "" and not the default.
        /// </summary>
        public static string ReadValueFromIni(string path, string key, string defaultValue)
        {
            string retVal = null;

            if (File.Exists(path))
            {
                using (StreamReader sr = new StreamReader(path))
                {
                    // The do-while reads at least once, and the null check covers an empty file.
                    do
                    {
                        String s = sr.ReadLine();

                        if (s != null && s.Split('=')[0] == key && s.Split('=').Length == 2)
                        {
                            retVal = s.Split('=')[1];
                        }
                    } while (!sr.EndOfStream && retVal == null);
                }
            }

            return (retVal == null) ? defaultValue : retVal;
        }

        /// <summary>
        /// Rewrites the whole file. Every line whose key part differs is kept, every line for this
        /// key is dropped, duplicates included, and one new line is added. A missing file is
        /// created, but its folder must already exist.
        /// </summary>
        public static void WriteValueToIni(string path, string key, string value)
        {
            List<string> allLines = new List<string>();
            
            if (File.Exists(path))
            {
                using (StreamReader sr = new StreamReader(path))
                {
                    do
                    {
                        String s = sr.ReadLine();

                        if (s != null && s.Split('=')[0] != key)
                            allLines.Add(s);
                    } while (!sr.EndOfStream  );
                }
            }

            // The updated entry always lands at the end of the file, so its position moves on each
            // write.
            allLines.Add(key + "=" + value);
            using(StreamWriter sr = new StreamWriter(path))
            {
                foreach(string s in allLines)
                {
                    sr.WriteLine(s);
                }
            }
        }

        public Config(string keyName, string valueName, string defaultValue) 
        {
            myKeyName = keyName;
            myValueName = valueName;
            myDefaultValue = defaultValue;
        }

        public string Value
        {
            get
            {
                // The getter call fills the permanentFolder cache, so the field can be used
                // directly in the ini branch. Registry.GetValue returns DefaultValue when the
                // value name is absent. ToString also turns non-string registry data into text.
                if(PermanentFolder == "")
                    return Registry.GetValue(KeyName, ValueName, DefaultValue).ToString();
                else
                    return ReadValueFromIni(permanentFolder + "\\" + iniFileName, KeyName + ":" + ValueName, DefaultValue);
            }
            set
            {
                // Values are always written as strings, so a later read returns them unchanged.
                if(PermanentFolder == "")
                    Registry.SetValue(KeyName, ValueName, value);
                else
                    WriteValueToIni(permanentFolder + "\\" + iniFileName, KeyName + ":" + ValueName, value);
            }
        }
    }

    /// <summary>
    /// Each Config reads or writes its store on every Value access. Only the folder choice is
    /// cached, so changes are visible at once across instances.
    /// </summary>
    public class ConfigManager
    {
        /// <summary>
        /// Passed as the full key path, so every value sits directly under the HKCU root. In ini
        /// mode it becomes the prefix, as in "HKEY_CURRENT_USER:Language".
        /// </summary>
        public const string HKEY_CURRENT_USER = "HKEY_CURRENT_USER";
        public const string CONFIG_ServerURL = "ServerUrl";
        public const string CONFIG_Database = "Database";
        public const string CONFIG_Language = "Language";
        public const string CONFIG_WindowLayout = "WinLayout";
        public const string CONFIG_NoBuiltInButtons = "NoBuiltInButtons";
        public const string CONFIG_CustomizationAssist = "CustomizationAssist";
        public const string CONFIG_DemoMode = "DemoMode";
        public const string CONFIG_TesterMode = "TesterMode";
        public const string CONFIG_DeviceID = "HID";
        public const string CONFIG_Timeout = "TimeoutInSecs";
        public const string CONFIG_PlaySound = "PlaySound";
        public const string CONFIG_SuccessSound = "SuccessSound";
        public const string CONFIG_FailSound = "FailSound";
        public const string CONFIG_TwoDigitYearMax = "TwoDigitYearMax";

        public const string DEFAULT_ServerURL = "";
        public const string DEFAULT_Database = "";
        public const string DEFAULT_Language = "";
        public const string DEFAULT_WindowLayout = "";
        public const string DEFAULT_NoBuiltInButtons = "";
        public const string DEFAULT_CustomizationAssist = "";

        public const string DEFAULT_DemoMode = "";
        public const string DEFAULT_TesterMode = "";
        public const string DEFAULT_DeviceID = "";
        /// <summary>
        /// Defaults are text that callers must parse. For example, Timeout reads "15" until
        /// something is stored.
        /// </summary>
        public const string DEFAULT_Timeout = "15";
        public const string DEFAULT_PlaySound = "Y";
        public const string DEFAULT_SuccessSound = @"";
        public const string DEFAULT_FailSound = ""; 
        public const string DEFAULT_TwoDigitYearMax = "2040"; 

        public Config ServerURL;
        public Config Database;
        public Config Language;
        public Config WindowLayout;
        public Config NoBuiltInButtons;
        public Config CustomizationAssist;
        public Config DemoMode;
        public Config DeviceID;
        public Config TesterMode;
        public Config Timeout;
        public Config PlaySound;
        public Config SuccessSound;
        public Config FailSound;
        public Config TwoDigitYearMax;

        public ConfigManager()
        {
            ServerURL = new Config(HKEY_CURRENT_USER, CONFIG_ServerURL, DEFAULT_ServerURL);
            Database = new Config(HKEY_CURRENT_USER, CONFIG_Database, DEFAULT_Database);
            Language = new Config(HKEY_CURRENT_USER, CONFIG_Language, DEFAULT_Language);
            WindowLayout = new Config(HKEY_CURRENT_USER, CONFIG_WindowLayout, DEFAULT_WindowLayout);
            NoBuiltInButtons = new Config(HKEY_CURRENT_USER, CONFIG_NoBuiltInButtons, DEFAULT_NoBuiltInButtons);
            CustomizationAssist = new Config(HKEY_CURRENT_USER, CONFIG_CustomizationAssist, DEFAULT_CustomizationAssist);
            DemoMode = new Config(HKEY_CURRENT_USER, CONFIG_DemoMode, DEFAULT_DemoMode);
            TesterMode = new Config(HKEY_CURRENT_USER, CONFIG_TesterMode, DEFAULT_TesterMode);
        
            DeviceID = new Config(HKEY_CURRENT_USER, CONFIG_DeviceID, DEFAULT_DeviceID);
            // The default ID is "", so a fresh store triggers this. A new GUID is written at once,
            // and later constructions read it back instead of making another.
            if (string.IsNullOrEmpty(DeviceID.Value))
                DeviceID.Value = Guid.NewGuid().ToString();

            Timeout = new Config(HKEY_CURRENT_USER, CONFIG_Timeout, DEFAULT_Timeout);
            PlaySound = new Config(HKEY_CURRENT_USER, CONFIG_PlaySound, DEFAULT_PlaySound);
            SuccessSound = new Config(HKEY_CURRENT_USER, CONFIG_SuccessSound, DEFAULT_SuccessSound);
            FailSound = new Config(HKEY_CURRENT_USER, CONFIG_FailSound, DEFAULT_FailSound);
            TwoDigitYearMax = new Config(HKEY_CURRENT_USER, CONFIG_TwoDigitYearMax, DEFAULT_TwoDigitYearMax);
        }
    }
}
