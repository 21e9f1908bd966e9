// Stand-in: the program's hidden configuration strings. Flexinstallation hides some path pieces
// behind these ids; this stand-in decodes none of them and gives an empty string for every id, so
// the paths are built from the pieces that Flexinstallation names itself.
namespace ProcessMemoryTools
{
    public static class ProcessMemoryHelper
    {
        public static string DecodeConfigString(int id)
        {
            return string.Empty;
        }
    }
}
