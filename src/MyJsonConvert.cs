/*
 * Converts between the client's HSMessageStruct messages and the JSON packets exchanged with the
 * server. Each packet holds a head with protocol id, session and a third field, plus a body.
 * TransUiToJson builds the head from the message and the login session, attaches the body, may
 * encrypt the body, and then serializes the packet. TransJsonToUi first decrypts the body of the
 * received JSON in msg.Content. It then replaces Content with a result chosen by MsgId: a list, a
 * DataTable, a MarketStatusInfo, a dictionary holding a table and a MyPage, or the body
 * dictionary, each read through MyJson paths. Both directions read the encryption type and client
 * ticket from GlobalInfo.g_oLoginInfo, so that object must exist before any packet is converted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using HolyskyComm.library;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MemberRiskClient
{
    class MyJsonConvert
    {
        /// <summary>
        /// Each call returns a new instance; the class has no fields, so no state is shared between
        /// calls.
        /// </summary>
        public static MyJsonConvert Instance()
        {
            return new MyJsonConvert();
        }

        /// <summary>
        /// 把修改HSMessageStruct的Content属性，转换为Json字符串
        /// 
        /// {
        ///     DataPacket_head:
        ///     {
        ///         head_protocolid: xxx,     
        ///         head_sessionid: xxx  ,
        ///         head_timestamp: xxx
        ///     },
        ///     DataPacket_body:
        ///     {
        ///         body_xxx:xxx,
        ///         body_xxx:xxx
        ///     }
        /// }
        /// 
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public string TransUiToJson(HSMessageStruct msg)
        {
            // Stays empty when building, encrypting or serializing fails, so callers get an empty
            // string instead of an exception; the exception is only logged.
            string szResult = string.Empty;

            try
            {
                // The head is built the same way for every MsgId: the timestamp slot carries
                // msg.MsgQuantity, and the session comes from the current login.
                Dictionary<string, object> dir_head = new Dictionary<string, object>()
                {
                    { MyKeys.DataPacket_head_protocolid,msg.MsgId},
                    { MyKeys.DataPacket_head_sessionid,GlobalInfo.g_oLoginInfo.m_szSession},
                    { MyKeys.DataPacket_head_timestamp,msg.MsgQuantity}
                };

                Dictionary<string, object> dir_content = new Dictionary<string, object>()
                { 
                    { MyKeys.DataPacket_head,dir_head } 
                };

                // For Rsp_FrontQryLastPrice, Content of any type becomes the single body id field.
                // Every other MsgId needs Content to already be a Dictionary<string, object> of
                // body fields; any other Content type produces a packet with a head only.
                switch (msg.MsgId)
                {
                    case (int)MsgId.Rsp_FrontQryLastPrice://单条记录的不含子项的json转换
                        Dictionary<string, object> dir_body = new Dictionary<string, object>()
                        {
                            {MyKeys.DataPacket_body_id,msg.Content}
                        };
                        dir_content.Add(MyKeys.DataPacket_body, dir_body);
                        break;

                    default:
                        if (msg.Content is Dictionary<string, object>)
                        {
                            dir_content.Add(MyKeys.DataPacket_body, msg.Content);
                        }
                        break;
                }

                // Encryption runs before serialization because it swaps the body dictionary for a
                // string; the head stays plain, so the server can read the session and protocol id
                // before decrypting. A body that cannot be encrypted is not sent at all.
                if (!EncryptionJson(msg, dir_content))
                {
                    return szResult;
                }

                // The packet is written with the head object and, if present, either the body
                // object or, after encryption, the body as a JSON string value.
                szResult = JsonConvert.SerializeObject(dir_content);
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }

            return szResult;
        }

        /// <summary>
        /// 把返回的json字符串，
        ///     返回到HSMessageStruct的Content属性
        /// 
        /// 协议为
        ///     {
        ///         DataPacket_head:
        ///         {
        ///             head_protocolid: xxx,
        ///             head_sessionid: xxx  ,
        ///             head_timestamp: xxx
        ///         },
        ///         DataPacket_body:
        ///         {
        ///             body_xxx:xxx,
        ///             body_xxx:xxx
        ///         }
        ///     }
        /// </summary>
        /// <param name="msg"></param>
        public bool TransJsonToUi(HSMessageStruct msg)
        {
            // On entry Content must hold the received JSON string, and on exit it holds the
            // converted result. The method returns false only when decryption fails or a
            // conversion throws. In that case Content is left as the JSON string, possibly already
            // decrypted.
            bool bResult = true;

            try
            {
                // Decryption must come first because the paths below need the body as readable
                // JSON; when it fails, nothing is converted.
                if (!DecryptionJson(msg))
                {
                    bResult = false;
                    return bResult;
                }

                switch (msg.MsgId)
                {
                    case (int)MsgId.Rsp_FrontQryLastPrice://返回查询行情结果
                    case (int)MsgId.Rsp_FrontQry1MinK:
                        MyJson objJsonq = new MyJson(msg.Content as string);
                        // Both quote replies share one shape, a list of Quote under the
                        // DataPacket_body_quotion key; if that list is missing, Content becomes
                        // null.
                        msg.Content = objJsonq.GetList<Quote>(string.Format("{0}/{1}", MyKeys.DataPacket_body, MyKeys.DataPacket_body_quotion));
                        break;

                    case (int)MsgId.MsgId_MarketStatusReq://市场状态
                        MyJson objJsonm = new MyJson(msg.Content as string);
                        MyDictionary<string, object> dirBodym = objJsonm.GetDictionary(MyKeys.DataPacket_body);
                        // When the body is missing or empty, Content is not replaced and stays the
                        // JSON string, so the caller receives a string instead of a
                        // MarketStatusInfo.
                        if (dirBodym != null && dirBodym.Count > 0)
                        {
                            MarketStatusInfo oStatusInfo = new MarketStatusInfo();
                            object value1 = null;
                            if (dirBodym.TryGetValue(MyKeys.MarketStatus_status, out value1))
                            {
                                // int.TryParse writes 0 into m_iStatus when the text is not an
                                // integer, so a bad status reads as 0.
                                int.TryParse(value1.ToString(), out oStatusInfo.m_iStatus);
                            }
                            object value2 = null;
                            if (dirBodym.TryGetValue(MyKeys.MarketStatus_tradedate, out value2))
                            {
                                oStatusInfo.m_szTradeDate = value2.ToString();
                            }
                            msg.Content = oStatusInfo;
                        }
                        break;

                    // This case and several below switch on raw numeric MsgId values. Each one
                    // turns the array at body/key into a DataTable through MyJson.GetTable.
                    case 11007://查询持仓成交记录
                        MyJson objJsonh = new MyJson(msg.Content as string);
                        msg.Content = objJsonh.GetTable(string.Format("{0}/{1}", MyKeys.DataPacket_body, MyKeys.DataPacket_body_holdorder));
                        break;

                    case (int)MsgId.MsgId_BaseTradeInfoReq:
                        MyJson objJsonc = new MyJson(msg.Content as string);
                        msg.Content = objJsonc.GetTable(string.Format("{0}/{1}", MyKeys.DataPacket_body, MyKeys.DataPacket_body_contract));
                        break;

                    case 19002://查询待出入金
                    case 19004:
                        Dictionary<string, object> dir11 = new Dictionary<string, object>();
                        MyJson objJsonw1 = new MyJson(msg.Content as string);
                        // The reply becomes a dictionary with two entries: the table under
                        // WaitInOutStorage_res_body and a MyPage under DataPacket_body_page.
                        DataTable dt11 = objJsonw1.GetTable(string.Format("{0}/{1}", MyKeys.DataPacket_body, MyKeys.WaitInOutStorage_res_body));
                        dir11.Add(MyKeys.WaitInOutStorage_res_body, dt11);

                        // The MyPage is added even when the page object is missing, keeping the
                        // values a new MyPage starts with; any field whose text fails to parse is
                        // set to 0 by TryParse.
                        MyPage page11 = new MyPage();
                        MyDictionary<string, object> dirpage11 = objJsonw1.GetDictionary(string.Format("{0}/{1}", MyKeys.DataPacket_body, MyKeys.DataPacket_body_page));
                        // GetDictionary returns null for a missing page path and an empty
                        // dictionary for a malformed one; in both cases the page fields stay as
                        // created.
                        if (dirpage11 != null)
                        {
                            object value1 = null;
                            if (dirpage11.TryGetValue(MyKeys.View_page, out value1))
                            {
                                int.TryParse(value1.ToString(), out page11.page);
                            }
                            object value2 = null;
                            if (dirpage11.TryGetValue(MyKeys.View_pagecount, out value2))
                            {
                                int.TryParse(value2.ToString(), out page11.pecount);
                            }
                            object value3 = null;
                            if (dirpage11.TryGetValue(MyKeys.View_totalcount, out value3))
                            {
                                int.TryParse(value3.ToString(), out page11.tlcount);
                            }
                        }
                        dir11.Add(MyKeys.DataPacket_body_page, page11);
                        msg.Content = dir11;
                        break;
                    case 19006:
                        MyJson jsonSd = new MyJson(msg.Content as string);
                        msg.Content = jsonSd.GetTable(string.Format("{0}/{1}", MyKeys.DataPacket_body, MyKeys.Schedule_detail_res_body));
                        break;
                    //含字典的子项时调用
                    case 11032:
                    // This builds the same two-entry dictionary as 19002 and 19004, but the table
                    // comes from the DataPacket_body_monitor array. 11031 below reads the same
                    // array without paging.
                    case 11033:
                    case 11035:
                        Dictionary<string, object> dir31 = new Dictionary<string, object>();
                        MyJson objJsonz = new MyJson(msg.Content as string);
                        DataTable dt31 = objJsonz.GetTable(string.Format("{0}/{1}", MyKeys.DataPacket_body, MyKeys.DataPacket_body_monitor));
                        dir31.Add(MyKeys.DataPacket_body_monitor, dt31);

                        MyPage page31 = new MyPage();
                        MyDictionary<string, object> dirpage = objJsonz.GetDictionary(string.Format("{0}/{1}", MyKeys.DataPacket_body, MyKeys.DataPacket_body_page));
                        if (dirpage != null)
                        {
                            object value1 = null;
                            if (dirpage.TryGetValue(MyKeys.View_page, out value1))
                            {
                                int.TryParse(value1.ToString(), out page31.page);
                            }
                            object value2 = null;
                            if (dirpage.TryGetValue(MyKeys.View_pagecount, out value2))
                            {
                                int.TryParse(value2.ToString(), out page31.pecount);
                            }
                            object value3 = null;
                            if (dirpage.TryGetValue(MyKeys.View_totalcount, out value3))
                            {
                                int.TryParse(value3.ToString(), out page31.tlcount);
                            }
                        }
                        dir31.Add(MyKeys.DataPacket_body_page, page31);
                        msg.Content = dir31;
                        break;

                    case 11031:
                        MyJson objJsonMs = new MyJson(msg.Content as string);
                        msg.Content = objJsonMs.GetTable(string.Format("{0}/{1}", MyKeys.DataPacket_body, MyKeys.DataPacket_body_monitor));
                        break;

                    // The snapshot reply is read as a list of QuotePV under the
                    // DataPacket_body_lpq key; Content becomes null when that key is absent.
                    case (int)MsgId.MsgId_GroupQuoteSnapshotReq://查最低保障金记录表
                        MyJson objJsonLPQPV = new MyJson(msg.Content as string);
                        msg.Content = objJsonLPQPV.GetList<QuotePV>(string.Format("{0}/{1}", MyKeys.DataPacket_body, MyKeys.DataPacket_body_lpq));
                        break;

                    default:
                        // Any other MsgId gets its body as a MyDictionary, which is null when the
                        // packet has no body.
                        MyJson objJsond = new MyJson(msg.Content as string);
                        msg.Content = objJsond.GetDictionary(MyKeys.DataPacket_body);
                        break;
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="dir_content"></param>
        /// <returns></returns>
        private bool EncryptionJson(HSMessageStruct msg, Dictionary<string, object> dir_content)
        {
            // Returns true and leaves dir_content untouched when encryption is off (type 0), and
            // also for login, logout and 10003, whose bodies stay plain objects. Otherwise the
            // body is serialized to JSON text. For type 1 that text is AES-encrypted with the key
            // bytes that HSMD5's StringToHexbyte returns for the client ticket. Any other nonzero
            // type still replaces the body with its unencrypted JSON text. A packet with no body
            // is left as it is.
            bool bResult = true;

            try
            {
                if (GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_iEncryptionType == 0)//不加密
                {
                    return bResult;
                }

                switch (msg.MsgId)
                {
                    case (int)MsgId.MsgId_LoginReq:
                    case (int)MsgId.MsgId_LogoutReq:
                    case 10003:
                        break;

                    default:
                        if (dir_content.ContainsKey(MyKeys.DataPacket_body))
                        {
                            // Serializing first turns the body into one string, so it can be
                            // encrypted as a whole and stored back as a string value under the
                            // same key.
                            string szContent = JsonConvert.SerializeObject(dir_content[MyKeys.DataPacket_body]);

                            if (GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_iEncryptionType == 1)//aes
                            {
                                szContent = HSAESCrypto.Instance().EncryptAsString(szContent, HSMD5.Instance().StringToHexbyte(GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_szClientTicket));
                            }

                            dir_content[MyKeys.DataPacket_body] = szContent;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failure is logged and reported as false, so the packet is not sent with its
                // body in plain text.
                Program.g_HSLog.Write(ex);
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool DecryptionJson(HSMessageStruct msg)
        {
            // Mirrors EncryptionJson: the same type 0 check and the same three MsgIds skip it, so
            // the two lists must be kept in step for replies to be read.
            bool bResult = true;

            try
            {
                if (GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_iEncryptionType == 0)//不加密
                {
                    return bResult;
                }

                switch (msg.MsgId)
                {
                    case (int)MsgId.MsgId_LoginReq:
                    case (int)MsgId.MsgId_LogoutReq:
                    case 10003:
                        break;

                    default:
                        // Parses the whole packet. Empty Content yields a null dictionary and
                        // ContainsKey throws, which the catch turns into false. The head is
                        // written back with the rest of the packet.
                        Dictionary<string, object> dir_json = JsonConvert.DeserializeObject<Dictionary<string, object>>(msg.Content as string);
                        if (dir_json.ContainsKey(MyKeys.DataPacket_body))
                        {
                            // The body is expected as a string value holding ciphertext; for a
                            // nonzero type other than 1 it is written back as it came.
                            string szBodyEncryption = dir_json[MyKeys.DataPacket_body] as string;
                            if (GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_iEncryptionType == 1)//aes
                            {
                                dir_json[MyKeys.DataPacket_body] = HSAESCrypto.Instance().DecryptAsString(szBodyEncryption, HSMD5.Instance().StringToHexbyte(GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_szClientTicket));
                            }

                            // Content becomes the re-serialized packet with the decrypted body
                            // stored as a JSON string, not an object. MyJson's key lookup returns
                            // that string's bare text and parses it again, so paths like body/key
                            // still resolve.
                            msg.Content = JsonConvert.SerializeObject(dir_json);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
                bResult = false;
            }

            return bResult;
        }
    }
}
