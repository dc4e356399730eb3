using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using prineTia.Framework;

namespace TestMySqlConnection
{
    /// <summary>Why the last try failed: the kind of error and its message.</summary>
    public class TestResponse
    {
        public string error = string.Empty;
        public string message = string.Empty;
    }

    /// <summary>
    /// Tells whether a server answers at host_name:port_number: the name is looked up within
    /// dns_timeout ms, then each of its addresses gets connect_timeout ms to take a connection;
    /// connect_try_count tries, connect_try_wait ms apart.
    /// </summary>
    public class TestMySqlConnection
    {
        public TestResponse m_response = new TestResponse();

        public bool TestConnection(xParamDictionary params_)
        {
            for (int i = 1; ; i++)
            {
                try
                {
                    var lookup = Dns.GetHostAddressesAsync(params_.ParamString("host_name"));
                    if (!lookup.Wait(params_.ParamInt("dns_timeout")))
                        throw new TimeoutException("The host name was not resolved in time");
                    foreach (IPAddress address in lookup.Result)
                        if (Connect(address, params_.ParamInt("port_number"), params_.ParamInt("connect_timeout")))
                            return true;
                }
                catch (Exception ex)
                {
                    Failed(ex);
                }
                if (i >= params_.ParamInt("connect_try_count", "1"))
                    return false;
                Thread.Sleep(params_.ParamInt("connect_try_wait"));
            }
        }

        private bool Connect(IPAddress address_, int port_, int timeout_)
        {
            using (var client = new TcpClient(address_.AddressFamily))
            {
                try
                {
                    if (client.ConnectAsync(address_, port_).Wait(timeout_))
                        return true;
                    throw new TimeoutException("No answer from " + address_ + ":" + port_ + " in time");
                }
                catch (Exception ex)
                {
                    Failed(ex);
                    return false;
                }
            }
        }

        private void Failed(Exception ex_)
        {
            Exception cause = ex_ is AggregateException ? ex_.InnerException : ex_;
            m_response.error = cause.GetType().Name;
            m_response.message = cause.Message;
        }
    }
}
