/*
 * Turns the credits text into a CreditIndex by reading it line by line. A line in double brackets
 * starts a new department, and one in single brackets sets the role for the names that follow. Any
 * other line is a name filed under the current department and role. Names that come before any
 * department header go into a department with an empty name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class CreditsParser
{
    public static CreditIndex Parse( TextAsset asset )
    {
        // The separator is used only as a set of characters, so the text splits on each carriage
        // return or line feed, and the empty pieces between them are dropped.
        string separator = System.Environment.NewLine + "\n\r";
        string[] lines = asset.text.Split(separator.ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries).Where( x => !string.IsNullOrEmpty(x) ).ToArray();
        List<CreditDepartment> departments = new List<CreditDepartment>();

        CreditDepartment department = null;
        string currentRole = string.Empty;

        foreach ( string line in lines )
        {
            // Only spaces are trimmed, and the header tests below run on the trimmed line. Tabs
            // around brackets can therefore make a header read as a name.
            string trimmed = line.TrimStart( ' ' ).TrimEnd( ' ' );

            if ( string.IsNullOrEmpty( trimmed ) )
            {
                continue;
            }

            // The department test has to run first, because a double-bracket line also passes the
            // single-bracket role test.
            if ( IsNewDepartment( trimmed ) )
            {
                if ( department != null )
                {
                    departments.Add( department );
                    // The role is reset only when a previous department exists, so a role header
                    // read before the first department header carries into that department.
                    currentRole = string.Empty;
                }

                department = new CreditDepartment( GetDepartmentName(trimmed) );
            }
            else if ( IsNewRole( trimmed ) )
            {
                currentRole = GetRole( trimmed );
            }
            else
            {
                if ( department == null )
                {
                    department = new CreditDepartment( string.Empty );
                }

                department.AddCreditor( new Credit(line, currentRole) );
            }
        }

        if ( department != null )
        {
            departments.Add( department );
        }

        return new CreditIndex( departments );
    }

    private static bool IsNewRole( string line )
    {
        return (line[0] == '[' && line[line.Length - 1] == ']');
    }

    private static bool IsNewDepartment( string line )
    {
        return (line[ 0 ] == '[' && line[ 1 ] == '[' && line[ line.Length - 2 ] == ']' && line[ line.Length - 1 ] == ']');
    }

    private static string GetRole( string line )
    {
        return line.Substring( 1, line.Length - 2 );
    }

    private static string GetDepartmentName( string line )
    {
        Debug.Log( "Department: " + line + " -> " + line.Substring( 2, line.Length - 4 ) );
        return line.Substring( 2, line.Length - 4 );
    }
}
