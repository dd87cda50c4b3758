/*
 * Base for user handles: holds username, numeric user id, UID string, initialized flag and avatar
 * texture, each publicly readable but settable only by subclasses, and leaves Initialize,
 * returning a promise, for subclasses to implement.
 */
using UnityEngine;
using WelviDex.Promises;

namespace WelviDex.Users {
  public abstract class UserHandle : IUserHandle {
    /// <summary>
    /// Sentinel user id held until a subclass assigns a real one.
    /// </summary>
    public static readonly int NO_USER = -1;

    private string username = string.Empty;
    public string Username {
      get { return username; }
      protected set { username = value; }
    }

    private int userId = NO_USER;
    public int UserId {
      get { return userId; }
      protected set { userId = value; }
    }

    private string uid = string.Empty;
    public string UID {
      get { return uid; }
      protected set { uid = value; }
    }

    private bool initialized = false;
    public bool Initialized {
      get { return initialized; }
      protected set { initialized = value; }
    }

    private Texture2D avatar;
    public Texture2D Avatar {
      get { return avatar; }
      protected set { avatar = value; }
    }

    public abstract IPromise Initialize();
  }
}
