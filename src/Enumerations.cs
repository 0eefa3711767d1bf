/*
 * Holds the Status enum, whose only named value, Success, is 1 rather than the default 0.
 */
namespace DranoLia
{
    public static class Enumerations
    {
        public enum Status
        {
            Success = 1
        }
    }
}
