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
                            // 播放时长(毫秒) = 数据字节数 / 每秒字节数(wav 头偏移 28)
                            byte[] arrWav = File.ReadAllBytes(szFile);
                            int iMilliseconds = (int)((arrWav.Length - 44) * 1000L / BitConverter.ToInt32(arrWav, 28));
                            for (int i = 0; i < iTimes; i++)
                            {
                                // Mono 没有声卡时 PlaySync 永不返回并空转; 超过时长仍未返回就 Stop 结束它
                                Thread oThread = new Thread(oPlayer.PlaySync);
                                oThread.IsBackground = true;
                                oThread.Start();
                                while (!oThread.Join(iMilliseconds + 500))
                                {
                                    oPlayer.Stop();
                                }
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
