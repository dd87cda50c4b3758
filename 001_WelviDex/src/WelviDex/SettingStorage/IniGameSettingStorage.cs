/*
 * Implements setting reads and writes on top of an INI document that IniParser holds in memory.
 * Subclasses create the Parser, fill Data in Initialize and Load, and persist it in Save through
 * the protected Read and Write helpers. Every getter and setter here works only on Data and
 * touches no file. Enum-based lookups are turned into section and key names by GameSettingsMap and
 * then use the string overloads. Conversions use the invariant culture in both directions, so
 * values written by the setters read back the same on any system locale.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using WelviDex.Promises;
using WelviDex.Results;
using IniParser;
using IniParser.Model;

namespace WelviDex.SettingStorage
{
    public abstract class IniGameSettingStorage : BaseGameSettingStorage
    {
        protected const string FILENAME = "config";
        protected const string EXTENSION = ".ini";

        /// <summary>
        /// Stays null until a subclass assigns it, so Read and Write need that assignment first.
        /// </summary>
        protected FileIniDataParser Parser { get; set; }
        protected virtual string FolderPath { get { return Paths.ConfigFolder; } }
        /// <summary>
        /// The path is cached in a static field. It is built once per process from the first
        /// instance that reads it and then shared by every instance and subclass, even one that
        /// overrides FolderPath.
        /// </summary>
        protected virtual string FilePath
        {
            get
            {
                if (string.IsNullOrEmpty(filePath))
                {
                    filePath = FolderPath + "/" + FILENAME + EXTENSION;
                }
                return filePath;
            }
        }
        /// <summary>
        /// Null until Initialize or Load assigns it; getters and setters called before then hit a
        /// NullReferenceException, which they return as NotOkay.
        /// </summary>
        private IniData data;
        protected IniData Data
        {
            get { return data; }
            set { data = value; }
        }

        private static string filePath = string.Empty;


        /// <summary>
        /// Marks the store ready without reading anything. The platform subclasses override this
        /// with their own file setup and do not call it.
        /// </summary>
        public override IPromise Initialize()
        {
            Initialized = true;
            return Promise.Resolved();
        }

        public abstract override IPromise Save();

        public abstract override IPromise Load();

        #region GetAndConvert
        public override IResult<bool> GetSettingAsBool(GameSettingSection section, GameSettingKey key)
        {
            return GetSettingAsBool(GameSettingsMap.Get(section), GameSettingsMap.Get(key));
        }

        public override IResult<int> GetSettingAsInt(GameSettingSection section, GameSettingKey key)
        {
            return GetSettingAsInt(GameSettingsMap.Get(section), GameSettingsMap.Get(key));
        }

        public override IResult<float> GetSettingAsFloat(GameSettingSection section, GameSettingKey key)
        {
            return GetSettingAsFloat(GameSettingsMap.Get(section), GameSettingsMap.Get(key));
        }

        public override IResult<string> GetSettingAsString(GameSettingSection section, GameSettingKey key)
        {
            return GetSettingAsString(GameSettingsMap.Get(section), GameSettingsMap.Get(key));
        }

        /// <summary>
        /// A missing section or key makes GetSectionData or GetKeyData yield null, and the member
        /// access that follows throws; the catch below turns that into NotOkay. The conversion
        /// parses the text as a boolean: "True" or "false" succeed, while "1" or "yes" throw a
        /// FormatException and also end up NotOkay.
        /// </summary>
        public override IResult<bool> GetSettingAsBool(string section, string key)
        {
            try
            {
                var sectionData = Data.Sections.GetSectionData(section);
                var keyData = sectionData.Keys.GetKeyData(key);

                var value = keyData.Value;
                var convertedSetting = Convert.ChangeType(value, typeof(bool), CultureInfo.InvariantCulture);

                var setting = convertedSetting != null && (bool)convertedSetting;

                return Result<bool>.Okay(setting);
            }
            catch (Exception ex)
            {
                return Result<bool>.NotOkay(ex);
            }
        }

        /// <summary>
        /// Parses the stored text with the invariant culture: "42" gives 42, while "42.5" or an
        /// out-of-range number throws and is returned as NotOkay.
        /// </summary>
        public override IResult<int> GetSettingAsInt(string section, string key)
        {
            try
            {
                var sectionData = Data.Sections.GetSectionData(section);
                var keyData = sectionData.Keys.GetKeyData(key);

                var value = keyData.Value;
                var convertedSetting = Convert.ChangeType(value, typeof(int), CultureInfo.InvariantCulture);

                if (convertedSetting != null)
                {
                    var setting = (int)convertedSetting;
                    return Result<int>.Okay(setting);
                }
                else
                {
                    throw new Exception(string.Format("Failed to convert setting from section {0}, with key {1}, into type {2}", section, key, typeof(int)));
                }
            }
            catch (Exception ex)
            {
                return Result<int>.NotOkay(ex);
            }
        }


        /// <summary>
        /// With the invariant culture, "0.75" reads as 0.75f regardless of the system locale.
        /// </summary>
        public override IResult<float> GetSettingAsFloat(string section, string key)
        {
            try
            {
                var sectionData = Data.Sections.GetSectionData(section);
                var keyData = sectionData.Keys.GetKeyData(key);

                var value = keyData.Value;
                var convertedSetting = Convert.ChangeType(value, typeof(float), CultureInfo.InvariantCulture);

                if (convertedSetting != null)
                {
                    var setting = (float)convertedSetting;
                    return Result<float>.Okay(setting);
                }
                else
                {
                    throw new Exception(string.Format("Failed to convert setting from section {0}, with key {1}, into type {2}", section, key, typeof(float)));
                }
            }
            catch (Exception ex)
            {
                return Result<float>.NotOkay(ex);
            }
        }

        /// <summary>
        /// Returns the raw text of the key; the ChangeType call leaves a string as it is.
        /// </summary>
        public override IResult<string> GetSettingAsString(string section, string key)
        {
            try
            {
                var sectionData = Data.Sections.GetSectionData(section);
                var keyData = sectionData.Keys.GetKeyData(key);

                var setting = keyData.Value;
                var convertedSetting = Convert.ChangeType(setting, typeof(string), CultureInfo.InvariantCulture) as string;

                var converted = convertedSetting;
                return Result<string>.Okay(converted);
            }
            catch (Exception ex)
            {
                return Result<string>.NotOkay(ex);
            }
        }

        /// <summary>
        /// Only keys that already exist in Data can be set. For a missing section or key the lookup
        /// yields null, the assignment throws, NotOkay is returned, and Data is left unchanged. The
        /// value is written with the invariant culture, so 0.75f is stored as "0.75". Changes stay
        /// in memory until a subclass's Save writes the file.
        /// </summary>
        public override IResult<float> SetSetting(float setting, string section, string key)
        {
            try
            {
                var value = setting.ToString(CultureInfo.InvariantCulture);
                var sectionData = Data.Sections.GetSectionData(section);
                var keyData = sectionData.Keys.GetKeyData(key);
                keyData.Value = value;
                sectionData.Keys.SetKeyData(keyData);
                return Result<float>.Okay(setting);
            }
            catch (Exception ex)
            {
                return Result<float>.NotOkay(ex);
            }
        }

        public override IResult<int> SetSetting(int setting, string section, string key)
        {
            try
            {
                var value = setting.ToString(CultureInfo.InvariantCulture);
                var sectionData = Data.Sections.GetSectionData(section);
                var keyData = sectionData.Keys.GetKeyData(key);
                keyData.Value = value;
                sectionData.Keys.SetKeyData(keyData);
                return Result<int>.Okay(setting);
            }
            catch (Exception ex)
            {
                return Result<int>.NotOkay(ex);
            }
        }

        /// <summary>
        /// Writes "True" or "False", which GetSettingAsBool parses back.
        /// </summary>
        public override IResult<bool> SetSetting(bool setting, string section, string key)
        {
            try
            {
                var value = setting.ToString(CultureInfo.InvariantCulture);
                var sectionData = Data.Sections.GetSectionData(section);
                var keyData = sectionData.Keys.GetKeyData(key);
                keyData.Value = value;
                sectionData.Keys.SetKeyData(keyData);
                return Result<bool>.Okay(setting);
            }
            catch (Exception ex)
            {
                return Result<bool>.NotOkay(ex);
            }
        } 

        /// <summary>
        /// The string is stored as given, with no conversion.
        /// </summary>
        public override IResult<string> SetSetting(string setting, string section, string key)
        {
            try
            {
                var sectionData = Data.Sections.GetSectionData(section);
                var keyData = sectionData.Keys.GetKeyData(key);
                keyData.Value = setting;
                sectionData.Keys.SetKeyData(keyData);
                return Result<string>.Okay(setting);
            }
            catch (Exception ex)
            {
                return Result<string>.NotOkay(ex);
            }
        }

        /// <summary>
        /// Parses the whole file at path into an IniData; the caller assigns it to Data.
        /// </summary>
        protected IniData Read(string path)
        {
            return Parser.ReadFile(path);
        }

        /// <summary>
        /// Serializes the current Data field to path.
        /// </summary>
        protected void Write(string path)
        {
            Parser.WriteFile(path, data, null);
        }
        #endregion

        /// <summary>
        /// Checks the same cached FilePath that Read and Write use.
        /// </summary>
        public override bool SettingsExist()
        {
            return File.Exists(FilePath);
        }

        /// <summary>
        /// Builds a section from a flat array of alternating key names and values: {"master", "1",
        /// "music", "0.5"} yields keys master=1 and music=0.5. An odd length throws before anything
        /// is built, and a null array throws on the Length check.
        /// </summary>
        public static SectionData MakeSection(string name, string[] keys)
        {
            if (keys.Length % 2 != 0) throw new Exception("Supplied Keys length has to be divisible by 2.");

            var section = new SectionData(name);

            for (int i = 0; i < keys.Length; i += 2)
            {
                var setting = keys[i];
                var value = keys[i + 1];
                section.Keys.AddKey(setting, value);
            }

            return section;
        }

        /// <summary>
        /// Evaluated on each access, so every read calls GameSettings.Default.AsIni() again.
        /// </summary>
        protected IniData Default
        {
            get { return GameSettings.Default.AsIni(); }
        }

        /// <summary>
        /// Lists each section name, then one "key = value" line per key, with a blank line after
        /// each section. Data must be loaded first.
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();

            foreach (var sectionData in Data.Sections)
            {
                builder.AppendLine(sectionData.SectionName);
                foreach (var keyData in sectionData.Keys)
                {
                    builder.AppendLine(keyData.KeyName + " = " + keyData.Value);
                }
                builder.AppendLine();
            }

            return builder.ToString();
        }
    }
}
