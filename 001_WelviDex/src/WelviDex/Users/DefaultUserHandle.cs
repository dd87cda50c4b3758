/*
 * A handle that needs no sign-in: Initialize marks it initialized and returns an already resolved
 * promise.
 */
using WelviDex.Promises;

namespace WelviDex.Users {
  public class DefaultUserHandle : UserHandle {
    public DefaultUserHandle() {}

    public override IPromise Initialize() {
      Initialized = true;

      return Promise.Resolved();
    }
  }
}
