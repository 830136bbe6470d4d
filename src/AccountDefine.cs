using System;

namespace MemberRiskClient
{
    /// <summary>
    /// 存放登陆信息
    /// </summary>
    public class LoginInfo
    {
        public LoginInfo() { }

        /// <summary>
        /// 是否已经登陆
        /// </summary>
        public bool m_bIsLogin = false;   

        #region
        /// <summary>
        /// 存放交易员登陆信息
        /// </summary>
        public AccountInfo m_oTraderInfo = new AccountInfo(); 

        /// <summary>
        /// 登陆时间
        /// </summary>
        public DateTime m_dtLoginTime = DateTime.MinValue;

        /// <summary>
        /// 登陆交易回话session 
        /// </summary>
        public string m_szSession = string.Empty;

        /// <summary>
        /// 更新客户端标志  2不用更新  1有建议更新版本 0必须更新版本
        /// </summary>
        public int m_iUpdateFlag = 2;

        /// <summary>
        /// 更新客户端地址
        /// </summary>
        public string m_szUpdateUrl = string.Empty;

        #endregion

        /// <summary>
        /// 复制登录信息
        /// </summary>
        /// <returns></returns>
        public LoginInfo Copy()
        {
            LoginInfo myLoginInfo = new LoginInfo();
            myLoginInfo.m_oTraderInfo = this.m_oTraderInfo.Copy();
            myLoginInfo.m_dtLoginTime = this.m_dtLoginTime;
            myLoginInfo.m_szSession = this.m_szSession;
            myLoginInfo.m_bIsLogin = this.m_bIsLogin;
            myLoginInfo.m_iUpdateFlag = this.m_iUpdateFlag;
            myLoginInfo.m_szUpdateUrl = this.m_szUpdateUrl;
            return myLoginInfo;
        }
    }

    /// <summary>
    /// 账户服务器信息
    /// </summary>
    public class AccountInfo
    {
        #region

        /// <summary>
        /// 唯一帐号编号
        /// </summary>
        public long m_lUid = -1;                        

        /// <summary>
        /// 唯一母帐号编号
        /// </summary>
        public long m_lDid = -1;   

        /// <summary>
        /// 账户名
        /// </summary>
        public string m_szAccount = string.Empty;        

        /// <summary>
        /// 密码（内部使用）
        /// </summary>
        public byte[] m_arrPassWord = new byte[16];   

        #endregion

        #region

        /// <summary>
        /// 登录密码等级(0:查看 1:交易 2:管理 3:管理者)
        /// </summary>
        public int m_iLevel = 0;

        /// <summary>
        /// 帐户类别
        /// </summary>
        public int m_iCategoryId = -1;

        /// <summary>
        /// 帐户组ID
        /// </summary>
        public int m_iGroupId = -1;

        /// <summary>
        /// 登录密码
        /// </summary> 
        public string m_szLoginPassWord = string.Empty;

        /// <summary>
        /// 查询密码
        /// </summary>
        public string m_szQueryPassWord = string.Empty;

        /// <summary>
        /// 手机密码
        /// </summary>
        public string m_szPhonePassWord = string.Empty;

        /// <summary>
        /// 资金密码
        /// </summary>
        public string m_szMoneyPassWord = string.Empty;

        /// <summary>
        /// 启用状态
        /// </summary>
        public enAccountStatus m_enStatus = enAccountStatus.Normal;

        /// <summary>
        /// 账户类型: 风控管理登录使用  0:管理员 1:交易员 2:操作员
        /// </summary>
        public enAccountType m_enAccountType = enAccountType.Manager; 

        /// <summary>
        /// 联系人
        /// </summary>
        public string m_szName = string.Empty;

        /// <summary>
        /// 账户组名
        /// </summary>
        public string m_szGroupName = string.Empty;

        /// <summary>
        /// 账户类别
        /// </summary>
        public string m_szCategoryName = string.Empty;

        /// <summary>
        /// 开户日期
        /// </summary>
        public string m_szCreatDate = string.Empty;

        /// <summary>
        /// 有效日期
        /// </summary>
        public string m_szValidDate = string.Empty;

        /// <summary>
        /// 有效开始日期
        /// </summary>
        public string m_szValidStartDate = string.Empty;

        /// <summary>
        /// 客户端令牌
        ///  MidaNix软件使用长度为8字节的内容 
        /// </summary>
        public string m_szClientTicket = string.Empty;       

        /// <summary>
        /// 服务端令牌
        /// </summary>
        public string m_szServerTicket = string.Empty;    

        /// <summary>
        /// 令牌模式
        /// </summary>
        public int m_iEncryptionType = 0;

        /// <summary>
        /// 客户端密码令牌
        /// MidaNix 软件传送密码令牌 
        ///  如果模式m_iEncryptionType的值是0，则明文传送
        /// </summary>
        public string m_szClientPassWord = string.Empty;

        /// <summary>
        /// 备注
        /// </summary>
        public string m_szDescript = string.Empty;

        #endregion

