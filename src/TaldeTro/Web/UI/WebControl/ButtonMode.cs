namespace TaldeTro.Web.UI.WebControl
{
    /// <summary>
    /// 按钮模式
    /// </summary>
    public enum ButtonMode
    {
        /// <summary>
        /// 按钮
        /// </summary>
        Button = 0,
        /// <summary>
        /// 图像
        /// </summary>
        Image = 1,
        /// <summary>
        /// 文字
        /// </summary>
        Text = 2
       
    }
}
