namespace MELDADEX.APP.Core.Shared
{
    public class ApplicationConfiguration
    {
        private string _centralServerURL;

        /// <summary>
        /// The central server's base address, set by the library's caller.
        /// </summary>
        public string CentralServerURL
        {
            get { return _centralServerURL; }
            set { _centralServerURL = value; }
        }
    }
}
