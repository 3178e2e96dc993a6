// Stand-in for the outside utility library, which can't be had here.
using System.Net;
using System.Net.NetworkInformation;

namespace Velneto.RISr2.Lib.util
{
    public static class EnvironmentHelper
    {
        /// <summary>
        /// The host name, plus the DNS domain where the machine has one.
        /// </summary>
        public static string GetFullComputerName()
        {
            var host = Dns.GetHostName();
            var domain = IPGlobalProperties.GetIPGlobalProperties().DomainName;
            return string.IsNullOrEmpty(domain) || host.EndsWith("." + domain) ? host : host + "." + domain;
        }
    }
}
