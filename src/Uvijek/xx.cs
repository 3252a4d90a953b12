/*
 * Small helpers: detecting the Mono runtime, giving the user profile path with a trailing
 * separator, and copying filtered, sorted rows into a new table.
 */
using System;
using System.Data;
using System.IO;

namespace Uvijek
{
    public static class xx
    {
        public static bool Mono()
        {
            return Type.GetType("Mono.Runtime") != null;
        }

        public static string dirhome()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + dir();
        }

        public static string dir()
        {
            return Path.DirectorySeparatorChar.ToString();
        }

        public static DataTable selectDataTable(DataTable tablica, string filter, string sort)
        {
            var rez = tablica.Clone();
            // Clone copies only the schema, so rows arrive in Select's sort order.
            foreach (DataRow r in tablica.Select(filter, sort)) rez.ImportRow(r);
            return rez;
        }
    }
}
