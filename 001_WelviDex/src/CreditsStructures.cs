/*
 * Holds parsed credits as nested enumerables: an index of departments, each department grouping
 * its credits by role name, and each role section yielding its credits. The index and the sections
 * keep the lists they are given and yield them in list order.
 */
using System.Collections;
using System.Collections.Generic;

#region CreditIndex
public class CreditIndex : IEnumerable<CreditDepartment>
{
    private List<CreditDepartment> departments;

    public CreditIndex(List<CreditDepartment> departments)
    {
        this.departments = departments;
    }

    public IEnumerator<CreditDepartment> GetEnumerator()
    {
        foreach ( CreditDepartment department in departments )
        {
            yield return department;
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
#endregion

#region CreditDepartment
public class CreditDepartment : IEnumerable<CreditSection>
{
    private readonly string name;
    /// <summary>
    /// Keyed by role name. Each role's list keeps names in the order they were added, but the order
    /// of the roles comes from Dictionary enumeration, which the framework does not promise matches
    /// insertion order.
    /// </summary>
    private Dictionary<string, List<Credit>> creditors;

    public CreditDepartment(string name)
    {
        this.name = name;
        creditors = new Dictionary<string, List<Credit>>();
    }

    public string Name
    {
        get { return name; }
    }

    public void AddCreditor( Credit creditor )
    {
        // The parser passes either an empty string or the text of a role header here, so names
        // with no role are grouped under the empty key.
        if ( !creditors.ContainsKey( creditor.Position ) )
        {
            creditors.Add( creditor.Position, new List<Credit>() );
        }

        creditors[ creditor.Position ].Add( creditor );
    }

    public IEnumerator<CreditSection> GetEnumerator()
    {
        foreach ( KeyValuePair<string, List<Credit>> kvp in creditors )
        {
            // Each enumeration builds new section objects, but they share the department's lists,
            // so credits added later still show up in them.
            yield return new CreditSection(kvp.Key, kvp.Value);
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
#endregion

#region CreditSection
public class CreditSection : IEnumerable<Credit>
{
    private readonly string name;
    private readonly List<Credit> creditors;

    public CreditSection( string name, List<Credit> creditors )
    {
        this.name = name;
        this.creditors = creditors;
    }

    public string Name
    {
        get { return name; }
    }

    public IEnumerator<Credit> GetEnumerator()
    {
        foreach ( Credit credit in creditors )
        {
            yield return credit;
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
#endregion

public struct Credit
{
    private readonly string name;
    private readonly string position;

    public Credit( string name, string position )
    {
        this.name = name;
        this.position = position;
    }

    public string Name
    {
        get { return name; }
    }

    public string Position
    {
        get { return position; }
    }
}
