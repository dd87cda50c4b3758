/*
 * Inspector property attribute that stores a Type for a drawer to read.
 */
using System;
using UnityEngine;

public class BitMaskAttribute : PropertyAttribute
{
    public System.Type propType;
    public BitMaskAttribute(System.Type aType)
    {
        propType = aType;
    }
}
