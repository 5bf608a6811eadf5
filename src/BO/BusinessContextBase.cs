/*
 * Abstract base for business contexts. It holds the data-command manager, user cache and database,
 * which only subclasses can set and which stay null until they do. It creates its application
 * manager once in the constructor, so Application is never null. It satisfies the session,
 * database and base-context interfaces by exposing these members.
 */
using MELDADEX.APP.Common;
using MELDADEX.APP.DB;

namespace MELDADEX.APP.BO
{
    public abstract class BusinessContextBase : IBusinessContext, IBusinessContextBase, ISessionContext, IDatabaseContext
    {
        private DataCommandManager _dataCommand;
        private IMiniCache _userCache;
        private SqlDatabase _database;
        private ContextApplicationManager _application;

        protected BusinessContextBase()
        {
            _application = new ContextApplicationManager();
        }

        public DataCommandManager DataCommand
        {
            get { return _dataCommand; }
            protected set { _dataCommand = value; }
        }

        public IMiniCache UserCache
        {
            get { return _userCache; }
            protected set { _userCache = value; }
        }

        public SqlDatabase Database
        {
            get { return _database; }
            protected set { _database = value; }
        }

        public ContextApplicationManager Application
        {
            get { return _application; }
        }
    }
}
