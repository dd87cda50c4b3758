/*
 * ComputerStorage subclass whose only addition is logging when it is constructed.
 */
using WelviDex.Logger;
using UnityEngine;

namespace WelviDex.Storage
{
    public class OSXStorage : ComputerStorage
    {
        public OSXStorage()
        {
            Logger.Logger.Log("Created OS X Storage Unit");
        }
    }
}
