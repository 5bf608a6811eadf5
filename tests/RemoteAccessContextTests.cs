/*
 * Tests of the remote access context that need no server. They cover the proxy getter without a
 * proxy and session members read through the access manager's context. They also cover the seeded
 * storage, clearing of the collections, and null-type checks on every proxy operation.
 */
using System;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.DB;
using MELDADEX.APP.ServiceClient;
using Xunit;

namespace ServiceClient.Tests
{
    public class RemoteAccessContextTests
    {
        /// <summary>
        /// Concrete context with every session member set, so the test can compare the references
        /// the remote context hands back.
        /// </summary>
        private class SessionContext : BusinessContextBase
        {
            public SessionContext()
            {
                DataCommand = new DataCommandManager();
                UserCache = new MiniCache();
                Database = new SqlDatabase();
            }
        }

        private class MiniCache : IMiniCache
        {
        }

        [Fact]
        public void ProxyWithoutManagerThrowsInvalidContextText()
        {
            var context = new RemoteAccessContext(new ContextAccessManager(), null);

            // Reading Proxy itself throws when the context was built with a null proxy.
            var ex = Assert.Throws<Exception>(() => context.Proxy);

            Assert.Equal(ResAppText.Text("ERR_INVALID_CONTEX"), ex.Message);
        }

        [Fact]
        public void SessionMembersComeFromAccessContext()
        {
            var access = new ContextAccessManager();
            var context = new RemoteAccessContext(access, new RemoteAccessProxy());

            // Before the access manager holds a context, all three members read as null rather
            // than throwing.
            Assert.Null(context.DataCommand);
            Assert.Null(context.UserCache);
            Assert.Null(context.Database);

            var session = new SessionContext();
            // The context is set only after construction, yet the next asserts see its members, so
            // they are not fixed when the remote context is built.
            access.Context = session;

            Assert.Same(session.DataCommand, context.DataCommand);
            Assert.Same(session.UserCache, context.UserCache);
            Assert.Same(session.Database, context.Database);
        }

        [Fact]
        public void StorageHoldsDescriptorAndClearEmptiesManagers()
        {
            var context = new RemoteAccessContext(new ContextAccessManager(), new RemoteAccessProxy());

            // A new context's Storage already holds exactly one entry, a DescriptorRms.
            Assert.IsType<DescriptorRms>(Assert.Single(context.Storage));

            context.Cache.Add("a", 1);
            context.Dictionary.Add("b", 2);
            context.TableSchema.Add("c", 3);
            // Clear empties all four collections, including the descriptor seeded in Storage.
            context.Clear();

            Assert.Empty(context.Cache);
            Assert.Empty(context.Storage);
            Assert.Empty(context.Dictionary);
            Assert.Empty(context.TableSchema);
        }

        [Fact]
        public void ProxyRejectsNullTypeBeforeSending()
        {
            var context = new RemoteAccessContext(new ContextAccessManager(), new RemoteAccessProxy());
            var proxy = context.Proxy;

            // Every proxy operation rejects a null type with ArgumentNullException, whatever the
            // other arguments are.
            Assert.Throws<ArgumentNullException>(() => proxy.Select(context, null, null, null, null, null));
            Assert.Throws<ArgumentNullException>(() => proxy.Get(context, null, "1", null));
            Assert.Throws<ArgumentNullException>(() => proxy.Post(context, null, "x", "1", null));
            Assert.Throws<ArgumentNullException>(() => proxy.PostAsync(context, null, "x", null, null, null));
        }
    }
}
