using UnityEngine;

namespace WelviDex
{
    /// <summary>
    /// Inspector attribute that asks a drawer to show a message box above a field.
    /// </summary>
    public class HelpBoxAttribute : PropertyAttribute
    {
        /// <summary>
        /// A shortened variable declaration of a human-readable message/sentence.
        /// </summary>
        [SerializeField]
        private string message;
        public string Message { get { return message; } }

        /// <summary>
        /// The type of help box that is going to display (specifies the color, effectively).
        /// </summary>
        [SerializeField]
        private HelpBoxType type;
        public HelpBoxType Type { get { return type; } }

        [SerializeField]
        private float height;
        public float Height { get { return height; } }

        public enum HelpBoxType
        {
            None,
            Info,
            Warning,
            Error
        }

        public HelpBoxAttribute(string message, HelpBoxType type, float height)
        {
            this.message = message;
            this.type = type;
            this.height = height;
        }

        /// <summary>
        /// A height of -1 means no explicit height was given.
        /// </summary>
        public HelpBoxAttribute(string message, HelpBoxType type) : this(message, type, -1f) { }

        public HelpBoxAttribute(string message) : this(message, HelpBoxType.Info, -1f) { }
    }
}
