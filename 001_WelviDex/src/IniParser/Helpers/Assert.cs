/*
 * Reports whether a string holds no ASCII space; tabs and other whitespace still pass.
 */
namespace IniParser.Helpers
{
    internal static class Assert
    {
        internal static bool StringHasNoBlankSpaces(string s)
        {
            return !s.Contains(" ");
        }
    }
}
