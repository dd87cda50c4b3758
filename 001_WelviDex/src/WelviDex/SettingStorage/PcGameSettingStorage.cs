/*
 * Keeps the settings in an INI file at FilePath. Initialize prepares the folder and parser, then
 * either writes defaults on a first run or loads the file and repairs its layout against the
 * defaults. Save and Load write or reread Data at FilePath and raise OnSaved or OnLoaded.
 */
using System.IO;
using WelviDex.Promises;
using IniParser;
using IniParser.Model;

namespace WelviDex.SettingStorage
{
    public class PCGameSettingStorage : IniGameSettingStorage
    {
        public override IPromise Initialize()
        {
            Parser = new FileIniDataParser();

            if (!Directory.Exists(FolderPath))
            {
                var dir = Directory.CreateDirectory(FolderPath);
                Logger.Logger.Log("Created directory " + dir.FullName);
            }

            if (!File.Exists(FilePath))
            {
                Data = Default;
                Write(FilePath);

                return Promise.Resolved();
            }

            Data = Read(FilePath);

            var data = Data;
            var model = Default;

            var sectionCountIsEqual = data.Sections.Count == model.Sections.Count;

            // Set true when a section's key count differs from the defaults section at the same
            // position, which triggers the merge below.
            var sectionKeyCountIsEqual = false;

            if (sectionCountIsEqual)
            {
                // The using blocks dispose both enumerators even if the loop throws.
                using(var dataEnumerator = data.Sections.GetEnumerator())
                using(var modelEnumerator = model.Sections.GetEnumerator())
                {
                    while (dataEnumerator.MoveNext() && modelEnumerator.MoveNext())
                    {
                        if (modelEnumerator.Current == null || dataEnumerator.Current == null) continue;
                        if (dataEnumerator.Current.Keys.Count != modelEnumerator.Current.Keys.Count)
                        {
                            sectionKeyCountIsEqual = true;
                            break;
                        }
                    }
                }
            }

            if (!sectionCountIsEqual || sectionKeyCountIsEqual)
            {
                model.Merge(Data);
                Data = model;

                Save();
            }

            return Promise.Resolved();
        }

        /// <summary>
        /// Returns a resolved promise after writing; an exception from Write propagates from here
        /// and is not reported through OnFailure.
        /// </summary>
        public override IPromise Save()
        {
            Write(FilePath);
            RaiseOnSaved(new SavedEventArgs());
            return Promise.Resolved();
        }

        public override IPromise Load()
        {
            Data = Read(FilePath);
            RaiseOnLoaded(new LoadedEventArgs());
            return Promise.Resolved();
        }
    }
}
