/*
 * Holds command names, a request shape and a response shape for license lookups, plus a class
 * whose two methods build responses locally. The list method returns an empty list, and the single
 * lookup copies the request's Client into a response whose expiry is the current local time.
 */
using System;
using System.Collections.Generic;

namespace Web_API
{
    public class eAPICommands
    {
        public const string eAllLicenses = "All";
        public const string eClientLicense = "Client";
    }

    public class xAPI
    {
        public string API_url { get; set; }
        public string Command { get; set; } //	All or client
        public string Arguments { get; set; }
        public string UserId { get; set; }
        public string Password { get; set; }
        public string Client { get; set; }
    }

    public class xAPI_Response
    {
        public string clientUid = string.Empty;
        public DateTime licenseExp = DateTime.MinValue;
    }

    public class Web_API
    {
        public List<xAPI_Response> GetClientLicenses()
        {
            return new List<xAPI_Response>();
        }

        /// <summary>
        /// A null api_ throws NullReferenceException when Client is read.
        /// </summary>
        public xAPI_Response GetClientLicense(xAPI api_)
        {
            return new xAPI_Response()
            {
                clientUid = api_.Client,
                licenseExp = DateTime.Now,
            };
        }
    }
}
