/*
 * Holds five one-letter string constants named GLOBAL, LOCAL, BOOLEAN, FLOAT and STRING.
 */
namespace DialoguerCore
{
    public class PhaseVarSubStrings
    {
        public const string GLOBAL = "g";
        public const string LOCAL = "l";
        public const string BOOLEAN = "b";
        public const string FLOAT = "f";
        public const string STRING = "s";
    }

}
