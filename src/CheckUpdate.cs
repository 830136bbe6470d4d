/*
 * Decides whether the program needs updating by comparing version files, and fetches the updater
 * when it does. CheckIsUpdate deletes any old AutoUpdate.exe and update_download folders first. It
 * then downloads the remote UpdateList.xml into a new timestamped folder and compares its Version
 * text with the local copy. If the versions differ, or the local copy is missing, it downloads
 * AutoUpdate.exe into the program folder. The outcome, message, temp folder and base URL are
 * returned in a CheckUpdateResult.
 */
using System;
using System.Linq;
using System.Text;
//
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace MemberRiskClient
{
    /// <summary>
    /// 检查更新
    /// </summary>
    class CheckUpdate
    {
        /// <summary>
        /// 更新临时文件
        /// </summary>
        private string m_szUpdateTempFile = "update_download";
        /// <summary>
        /// 升级应用程序名
        /// </summary>
        private string m_szUpdateExeName = "AutoUpdate.exe";
        /// <summary>
        /// 升级配置文件
        /// </summary>
        private string m_szUpdateXmlName = "UpdateList.xml";


        /// <summary>
        /// 实例
        /// </summary>
        /// <returns></returns>
        public static CheckUpdate Instance()
        {
            // Each call returns a fresh object; there is no shared state between checks.
            return new CheckUpdate();
        }

        /// <summary>
        /// 获取当前版本
        /// </summary>
        /// <returns></returns>
        public string GetVersion()
        {
            // Returned unchanged when the local file is missing or cannot be read, including when
            // the Version node is absent.
            string version = "1.0.0.0";
            try
            {
                string oldxmlfile = GlobalInfo.g_szDomainPath + m_szUpdateXmlName;
                if (File.Exists(oldxmlfile))
                {
                    XmlDocument oldxml = new XmlDocument();
                    // Setting the resolver to null stops external resources referenced by the file
                    // from being fetched while it loads.
                    oldxml.XmlResolver = null;
                    oldxml.Load(oldxmlfile);
                    version = oldxml.SelectSingleNode("AutoUpdater/Application/Version").InnerText.Trim(new char[] { ' ', '\r', '/', '\n' });
                }
            }
            catch (Exception exp)
            {
                Program.g_HSLog.Write(exp);
            }
            return version;
        }
        /// <summary>
        /// 检查更新
        /// </summary>
        /// <param name="comparefileurl">比较文件路径</param>
        public CheckUpdateResult CheckIsUpdate(string comparefileurl)
        {
            CheckUpdateResult result = new CheckUpdateResult();
            try
            {
                result.m_szUpdateDownUrl = comparefileurl.Trim(new char[] { '\\'});
                //删除程序升级包
                string updateexe = GlobalInfo.g_szDomainPath + string.Format("\\{0}", m_szUpdateExeName);
                // Removing the previous updater first means a failed download below leaves no
                // older AutoUpdate.exe behind.
                DeleteFile(updateexe);
                //删除下载目录中以前存在的更新临时文件夹
                DeleteFolder(GlobalInfo.g_szDomainPath, m_szUpdateTempFile);
                //更新下载文件目录
                string updatedownfile = GlobalInfo.g_szDomainPath + m_szUpdateTempFile + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
                result.m_szUpdateDownloadFile = updatedownfile;
                //更新下载文件
                string updatexmlfile = updatedownfile + "\\" + m_szUpdateXmlName;
                //更新下载路径
                string dx_UpdateUrl = result.m_szUpdateDownUrl + "/" + m_szUpdateXmlName;
                //下载更新文件到升级临时目录
                if (DownUpdateFile(dx_UpdateUrl, updatexmlfile))//下载文件成功
                {                    
                    string oldxmlfile = GlobalInfo.g_szDomainPath + m_szUpdateXmlName;
                    //比较版本
                    int compareResult = CompareUpdateFile(oldxmlfile, updatexmlfile);
                    // 1 means the versions differ or no local file exists, -1 means the comparison
                    // failed, and 0 means they are equal.
                    if (compareResult == 1)
                    {
                        //下载服务器升级文件
                        string dx_ProgramUrl = result.m_szUpdateDownUrl + "\\" + m_szUpdateExeName;
                        // The returned result reports Update only after the updater has actually
                        // been saved.
                        if (!DownUpdateFile(dx_ProgramUrl, updateexe))
                        {
                            result.m_enCheckUpdateResult = enCheckUpdateResult.Exception;
                            result.m_szResultMsg = "下载升级程序失败";
                        }
                        else
                        {
                            result.m_enCheckUpdateResult = enCheckUpdateResult.Update;
                            result.m_szResultMsg = "需要升级";
                        }
                    }
                    else if (compareResult == -1)
                    {
                        result.m_enCheckUpdateResult = enCheckUpdateResult.Exception;
                        result.m_szResultMsg = "比较版本信息失败";
                    }
                    else
                    {
                        result.m_enCheckUpdateResult = enCheckUpdateResult.UnUpdate;
                        result.m_szResultMsg = "不需要升级";
                    }
                }
                else
                {
                    result.m_enCheckUpdateResult = enCheckUpdateResult.Exception;
                    result.m_szResultMsg = "下载升级配置文件失败";
                }
            }
            catch (Exception exp)
            {
                Program.g_HSLog.Write(exp);
                result.m_enCheckUpdateResult = enCheckUpdateResult.Exception;
                result.m_szResultMsg = exp.Message;
            }
            return result;
        }
        /// <summary>
        /// 下载升级文件
        /// </summary>
        /// <param name="updateurl">下载路径</param>
        /// <param name="downpath">保存路径</param>
        /// <returns></returns>
        private bool DownUpdateFile(string updateurl, string downpath)
        {
            bool dx_return = false;
            try
            {
                string filepath = System.IO.Path.GetDirectoryName(downpath);
                if (!System.IO.Directory.Exists(filepath))
                {
                    System.IO.Directory.CreateDirectory(filepath);
                }
                WebRequest wr = WebRequest.Create(updateurl);
                // The timeout is 180000 ms, three minutes, for the first request only; WebClient's
                // download uses its own defaults.
                wr.Timeout = 180000;
                WebResponse ws = wr.GetResponse();
                StreamReader sr = new StreamReader(ws.GetResponseStream(), Encoding.Default);
                // The whole body is read as text only to test that it is non-empty; the file is
                // then fetched a second time by WebClient.
                string source = sr.ReadToEnd().Trim();
                // A server that sends no Content-Length reports -1 here, so the download is
                // skipped and false is returned even with a non-empty body.
                if (ws.ContentLength > 0 && source.Length > 0)
                {
                    WebClient wc = new WebClient();
                    wc.Encoding = System.Text.Encoding.UTF8;
                    wc.DownloadFile(updateurl, downpath);
                    dx_return = true;
                }
                //关闭响应及其数据流, 释放连接
                ws.Close();
            }
            catch (Exception exp)
            {
                Program.g_HSLog.Write(exp);
                //错误状态的响应也要关闭, 释放连接
                HttpConnect.CloseErrorResponse(exp);
            }
            return dx_return;
        }
        /// <summary>
        /// 比较更新文件
        /// </summary>
        /// <param name="oldXmlFile">老的升级文件</param>
        /// <param name="newXmlFile">新的升级文件</param>
        /// <returns>-1:比较失败;0:不需要升级;1:需要升级</returns>
        private int CompareUpdateFile(string oldXmlFile, string newXmlFile)
        {
            // Stays -1 when the local file exists but the downloaded one does not.
            int dx_return = -1;
            try
            {
                if (System.IO.File.Exists(oldXmlFile))
                {
                    if (System.IO.File.Exists(newXmlFile))
                    {
                        XmlDocument newxml = new XmlDocument();
                        newxml.XmlResolver = null;
                        newxml.Load(newXmlFile);
                        XmlDocument oldxml = new XmlDocument();
                        oldxml.XmlResolver = null;
                        oldxml.Load(oldXmlFile);
                        string newversion = newxml.SelectSingleNode("AutoUpdater/Application/Version").InnerText.Trim(new char[] { ' ', '\r', '/', '\n' });
                        string oldversion = oldxml.SelectSingleNode("AutoUpdater/Application/Version").InnerText.Trim(new char[] { ' ', '\r', '/', '\n' });
                        // Versions are compared as plain strings, so any difference counts as an
                        // update, including an older remote version. For example, "1.0.10" against
                        // "1.0.9" returns 1 either way round.
                        if (!oldversion.Equals(newversion))
                        {
                            dx_return = 1;
                        }
                        else
                        {
                            dx_return = 0;
                        }
                    }
                }
                else
                {
                    // A missing local file forces an update without reading the downloaded one.
                    dx_return = 1;
                }
            }
            catch (Exception exp)
            {
                Program.g_HSLog.Write(exp);
                dx_return = -1;
            }
            return dx_return;
        }
        /// <summary>
        /// 删除文件夹
        /// </summary>
        private void DeleteFolder(string path, string filename)
        {
            // This call is not inside a try, so a missing path throws to CheckIsUpdate, which
            // reports it as an Exception result.
            string[] dirpaths = System.IO.Directory.GetDirectories(path);
            foreach (string dirpath in dirpaths)
            {
                // The match is a substring test on the full path, so any subfolder whose path
                // contains the name is deleted along with its contents.
                if (dirpath.Contains(filename))
                {
                    try
                    {
                        System.IO.Directory.Delete(dirpath, true);
                    }
                    catch (Exception exp)
                    {
                        Program.g_HSLog.Write(exp);
                    }
                }
            }
        }
        /// <summary>
        /// 删除文件
        /// </summary>
        private void DeleteFile(string file)
        {
            // Failing to delete is only logged; the caller continues and the later download may
            // then fail to overwrite the file.
            if (System.IO.File.Exists(file))
            {
                try
                {
                    System.IO.File.Delete(file);
                }
                catch (Exception exp)
                {
                    Program.g_HSLog.Write(exp);
                }
            }
        }
    }
}
