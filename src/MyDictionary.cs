/*
 * Adds a typed lookup to Dictionary. GetTypeData converts the stored value to T, and gives
 * default(T) when the key is missing, the value is null or the conversion fails.
 */
using System;
using System.Collections.Generic;

namespace MemberRiskClient
{
    public class MyDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public MyDictionary()
            : base()
        {
        }

        /// <summary>
        /// 根据键值取值并类型转换
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <returns></returns>
        public T GetTypeData<T>(TKey key)
        {
            T t = default(T);
            try
            {
                TValue val = default(TValue);
                if (TryGetValue(key, out val) == true && val != null)
                {
                    try
                    {
                        // For example, a stored string "42" read as int gives 42, while "abc"
                        // throws here and so yields default(T), which is 0.
                        t = (T)Convert.ChangeType(val, typeof(T));
                    }
                    catch
                    {
                        t = default(T);
                    }
                }
            }
            catch (Exception e)
            {
                Program.g_HSLog.Write(e);
            }
            return t;
        }
    }
}
