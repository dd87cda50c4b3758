namespace IniParser.Model
{
    using System;

    /// <summary>
    /// A class that provided only case insensitive key indexing.
    /// </summary>
    public class IniDataCaseInsensitive : IniData
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public IniDataCaseInsensitive()
            : base(new SectionDataCollection(StringComparer.OrdinalIgnoreCase))
        {
        }

        /// <summary>
        /// Constructor from a section collection
        /// </summary>
        public IniDataCaseInsensitive(SectionDataCollection sdc)
            : base(new SectionDataCollection(sdc, StringComparer.OrdinalIgnoreCase))
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public IniDataCaseInsensitive(IniData ori)
            : this(new SectionDataCollection(ori.Sections, StringComparer.OrdinalIgnoreCase))
        {
            // The sections have already been rebuilt with OrdinalIgnoreCase keys, so "Audio" and
            // "AUDIO" find the same section. Global and Configuration are taken from ori through
            // Clone, not by assigning the references.
            this.Global = (KeyDataCollection)ori.Global.Clone();
            this.Configuration = ori.Configuration.Clone();
        } 

        #endregion
    }
}
