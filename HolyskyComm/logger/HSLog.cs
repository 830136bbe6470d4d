using System;
using System.IO;
using System.Text;

namespace HolyskyComm.logger
{
    /// <summary>
    /// 异常日志: 追加到程序目录下 log\yyyyMMdd.log
    /// </summary>
    public class HSLog
    {
        #region 字段
        private static readonly object m_oLock = new object();
        #endregion

        #region 方法
        /// <summary>
        /// 写入时间和异常。线程安全, 不抛出异常。
        /// </summary>
        public void Write(Exception ex)
        {
            try
            {
                DateTime dtNow = DateTime.Now;
                string szDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log");
                string szFile = Path.Combine(szDir, dtNow.ToString("yyyyMMdd") + ".log");
                string szText = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1}{2}{2}",
                    dtNow, ex == null ? "(null)" : ex.ToString(), Environment.NewLine);
                lock (m_oLock)
                {
                    Directory.CreateDirectory(szDir);
                    File.AppendAllText(szFile, szText, Encoding.UTF8);
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
