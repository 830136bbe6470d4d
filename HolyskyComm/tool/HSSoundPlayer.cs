using System;
using System.IO;
using System.Media;
using System.Threading;

namespace HolyskyComm.tool
{
    /// <summary>
    /// 提示音
    /// </summary>
    public static class HSSoundPlayer
    {
        /// <summary>
        /// 在后台线程把 wav 文件播放 iTimes 次。文件不存在或播放失败时不出声, 不抛出异常。
        /// </summary>
        public static void PlaySound(string szFile, int iTimes)
        {
            try
            {
                if (string.IsNullOrEmpty(szFile) || iTimes <= 0)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(delegate
                {
                    try
                    {
                        if (!File.Exists(szFile))
                        {
                            return;
                        }
                        using (SoundPlayer oPlayer = new SoundPlayer(szFile))
                        {
                            oPlayer.Load();
                            for (int i = 0; i < iTimes; i++)
                            {
                                oPlayer.PlaySync();
                            }
                        }
                    }
                    catch
                    {
                    }
                });
            }
            catch
            {
            }
        }
    }
}
