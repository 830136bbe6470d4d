/*
 * Keeps the list of services and their links in an encrypted XML file under config and mirrors it
 * into GlobalInfo.g_dirServices. LoadSeverce decrypts the file through HSXmlCrypto, reads each
 * holysky/Services/Service element and calls LoadServiceLinks for each service to read its
 * Links/Link children. Every add, update and delete method repeats the same decrypt-and-parse step
 * and edits the element it finds by id. It then writes the document back with XmlDocument.Save and
 * calls LoadSeverce, so after a saved change the global dictionary is rebuilt from the file.
 * Errors are logged, and the change methods report them only through a false return.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using Newtonsoft.Json;

using HolyskyComm.library;

namespace MemberRiskClient
{
    public class MyServiceXml
    {
        /// <summary>
        /// Returns a new instance on every call rather than a shared one.
        /// </summary>
        public static MyServiceXml Instance()
        {
            return new MyServiceXml();
        }

        /// <summary>
        /// Full path of the services file, fixed in the constructor, so a later change to
        /// GlobalInfo.g_szDomainPath does not reach an existing instance.
        /// </summary>
        private string m_szServiceFilePath = string.Empty;

        public MyServiceXml()
        {
            // Joins the domain path and config\services.xml with a backslash; each method checks
            // on its own whether the file exists.
            m_szServiceFilePath = string.Format("{0}\\{1}", GlobalInfo.g_szDomainPath, "config\\services.xml");
        }

        #region 加载服务相关
        /// <summary>
        /// Rebuilds GlobalInfo.g_dirServices from the file. The dictionary is emptied before
        /// reading. A missing file, an empty decrypt result or an exception part way through
        /// therefore leaves it empty, or holding only the services read up to that point.
        /// </summary>
        public void LoadSeverce()
        {
            try
            {
                // An existing dictionary is cleared rather than replaced, so code holding a
                // reference to it sees the new contents.
                if (GlobalInfo.g_dirServices != null)
                {
                    GlobalInfo.g_dirServices.Clear();
                }
                else
                {
                    GlobalInfo.g_dirServices = new Dictionary<long, MyService>();
                }

                if (File.Exists(m_szServiceFilePath))
                {
                    //Xml解密
                    string szOut = HSXmlCrypto.Instance().LoadXmlFile(m_szServiceFilePath);

                    // HSXmlCrypto returns the decrypted XML text, and an empty result is treated
                    // like a missing file.
                    if (!string.IsNullOrEmpty(szOut))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        // With no resolver set, LoadXml does not fetch external resources such as
                        // DTDs named in the document.
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(szOut);
                        // The path starts from the document node, so the root element must be
                        // named holysky.
                        XmlNodeList nodeList = xmlDoc.SelectNodes("holysky/Services/Service");
                        if (nodeList != null && nodeList.Count > 0)
                        {
                            foreach (XmlNode node in nodeList)
                            {
                                XmlElement element = (XmlElement)node;
                                if (element != null)
                                {
                                    long lId = -1;
                                    // An id that is absent or not a whole number becomes -1. That
                                    // service is skipped, as are services with negative ids; for
                                    // example id="abc" or id="-2" adds nothing.
                                    if (!long.TryParse(element.GetAttribute("id"), out lId)) { lId = -1; }
                                    if (lId >= 0)
                                    {
                                        MyService oService = new MyService();
                                        oService.m_lId = lId;

                                        oService.m_szName = element.GetAttribute("name");

                                        oService.m_szTradeHttpServlet = element.GetAttribute("tradehttpservlet");

                                        oService.m_szWebSocketServlet = element.GetAttribute("websocketservlet");

                                        oService.m_szHelpServlet = element.GetAttribute("helpservlet");

                                        bool bSelect = false;
                                        string szSelect = element.GetAttribute("select");
                                        // Only the exact text "1" selects; "true", "01" or a
                                        // missing attribute leave the service unselected.
                                        if (!string.IsNullOrEmpty(szSelect) && szSelect.Equals("1")) { bSelect = true; }
                                        oService.m_bSelect = bSelect;

                                        // Run mode defaults to Http, and a numeric value is kept
                                        // only when it names a defined member. Convert.ToInt32
                                        // throws on text that is not a number, and the outer catch
                                        // then ends the whole load.
                                        enServiceRunMode enService = enServiceRunMode.Http;
                                        string szRunMode = element.GetAttribute("runmode");
                                        if (!string.IsNullOrEmpty(szRunMode)
                                            && Enum.IsDefined(typeof(enServiceRunMode), Convert.ToInt32(szRunMode)))
                                        {
                                            enService = (enServiceRunMode)Enum.Parse(typeof(enServiceRunMode), szRunMode);
                                        }
                                        oService.m_enRunModeType = enService;

                                        //Load Link
                                        LoadServiceLinks(oService);

                                        // A later Service element with the same id replaces an
                                        // earlier one. With ids 3, 5 and 3, the dictionary ends
                                        // with two entries, and key 3 holds the data of the third
                                        // element.
                                        if (!GlobalInfo.g_dirServices.ContainsKey(oService.m_lId))
                                        {
                                            GlobalInfo.g_dirServices.Add(oService.m_lId, oService);
                                        }
                                        else
                                        {
                                            GlobalInfo.g_dirServices[oService.m_lId] = oService;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged only; LoadSeverce has no return value, so callers cannot tell a failed
                // load from an empty file.
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Fills service.m_dirLinks from the Link elements under the Service whose id attribute
        /// equals the service's id. It decrypts and parses the whole file again for each service.
        /// If the file is missing, decrypts to nothing, or an exception is caught, m_dirLinks is
        /// left as it was.
        /// </summary>
        private void LoadServiceLinks(MyService service)
        {
            try
            {
                if (File.Exists(m_szServiceFilePath))
                {
                    //Xml解密
                    string szOut = HSXmlCrypto.Instance().LoadXmlFile(m_szServiceFilePath);
                    if (!string.IsNullOrEmpty(szOut))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(szOut);

                        Dictionary<long, MyServiceLink> dirLinks = new Dictionary<long, MyServiceLink>();
                        // The id is inserted into the XPath as text and compared with the
                        // attribute as a string.
                        XmlNodeList nodeList = xmlDoc.SelectNodes(string.Format("holysky/Services/Service[@id='{0}']/Links/Link", service.m_lId));
                        if (nodeList != null && nodeList.Count > 0)
                        {
                            foreach (XmlNode node in nodeList)
                            {
                                MyServiceLink oLink = new MyServiceLink();

                                XmlElement element = (XmlElement)node;
                                if (element != null)
                                {
                                    long lId = -1;
                                    // A link with an unreadable id is still built here with -1,
                                    // but the check below drops it.
                                    if (!long.TryParse(element.GetAttribute("id"), out lId)) { lId = -1; }
                                    oLink.m_lId = lId;

                                    oLink.m_szName = element.GetAttribute("name");

                                    oLink.m_szUrl = element.GetAttribute("url");

                                    oLink.m_szUrlAlia = element.GetAttribute("urlalias");

                                    int iPort = -1;
                                    // A missing or non-numeric port or safe port is kept as -1
                                    // rather than dropping the link.
                                    if (!int.TryParse(element.GetAttribute("port"), out iPort)) { iPort = -1; }
                                    oLink.m_iPort = iPort;

                                    int iSafePort = -1;
                                    if (!int.TryParse(element.GetAttribute("safeport"), out iSafePort)) { iSafePort = -1; }
                                    oLink.m_iSafePort = iSafePort;

                                    bool bSelect = false;
                                    string szSelect = element.GetAttribute("select");
                                    if (!string.IsNullOrEmpty(szSelect) && szSelect.Equals("1")) { bSelect = true; }
                                    oLink.m_bSelect = bSelect;

                                    // A link is kept only with a non-negative id and a non-empty
                                    // url; among links sharing an id, the last element wins, as
                                    // for services.
                                    if (oLink.m_lId >= 0 && !string.IsNullOrEmpty(oLink.m_szUrl))
                                    {
                                        if (!dirLinks.ContainsKey(oLink.m_lId))
                                        {
                                            dirLinks.Add(oLink.m_lId, oLink);
                                        }
                                        else
                                        {
                                            dirLinks[oLink.m_lId] = oLink;
                                        }
                                    }
                                }
                            }
                        }

                        // The new dictionary replaces the old one even when no Link elements were
                        // found, so a service with an empty Links element ends with an empty
                        // dictionary.
                        service.m_dirLinks = dirLinks;
                    }
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }
        #endregion

        #region 更新服务链接
        /// <summary>
        /// 更新中心服务器选择
        /// </summary>
        /// <param name="serviceid"></param>
        /// <returns></returns>
        public bool UpdateServiceCheck(string serviceid)
        {
            // Returns true unless an exception is caught, including when the file is missing or
            // decrypts to nothing and nothing is changed.
            bool isSuccess = true;
            try
            {
                if (File.Exists(m_szServiceFilePath))
                {
                    //Xml解密
                    string szOut = HSXmlCrypto.Instance().LoadXmlFile(m_szServiceFilePath);

                    if (!string.IsNullOrEmpty(szOut))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(szOut);
                        XmlNodeList nodeList = xmlDoc.SelectNodes("holysky/Services/Service");

                        if (nodeList != null && nodeList.Count > 0)
                        {
                            foreach (XmlNode node in nodeList)
                            {
                                XmlElement element = (XmlElement)node;
                                if (element != null)
                                {
                                    // Every Service is cleared first, and only those whose id text
                                    // equals serviceid are set. A serviceid that matches none
                                    // leaves every service unselected, and "7" does not match an
                                    // attribute written "07".
                                    element.SetAttribute("select", "0");
                                    if (element.GetAttribute("id").Equals(serviceid))
                                    {
                                        element.SetAttribute("select", "1");
                                    }
                                }
                            }
                        }
                        // The document is saved even when no Service element exists, and
                        // LoadSeverce then rebuilds the global dictionary with the new selection.
                        xmlDoc.Save(m_szServiceFilePath);
                        LoadSeverce();
                    }
                }
            }
            catch (Exception ex)
            {
                isSuccess = false;
                Program.g_HSLog.Write(ex);
            }
            return isSuccess;
        }

        /// <summary>
        /// Rewrites only the name and runmode attributes of the Service matching service.m_lId;
        /// servlet URLs, selection and links stay as stored. The run mode is written as its integer
        /// value, which LoadSeverce reads back through Enum.IsDefined.
        /// </summary>
        public bool UpdateServiceInfo(MyService service)
        {
            bool isSuccess = true;
            try
            {
                if (File.Exists(m_szServiceFilePath))
                {
                    //Xml解密
                    string szOut = HSXmlCrypto.Instance().LoadXmlFile(m_szServiceFilePath);

                    if (!string.IsNullOrEmpty(szOut))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(szOut);
                        // When no Service has this id, nothing is saved or reloaded, yet the
                        // method still returns true.
                        XmlNode xn = xmlDoc.SelectSingleNode(string.Format("holysky/Services/Service[@id='{0}']", service.m_lId));

                        if (xn != null)
                        {
                            XmlElement element = (XmlElement)xn;
                            if (element != null)
                            {
                                element.SetAttribute("name", service.m_szName);
                                element.SetAttribute("runmode", ((int)service.m_enRunModeType).ToString());
                                xmlDoc.Save(m_szServiceFilePath);
                                LoadSeverce();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                isSuccess = false;
                Program.g_HSLog.Write(ex);
            }
            return isSuccess;
        }

        /// <summary>
        /// Moves the selection among the links of one service. Every Link under the Service with id
        /// serviceid is set to "0", and the one whose id text equals linkid is set to "1". Links of
        /// other services keep their select values.
        /// </summary>
        public bool UpdateLinkCheck(string serviceid, string linkid)
        {
            bool isSuccess = true;
            try
            {
                if (File.Exists(m_szServiceFilePath))
                {
                    //Xml解密
                    string szOut = HSXmlCrypto.Instance().LoadXmlFile(m_szServiceFilePath);

                    if (!string.IsNullOrEmpty(szOut))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(szOut);
                        XmlNodeList nodeList = xmlDoc.SelectNodes(string.Format("holysky/Services/Service[@id='{0}']/Links/Link", serviceid));
                        if (nodeList != null && nodeList.Count > 0)
                        {
                            foreach (XmlNode node in nodeList)
                            {
                                XmlElement element = (XmlElement)node;
                                if (element != null)
                                {
                                    element.SetAttribute("select", "0");
                                    if (element.GetAttribute("id").Equals(linkid))
                                    {
                                        element.SetAttribute("select", "1");
                                    }
                                }
                            }
                        }
                        // Saved and reloaded even when the service has no links or serviceid
                        // matches nothing.
                        xmlDoc.Save(m_szServiceFilePath);
                        LoadSeverce();
                    }
                }
            }
            catch (Exception ex)
            {
                isSuccess = false;
                Program.g_HSLog.Write(ex);
            }
            return isSuccess;
        }

        /// <summary>
        /// 更新与服务器链接
        /// </summary>
        /// <param name="link">更新后的连接</param>
        /// <returns></returns>
        public bool UpdateLinkInfo(string serviceid, MyServiceLink link)
        {
            bool isSuccess = true;
            try
            {
                if (File.Exists(m_szServiceFilePath))
                {
                    //Xml解密
                    string szOut = HSXmlCrypto.Instance().LoadXmlFile(m_szServiceFilePath);

                    if (!string.IsNullOrEmpty(szOut))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(szOut);
                        // Finds the Link by both the service id and the link's own id. A link
                        // absent from that service leaves the file untouched, and the method still
                        // returns true.
                        XmlNode xn = xmlDoc.SelectSingleNode(string.Format("holysky/Services/Service[@id='{0}']/Links/Link[@id='{1}']", serviceid, link.m_lId));

                        if (xn != null)
                        {
                            XmlElement element = (XmlElement)xn;
                            if (element != null)
                            {
                                // Name, url, port, alias and safe port are overwritten, while
                                // select and id are kept. A port of -1 is written as "-1", which
                                // LoadServiceLinks reads back as -1.
                                element.SetAttribute("name", link.m_szName);
                                element.SetAttribute("url", link.m_szUrl);
                                element.SetAttribute("port", link.m_iPort.ToString());
                                element.SetAttribute("urlalias", link.m_szUrlAlia);
                                element.SetAttribute("safeport", link.m_iSafePort.ToString());
                                xmlDoc.Save(m_szServiceFilePath);
                                LoadSeverce();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                isSuccess = false;
                Program.g_HSLog.Write(ex);
            }
            return isSuccess;
        }
        #endregion

        /// <summary>
        /// Appends a new Service element with select "0" and an empty Links element. When the file
        /// does not exist, it creates the file, its folder and the holysky/Services structure. No
        /// check for an existing id is made. Because LoadSeverce lets the last element with an id
        /// win, adding an id already present makes the new service replace the old one in the
        /// dictionary, while both stay in the file.
        /// </summary>
        public bool AddService(MyService service)
        {
            bool isSuccess = true;
            try
            {
                if (File.Exists(m_szServiceFilePath))
                {
                    string szOut = HSXmlCrypto.Instance().LoadXmlFile(m_szServiceFilePath);

                    if (!string.IsNullOrEmpty(szOut))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(szOut);
                        XmlNode xmlNode = xmlDoc.SelectSingleNode("holysky/Services");

                        // If the file has no holysky/Services element, the service is not added,
                        // but LoadSeverce still runs and the method returns true.
                        if (xmlNode != null)
                        {
                            XmlElement xmlEle = xmlDoc.CreateElement("Service");
                            xmlEle.SetAttribute("id", service.m_lId.ToString());
                            xmlEle.SetAttribute("name", service.m_szName);
                            xmlEle.SetAttribute("runmode", ((int)service.m_enRunModeType).ToString());
                            // Convert.ToByte(false) is 0, so the attribute text is "0".
                            xmlEle.SetAttribute("select", Convert.ToByte(false).ToString());

                            xmlEle.SetAttribute("tradehttpservlet", service.m_szTradeHttpServlet);
                            xmlEle.SetAttribute("websocketservlet", service.m_szWebSocketServlet);
                            xmlEle.SetAttribute("helpservlet", service.m_szHelpServlet);
                            xmlNode.AppendChild(xmlEle);

                            // The empty Links element gives AddLink a parent to find; without it,
                            // AddLink cannot add links to this service.
                            XmlElement linksEle = xmlDoc.CreateElement("Links");
                            xmlEle.AppendChild(linksEle);

                            xmlDoc.Save(m_szServiceFilePath);
                        }
                    }
                }
                else
                {
                    // Reached only when the file is missing. A file that exists but decrypts to
                    // nothing passes through both branches and is left as it is.
                    string szPath = Path.GetDirectoryName(m_szServiceFilePath);
                    
                    if(!Directory.Exists(szPath))
                    {
                        Directory.CreateDirectory(szPath);
                    }

                    XmlDocument xmlDoc = new XmlDocument();
                    // The new document is built in memory from this literal, with the holysky root
                    // that every XPath here starts from.
                    xmlDoc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><holysky></holysky>");

                    XmlElement xmlEle = xmlDoc.CreateElement("Service");
                    xmlEle.SetAttribute("id", service.m_lId.ToString());
                    xmlEle.SetAttribute("name", service.m_szName);
                    xmlEle.SetAttribute("runmode", ((int)service.m_enRunModeType).ToString());
                    xmlEle.SetAttribute("select", Convert.ToByte(false).ToString());

                    xmlEle.SetAttribute("tradehttpservlet", service.m_szTradeHttpServlet);
                    xmlEle.SetAttribute("websocketservlet", service.m_szWebSocketServlet);
                    xmlEle.SetAttribute("helpservlet", service.m_szHelpServlet);

                    XmlElement linksEle = xmlDoc.CreateElement("Links");
                    xmlEle.AppendChild(linksEle);

                    XmlElement servicesEle = xmlDoc.CreateElement("Services");
                    servicesEle.AppendChild(xmlEle);

                    xmlDoc.SelectSingleNode("holysky").AppendChild(servicesEle);

                    // Written with XmlDocument.Save, like the other changes, then read back by
                    // LoadSeverce below.
                    xmlDoc.Save(m_szServiceFilePath);
                }

                // Runs after either branch, also when nothing was written.
                LoadSeverce();
            }
            catch (Exception ex)
            {
                isSuccess = false;
                Program.g_HSLog.Write(ex);
            }
            return isSuccess;
        }

        /// <summary>
        /// Appends a Link with select "0" under the Links element of the Service with id serviceid;
        /// nothing is added when that service or its Links element is missing. Link ids are not
        /// checked for duplicates, so on reload the last Link with an id wins. A link with an empty
        /// url or a negative id is saved but not loaded.
        /// </summary>
        public bool AddLink(string serviceid, MyServiceLink link)
        {
            bool isSuccess = true;
            try
            {
                if (File.Exists(m_szServiceFilePath))
                {
                    string szOut = HSXmlCrypto.Instance().LoadXmlFile(m_szServiceFilePath);

                    if (!string.IsNullOrEmpty(szOut))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(szOut);
                        XmlNode xn = xmlDoc.SelectSingleNode(string.Format("holysky/Services/Service[@id='{0}']/Links", serviceid));
                        if (xn != null)
                        {
                            XmlElement element = xmlDoc.CreateElement("Link");
                            element.SetAttribute("id", link.m_lId.ToString());
                            element.SetAttribute("name", link.m_szName);
                            element.SetAttribute("url", link.m_szUrl);
                            element.SetAttribute("urlalias", link.m_szUrlAlia);
                            element.SetAttribute("port", link.m_iPort.ToString());
                            element.SetAttribute("safeport", link.m_iSafePort.ToString());
                            element.SetAttribute("select", Convert.ToByte(false).ToString());
                            xn.AppendChild(element);
                            xmlDoc.Save(m_szServiceFilePath);
                            LoadSeverce();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                isSuccess = false;
                Program.g_HSLog.Write(ex);
            }
            return isSuccess;
        }

        /// <summary>
        /// Removes the Service with id serviceid together with its links. SelectSingleNode returns
        /// only the first match, so if two Service elements share the id, one remains and is loaded
        /// after the call.
        /// </summary>
        public bool DeleteService(string serviceid)
        {
            bool isSuccess = true;
            try
            {
                if (File.Exists(m_szServiceFilePath))
                {
                    //Xml解密
                    string szOut = HSXmlCrypto.Instance().LoadXmlFile(m_szServiceFilePath);

                    if (!string.IsNullOrEmpty(szOut))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(szOut);
                        XmlNode node = xmlDoc.SelectSingleNode("holysky/Services");

                        if (node != null)
                        {
                            XmlNode childnode = xmlDoc.SelectSingleNode(string.Format("holysky/Services/Service[@id='{0}']", serviceid));
                            if (childnode != null)
                            {
                                node.RemoveChild(childnode);
                            }
                        }

                        // Saved and reloaded even when nothing was removed.
                        xmlDoc.Save(m_szServiceFilePath);
                        LoadSeverce();
                    }
                }
            }
            catch (Exception ex)
            {
                isSuccess = false;
                Program.g_HSLog.Write(ex);
            }
            return isSuccess;
        }

        /// <summary>
        /// Removes the first Link with id linkid from the Links of service serviceid. RemoveChild
        /// succeeds because that Link is a direct child of the Links node found first.
        /// </summary>
        public bool DeleteLink(string serviceid, string linkid)
        {
            bool isSuccess = true;
            try
            {
                if (File.Exists(m_szServiceFilePath))
                {
                    //Xml解密
                    string szOut = HSXmlCrypto.Instance().LoadXmlFile(m_szServiceFilePath);

                    if (!string.IsNullOrEmpty(szOut))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(szOut);
                        XmlNode node = xmlDoc.SelectSingleNode(string.Format("holysky/Services/Service[@id='{0}']/Links", serviceid));
                        if (node != null)
                        {
                            XmlNode childnode = xmlDoc.SelectSingleNode(string.Format("holysky/Services/Service[@id='{0}']/Links/Link[@id='{1}']", serviceid, linkid));
                            if (childnode != null)
                            {
                                node.RemoveChild(childnode);
                            }
                        }
                        xmlDoc.Save(m_szServiceFilePath);
                        LoadSeverce();
                    }
                }
            }
            catch (Exception ex)
            {
                isSuccess = false;
                Program.g_HSLog.Write(ex);
            }

            return isSuccess;
        }
    }
}
