/*
 * Exposes the SQL database object of a context, read-only.
 */
using MELDADEX.APP.DB;

namespace MELDADEX.APP.BO
{
    public interface IDatabaseContext
    {
        SqlDatabase Database { get; }
    }
}
