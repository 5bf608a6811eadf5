namespace MELDADEX.APP.Service.Shared
{
    public class ServiceResponse
    {
        private string _data;

        /// <summary>
        /// The result as ObjectEncoder text.
        /// </summary>
        public string Data
        {
            get { return _data; }
            set { _data = value; }
        }
    }
}
