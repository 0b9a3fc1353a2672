using System.ComponentModel;
using System.Web.UI.WebControls;

namespace FredCK
{
	/// <summary>
	/// The editor control that FCKeditorDesigner draws at design time; Width, Height and ID come
	/// from WebControl.
	/// </summary>
	[Designer(typeof(FCKeditorDesigner))]
	public class FCKeditor : WebControl
	{
	}
}
