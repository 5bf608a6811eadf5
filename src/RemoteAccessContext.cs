/*
 * Acts as a client-side business context: the constructor creates its descriptor, cache, storage,
 * dictionary and table-schema managers and hands each of them this instance. DataCommand,
 * UserCache and Database are not held locally but read from the context of the supplied
 * ContextAccessManager. Remote work goes through the IActionManager passed in, exposed by Proxy.
 * Clear empties the four local managers.
 */
using System;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.DB;


namespace MELDADEX.APP.ServiceClient
{
    public class RemoteAccessContext : BusinessContextBase, IBusinessContext, IBusinessContextBase, ISessionContext, IDatabaseContext
    {
        public const int HQ_CTX_NUMBER = 2;

        private IActionManager _proxy;
        private ContextAccessManager _access;
        private ContextCacheManager _cache;
        private ContextDataManager _storage;
        private DictionaryManager _lookup;
        private TableSchemaManager _table;
        private ContextDescriptor _descriptor;
        private Guid _guid;

        public RemoteAccessContext(ContextAccessManager access, IActionManager proxy)
        {
            // Each instance gets a fresh GUID, exposed through GUID, so two contexts built from
            // the same arguments can still be told apart.
            _guid = Guid.NewGuid();

            _descriptor = new ContextDescriptor(1, "RMS", ContextTypeEnum.ADMIN, null);

            // The managers receive this before _proxy and _access are assigned, so reading Proxy
            // at that point would throw because _proxy is still null.
            _lookup = new DictionaryManager(this);
            _table = new TableSchemaManager(this);
            _cache = new ContextCacheManager(this);
            _storage = new ContextDataManager(this);

            _proxy = proxy;
            _access = access;

            DescriptorRms ext = new DescriptorRms(false, "1.0.0.0");

            // Storage starts with one DescriptorRms entry, added after all managers exist.
            _storage.Add(ext);
        }

        public IActionManager Proxy
        {
            get
            {
                // A context built with a null proxy can still be constructed, and the failure
                // surfaces here with a localized message on first use.
                if (_proxy == null)
                    throw new Exception(ResAppText.Text("ERR_INVALID_CONTEX"));

                return _proxy;
            }
        }

        public ContextAccessManager Access
        {
            get { return _access; }
        }

        /// <summary>
        /// These `new` members hide the base members and delegate to Access.Context; ?. yields null
        /// when that context is null, while a context not implementing the interface makes the cast
        /// throw.
        /// </summary>
        public new DataCommandManager DataCommand
        {
            get { return ((ISessionContext)Access.Context)?.DataCommand; }
        }

        public new IMiniCache UserCache
        {
            get { return ((ISessionContext)Access.Context)?.UserCache; }
        }

        public new SqlDatabase Database
        {
            get { return ((IDatabaseContext)Access.Context)?.Database; }
        }

        public ContextDescriptor Descriptor
        {
            get { return _descriptor; }
        }

        public ContextCacheManager Cache
        {
            get { return _cache; }
        }

        public ContextDataManager Storage
        {
            get { return _storage; }
        }

        public DictionaryManager Dictionary
        {
            get { return _lookup; }
        }

        public TableSchemaManager TableSchema
        {
            get { return _table; }
        }

        public Guid GUID
        {
            get { return _guid; }
        }

        /// <summary>
        /// Closing does nothing here; the proxy and managers are left as they are.
        /// </summary>
        public void Close()
        {

        }

        public void Clear()
        {
            // Managers are cleared in this order, and an exception in one skips the rest and is
            // swallowed, so Clear never reports failure.
            try
            {
                _cache.Clear();
                _storage.Clear();
                _lookup.Clear();
                _table.Clear();
            }
            catch
            {

            }
        }

        /// <summary>
        /// This context never starts as store admin.
        /// </summary>
        public bool StartAsStoreAdmin
        {
            get { return false; }
        }

        /// <summary>
        /// The explicit interface member simply forwards to the base class Application.
        /// </summary>
        ContextApplicationManager IBusinessContextBase.Application
        {
            get
            {
                return base.Application;
            }
        }
    }
}
