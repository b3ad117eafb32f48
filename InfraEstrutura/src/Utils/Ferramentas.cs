/*
 * Holds string helpers (an uppercase hex MD5 digest, and random alphanumeric strings drawn from
 * one shared cryptographic generator) and a check that a URL uses http or https and resolves only
 * to public addresses. It also declares plain classes shaped like a geocoding response: Geocode
 * holds results, each with address components, a formatted address and a Geometry, whose location
 * type text maps to a LocationTypeOrder value.
 */
using InfraEstrutura.Util;
using InfraEstrutura.Util.Dicionarios;
using InfraEstrutura.Util.EntityCode;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using static InfraEstrutura.Util.Geo;

namespace InfraEstrutura.Utils
{
    public static class Ferramentas
    {
        /// <summary>
        /// UTF-8 fixes the bytes that get hashed, so the same text gives the same digest on every
        /// machine.
        /// </summary>
        static Encoding encoding = System.Text.Encoding.UTF8;
        /// <summary>
        /// One generator serves all calls; ProximoIndice locks on it before each read.
        /// </summary>
        static RandomNumberGenerator random = RandomNumberGenerator.Create();

        public static string md5(string parametro)
        {
            using (MD5 md5Hash = MD5.Create())
            {
                byte[] data = md5Hash.ComputeHash(encoding.GetBytes(parametro));

                StringBuilder sBuilder = new StringBuilder();

                foreach (byte itemByte in data)
                {
                    // X2 writes each byte as two uppercase hex digits, so the 16-byte MD5 hash
                    // becomes a 32-character string.
                    sBuilder.Append(itemByte.ToString("X2"));
                }

                return sBuilder.ToString();
            }
        }

        public static string RandomString(int length)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            // Repeats the alphabet length times and picks one character from each copy, so length
            // 0 yields an empty string and a negative length throws.
            return new string(Enumerable.Repeat(chars, length)
              .Select(s => s[ProximoIndice(s.Length)]).ToArray());
        }

        /// <summary>
        /// Reduces four random bytes modulo limite to an index from 0 to limite - 1; limite must be
        /// positive, since 0 makes the modulo divide by zero.
        /// </summary>
        private static int ProximoIndice(int limite)
        {
            byte[] bytes = new byte[4];
            // The lock keeps threads from reading the shared generator at the same time.
            lock (random)
            {
                random.GetBytes(bytes);
            }
            // E.g. bytes reading as 100 with limite 36 give 100 % 36 = 28, which is the character
            // '2' in the alphabet above.
            return (int)(BitConverter.ToUInt32(bytes, 0) % (uint)limite);
        }

        /// <summary>
        /// Whether a proxy may fetch the address: http or https, and a host that resolves only to public
        /// addresses (no loopback, private, link-local, carrier-grade NAT or unspecified one).
        /// </summary>
        public static bool EnderecoPermitido(Uri uri)
        {
            // Any other scheme, such as ftp or file, is refused before DNS is consulted.
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
                return false;
            IPAddress[] enderecos;
            try
            {
                // DnsSafeHost drops the brackets from IPv6 literals, so those resolve as well.
                enderecos = Dns.GetHostAddresses(uri.DnsSafeHost);
            }
            catch (Exception)
            {
                // A host that cannot be resolved counts as not allowed.
                return false;
            }
            // A host with no addresses is refused rather than passing the loop with nothing
            // checked.
            if (enderecos.Length == 0)
                return false;
            // One disallowed address rejects the whole host, so a name resolving to both public
            // and private addresses fails.
            foreach (IPAddress ip in enderecos)
            {
                IPAddress end = ip.IsIPv4MappedToIPv6 ? ip.MapToIPv4() : ip;
                if (IPAddress.IsLoopback(end) || end.IsIPv6LinkLocal || end.IsIPv6SiteLocal || end.Equals(IPAddress.Any) || end.Equals(IPAddress.IPv6Any))
                    return false;
                byte[] b = end.GetAddressBytes();
                if (end.AddressFamily == AddressFamily.InterNetwork)
                {
                    if (b[0] == 0 || b[0] == 10 || b[0] == 127 || (b[0] == 169 && b[1] == 254) || (b[0] == 172 && b[1] >= 16 && b[1] <= 31) || (b[0] == 192 && b[1] == 168) || (b[0] == 100 && b[1] >= 64 && b[1] <= 127))
                        return false;
                }
                else if (end.AddressFamily == AddressFamily.InterNetworkV6 && (b[0] & 0xFE) == 0xFC)
                {
                    // The mask keeps the top seven bits, so first bytes 0xFC and 0xFD match: the
                    // fc00::/7 unique local range.
                    return false;
                }
            }
            // Reached only when every resolved address has passed all the checks.
            return true;
        }
    }

    public class AddressComponent
    {
        public string long_name { get; set; }
        public string short_name { get; set; }
        public List<string> types { get; set; }
    }

    public class Location
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class Northeast
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class Southwest
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class Viewport
    {
        public Northeast northeast { get; set; }
        public Southwest southwest { get; set; }
    }

    public class Geometry
    {
        public Location location { get; set; }
        public string location_type { get; set; }

        /// <summary>
        /// Compares the upper-cased text with four known names; any other text falls back to
        /// RangeInterpolated, and a null location_type throws on ToUpper.
        /// </summary>
        public LocationTypeOrder LocationType
        {
            get
            {
                if (location_type.ToUpper() == "ROOFTOP")
                    return LocationTypeOrder.RoofTop;
                else if (location_type.ToUpper() == "GEOMETRIC_CENTER")
                    return LocationTypeOrder.GeometricCenter;
                else if (location_type.ToUpper() == "APPROXIMATE")
                    return LocationTypeOrder.Approximate;
                else if (location_type.ToUpper() == "RANGE_INTERPOLATED")
                    return LocationTypeOrder.RangeInterpolated;
                else
                    return LocationTypeOrder.RangeInterpolated;
            }
        }

        public Viewport viewport { get; set; }
    }

    public class Result
    {
        public List<AddressComponent> address_components { get; set; }
        public string formatted_address { get; set; }
        public Geometry geometry { get; set; }
        public List<string> types { get; set; }
    }

    public class Geocode
    {
        public List<Result> results { get; set; }
        public string status { get; set; }
    }
}
