using System;
using UnityEngine;

[Serializable]
public class Quest : IDeepCopyable<Quest>, IEquatable<Quest>
{
    public enum QuestStatus
    {
        Undiscovered = 0,
        Failed = 1,
        Ongoing = 2,
        Completed = 3,
    }

    #region Private Fields

    [SerializeField]
    private string guID;

    [SerializeField]
    private string name;

    [SerializeField]
    private QuestStatus currentStatus;

    [SerializeField]
    private string description;

    #endregion

    #region Instantiation

    /// <summary>
    /// Each instance gets a new GUID; equality and hashing use Name only, so the GUID plays no part
    /// in them.
    /// </summary>
    public Quest()
    {
        SetStatus(QuestStatus.Undiscovered);
        guID = System.Guid.NewGuid().ToString();
        name = string.Empty;
    }

    /// <summary>
    /// Creates a quest with a specified name.
    /// </summary>
    /// <param name="name"></param>
    public Quest(string name) : this()
    {
        this.name = name;
    }

    /// <summary>
    /// Creates a quest with a specified name and description.
    /// </summary>
    /// <param name="name"></param>
    /// <param name="description"></param>
    public Quest(string name, string description) : this(name)
    {
        this.description = description;
    }

    #endregion

    /// <summary>
    /// The name of the quest.
    /// </summary>
    public string Name
    {
        get { return name; }
        set
        {
            name = value;
        }
    }

    /// <summary>
    /// The current status of the quest.
    /// </summary>
    public QuestStatus CurrentStatus
    {
        get { return currentStatus; }
        set
        {
            SetStatus(value);
        }
    }

    /// <summary>
    /// The description of the quest and what it entails. 
    /// </summary>
    public string Description
    {
        get { return description; }
        set { description = value; }
    }

    /// <summary>
    /// The guid of the quest.
    /// </summary>
    public string GUID
    {
        get { return guID; }
    }

    public void SetStatus(QuestStatus status)
    {
        currentStatus = status;
    }

    public void Merge(Quest toMerge)
    {
        SetStatus(toMerge.CurrentStatus);
    }

    /// <summary>
    /// The copy keeps name, description and status, but gets a new GUID from the constructor.
    /// </summary>
    public Quest DeepCopy()
    {
        var n = new Quest
        {
            name = Name,
            description = Description,
            currentStatus = CurrentStatus
        };

        return n;
    }

    /// <summary>
    /// Debug function.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        return string.Format("[{0}] {1}", CurrentStatus, Name);
    }

    public static bool operator ==(Quest a, Quest b)
    {
        return object.Equals(a, b);
    }

    public static bool operator !=(Quest a, Quest b)
    {
        return !(a == b);
    }

    /// <summary>
    /// This matches Equals, which compares Name only; a null Name throws here.
    /// </summary>
    public override int GetHashCode()
    {
        return Name.GetHashCode() ^ 23;
    }

    public override bool Equals(object obj)
    {
        if (!(obj is Quest))
        {
            return false;
        }
        else
        {
            return Equals((Quest)obj);
        }
    }

    /// <summary>
    /// Throws if other is null, because the operator passes non-null values only through
    /// object.Equals.
    /// </summary>
    public bool Equals(Quest other)
    {
        return Name == other.Name;
    }


}
