/*
 * Helpers that set a one-column primary key on a DataTable and then find a row by that key; the
 * lookup needs the key set first.
 */
namespace AllAppsLibsC
{
    using System.Data;

    public class DataFuncs
    {
        public static bool SetPrimaryKeyToDataTable(DataTable dt, string PrimaryKeyToSet)
        {
            var r = false;
            if (dt != null)
            {
                try
                {
                    dt.PrimaryKey = new[] { dt.Columns[PrimaryKeyToSet] };
                    r = true;
                }
                catch
                {
                }
            }

            return r;
        }

        public static DataRow GetDatarowByKey(DataTable dt, string ckey)
        {
            DataRow r = null;
            if (dt != null)
            {
                try
                {
                    // Rows.Find throws when the table has no primary key; the empty catch turns
                    // that, like any other failure, into the same null as "no match".
                    r = dt.Rows.Find(ckey);
                }
                catch
                {
                }
            }

            return r;
        }
    }
}
