/*
 * Immutable description of a context: a number, a name, a context type and a server descriptor.
 * All four are fixed by the constructor and exposed through getters only. Nothing checks the
 * values, so a null name or server is kept as given.
 */
namespace MELDADEX.APP.BO
{
    public class ContextDescriptor
    {
        private int _number;
        private string _name;
        private ContextTypeEnum _type;
        private ServerDescriptor _server;

        public ContextDescriptor(int number, string name, ContextTypeEnum type, ServerDescriptor server)
        {
            _number = number;
            _name = name;
            _type = type;
            _server = server;
        }

        public int Number
        {
            get { return _number; }
        }

        public string Name
        {
            get { return _name; }
        }

        public ContextTypeEnum Type
        {
            get { return _type; }
        }

        public ServerDescriptor Server
        {
            get { return _server; }
        }
    }
}
