namespace JalreLix.Model
{
    /// <summary>
    /// 弹出页面的基类
    /// </summary>
    public class PopupPage
    {
    }
}
