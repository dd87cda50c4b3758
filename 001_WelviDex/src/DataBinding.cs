/*
 * Copies a value every frame between two members of components, found by reflection and named as
 * "ComponentType/member". DataProperty resolves the component from its GameObject, then reads or
 * writes a public instance field or property, or reads the result of a method with no parameters.
 * DataBinding chooses the direction. In bidirectional mode it keeps the values it saw on the last
 * frame, and whichever side changed since then is copied to the other side. On the first frame,
 * the side flagged priority overwrites the other.
 */
using System;
using UnityEngine;
using System.Reflection;

public class DataBinding : MonoBehaviour
{
    #region Enums

    public enum BindingDirection
    {
        SourceToTarget,
        TargetToSource,
        Bidirectional
    }

    #endregion

    #region Fields

    /// <summary>
    /// In the directions enum, propertyOne is the source and propertyTwo is the target.
    /// </summary>
    public DataProperty propertyOne;
    public DataProperty propertyTwo;

    public BindingDirection direction;
    /// <summary>
    /// Must be ticked in the inspector for the binding to run; Start only ever clears it, and
    /// Update does nothing while it is false.
    /// </summary>
    public bool isValid;

    /// <summary>
    /// When set, an empty string is not copied. A null value is never copied, whatever this flag
    /// says.
    /// </summary>
    public bool ignoreNullOrEmpty;

    #endregion

    /// <summary>
    /// Values of both sides on the previous frame, used only in bidirectional mode to detect which
    /// side changed.
    /// </summary>
    public object watchOne = null;
    public object watchTwo = null;

    #region MonoBehaviour

    void Start ()
    {
        if (propertyOne.gameObject == null)
        {
            WelviDex.Logger.Logger.Log("[Data Binding] " + this.gameObject + " is missing a source object - it probably needs a new reference.");
            isValid = false;   
        }

        if (propertyTwo.gameObject == null)
        {
            WelviDex.Logger.Logger.Log("[Data Binding] " + this.gameObject + " is missing a target object - it probably needs a new reference.");
            isValid = false;
        }

        if (!isValid)
        {
            return;
        }

        if (direction == BindingDirection.Bidirectional)
        {
            watchOne = propertyOne.GetValue();
            watchTwo = propertyTwo.GetValue();

            // If both sides have priority, propertyOne wins; if neither does, nothing is copied
            // until one side changes.
            if (propertyOne.priority)
            {
                propertyTwo.SetValue(propertyOne.GetValue());
            }
            else if (propertyTwo.priority)
            {
                propertyOne.SetValue(propertyTwo.GetValue());
            }
        }
    }

    void Update ()
    {
        if (!isValid)
        {
            return;
        }

        DataProperty destination = null;
        object data = null;

        switch (direction)
        {
            case BindingDirection.SourceToTarget:
                data = propertyOne.GetValue();
                destination = propertyTwo;
                break;
            case BindingDirection.TargetToSource:
                data = propertyTwo.GetValue();
                destination = propertyOne;
                break;
            case BindingDirection.Bidirectional:
                var oneValue = propertyOne.GetValue();
                var twoValue = propertyTwo.GetValue();

                // Until both sides have given a non-null value, changes are only recorded and not
                // copied. This stops an uninitialised side from overwriting the other.
                if (watchOne != null && watchTwo != null)
                {
                    // Checked before the second side, so when both change in the same frame
                    // propertyOne's value wins and propertyTwo's edit is lost.
                    if (!object.Equals(oneValue, watchOne))
                    {
                        data = oneValue;
                        destination = propertyTwo;
                    }
                    else if (!object.Equals(twoValue, watchTwo))
                    {
                        data = twoValue;
                        destination = propertyOne;
                    }
                }

                // The snapshots are updated after choosing, so the value just written shows up as
                // a change on the next frame and is then copied back, which is a harmless no-op.
                watchOne = oneValue;
                watchTwo = twoValue;

                break;
        }

        if (destination != null && data != null)
        {
            if (ignoreNullOrEmpty)
            {
                var asString = data as string;

                if (asString != null && string.IsNullOrEmpty(asString))
                {
                    return;
                }
            }

            destination.SetValue(data);
        }
    }

    #endregion
}

/// <summary>
/// One end of a binding: the GameObject, the kind of member, and the name "ComponentType/member",
/// plus the flag that decides the first copy in bidirectional mode.
/// </summary>
[System.Serializable]
public class DataProperty
{
    #region Fields

    [SerializeField]
    public GameObject gameObject;

