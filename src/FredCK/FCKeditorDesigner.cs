/*
 * Shows the FCKeditor control in the designer as a grey bordered placeholder table sized to the
 * control's Width and Height and labelled with its ID, without running the editor itself.
 */
using System.Web;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace FredCK
{
    /// <summary>
    /// Summary description for FCKeditorDesigner.
    /// </summary>
    public class FCKeditorDesigner : ControlDesigner
    {
        public FCKeditorDesigner()
        {
        }

        public override string GetDesignTimeHtml()
        {
            // The cast throws if this designer is attached to a component that is not an
            // FCKeditor.
            FCKeditor fckEditor = (FCKeditor)Component;
            return string.Format("<TABLE width=\"{0}\" height=\"{1}\" bgcolor=\"#f5f5f5\" bordercolor=\"#c7c7c7\" cellpadding=\"0\" cellspacing=\"0\" border=\"1\"><TR><TD valign=\"middle\" align=\"center\">FCKeditor - <B>{2}</B></TD></TR></TABLE>",fckEditor.Width,fckEditor.Height, fckEditor.ID);
        }
    }
}
