using UnityEngine;
using WelviDex.Promises;

namespace WelviDex.Users
{
    /// <summary>
    /// The signed-in player of the platform.
    /// </summary>
    public interface IUserHandle
    {
        bool Initialized { get; }

        string Username { get; }

        int UserId { get; }

        string UID { get; }

        Texture2D Avatar { get; }

        IPromise Initialize();
    }
}
