/*
 * Reads the proxy settings from the application's settings XML once, at construction, and turns
 * them into a WebProxy on request. getProxy chooses among no proxy, the system proxy, or a manual
 * host and port with decrypted credentials. A failure while reading is rethrown as
 * InitializeProxyException and a failure while building as GetProxyException, each keeping the
 * original as inner exception.
 */
using System;
using Beldaza.Core.Framework;
using Beldaza.Core.Settings;
using Beldaza.Core.Settings.Cryptography;
using FenteLio;
using System.Net;
using System.Xml;

namespace Beldaza.Core.Web
{
    public class EvdaniaWebProxy : IEvdaniaWebProxy
    {
        private BeldazaApplicationDataRepository m_dataRepo;
        private BeldazaProxySettings m_proxySettings;

        public EvdaniaWebProxy()
        {
            try
            {
                m_dataRepo = new BeldazaApplicationDataRepository();
                m_dataRepo.Initialize();

                XmlDocument document = new XmlDocument();
                // With no resolver set, external references in the settings file are not fetched
                // while loading.
                document.XmlResolver = null;
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(document.NameTable);
                // Every XPath below uses this prefix, so the settings elements must be in this
                // namespace or no node is found.
                nsmgr.AddNamespace("beldaza", "www.ixlavo.de/beldaza/2012/06");
                document.Load(m_dataRepo.GetSettingsFilePath());
                XmlNode nodeSetting = document.SelectSingleNode("/beldaza:Beldaza", nsmgr);


                m_proxySettings = new BeldazaProxySettings();
                // Enum.Parse throws on text that is not an E_ProxySettings member, and a missing
                // node makes InnerText throw; both end in InitializeProxyException.
                m_proxySettings.ProxySetting = validate((Nullable<E_ProxySettings>)Enum.Parse(typeof(E_ProxySettings), nodeSetting.SelectSingleNode("beldaza:Proxy/beldaza:ProxySetting", nsmgr).InnerText));
                m_proxySettings.ProxyHost = validate(nodeSetting.SelectSingleNode("beldaza:Proxy/beldaza:ProxyHost", nsmgr).InnerText);
                m_proxySettings.ProxyPort = validate(nodeSetting.SelectSingleNode("beldaza:Proxy/beldaza:ProxyPort", nsmgr).InnerText);
                // Username and password stay as stored text here and are decrypted only in
                // getProxy.
                m_proxySettings.ProxyUsername = validate(nodeSetting.SelectSingleNode("beldaza:Proxy/beldaza:ProxyUsername", nsmgr).InnerText);
                m_proxySettings.ProxyPassword = validate(nodeSetting.SelectSingleNode("beldaza:Proxy/beldaza:ProxyPassword", nsmgr).InnerText);
            }
            catch (Exception Exceptext)
            {
                throw new InitializeProxyException(Exceptext);
            }
        }

        public WebProxy getProxy()
        {
            try
            {
                // NoProxy yields null, so callers must handle a null return.
                if (m_proxySettings.ProxySetting == E_ProxySettings.NoProxy)
                {
                    return null;
                }
                else if (m_proxySettings.ProxySetting == E_ProxySettings.SystemSettings)
                {
                    // When the system proxy carries no credentials the default proxy is returned;
                    // otherwise the system proxy is cast to WebProxy, and any exception from that
                    // ends in GetProxyException.
                    if (WebRequest.GetSystemWebProxy().Credentials == null)
                        return WebProxy.GetDefaultProxy();
                    return (WebProxy)WebRequest.GetSystemWebProxy();
                }
                else
                {
                    int outPort;
                    // A port that is not an integer, such as an empty string, falls back to 3128,
                    // while "8080" parses to 8080.
                    bool portSettext = int.TryParse(m_proxySettings.ProxyPort, out outPort);

                    if (!portSettext)
                        outPort = 3128;

                    WebProxy proxy = new WebProxy(m_proxySettings.ProxyHost, outPort);

                    // Credentials are always attached, even when the username and password are
                    // both empty.
                    // The settings hold the credentials encrypted (see the settings dialog).
                    var textCryptoProvider = new BeldazaTextCryptographyProvider();
                    proxy.Credentials = new NetworkCredential(textCryptoProvider.DecryptAES(m_proxySettings.ProxyUsername), textCryptoProvider.DecryptAES(m_proxySettings.ProxyPassword));

                    return proxy;
                }

                
            }
            catch (Exception Exceptext)
            {
                throw new GetProxyException(Exceptext);
            }
        }

        private string validate(string str)
        {
            if (String.IsNullOrEmpty(str))
                return "";
            return str;
        }

        /// <summary>
        /// Maps a missing value to NoProxy, the mode in which getProxy returns null.
        /// </summary>
        private E_ProxySettings? validate(E_ProxySettings? eProxySettings)
        {
            if (!eProxySettings.HasValue)
                return E_ProxySettings.NoProxy;
            return eProxySettings;
        }
    }

    public class InitializeProxyException : System.Exception
    {
        public InitializeProxyException(System.Exception InnerException) :
            base("Proxy could not be initialized. Unknown Error", InnerException)
        { }
    }

    public class GetProxyException : System.Exception
    {
        public GetProxyException(System.Exception InnerException) :
            base("Could not get proxy. Unknown Error", InnerException)
        { }
    }
}
