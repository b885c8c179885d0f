/*
 * Runs FisServer on a free loopback port over a private copy of the FisData files, and hands out
 * client configs pointing at it; Dispose stops the server and deletes the copy.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Branevik.FisProxyClient;
using Branevik.Stubs.FisService;

namespace Branevik.Tests
{
    /// <summary>
    /// Starts the FIS stand-in on a free localhost port over a fresh copy of its data files.
    /// </summary>
    public sealed class FisStandIn : IDisposable
    {
        public readonly string Url;
        public readonly string DataDir;
        private readonly FisServer server;

        public FisStandIn()
        {
            DataDir = TraStandIn.CopyToTemp("FisData");
            // Port 0 lets the system choose a free port. The probe listener is stopped before
            // FisServer binds that same port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://localhost:" + port + "/";
            server = new FisServer(DataDir);
            server.Start(Url);
        }

        /// <summary>
        /// The client's endpoint is the server URL plus Service.asmx. The password hash is passed
        /// through as given.
        /// </summary>
        public FisProxyClientConfig Config(string user, string passwordSha1)
        {
            return new FisProxyClientConfig(user, passwordSha1, Url + "Service.asmx");
        }

        public void Dispose()
        {
            // The server is stopped before its data directory is removed.
            server.Dispose();
            Directory.Delete(DataDir, true);
        }
    }
}
