/*
 * Loads the optional config\system.xml under the program's domain path and copies the customname,
 * companyurl and helpurl texts under holysky/system into GlobalInfo. A missing file, empty content
 * or absent node leaves the matching global unchanged. Any exception is logged, not thrown.
 * Instance() builds a new object on every call.
 */
using System;
using HolyskyComm.logger;


namespace MemberRiskClient
{
    class MySystemXml
    {
        public static MySystemXml Instance()
        {
            return new MySystemXml();
        }

        private String m_szSystemFilePath = String.Empty;

        public MySystemXml()
        {
            m_szSystemFilePath = string.Format("{0}\\{1}", GlobalInfo.g_szDomainPath, "config\\system.xml");
        }

        public void LoadSystem()
        {
            try
            {
                if (System.IO.File.Exists(m_szSystemFilePath))
                {
                    // The file is read through HSXmlCrypto rather than directly, and only the text
                    // it returns is parsed.
                    String loadXml = HolyskyComm.library.HSXmlCrypto.Instance().LoadXmlFile(m_szSystemFilePath);
                    if (!String.IsNullOrEmpty(loadXml))
                    {
                        System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
                        // With a null resolver, LoadXml does not fetch external DTDs or entities
                        // referenced by the file.
                        xmlDocument.XmlResolver = null;
                        xmlDocument.LoadXml(loadXml);

                        System.Xml.XmlNode customnameNode = xmlDocument.SelectSingleNode("holysky/system/customname");
                        if (customnameNode != null)
                        {
                            GlobalInfo.g_szCustomName = customnameNode.InnerText;
                        }

                        System.Xml.XmlNode companyurlNode = xmlDocument.SelectSingleNode("holysky/system/companyurl");
                        if (companyurlNode != null)
                        {
                            GlobalInfo.g_szCompanyUrl = companyurlNode.InnerText;
                        }


                        System.Xml.XmlNode helpurlNode = xmlDocument.SelectSingleNode("holysky/system/helpurl");
                        if (helpurlNode != null)
                        {
                            GlobalInfo.g_szHelpUrl = helpurlNode.InnerText;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                Program.g_HSLog.Write(e);
            }
        }

    }
}
