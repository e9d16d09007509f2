/*
 * Reads the site name from appSettings on every access, with no caching.
 */
using System.Configuration;

namespace EvreTix.Components
{
    public class SiteConfig
    {
        public class SiteInfo
        {
            /// <summary>
            /// 站点名称，取自web.config的SiteName
            /// </summary>
            public static string SiteName
            {
                // Returns null if the key is missing.
                get { return ConfigurationManager.AppSettings["SiteName"]; }
            }
        }
    }
}
