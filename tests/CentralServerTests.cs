/*
 * Integration tests that drive the remote proxy and the REST helper against the server the fixture
 * starts. All tests in the class share that fixture and so one record store. The assertions pin
 * down what callers observe: records come back as their posted types, and server errors surface as
 * thrown or returned exceptions. No call leaves a connection open, and an unreachable address
 * yields a fixed failure value for each entry point.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading.Tasks;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.ServiceClient;
using Xunit;

namespace ServiceClient.Tests
{
    /// <summary>
    /// One class, so these tests never run beside each other while one changes the configured
    /// address.
    /// </summary>
    public class CentralServerTests : IClassFixture<CentralServerFixture>
    {
        /// <summary>
        /// Nested, so its full name includes the enclosing test class and differs from the example
        /// program's Customer.
        /// </summary>
        public class Customer
        {
            public string Name { get; set; }

            public string City { get; set; }
        }

        /// <summary>
        /// Adds no members, yet is a separate type, so the server keeps its records apart from
        /// Customer records.
        /// </summary>
        public class Supplier : Customer
        {
        }

        private CentralServerFixture _fixture;
        private RemoteAccessContext _context;

        public CentralServerTests(CentralServerFixture fixture)
        {
            _fixture = fixture;
            // xUnit builds a new instance for each test, so each test gets a fresh context while
            // the fixture and its stored records stay shared.
            _context = new RemoteAccessContext(new ContextAccessManager(), new RemoteAccessProxy());
        }

        [Fact]
        public void PostThenGetAndSelectByQuery()
        {
            var proxy = _context.Proxy;

            proxy.Post(_context, typeof(Customer), new Customer { Name = "Ada", City = "London" }, "1", null);
            proxy.Post(_context, typeof(Customer), new Customer { Name = "Alan", City = "Manchester" }, "2", null);
            // Key 1 is reused for a Supplier; records are kept per type, so this neither
            // overwrites the Customer under key 1 nor appears in the Customer select below.
            proxy.Post(_context, typeof(Supplier), new Supplier { Name = "Grace", City = "London" }, "1", null);

            // Get hands back a decoded object of the posted type, not raw text.
            var got = Assert.IsType<Customer>(proxy.Get(_context, typeof(Customer), "2", null));
            Assert.Equal("Alan", got.Name);
            Assert.Equal("Manchester", got.City);

            // The query sets only City, and the server skips null properties, so a Customer record
            // matches on City alone. Other tests post key 1 with these same values, and their
            // keyless posts use other cities. The single match therefore holds in any test order.
            var found = Assert.IsType<List<object>>(proxy.Select(_context, typeof(Customer), new Customer { City = "London" }, null, null, null));
            Assert.Equal("Ada", Assert.IsType<Customer>(Assert.Single(found)).Name);
        }

        [Fact]
        public void PostAsyncReturnsStoredRecordOrServerException()
        {
            var proxy = _context.Proxy;

            // No key is given, so the server stores the record under the next free numeric key and
            // returns it, decoded here.
            var stored = Assert.IsType<Customer>(proxy.PostAsync(_context, typeof(Customer), new Customer { Name = "Linus", City = "Helsinki" }, null, null, null));
            Assert.Equal("Linus", stored.Name);

            // A null record makes the server answer with an encoded exception, which PostAsync
            // returns as its result rather than throwing.
            Assert.IsType<Exception>(proxy.PostAsync(_context, typeof(Customer), null, null, null, null));
        }

        [Fact]
        public void GetOfMissingKeyThrowsServerMessage()
        {
            // No record exists under this key, so Get throws with the server's text, built from
            // the type's full name and the key.
            var ex = Assert.Throws<Exception>(() => _context.Proxy.Get(_context, typeof(Customer), "missing", null));

            Assert.Equal("No " + typeof(Customer).FullName + " record under key 'missing'.", ex.Message);
        }

        [Fact]
        public async Task EveryCallClosesItsConnection()
        {
            // Each client path runs once before the check: Post, PostAsync, the ping query and the
            // e-mail settings request.
            _context.Proxy.Post(_context, typeof(Customer), new Customer { Name = "Ada", City = "London" }, "1", null);
            _context.Proxy.PostAsync(_context, typeof(Customer), new Customer { Name = "Alan", City = "Manchester" }, null, null, null);
            await RestServiceHelper.QueryApi("ping");
            await RestServiceHelper.GetEmailSettings();

            int port = new Uri(_fixture.Url).Port;
            // Any established TCP connection on the machine whose remote port is the server's port
            // counts as left open, so one kept-alive call fails the test.
            Assert.DoesNotContain(IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections(), c => c.State == TcpState.Established && c.RemoteEndPoint.Port == port);
        }

        [Fact]
        public async Task ClosedPortFailsEveryCall()
        {
            // Binding to port 0 lets the system pick a free port; stopping the listener right
            // after leaves that port with nothing listening.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            ApplicationSession.Configuration.CentralServerURL = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            try
            {
                // Each entry point has its own failure form: false from the health check, an
                // exception with the resource text from Get, SERVER_CONNECT_ERROR from QueryApi
                // and an empty string from GetEmailSettings.
                Assert.False(RestServiceHelper.CheckServerHealth());

                var ex = Assert.Throws<Exception>(() => _context.Proxy.Get(_context, typeof(Customer), "1", null));
                Assert.Equal(ResAppText.Text("MSG_UNABLE_TO_CONNECT_TO_CENTRAL_SERVICE"), ex.Message);

                Assert.Equal(RestServiceHelper.SERVER_CONNECT_ERROR, await RestServiceHelper.QueryApi("ping"));
                Assert.Equal(string.Empty, await RestServiceHelper.GetEmailSettings());
            }
            finally
            {
                // Restores the fixture's address even when an assertion fails, since later tests
                // in the class rely on the shared configuration.
                ApplicationSession.Configuration.CentralServerURL = _fixture.Url;
            }
        }

        [Fact]
        public async Task QueryApiAndEmailSettingsReturnServerText()
        {
            // The server answers ping with pong and returns the settings file text unchanged, read
            // here from the same output directory.
            Assert.Equal("pong", await RestServiceHelper.QueryApi("ping"));
            Assert.Equal(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "emailsettings.json")), await RestServiceHelper.GetEmailSettings());
        }
    }
}
