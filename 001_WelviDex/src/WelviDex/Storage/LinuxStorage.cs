/*
 * ComputerStorage subclass adding nothing except a log message at construction.
 */
using WelviDex.Logger;
using UnityEngine;

namespace WelviDex.Storage
{
    public class LinuxStorage : ComputerStorage
    {
        public LinuxStorage()
        {
            Logger.Logger.Log("Created Linux Storage Unit");
        }
    }
}
