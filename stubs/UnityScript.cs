// Stand-in for UnityScript's runtime library (not its code): the one helper that src/ calls.
namespace UnityScript.Lang
{
    public static class Extensions
    {
        public static int get_length(System.Array array) { return array.Length; }
    }
}
