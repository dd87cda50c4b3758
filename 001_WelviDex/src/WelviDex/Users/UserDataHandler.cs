/*
 * Provides the user-service plumbing: a factory that returns a GalaxyUserHandle behind the
 * IUserHandle interface, a static hub of events for login, logout, user switches and controller
 * changes, and immutable EventArgs types that carry user ids and handles. Callers subscribe to the
 * static events, and other code calls the matching Raise method. Every Raise method passes null as
 * the sender, and the events with no payload type also pass null as the arguments.
 */
using UnityEngine;
using WelviDex.Users;
using System;

namespace WelviDex.Users
{
    public static class UserHandleFactory
    {

        /// <summary>
        /// Each call builds a new handle, and nothing is cached or shared between callers.
        /// </summary>
        public static IUserHandle CreateUserHandle()
        {
            IUserHandle userHandle = new GalaxyUserHandle();
            return userHandle;
        }
    }

    public static class UserServiceEvents
    {
        /// <summary>
        /// Static events last as long as the program runs, so a subscriber stays referenced until
        /// it unsubscribes.
        /// </summary>
        public static event EventHandler<UserLoggedInArgs> OnUserLoggedIn;
        public static event EventHandler<UserLoggedOutArgs> OnUserLoggedOut;
        public static event EventHandler OnUserChanged;
        public static event EventHandler<UserSwitchedargs> OnUserSwitched;
        public static event EventHandler OnControllerDisconnected;
        public static event EventHandler OnControllerRestored;
        public static event EventHandler OnUserInfoChanged;

        /// <summary>
        /// The delegate is copied to a local before the null check, so a handler removed on another
        /// thread between the check and the call cannot cause a null dereference. With no
        /// subscribers, the call does nothing.
        /// </summary>
        public static void RaiseOnUserLoggedIn(UserLoggedInArgs e)
        {
            EventHandler<UserLoggedInArgs> handler = OnUserLoggedIn;

            if (handler != null)
            {
                handler(null, e);
            }
        }

        public static void RaiseOnUserLoggedOut(UserLoggedOutArgs e)
        {
            EventHandler<UserLoggedOutArgs> handler = OnUserLoggedOut;

            if (handler != null)
            {
                handler(null, e);
            }
        }

        /// <summary>
        /// Handlers receive null for both the sender and the EventArgs, so they must not read e.
        /// </summary>
        public static void RaiseOnUserChanged()
        {
            EventHandler handler = OnUserChanged;

            if (handler != null)
            {
                handler(null, null);
            }
        }

        public static void RaiseOnUserSwitched(UserSwitchedargs e)
        {
            EventHandler<UserSwitchedargs> handler = OnUserSwitched;

            if (handler != null)
            {
                handler(null, e);
            }
        }

        public static void RaiseOnControllerDisconnected()
        {
            EventHandler handler = OnControllerDisconnected;

            if (handler != null)
            {
                handler(null, null);
            }
        }

        public static void RaiseOnControllerRestored()
        {
            EventHandler handler = OnControllerRestored;

            if (handler != null)
            {
                handler(null, null);
            }
        }

        public static void RaiseOnUserInfoChanged()
        {
            EventHandler handler = OnUserInfoChanged;

            if (handler != null)
            {
                handler(null, null);
            }
        }
    }

    /// <summary>
    /// This class is triggered when a user is switched.
    /// </summary>
    public class UserSwitchedargs : EventArgs
    {
        /// <summary>
        /// Holds the concrete UserHandle rather than IUserHandle, together with the previous user's
        /// id.
        /// </summary>
        private readonly UserHandle userHandle;
        private readonly int previousUserId;

        public UserSwitchedargs(UserHandle userHandle, int previousUserId)
        {
            this.userHandle = userHandle;
            this.previousUserId = previousUserId;
        }

        public UserHandle User
        {
            get { return userHandle; }
        }

        public int PreviousUserId
        {
            get { return previousUserId; }
        }
    }

    /// <summary>
    /// This event is triggered when a user logs out.
    /// </summary>
    public class UserLoggedOutArgs : EventArgs
    {
        private readonly int userId;

        public UserLoggedOutArgs(int userId)
        {
            this.userId = userId;
        }

        public int UserId
        {
            get { return userId; }
        }
    }

    /// <summary>
    /// This event is triggered when a user logs in.
    /// </summary>
    public class UserLoggedInArgs : EventArgs
    {
        private readonly int userId;

        public UserLoggedInArgs(int userId)
        {
            this.userId = userId;
        }

        public int UserId
        {
            get { return userId; }
        }
    }

    /// <summary>
    /// Immutable pair of the previous and new user ids, both set once in the constructor.
    /// </summary>
    public class UserChangedArgs : EventArgs
    {
        private readonly int oldUserId;
        private readonly int newUserId;

        public UserChangedArgs(int oldUserId, int newUserId)
        {
            this.oldUserId = oldUserId;
            this.newUserId = newUserId;
        }

        public int OldUserId
        {
            get { return oldUserId; }
        }

        public int NewUserId
        {
            get { return newUserId; }
        }
    }
}
