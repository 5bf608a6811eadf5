/*
 * Process-wide holder of one configuration object, created once and handed to every reader of
 * Configuration.
 */
namespace MELDADEX.APP.Core.Shared
{
    public static class ApplicationSession
    {
        private static readonly ApplicationConfiguration _configuration = new ApplicationConfiguration();

        public static ApplicationConfiguration Configuration
        {
            get { return _configuration; }
        }
    }
}
