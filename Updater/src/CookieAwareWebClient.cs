/*
 * Extends WebClient so that each HTTP request it builds uses the CookieContainer given at
 * construction, which carries cookies across calls.
 */
using System;
using System.Net;

namespace Updater {
  /// ********************************
  /// クッキー情報を保持出来る拡張WebClientクラス
  /// ********************************
  public class CookieAwareWebClient : WebClient {
    private CookieContainer cookie { get; set; }

    public CookieAwareWebClient(CookieContainer cookie) {
      this.cookie = cookie;
    }

    protected override WebRequest GetWebRequest(Uri address) {
      WebRequest w = base.GetWebRequest(address);

      HttpWebRequest webRequest = w as HttpWebRequest;
      // Requests that are not HTTP, such as FTP or file requests, are returned without cookies.
      if (webRequest != null) {
        webRequest.CookieContainer = cookie;
      }

      return w;
    }
  }
}
