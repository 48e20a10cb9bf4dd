namespace ModbusMasterToolPC
{
    using System;
    using System.Net.Sockets;

    public class TcpClientWithTimeout
    {
        public static TcpClient Connect(string hostname, int port, int timeoutMilliseconds)
        {
            TcpClient client = new TcpClient();

            IAsyncResult ar = client.BeginConnect(hostname, port, null, null);
            System.Threading.WaitHandle wh = ar.AsyncWaitHandle;
            // WaitOne returns false when the wait expires; closing the client abandons the pending
            // connect so no socket is left open.
            if (!wh.WaitOne(timeoutMilliseconds, false))
            {
                client.Close();
                throw new TimeoutException("TcpClient connection timed out.");
            }

            // EndConnect rethrows any connect failure, such as a refused connection or unknown
            // host. The client is closed first so that its socket is not left open.
            try
            {
                client.EndConnect(ar);
            }
            catch
            {
                client.Close();
                throw;
            }
            return client;
        }
    }
}
