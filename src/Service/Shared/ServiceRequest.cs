/*
 * Request message naming a type and a numeric action, both fixed at construction, with key,
 * parameter, query and record strings set afterwards. The record store reads it from JSON and
 * dispatches on Action: 1 selects, 2 gets by key, and 3 and 4 store the record.
 */
namespace MELDADEX.APP.Service.Shared
{
    public class ServiceRequest
    {
        private string _type;
        private int _action;
        private string _key;
        private string _param;
        private string _query;
        private string _record;

        /// <summary>
        /// Newtonsoft's deserializer can fill Type and Action through this constructor because its
        /// parameter names match the properties. The other four properties are filled through their
        /// setters.
        /// </summary>
        public ServiceRequest(string type, int action)
        {
            _type = type;
            _action = action;
        }

        public string Type
        {
            get { return _type; }
        }

        public int Action
        {
            get { return _action; }
        }

        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        public string Param
        {
            get { return _param; }
            set { _param = value; }
        }

        /// <summary>
        /// The query object as ObjectEncoder text.
        /// </summary>
        public string Query
        {
            get { return _query; }
            set { _query = value; }
        }

        /// <summary>
        /// The record as ObjectEncoder text.
        /// </summary>
        public string Record
        {
            get { return _record; }
            set { _record = value; }
        }
    }
}
