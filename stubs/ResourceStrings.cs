// Stand-in for the program's string table, which is hidden in the original and not part of this
// source. It decodes nothing and holds no text: each id gives "s" followed by the id's digits, so
// every id stays distinct and is a valid element name.
namespace Roboreader
{
    internal static class ResourceStrings
    {
        public static string ap(int id)
        {
            return "s" + id.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string Get(int id)
        {
            return ap(id);
        }
    }
}
