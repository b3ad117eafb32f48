/*
 * Supplies the bus server's network endpoint from appSettings, falling back to a built-in default
 * when the key is missing or empty. Nothing is cached, so each read of ServidorBUS goes back to
 * the configuration and, for a host name, to DNS.
 */
using System;
using System.Configuration;
using System.Net;

namespace ServicoRalriLio.Config
{
	public static class Configuracao
	{
        public static IPEndPoint ServidorBUS
        {
            get
            {
                return GetEndPoint("EndpointServidorBus", "127.0.0.1:10151"); 
            }
        }

        private static String Get(String setting, String _default)
        {
            String val = ConfigurationManager.AppSettings[setting];
            return String.IsNullOrEmpty(val) ? _default : val;
        }

		private static IPEndPoint GetEndPoint(String setting, String _default)
		{
			return ParseEP(Get(setting, _default));
		}

		private static Uri GetUri(String setting, String _default)
		{
            return new Uri(Get(setting, _default));
		}

        private static int GetInt(String setting, int _default)
        {
            String val = ConfigurationManager.AppSettings[setting];
            int i;
            return Int32.TryParse(val, out i) ? i : _default;
        }

		/// <summary>
		/// Splits on ':' into host and port, and resolves a host that is not an IP literal by DNS,
		/// using its first address. A resolution failure becomes ArgumentException. Any other
		/// failure, such as a missing or out-of-range port, becomes FormatException.
		/// </summary>
		private static IPEndPoint ParseEP(String _ep)
		{
			try
			{
                String[] ep = _ep.Split(new[] { ':' });
                IPAddress host;
                if (!IPAddress.TryParse(ep[0], out host))
                {
                    var hostEntry = Dns.GetHostEntry(ep[0]);
                    host = hostEntry.AddressList[0];
                }
                return new IPEndPoint(host, Int32.Parse(ep[1]));

			} catch (System.Net.Sockets.SocketException) {
				throw new ArgumentException("Cannot resolve " + _ep + ".");
			} catch (Exception) {
				throw new FormatException("String " + _ep + " is not a valid endpoint.");
			}
		}
	}
}
