namespace TaldeTro.Web.UI.WebControl
{
    #region 枚举<ButtonType> - 按钮类型
    /// <summary>
    /// Each number is set explicitly, so reordering the members keeps their values.
    /// </summary>
    public enum ButtonType
    {
        /// <summary>
        /// 新建
        /// </summary>
        Add = 0,
        /// <summary>
        /// 提交
        /// </summary>
        Submit = 1,
        /// <summary>
        /// 返回
        /// </summary>
        Back = 2,
        /// <summary>
        /// 删除
        /// </summary>
        Delete = 3
    }
    #endregion
}
