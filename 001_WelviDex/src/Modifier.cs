/*
 * Abstract serializable base for the values a Stat keeps in its modifier list.
 */
using System;
using UnityEngine;
using WelviDex.Logger;

[Serializable]
abstract public class Modifier
{
    protected Modifier()
    {
    }
}
