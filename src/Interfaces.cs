using HolyskyComm.library;
using HolyskyComm.message;

namespace MemberRiskClient
{
    /// <summary>
    /// 窗体语言和风格设置
    /// </summary>
    public interface IFormSetting
    {
        void SetLanguage();
        void SetFormStyle();
    }

    /// <summary>
    /// 消息处理
    /// </summary>
    public interface IMessageDeal
    {
        void Message_MessageReceived(object sender, MessageEventArgs e);
        void MsgResponse(HSMessageStruct msg);
    }
}
