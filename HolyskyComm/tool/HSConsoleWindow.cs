namespace HolyskyComm.tool
{
    /// <summary>
    /// 控制台窗口 (程序只用到类型本身)
    /// </summary>
    public class HSConsoleWindow
    {
    }
}
