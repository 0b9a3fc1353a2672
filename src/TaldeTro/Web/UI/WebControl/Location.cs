using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;

namespace TaldeTro.Web.UI.WebControl
{
    /// <summary>
    /// 提交按钮位置
    /// </summary>
    public enum Location
    {
        /// <summary>
        /// 顶部
        /// </summary>
        Top = 0,
        /// <summary>
        /// 底部
        /// </summary>
        Bottom = 1,
        /// <summary>
        /// 顶部及底部
        /// </summary>
        All = 2

    }
}
