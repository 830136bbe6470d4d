/*
 * Keeps an XML file of local accounts at holysky/users, one user element per account with id,
 * name, select, lastbulletinid and logininfo attributes. UpdateUserSystemInfo records the given
 * account: it clears the select flag on every existing user, sets it on that account, updates or
 * appends its element, or creates the directory and the file when missing, then saves.
 * LoadUserSystemInfo reads the same elements back into AccountLocalSystemInfo objects. Both
 * methods log and swallow any exception, so an update that fails before Save leaves the file
 * untouched, and a failed load returns the accounts parsed before the error.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace MemberRiskClient
{
    class UserSystemInfoXml
    {
        public static UserSystemInfoXml Instance()
        {
            return new UserSystemInfoXml();
        }

        public void UpdateUserSystemInfo(string filepath, AccountLocalSystemInfo userinfo)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // A null XmlResolver keeps Load from fetching external resources such as a
                // referenced DTD.
                doc.XmlResolver = null;
                if (File.Exists(filepath))
                {
                    doc.Load(filepath);

                    XmlNode usersNode = doc.SelectSingleNode(string.Format("holysky/users", userinfo.m_szAccount));
                    // If the file has no holysky/users element, the account is not added, yet the
                    // unchanged document is still saved.
                    if (usersNode != null)
                    {
                        bool bFind = false;
                        XmlNodeList userNodeList = usersNode.ChildNodes;
                        foreach (XmlNode userNode in userNodeList)
                        {
                            // Convert.ToByte(false).ToString() is "0" and true gives "1", the
                            // exact text LoadUserSystemInfo tests for; every child is cleared
                            // first, so only the matching account ends up selected.
                            userNode.Attributes["select"].Value = Convert.ToByte(false).ToString();
                            // String Equals is case-sensitive, so "Abc" and "abc" are kept as
                            // separate users.
                            if (userNode.Attributes["name"].Value.Equals(userinfo.m_szAccount))
                            {
                                // For an existing user only select, lastbulletinid and logininfo
                                // are rewritten; its id attribute keeps its old value.
                                bFind = true;
                                userNode.Attributes["select"].Value = Convert.ToByte(true).ToString();
                                ((XmlElement)userNode).SetAttribute("lastbulletinid", userinfo.m_lLastBulletinId.ToString());
                                ((XmlElement)userNode).SetAttribute("logininfo", userinfo.LoginInfo);
                            }
                        }

                        // A new account is the selected one too; the other users were already
                        // cleared above.
                        if (!bFind)
                        {
                            XmlElement userElement = doc.CreateElement("user");
                            userElement.SetAttribute("id", userinfo.m_lId.ToString());
                            userElement.SetAttribute("name", userinfo.m_szAccount);
                            userElement.SetAttribute("select", Convert.ToByte(true).ToString());
                            userElement.SetAttribute("lastbulletinid", userinfo.m_lLastBulletinId.ToString());
                            userElement.SetAttribute("logininfo", userinfo.LoginInfo);
                            usersNode.AppendChild(userElement);
                        }
                    }
                }
                else
                {
                    string dirpath = System.IO.Path.GetDirectoryName(filepath);
                    if (!System.IO.Directory.Exists(dirpath))
                    {
                        System.IO.Directory.CreateDirectory(dirpath);
                    }

                    // A new file starts with an empty root, and the users wrapper is built below.
                    doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><holysky></holysky>");

                    XmlElement userElement = doc.CreateElement("user");
                    userElement.SetAttribute("id", userinfo.m_lId.ToString());
                    userElement.SetAttribute("name", userinfo.m_szAccount);
                    userElement.SetAttribute("select", Convert.ToByte(true).ToString());
                    userElement.SetAttribute("lastbulletinid", userinfo.m_lLastBulletinId.ToString());
                    userElement.SetAttribute("logininfo", userinfo.LoginInfo);
                    XmlElement usersNode = doc.CreateElement("users");
                    usersNode.AppendChild(userElement);
                    // The user goes into users before users is attached under the root, which
                    // gives the holysky/users/user path the loader selects.
                    doc.SelectSingleNode("holysky").AppendChild(usersNode);
                }

                doc.Save(filepath);
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        public List<AccountLocalSystemInfo> LoadUserSystemInfo(string filepath)
        {
            List<AccountLocalSystemInfo> accountInfo = new List<AccountLocalSystemInfo>();
            try
            {
                if (File.Exists(filepath))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(filepath);

                    XmlNodeList userNodes = doc.SelectNodes("holysky/users/user");
                    foreach (XmlNode userNode in userNodes)
                    {
                        XmlElement userElement = userNode as XmlElement;
                        AccountLocalSystemInfo userSysInfo = new AccountLocalSystemInfo();
                        // A missing or non-numeric id throws, which ends the loop; accounts added
                        // before it are still returned.
                        userSysInfo.m_lId = Convert.ToInt64(userElement.Attributes["id"].Value);
                        userSysInfo.m_szAccount = userElement.Attributes["name"].Value;

                        if (userElement.HasAttribute("lastbulletinid"))
                        {
                            // A non-numeric value makes TryParse set the field to 0, while a
                            // missing attribute leaves it as the new object set it.
                            long.TryParse(userElement.Attributes["lastbulletinid"].Value, out userSysInfo.m_lLastBulletinId);
                        }

                        // Only the exact text "1" counts as selected, so "true" or "0" gives
                        // false; a missing select attribute throws and ends the read.
                        if(userElement.Attributes["select"].Value.Equals("1"))
                        {
                            userSysInfo.m_bSelect = true;
                        }
                        else
                        {
                            userSysInfo.m_bSelect = false;
                        }

                        // Without a logininfo attribute, LoginInfo keeps whatever value the new
                        // object starts with.
                        if (userElement.HasAttribute("logininfo"))
                        {
                            userSysInfo.LoginInfo = userElement.Attributes["logininfo"].Value;
                        }   

                        accountInfo.Add(userSysInfo);
                    }

                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }

            return accountInfo;
        }
    }
}
