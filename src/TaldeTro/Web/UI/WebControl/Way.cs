using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;

namespace TaldeTro.Web.UI.WebControl
{
    /// <summary>
    /// 添加方式
    /// </summary>
    public enum Way
    {
        /// <summary>
        /// 高级添加
        /// </summary>
        Advanced = 0,
        /// <summary>
        /// 通过TaldeTro的Class类添加
        /// </summary>
        General = 1
       
       
    }
}
