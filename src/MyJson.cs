/*
 * Reads values out of a JSON text by slash-separated key paths such as "a/b/c" and returns them as
 * strings, dictionaries, lists, typed objects or a DataTable. Each path step deserializes the
 * current text into a MyDictionary, takes the value of the first key, turns that value back into
 * text with ToString, and passes the text and the rest of the path to the next step, so every
 * level is parsed again from text. At the last key, the value's text is deserialized into the
 * requested shape. Each helper catches its own exceptions, writes them to Program.g_HSLog and
 * returns an empty or default result instead of throwing, so callers must check results rather
 * than catch. The public getters all start from the JSON held in Content.
 */
using HolyskyComm.library;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace MemberRiskClient
{
    public class MyJson
    {
        /// <summary>
        /// GetTable, GetDictionary, GetList and GetObject read this field each time they are
        /// called, so setting Content between calls makes later lookups run on the new text.
        /// </summary>
        public string Content { get { return m_szContent; } set { m_szContent = value; } }
        private string m_szContent = string.Empty;

        /// <summary>
        /// Nothing is parsed here; malformed text only shows up later as logged errors and empty
        /// results when a getter runs.
        /// </summary>
        public MyJson(string content)
        {
            m_szContent = content;
        }

        /// <summary>
        /// 根据键值获取
        /// </summary>
        /// <param name="content"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetDirValueByKey(string content, string key)
        {
            // Looks up key only at the top level of content and returns its value as text. The
            // result is an empty string when content is not a JSON object, when the key is missing
            // or when its value is JSON null. A nested object or array comes back as its JSON
            // text, which lets the path methods feed it in as the next content; with {"a":{"b":1}}
            // and key "a", the result is the JSON text of {"b":1}.
            string szResult = string.Empty;

            try
            {
                // Empty content makes Json.NET return null instead of throwing, which the null
                // check covers; an array or other non-object text throws here and is logged.
                MyDictionary<string, object> dir = JsonConvert.DeserializeObject<MyDictionary<string, object>>(content);
                if (dir != null)
                {
                    object value = null;
                    dir.TryGetValue(key, out value);

                    if (value != null)
                    {
                        szResult = value.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }

            return szResult;
        }

        /// <summary>
        /// 根据路径获取Dictionary
        /// </summary>
        /// <param name="content"></param>
        /// <param name="xpath"></param>
        /// <returns></returns>
        private MyDictionary<string, object> GetDirByPath(string content, string xpath)
        {
            // Walks the path one key per call. With "a/b/c" it looks up "a" in content and
            // recurses on that text with "b/c", then looks up "b" and recurses with "c". At a
            // single segment it parses the value of "c" as a dictionary. A missing key along the
            // way becomes an empty string, which every later level carries on, so a broken path
            // ends in null rather than an exception.
            MyDictionary<string, object> dir_result = new MyDictionary<string, object>();

            try
            {
                // Split always returns at least one element, so one of the two branches below
                // always runs.
                string[] xpPath = xpath.Split('/');
                if (xpPath.Length > 1)
                {
                    string szPath = string.Empty;
                    // Rejoins the remaining segments with a slash after each, and Trim then drops
                    // the final slash: "a/b/c" leaves "b/c/", which becomes "b/c".
                    for (int i = 1; i < xpPath.Length; i++)
                    {
                        szPath += xpPath[i];
                        szPath += "/";
                    }
                    szPath = szPath.Trim('/');

                    string szBody = GetDirValueByKey(content, xpPath[0]);//获取子项字符串
                    dir_result = GetDirByPath(szBody, szPath);
                }
                else if (xpPath.Length == 1)
                {
                    string szBody = GetDirValueByKey(content, xpPath[0]);//获取子项字符串
                    dir_result = GetDirByContent(szBody);
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }

            return dir_result;
        }

        /// <summary>
        /// 根据内容获取Dictionary
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private MyDictionary<string, object> GetDirByContent(string content)
        {
            // Text that does not parse keeps the empty dictionary created here, but empty text
            // makes DeserializeObject return null, which replaces it. A missing leaf therefore
            // gives null and a malformed one gives an empty dictionary.
            MyDictionary<string, object> dir_result = new MyDictionary<string, object>();

            try
            {
                dir_result = JsonConvert.DeserializeObject<MyDictionary<string, object>>(content);
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }

            return dir_result;
        }

        /// <summary>
        /// 根据内容获取List
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private List<string> GetListByContent(string content)
        {
            // Expects a JSON array and adds each element's ToString text in order. A non-array
            // value fails the JArray cast; empty text gives a null array that fails in the loop.
            // Both cases leave the empty list.
            List<string> lst_result = new List<string>();

            try
            {
                JArray jArray = (JArray)JsonConvert.DeserializeObject(content);
                foreach (JToken item in jArray)
                {
                    lst_result.Add(item.ToString());
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }

            return lst_result;
        }

        /// <summary>
        /// 根据路径获取JArray
        /// </summary>
        /// <param name="content"></param>
        /// <param name="xpath"></param>
        /// <returns></returns>
        private JArray GetJArrayPath(string content, string xpath)
        {
            // Follows the path in the same way as GetDirByPath, but the last value is parsed as a
            // JArray.
            JArray jArray_result = new JArray();

            try
            {
                string[] xpPath = xpath.Split('/');

                if (xpPath.Length > 1)
                {
                    string szPath = string.Empty;
                    for (int i = 1; i < xpPath.Length; i++)
                    {
                        szPath += xpPath[i];
                        szPath += "/";
                    }
                    szPath = szPath.Trim('/');

                    string szBody = GetDirValueByKey(content, xpPath[0]);//获取子项字符串
                    jArray_result = GetJArrayPath(szBody, szPath);
                }
                else if (xpPath.Length == 1)
                {
                    string szBody = GetDirValueByKey(content, xpPath[0]);//获取子项字符串
                    jArray_result = GetJArrayByContent(szBody);
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }

            return jArray_result;
        }

        /// <summary>
        /// 根据内容获取JArray
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private JArray GetJArrayByContent(string content)
        {
            // An array is returned as parsed. Empty text gives null, because DeserializeObject
            // returns null and the cast lets it through. Any other value fails the cast, so the
            // empty JArray from here is kept. GetTable checks for the null case.
            JArray jArray_result = new JArray();

            try
            {
                jArray_result = (JArray)JsonConvert.DeserializeObject(content);
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }

            return jArray_result;
        }

        /// <summary>
        /// 根据路径返回DataTable
        /// </summary>
        /// <param name="xpath"></param>
        /// <returns></returns>
        public DataTable GetTable(string xpath)
        {
            // Builds one row per element of the array at xpath. For [{"x":1},{"x":2,"y":3}] the
            // table gets columns x and y and two rows; the first row holds DBNull under y because
            // it was added before that column existed.
            DataTable dt_result = new DataTable();

            try
            {
                JArray jArray = GetJArrayPath(m_szContent, xpath);
                if (jArray != null)
                {
                    foreach (JToken item in jArray)
                    {
                        // Each element is turned back into text and parsed as an object; an
                        // element that is not an object gives an empty dictionary and so a row
                        // with no values set.
                        MyDictionary<string, object> dir_row = GetDirByContent(item.ToString());
                        // Every column is added as a string column, so values come back as text;
                        // numbers do not stay numbers. A key that no earlier row had gets its own
                        // column, and each value goes into the column of its key, whatever the
                        // order of the keys in the row.
                        foreach (string key in dir_row.Keys)
                        {
                            // DataColumnCollection name lookups ignore case, so keys that differ
                            // only in case share one column.
                            if (!dt_result.Columns.Contains(key))
                            {
                                dt_result.Columns.Add(key);
                            }
                        }

                        DataRow dr_row = dt_result.NewRow();
                        foreach (string key in dir_row.Keys)
                        {
                            // JSON null values are stored as DBNull.Value, the DataTable form of
                            // an empty cell.
                            dr_row[key] = dir_row[key] ?? DBNull.Value;
                        }
                        dt_result.Rows.Add(dr_row);
                    }
                }
            }
            catch (Exception ex)
            {
                // One exception ends the whole loop; the table keeps the columns and rows added
                // before it.
                Program.g_HSLog.Write(ex);
            }

            return dt_result;
        }

        /// <summary>
        /// 根据路径返回Dictionary
        /// </summary>
        /// <param name="xpath"></param>
        /// <returns></returns>
        public MyDictionary<string, object> GetDictionary(string xpath)
        {
            // A missing path can return null.
            return GetDirByPath(m_szContent, xpath);
        }

        /// <summary>
        /// 根据路径返回List<T>
        /// </summary>
        /// <param name="xpath"></param>
        /// <returns></returns>
        public List<T> GetList<T>(string xpath)
        {
            // Returns null when the path or its last value is missing, and an empty list when the
            // value is not a list of T.
            return GetListByPath<T>(m_szContent, xpath);
        }

        /// <summary>
        /// 根据路径返回对象
        /// </summary>
        /// <param name="xpath"></param>
        /// <returns></returns>
        public T GetObject<T>(string xpath)
        {
            // A missing or unconvertible value gives default(T), so for a value type such as int a
            // failed lookup and a real 0 look the same.
            return GetObjectByPath<T>(m_szContent, xpath);
        }

        /// <summary>
        /// 根据路径获取List<T>
        /// </summary>
        /// <param name="content"></param>
        /// <param name="xpath"></param>
        /// <returns></returns>
        private List<T> GetListByPath<T>(string content, string xpath)
        {
            List<T> lst_result = new List<T>();

            try
            {
                string[] xpPath = xpath.Split('/');

                if (xpPath.Length > 1)
                {
                    string szPath = string.Empty;
                    for (int i = 1; i < xpPath.Length; i++)
                    {
                        szPath += xpPath[i];
                        szPath += "/";
                    }
                    szPath = szPath.Trim('/');

                    string szBody = GetDirValueByKey(content, xpPath[0]);//获取子项字符串
                    lst_result = GetListByPath<T>(szBody, szPath);
                }
                else if (xpPath.Length == 1)
                {
                    string szBody = GetDirValueByKey(content, xpPath[0]);//获取子项字符串
                    lst_result = GetListByContent<T>(szBody);
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }

            return lst_result;
        }

        /// <summary>
        /// 根据路径获取对象
        /// </summary>
        /// <param name="content"></param>
        /// <param name="xpath"></param>
        /// <returns></returns>
        private T GetObjectByPath<T>(string content, string xpath)
        {
            // Each recursive call passes a path with one fewer segment, so the recursion ends.
            // Deeper calls catch and log their own exceptions, so this level only returns what the
            // call gave back.
            T t_result = default(T);

            try
            {
                string[] xpPath = xpath.Split('/');
                if (xpPath.Length > 1)
                {
                    string szPath = string.Empty;
                    for (int i = 1; i < xpPath.Length; i++)
                    {
                        szPath += xpPath[i];
                        szPath += "/";
                    }
                    szPath = szPath.Trim('/');

                    string szBody = GetDirValueByKey(content, xpPath[0]);//获取子项字符串
                    t_result = GetObjectByPath<T>(szBody, szPath);
                }
                else if (xpPath.Length == 1)
                {
                    string szBody = GetDirValueByKey(content, xpPath[0]);//获取子项字符串
                    t_result = GetObjectByContent<T>(szBody);
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }

            return t_result;
        }

        /// <summary>
        /// 根据内容返回List<T>
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private List<T> GetListByContent<T>(string content)
        {
            // Empty text makes DeserializeObject return null, which replaces the empty list
            // created here; a value that is not an array of T throws, so the empty list is kept.
            List<T> lst_result = new List<T>();

            try
            {
                lst_result = (List<T>)JsonConvert.DeserializeObject(content, typeof(List<T>));
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }

            return lst_result;
        }

        /// <summary>
        /// 根据内容返回对象
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private T GetObjectByContent<T>(string content)
        {
            T t_result = default(T);

            try
            {
                // Failure yields default(T), which is null for reference types, so GetObject
                // callers must check for it. A string leaf arrives as its bare text, without
                // JSON quotes, so it is taken as it is; a missing key still gives null.
                if (typeof(T) == typeof(string) && content.Length > 0)
                {
                    t_result = (T)(object)content;
                }
                else
                {
                    t_result = (T)JsonConvert.DeserializeObject(content, typeof(T));
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }

            return t_result;
        }
    }
}
