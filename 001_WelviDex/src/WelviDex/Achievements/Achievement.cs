/*
 * Immutable value describing one achievement: its API name, which serves as the lookup key, a
 * numeric index, and an optional callback delegate that takes a user id, a GUID by reference and a
 * completion percentage.
 */
namespace WelviDex.Achievements
{
    public struct Achievement
    {
        public delegate void EventActionDelegate(string userId, ref System.Guid guid, float completionPercent);

        private readonly string apiName;
        private readonly int index;
        private readonly EventActionDelegate eventAction;
        
        public Achievement(string apiName, int index, EventActionDelegate eventAction)
        {
            this.apiName = apiName;
            this.index = index;
            this.eventAction = eventAction;
        }

        public string APIName { get { return apiName; } }
        public int Index { get { return index; } }
        public EventActionDelegate EventAction { get { return eventAction; } }
    }
}