    [SerializeField]
    public ReflectionFieldType type;

    [SerializeField]
    public string name;

    [SerializeField]
    public bool priority;

    #endregion

    /// <summary>
    /// Returns null when the member cannot be found, cannot be read, or the kind is not handled; a
    /// method is called with no arguments and its return value is used.
    /// </summary>
    public object GetValue()
    {
        if (type == ReflectionFieldType.Property)
        {
            var source = GetSource();
            var info = GetPropertyInfo();

            if (info != null && info.CanRead)
            {
                return info.GetValue(source, null);
            }
        }

        else if (type == ReflectionFieldType.Field)
        {
            var source = GetSource();
            var info = GetFieldInfo();

            if (info != null)
            {
                return info.GetValue(source);
            }
        }

        else if (type == ReflectionFieldType.Method)
        {
            var source = GetSource();
            var info = GetMethodInfo();

            if (info != null)
            {
                return info.Invoke(source, null);
            }
        }

        return null;
    }

    /// <summary>
    /// The incoming value is converted to the runtime type of the member's current value with
    /// Convert.ChangeType. For example, the string "3" becomes 3 when the member holds an int. Any
    /// failure, including a current value of null, is raised as InvalidCastException. Methods have
    /// no branch here, so writing to one does nothing.
    /// </summary>
    public void SetValue(object newValue)
    {
        if (type == ReflectionFieldType.Property)
        {
            var source = GetSource();
            var info = GetPropertyInfo();

            if (info != null && info.CanWrite)
            {
                object val = null;

                try
                {
                    val = Convert.ChangeType(newValue, GetValue().GetType());
                }
                catch
                {
                    throw new InvalidCastException();
                }

                info.SetValue(source, val, null);
            }

        }

        else if (type == ReflectionFieldType.Field)
        {
            var source = GetSource();
            var info = GetFieldInfo();

            if (info != null)
            {
                object val = null;

                try
                {
                    val = Convert.ChangeType(newValue, GetValue().GetType());
                }
                catch
                {
                    throw new InvalidCastException();
                }

                info.SetValue(source, val);
            }
        }
    }

    /// <summary>
    /// The part before the first '/' is looked up as a component type name on the GameObject; an
    /// empty name gives null.
    /// </summary>
    public UnityEngine.Object GetSource()
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        var pos = name.IndexOf('/');
        var componentType = name.Substring(0, pos);
        return gameObject.GetComponent(componentType);
    }

    public FieldInfo GetFieldInfo()
    {
        var src = GetSource();

        if (src == null)
        {
            return null;
        }

        var pos = name.IndexOf('/');
        // Everything after the first '/' is taken. For "Transform/position", pos is 9 and the
        // length is 18 - 9 - 1 = 8, giving "position".
        var fieldName = name.Substring(
            pos + 1, 
            Mathf.Clamp(name.Length - pos - 1, 0, int.MaxValue));

        var field = 
            src.GetType().GetField(
                fieldName, 
                BindingFlags.Public | BindingFlags.Instance);

        return field;
    }

    public PropertyInfo GetPropertyInfo()
    {
        var src = GetSource();

        if (src == null)
        {
            return null;
        }

        var pos = name.IndexOf('/');
        var propertyName = name.Substring(
            pos + 1, 
            Mathf.Clamp(name.Length - pos - 1, 0, int.MaxValue));
        var property =
            src.GetType().GetProperty(propertyName,
                BindingFlags.Public | BindingFlags.Instance);
        
        return property;
    }

    public MethodInfo GetMethodInfo()
    {
        var src = GetSource();

        if (src == null)
        {
            return null;
        }

        var pos = name.IndexOf('/');
        // Two more characters than for fields are dropped, which removes trailing "()". For
        // "Player/GetHealth()", pos is 6 and the length is 17 - 6 - 3 = 8, giving "GetHealth".
        var methodName = name.Substring(
            pos + 1, 
            Mathf.Clamp(name.Length - pos - 3, 0, int.MaxValue));
        var method =
            src.GetType().GetMethod(
                methodName,
                BindingFlags.Public | BindingFlags.Instance);

        return method;
    }
}

/// <summary>
/// A serializable pairing of a member name with the kind of member it names.
/// </summary>
[System.Serializable]
public struct ReflectionField
{
    #region Fields

    public string name;
    public ReflectionFieldType type;

    #endregion

    #region Constructors

    public ReflectionField(string name, ReflectionFieldType type)
    {
        this.name = name;
        this.type = type;
    }

    #endregion
}
