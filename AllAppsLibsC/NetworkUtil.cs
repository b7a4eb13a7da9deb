namespace AllAppsLibsC
{
    using System.Net.NetworkInformation;

    /// <summary>
    /// Utility class containing API functions for network operations
    /// </summary>
    public static class NetworkUtil
    {
        /// <summary>
        /// Checks if a ping request to the specified host succeeds
        /// </summary>
        /// <param name="nameOrAddress">either an IP address (IPv4 or IPv6) or a domain name</param>
        /// <param name="throwExceptionOnError">true to throw any exception thrown internally, or false to fail quietly</param>
        /// <returns>whether the specified host can be contacted</returns>
        public static bool PingHost(string nameOrAddress, bool throwExceptionOnError = false)
        {
            var pingable = false;
            using (var pinger = new Ping())
            {
                try
                {
                    // Blocks until a reply or the default timeout. Only PingException is governed
                    // by the flag; other exceptions always propagate.
                    var reply = pinger.Send(nameOrAddress);
                    // Any status other than Success, such as TimedOut, gives false.
                    pingable = reply.Status == IPStatus.Success;
                }
                catch (PingException e)
                {
                    // Discard or throw PingExceptions depending on throwExceptionOnError parameter
                    if (throwExceptionOnError)
                    {
                        throw e;
                    }
                }
            }

            return pingable;
        }

        /// <summary>
        ///     Blocking method to Ping a RIU IP Address
        /// </summary>
        /// <param name="nameOrAddress">
        ///     A hostName. e.g. "localHost"
        ///     or an IP Address in string format. e.g. "203.0.113.1"
        /// </param>
        public static bool PingHostSync(string nameOrAddress)
        {
            var pingable = false;
            using var pingSender = new Ping();
            var options = new PingOptions { DontFragment = true };
            var data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
            var buffer = System.Text.Encoding.ASCII.GetBytes(data);
            // Milliseconds. A reply slower than this counts as unreachable. The payload is 32
            // ASCII bytes and must not be fragmented.
            var timeout = 120;
            // Exceptions are not caught here, unlike in PingHost.
            var reply = pingSender.Send(nameOrAddress, timeout, buffer, options);
            if (reply.Status == IPStatus.Success)
            {
                pingable = true;
            }

            return pingable;
        }
    }
}
