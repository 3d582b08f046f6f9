/*
 * A WebClient that attaches one shared CookieContainer to each HTTP request it creates, so cookies
 * set by one request are sent with later requests that use the same container.
 */
using System;
using System.Net;

namespace Updater.Data
{
    public class CookieAwareWebClient : WebClient
    {
        private readonly CookieContainer _cookie;

        public CookieAwareWebClient(CookieContainer cookie)
        {
            _cookie = cookie;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            var webRequest = base.GetWebRequest(address);
            var httpWebRequest = webRequest as HttpWebRequest;

            if (httpWebRequest != null)
            {
                httpWebRequest.CookieContainer = _cookie;
            }
            return webRequest;
        }
    }
}