        /// <summary>
        /// 复制消息
        /// </summary>
        /// <returns></returns>
        public AccountInfo Copy()
        {
            AccountInfo accountInfo = new AccountInfo();
            accountInfo.m_lUid = this.m_lUid;
            accountInfo.m_lDid = this.m_lDid;
            accountInfo.m_arrPassWord = (byte[])this.m_arrPassWord.Clone();
            accountInfo.m_iCategoryId = this.m_iCategoryId;
            accountInfo.m_iGroupId = this.m_iGroupId;
            accountInfo.m_iLevel = this.m_iLevel;
            accountInfo.m_szAccount = this.m_szAccount;
            accountInfo.m_szLoginPassWord = this.m_szLoginPassWord;
            accountInfo.m_szQueryPassWord = this.m_szQueryPassWord;
            accountInfo.m_szPhonePassWord = this.m_szPhonePassWord;
            accountInfo.m_szMoneyPassWord = this.m_szMoneyPassWord;
            accountInfo.m_enStatus = this.m_enStatus;
            accountInfo.m_enAccountType = this.m_enAccountType;
            accountInfo.m_szName = this.m_szName;
            accountInfo.m_szGroupName = this.m_szGroupName;
            accountInfo.m_szCategoryName = this.m_szCategoryName;
            accountInfo.m_szCreatDate = this.m_szCreatDate;
            accountInfo.m_szValidDate = this.m_szValidDate;
            accountInfo.m_szValidStartDate = this.m_szValidStartDate;
            accountInfo.m_szClientTicket = this.m_szClientTicket;
            accountInfo.m_szServerTicket = this.m_szServerTicket;
           accountInfo.m_iEncryptionType = this.m_iEncryptionType;
            accountInfo.m_szDescript = this.m_szDescript;
            accountInfo.m_szClientPassWord = this.m_szClientPassWord;
            return accountInfo;
        }

        /// <summary>
        /// 判断与对象是否相等
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool Equals(AccountInfo obj)
        {
            bool bFlat = false;
            // m_lDid, m_arrPassWord and m_enAccountType are left out, so accounts that differ only
            // in those fields count as equal.
            if (m_lUid == obj.m_lUid &&
                m_iCategoryId == obj.m_iCategoryId &&
                m_iGroupId == obj.m_iGroupId &&
                m_iLevel == obj.m_iLevel &&
                m_szAccount == obj.m_szAccount &&
                m_szLoginPassWord.Equals(obj.m_szLoginPassWord) &&
                m_szQueryPassWord.Equals(obj.m_szQueryPassWord) &&
               m_szPhonePassWord.Equals(obj.m_szPhonePassWord) &&
               m_szMoneyPassWord.Equals(obj.m_szMoneyPassWord) &&
               m_enStatus.Equals(obj.m_enStatus) &&
               m_szName.Equals(obj.m_szName) &&
               m_szGroupName.Equals(obj.m_szGroupName) &&
               m_szCategoryName.Equals(obj.m_szCategoryName) &&
               m_szCreatDate.Equals(obj.m_szCreatDate) &&
               m_szValidDate.Equals(obj.m_szValidDate) &&
               m_szValidStartDate.Equals(obj.m_szValidStartDate) &&
               m_szClientTicket.Equals(obj.m_szClientTicket) &&
               m_szServerTicket.Equals(obj.m_szServerTicket) &&
               m_iEncryptionType.Equals(obj.m_iEncryptionType) &&
               m_szClientPassWord.Equals(obj.m_szClientPassWord) &&
                m_szDescript.Equals(obj.m_szDescript)
                )
            {
                bFlat = true;
            }
            return bFlat;
        }
    }

    /// <summary>
    /// 账户本地系统信息
    /// </summary>
    public class AccountLocalSystemInfo
    {
        #region

        /// <summary>
        /// 帐户编号
        /// </summary>
        public long m_lId = -1;

        /// <summary>
        /// 账户
        /// </summary>
        public string m_szAccount = string.Empty;

        /// <summary>
        /// 选择记录
        /// </summary>
        public bool m_bSelect = true;

        /// <summary>
        /// 是否自动切换链接
        /// 注销后
        /// </summary>
        public bool m_bIsAutoSwitchLink = true;

        /// <summary>
        /// 上次通知编号
        /// </summary>
        public long m_lLastBulletinId = 0;

        /// <summary>
        /// 合约报价默认显示字体 
        /// </summary>
        public System.Drawing.Font m_fGridViewDefaultCellFont = GlobalInfo.g_fSystemCustomFont;

        /// <summary>
        /// 登录异常码是否保存密码  
        /// </summary>
        public bool m_bIsSavePassWord = false;

        /// <summary>
        /// 保存密码长度
        /// </summary>
        public int m_iPassWordLengh = 0;

        /// <summary>
        /// 登录密码
        /// </summary>
        public string m_szPassWord = string.Empty;

        #endregion

        /// <summary>
        /// 登录异常密码
        /// </summary>
        public string LoginInfo
        {
            // Encoded as flag digit, length, then password. Example: saved, length 6, password
            // "abc123" gives "16abc123". Empty when saving is off or the length is 0.
            get
            {
                string szResult = string.Empty;
                if (m_bIsSavePassWord && m_iPassWordLengh > 0)
                {
                    // Convert.ToByte(true) is 1, so the string always starts with "1" here.
                    szResult = Convert.ToByte(m_bIsSavePassWord).ToString() + m_iPassWordLengh.ToString() + m_szPassWord;
                }
                return szResult;
            }
            set
            {
                // Throws on a null value. The length is the password's own length, so its digit
                // count follows from the value's length: one digit up to 9 characters, two for 10
                // to 99 (for example "112abcdefghijkl").
                if (value.Length > 0)
                {
                    // Anything not starting with "1" is ignored, and the existing fields stay as
                    // they are.
                    if (value.Substring(0, 1).Equals("1"))
                    {
                        int iDigits = (value.Length - 1 - (value.Length - 1).ToString().Length).ToString().Length;
                        // TryParse writes 0 to m_iPassWordLengh on failure, even though the other
                        // fields are left unchanged. A one-character value throws in Substring.
                        if (int.TryParse(value.Substring(1, iDigits), out m_iPassWordLengh))
                        {
                            m_bIsSavePassWord = true;
                            m_szPassWord = value.Substring(1 + iDigits);
                        }
                    }
                }
            }

        }
    }
}
