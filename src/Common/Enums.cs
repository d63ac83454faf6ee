namespace JalreLix.Common
{
    /// <summary>
    /// 本地文件类型
    /// </summary>
    public enum PagerFileType
    {
        paper,
        ExamPackage,
        PagerAttribute,
        Html,
        Images,
        Voice,
        Notice,
        RightResult,
        NavBarMarked,
        LocalInfo,
    }

    /// <summary>
    /// 服务器接口
    /// </summary>
    public enum WebAddressType
    {
        login,
        getServerTime,
        getPaperSize,
        saveResult,
        clientConnect,
    }

    /// <summary>
    /// 试题作答状态
    /// </summary>
    public enum EditType
    {
        NoAnswer,
        Edited,
        Marked,
    }
}

namespace JalreLix
{
    /// <summary>
    /// 弹出窗体页面
    /// </summary>
    public enum PageType
    {
        Instructions,
        ExamTips,
        UserInfo,
    }
}
