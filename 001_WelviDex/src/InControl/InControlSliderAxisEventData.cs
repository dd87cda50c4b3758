namespace InControl
{
    using UnityEngine.EventSystems;

    /// <summary>
    /// Represents an axis event used for the slider(in the settings menu)
    /// </summary>
    public class InControlSliderAxisEventData : AxisEventData
    {
        /// <summary>
        /// Extra state on top of AxisEventData. It stays false until a caller sets it, and nothing
        /// in this class reads it.
        /// </summary>
        private bool isRepeating = false;

        public InControlSliderAxisEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public bool IsRepeating
        {
            get
            {
                return this.isRepeating;
            }
            set
            {
                this.isRepeating = value;
            }
        }
    }
}
