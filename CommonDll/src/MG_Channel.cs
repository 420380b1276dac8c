namespace CommonDll
{
    /// <summary>
    /// 渠道
    /// </summary>
    public enum enChannel : byte
    {
        /// <summary>
        /// Zero is what an unset enChannel holds. The byte backing limits values to 0–255.
        /// </summary>
        NULL = 0,

        /// <summary>
        /// Google + android
        /// </summary>
        GooglePlay = 1,

        /// <summary>
        /// IOS
        /// </summary>
        AppStore = 2,

        /// <summary>
        /// Android-91
        /// </summary>
        BaiDu91 = 3,

        /// <summary>
        /// android
        /// </summary>
        AndroidMarket = 4,

        /// <summary>
        /// android豌豆荚
        /// </summary>
        WanDouJia = 5,

        /// <summary>
        /// android腾讯
        /// </summary>
        TengXun = 6,

        /// <summary>
        /// android360
        /// </summary>
        Cannel360 = 7,

        /// <summary>
        /// 淘宝
        /// </summary>
        TaoBao = 8,

        /// <summary>
        /// 小米
        /// </summary>
        XiaoMi = 9,

        /// <summary>
        /// 安智
        /// </summary>
        AnZhi = 10,

        /// <summary>
        /// 乐商店
        /// </summary>
        LeMarket = 11,

        /// <summary>
        /// UC
        /// </summary>
        UCMarket = 12,

        /// <summary>
        /// 电信
        /// </summary>
        DianXin = 13,

        /// <summary>
        /// 移动
        /// </summary>
        YiDong = 14,

        /// <summary>
        /// 当乐
        /// </summary>
        DangLe = 15,

        /// <summary>
        /// QQ网页
        /// </summary>
        QQ_Wangye = 16,
    }

    /// <summary>
    /// 用户登陆平台
    /// </summary>
    public enum enPlatform : byte
    {
        /// <summary>
        /// Zero is what an unset enPlatform holds.
        /// </summary>
        NULL = 0,

        Android = 1,

        /// <summary>
        /// IOS and the members after it take implicit values 2, 3, 4, 5 and 6, so inserting or
        /// reordering a member renumbers every later one, and client and server must be built with
        /// the same list.
        /// </summary>
        IOS,

        PC,

        WindowsPhone,

        Web,

        QQ_And_Wangye,
    }
}
