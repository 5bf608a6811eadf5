/*
 * Immutable pair of an enabled flag and a version string, both set once by the constructor and
 * read through getters.
 */
namespace MELDADEX.APP.BO
{
    public class DescriptorRms
    {
        private bool _enabled;
        private string _version;

        public DescriptorRms(bool enabled, string version)
        {
            _enabled = enabled;
            _version = version;
        }

        public bool Enabled
        {
            get { return _enabled; }
        }

        public string Version
        {
            get { return _version; }
        }
    }
}
