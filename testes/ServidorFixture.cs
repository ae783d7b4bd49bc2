/*
 * Starts a prescon_server.Servidor on a free loopback port, with accounts read from contas.xml
 * beside the test binaries, and exposes its base URL for tests; Dispose stops it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace testes
{
    /// <summary>
    /// O servidor substituto da Prescon numa porta livre de 127.0.0.1, fechado ao fim
    /// </summary>
    public class ServidorFixture : IDisposable
    {
        public readonly string Url;
        private readonly prescon_server.Servidor servidor;

        public ServidorFixture()
        {
            var porta = PortaLivre();
            Url = "http://127.0.0.1:" + porta;
            servidor = new prescon_server.Servidor(porta, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "contas.xml"));
            servidor.Iniciar();
        }

        public static int PortaLivre()
        {
            // Binding port 0 lets the operating system pick an unused port.
            var escuta = new TcpListener(IPAddress.Loopback, 0);
            escuta.Start();
            var porta = ((IPEndPoint)escuta.LocalEndpoint).Port;
            // The listener is released so the server can bind the same port.
            escuta.Stop();
            return porta;
        }

        public void Dispose()
        {
            servidor.Parar();
        }
    }
}
