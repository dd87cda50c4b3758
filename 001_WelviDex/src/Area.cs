/*
 * Holds an area's identifier and unlocked flag as a Unity asset that can also be built at runtime.
 * Equality follows the identifier alone, so two separate instances with the same Name compare
 * equal whatever their Unlocked values.
 */
using System;
using UnityEngine;

[Serializable, CreateAssetMenu]
public class Area : ScriptableObject {
    [SerializeField]
    public string name;

    [SerializeField]
    private bool unlocked;

    public string Name {
        get { return name; }
    }

    public bool Unlocked {
        get { return unlocked; }
        set { unlocked = value; }
    }

    /// <summary>
    /// Creates a new in-memory instance. Copy relies on this, so setting Unlocked on a copy leaves
    /// the source asset's flag unchanged.
    /// </summary>
    public static Area Create(string name, bool unlocked) {
        Area area = CreateInstance<Area>();
        area.name = name;
        area.unlocked = unlocked;
        return area;
    }

    public Area Copy() {
        return Create(Name, Unlocked);
    }

    /// <summary>
    /// Null on both sides is equal and null on one side is unequal; otherwise Name decides. For
    /// example, two copies named X, one locked and one unlocked, are equal.
    /// </summary>
    public static bool operator ==(Area a1, Area a2) {
        if (ReferenceEquals(a1, null) && ReferenceEquals(a2, null)) return true;
        if (ReferenceEquals(a1, null) && !ReferenceEquals(a2, null) ||
            !ReferenceEquals(a1, null) && ReferenceEquals(a2, null)) return false;

        return a1.Equals(a2);
    }

    public static bool operator !=(Area a1, Area a2) {
        return !(a1 == a2);
    }

    protected bool Equals(Area other) {
        return string.Equals(Name, other.Name);
    }

    public override bool Equals(object obj) {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        // The runtime types must match exactly, so a subclass instance with the same name is not
        // equal.
        if (obj.GetType() != GetType()) return false;
        return Equals((Area) obj);
    }

    public override int GetHashCode() {
        unchecked {
            // Mixes the base object hash with the name hash; null names contribute 0.
            int hashCode = base.GetHashCode();
            hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
            return hashCode;
        }
    }
}
