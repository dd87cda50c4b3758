/*
 * ComputerStorage subclass that only logs a creation message in its constructor.
 */
using WelviDex.Logger;
using UnityEngine;

namespace WelviDex.Storage
{
    public class PCStorage : ComputerStorage
    {
        public PCStorage()
        {
            Logger.Logger.Log("Created PC Storage Unit");
        }
    }
}
