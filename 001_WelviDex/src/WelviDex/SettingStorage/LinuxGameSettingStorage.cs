/*
 * Keeps the settings in an INI file under the config folder. Initialize creates the parser and
 * folder, writes the defaults when no file exists, and otherwise loads the file and rewrites it if
 * its shape differs from the defaults. Save and Load then move Data to and from the same file and
 * raise the matching events.
 */
using System.IO;
using WelviDex.Logger;
using WelviDex.Promises;
using IniParser;
using IniParser.Model;

namespace WelviDex.SettingStorage
{
    public class LinuxGameSettingStorage : IniGameSettingStorage
    {
        public override IPromise Initialize()
        {
            Parser = new FileIniDataParser();

            if (!Directory.Exists(FolderPath))
            {
                var dir = Directory.CreateDirectory(FolderPath);

                Logger.Logger.Log("Created directory "+dir.FullName);
            }

            // A first run writes the defaults directly through Write, so OnSaved is not raised
            // here.
            if (!File.Exists(FilePath))
            {
                Data = Default;
                Write(FilePath);

                return Promise.Resolved();
            }

            Data = Read(FilePath);

            var data = Data;
            var model = Default;

            // The shape check compares only counts: the number of sections, then the key counts of
            // sections paired in enumeration order. Example: defaults with 4 sections and a file
            // with 3 force a merge, but equal counts with different key names do not.
            var sectionCountIsEqual = data.Sections.Count == model.Sections.Count;

            var keyCountDiffers = false;

            if (sectionCountIsEqual)
            {
                var dataEnumerator = data.Sections.GetEnumerator();
                var modelEnumerator = model.Sections.GetEnumerator();

                while (dataEnumerator.MoveNext() && modelEnumerator.MoveNext())
                {
                    if (modelEnumerator.Current == null || dataEnumerator.Current == null) continue;
                    if (dataEnumerator.Current.Keys.Count != modelEnumerator.Current.Keys.Count)
                    {
                        keyCountDiffers = true;
                        break;
                    }
                }

                dataEnumerator.Dispose();
                modelEnumerator.Dispose();
            }

            if (!sectionCountIsEqual || keyCountDiffers)
            {
                model.Merge(Data);
                Data = model;

                Save();
            }

            Logger.Logger.Log("Using " + Paths.ConfigFolder + " for config storage!");
            return Promise.Resolved();
        }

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
