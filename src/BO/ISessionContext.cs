/*
 * Exposes a session's data-command manager and user cache, both read-only.
 */
using MELDADEX.APP.Common;
using MELDADEX.APP.DB;

namespace MELDADEX.APP.BO
{
    public interface ISessionContext
    {
        DataCommandManager DataCommand { get; }

        IMiniCache UserCache { get; }
    }
}
