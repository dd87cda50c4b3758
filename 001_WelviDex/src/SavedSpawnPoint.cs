/// <summary>
/// A stripped storage class for spawn points, so we only
/// have to save an available bool.
/// </summary>
public struct SavedSpawnPoint
{
    private string identifier;
    public string Identifier
    {
        get { return identifier; }
    }

    private bool available;
    public bool Available
    {
        get { return available; }
    }

    /// <summary>
    /// this() zero-initialises the struct before the fields are assigned.
    /// </summary>
    public SavedSpawnPoint(string identifier, bool available) : this()
    {
        this.identifier = identifier;
        this.available = available;
    }
}
