/*
 * Defines byte-backed codes for messages between client and server: one enum per direction lists
 * the operations, and the smaller per-operation enums name the parameter slots of each message.
 * Almost every member takes an implicit value counting up from 0 in declaration order, so
 * inserting, removing or reordering members changes the numbers both sides must agree on.
 */
namespace CommonDll
{
    #region//ClientID
    /// <summary>
    /// Values run from Version = 0 to End = 15; End equals the number of members before it, so it
    /// can serve as an exclusive upper bound, and adding a member before it shifts End.
    /// </summary>
    public enum C2SOperationCode : byte
    {
        Version,
        Register,
        Logon,
        GameStart,
        GameEnd,
        Revivie,
        Chat,
        ChangeNickName,
        ChangeSound,
        Recharge,
        ChangeIngot,
        IngotChangeOil,
        RecoverOil,
        GuidDone,
        RewardIngot,
        End
    }
    //客户端发送客户端版本信息到服务器
    public enum C2SVersion : byte
    {
        /// <summary>
        /// The four slots are numbered 0 to 3, in this order.
        /// </summary>
        platform,
        channel,
        majorNo,
        minorNo,
    }
    //客户端发送账号注册到服务器
    public enum C2SRegister : byte
    {
        account,
        nickName,
    }
    //客户端发送账号登陆到服务器
    public enum C2SLogon : byte
    {
        account,
    }
    //客户端发送游戏结束标志到服务器
    public enum C2SGameEnd : byte
    {
        key,
        result,
        gameCount,
    }
    //客户端发送语音播放状态到服务器
    public enum C2SChangeSound : byte
    {
        isPlay,
    }
    //客户端发送聊天内容到服务器
    public enum C2SChat : byte
    {
        /// <summary>
        /// The explicit 0 matches what the first member would get anyway, so removing it keeps the
        /// same value.
        /// </summary>
        ChatText = 0,
    }
    //客户端发送改变昵称到服务器
    public enum C2SChangeNickName : byte
    {
        NewNickName = 0,
    }
    //客户端发送充值信息到服务器
    public enum C2SRecharge : byte
    {
        provideContent,
        provideContentIndex,
    }
    //客户端发送更改服务器砖石数量到服务器
    public enum C2SChangeIngot : byte
    {
        changeIngot,
    }
    //客户端发送新手引导ID到服务器
    public enum C2SGuidDone : byte
    {
        guidId,
    }
    //奖励砖石
    public enum C2SRewardIngot : byte
    {
        id,
    }
    #endregion

    #region//ServerID
    /// <summary>
    /// Numbered separately from the client-to-server codes: Version is 0 in both, but GameStart is
    /// 3 there and 5 here; End works out to 19.
    /// </summary>
    public enum S2COperationCode : byte
    {
        Version,
        LogonSuccess,
        LogonFail,
        RegisterFail,
        Config,
        GameStart,
        GameEnd,
        UpdatePosition,
        Chat,
        ChangeNickNameResult,
        ReviveSuccess,
        OilChange,
        IngotChange,
        RechargeSuccess,
        IngotChangeOilSuccess,
        PromptText,
        SystemText,
        RewardIngot,
        MovePrompt,
        End
    }

    //服务器发送游戏配置信息给客户端
    public enum S2CConfig : byte
    {
        /// <summary>
        /// Ten slots numbered 0 to 9, from gameTimeCount = 0 to rewardIngot = 9.
        /// </summary>
        gameTimeCount,
        gameOilCount,
        returnOilPosition,
        recoverOilTime,
        isEnableOil,
        oilMax,
        ingotOilScale,
        reviveIngot,
        reviveIngotAdd,
        rewardIngot,
    }
    //服务器发送客户端版本信息给客户端
    public enum S2CVersion : byte
    {
        onlineMajorNo,
        onlineMinorNo,
        examineMajorNo,
        examineMinorNo,
        downUrl,
    }
    //服务器发送奖励砖石数量给客户端
    public enum S2CRewardIngot : byte
    {
        id,
        ingot,
        ingotText,
    }
    //服务器发送移动提示信息
    public enum S2CMovePrompt : byte
    {
        promptType,
        promptText,
    }
    //服务器发送登陆成功返回信息给客户端
    public enum S2CLogonSuccess : byte
    {
        account,
        nickName,
        bestRecord,
        gamePosition,
        isPlay,
        haveReviveCount,
        isPlaySound,
        oil,
        ingot,
        guidId,
    }
    //服务器发送聊天内容给客户端
    public enum S2CChat : byte
    {
        nickName,
        text,
    }
    //服务器发送提示信息给客户端
    public enum S2CPromptText : byte
    {
        text,
    }
    //服务器发送系统消息给客户端
    public enum S2CSystemText : byte
    {
        systemText,
    }
    //服务器发送改变昵称返回信息给客户端
    public enum S2CChangeNickNameResult : byte
    {
        result,
    }
    //服务器发送改变昵称返回结果
    public enum enChangeNickNameResult : byte
    {
        /// <summary>
        /// Success is 0, the default value of this enum, so a zero-initialized field of this type
        /// reads as Success.
        /// </summary>
        Success,
        HaveExists,
    }
    //服务器发送修改后位置信息给客户端
    public enum S2CUpdatePosition : byte
    {
        nickName,
        position,
        record,
    }
    //服务器发送关闭游戏的原因
    public enum enPromptType:byte
    {
        /// <summary>
        /// serverClose is 0 and other is 1.
        /// </summary>
        serverClose,
        other,
    }
    //服务器发送游戏结束返回信息给客户端
    public enum S2CGameEnd : byte
    {
        recordPosition,
        currentPosition,
        isBestRecord,
        returnOil,
    }
    //服务器发送改变砖石数量给客户端
    public enum S2CIngotChange : byte
    {
        ingot,
    }
    //服务器发送更改充值信息返回信息给客户端
    public enum S2CRechargeSuccess : byte
    {
        /// <summary>
        /// Slots are numbered 0 to 2 in declaration order, so provideContentIndex is 0 and ingot is
        /// 2.
        /// </summary>
        provideContentIndex,
        strTransactionId,
        ingot,
    }
    //服务器发送更改油量信息给客户端
    public enum S2COilChange : byte
    {
        oil,
    }
    #endregion
}
