/*
 * Marker property attribute with no fields; a drawer can only react to its type.
 */
using UnityEngine;

public class ReadOnlyAttribute : PropertyAttribute
{
    public ReadOnlyAttribute() {}
}
