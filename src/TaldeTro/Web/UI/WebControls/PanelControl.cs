/*
 * Renders a titled, collapsible box as a five-row, three-column HTML table: border columns run
 * down the left and right, and the middle column holds a top border, a title bar, a title
 * underline, a work area with the child controls, and a bottom border. OnInit gives every unset
 * appearance property a default, and Render then reads those fields, so Render depends on OnInit
 * having run first. Render first writes a script function named after the control's UniqueID, and
 * the title bar's button image calls it to hide or show the work area and bottom border rows.
 * Child controls appear only inside the work-area cell, through RenderChildren.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.Drawing;

namespace TaldeTro.Web.UI.WebControls
{
    /// <summary>
    /// PanelControl 的摘要说明
    /// </summary>
    /// 
    [
      DefaultProperty("Text"),
      ToolboxData("<{0}:PanelControl runat=server></{0}:PanelControl>")
    ]
    public class PanelControl : System.Web.UI.Control, INamingContainer
    {
        #region 实现属性
        /// <summary>
        /// All settings are kept in plain fields rather than ViewState, so a value set from code
        /// lasts only for the current request unless it is set again.
        /// </summary>
        private String text;
        private String title;
        private Unit titleAreaHeight;  //标题栏的高度
        private Unit height;  //控件高度
        private Unit width;//控件宽度
        private Color titleForeColor;//标题字体颜色
        private FontStyle fontStyle;  //字体风格
        private Color titleBgColor;  //标题栏的背景颜色
        private String titleImgUrl; //标题栏图片URL
        private String titleBackImgUrl; //标题栏背景图片URL
        private String panelCornerImgUrl;  //面板边角图片URL
        private Boolean hasCorner;   //是否具备边角
        private String titleImgAlign;  //定义标题图片的排列方式
        private Unit panelBorderWidth; //控件边框宽度
        private Unit titleImgPaddingLeft;  //标题图片左边离外边框的距离
        private Unit titleImgPaddingRight; //标题图片右边离外边框的距离
        private Color panelBorderColor; //控件边框颜色
        /// <summary>
        /// The four border image URLs are optional; when one is non-null, its image is placed
        /// inside the matching border cell on top of the border color.
        /// </summary>
        private String panelTopBorderImgUrl;
        private String panelBottomBorderImgUrl;
        private String panelLeftBorderImgUrl;
        private String panelRightBorderImgUrl;
        private Color titleBottomBorderColor;
        private String titleBottomBorderImgUrl;
        private Unit titleBottomHeight;  //标题栏下边界的高度  
        private Color workAreaBgColor;  //工作区的背景颜色
        /// <summary>
        /// Image shown on the title bar button while the work area is visible; clicking it swaps to
        /// OnClickMaxImg and hides the area.
        /// </summary>
        private String onClickMinImg;
        /// <summary>
        /// Image shown while the work area is hidden; the script finds this state by comparing the
        /// current image's file name with this one's file name.
        /// </summary>
        private String onClickMaxImg;
        [
           DefaultValue(""),
           Bindable(true),
           Category("Appearance")
        ]
        public String Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Title is written into the page without HTML encoding, so any markup in it is rendered as
        /// markup.
        /// </summary>
        public String Title
        {
            get { return title; }
            set { title = value; }
        }

        public Unit TitleAreaHeight
        {
            get { return titleAreaHeight; }
            set { titleAreaHeight = value; }
        }
        public Unit Height
        {
            get { return height; }
            set { height = value; }
        }
        public Unit Width
        {
            get { return width; }
            set { width = value; }
        }
        public Color TitleForeColor
        {
            get { return titleForeColor; }
            set { titleForeColor = value; }
        }
        public FontStyle FontStyle
        {
            get { return fontStyle; }
            set { fontStyle = value; }
        }
        public Color TitleBgColor
        {
            get { return titleBgColor; }
            set { titleBgColor = value; }
        }
        public String TitleImgUrl
        {
            get { return titleImgUrl; }
            set { titleImgUrl = value; }
        }
        public String TitleBackImgUrl
        {
            get { return titleBackImgUrl; }
            set { titleBackImgUrl = value; }
        }
        public String PanelCornerImgUrl
        {
            get { return panelCornerImgUrl; }
            set { panelCornerImgUrl = value; }
        }

        public Boolean HasCorner
        {
            get { return hasCorner; }
            set { hasCorner = value; }
        }
        public String TitleImgAlign
        {
            get { return titleImgAlign; }
            set { titleImgAlign = value; }
        }
        public Unit PanelBorderWidth
        {
            get { return panelBorderWidth; }
            set { panelBorderWidth = value; }
        }
        public Unit TitleImgPaddingLeft
        {
            get { return titleImgPaddingLeft; }
            set { titleImgPaddingLeft = value; }
        }

        public Unit TitleImgPaddingRight
        {
            get { return titleImgPaddingRight; }
            set { titleImgPaddingRight = value; }
        }
        public Color PanelBorderColor
        {
            get { return panelBorderColor; }
            set { panelBorderColor = value; }
        }
        public String PanelTopBorderImgUrl
        {
            get { return panelTopBorderImgUrl; }
            set { panelTopBorderImgUrl = value; }
        }
        public String PanelBottomBorderImgUrl
        {
            get { return panelBottomBorderImgUrl; }
            set { panelBottomBorderImgUrl = value; }
        }
        public String PanelLeftBorderImgUrl
        {
            get { return panelLeftBorderImgUrl; }
            set { panelLeftBorderImgUrl = value; }
        }
        public String PanelRightBorderImgUrl
        {
            get { return panelRightBorderImgUrl; }
            set { panelRightBorderImgUrl = value; }
        }

        public Color TitleBottomBorderColor
        {
            get { return titleBottomBorderColor; }
            set { titleBottomBorderColor = value; }
        }
        public String TitleBottomBorderImgUrl
        {
            get { return titleBottomBorderImgUrl; }
            set { titleBottomBorderImgUrl = value; }
        }
        public Unit TitleBottomHeight
        {
            get { return titleBottomHeight; }
            set { titleBottomHeight = value; }
        }
        public Color WorkAreaBgColor
        {
            get { return workAreaBgColor; }
            set { workAreaBgColor = value; }
        }

        public String OnClickMinImg
        {
            get { return onClickMinImg; }
            set { onClickMinImg = value; }
        }
        public String OnClickMaxImg
        {
            get { return onClickMaxImg; }
            set { onClickMaxImg = value; }
        }

        #endregion


        #region  实现类函数
        /// <summary>
        /// Fills in defaults only where a setting is still unset: null for strings, IsEmpty for
        /// Unit and Color. Values declared in the page markup are applied before Init, so they
        /// survive.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            if (text == null)
            {
                text = "";
            }
            if (title == null)
            {
                title = "<font style=\"font-weight:bold;font-size:12\">&nbsp;示例公司自定义控件</font>";
            }
            if (titleImgUrl == null)
            {
                titleImgUrl = "Images/tu1.gif";
            }

            if (titleImgAlign == null)
            {
                titleImgAlign = "Left";
            }
            if (titleAreaHeight.IsEmpty)
            {
                titleAreaHeight = Unit.Pixel(20);
            }
            if (titleForeColor.IsEmpty)
            {
                titleForeColor = Color.Black;
            }
            if (onClickMinImg == null)
            {
                onClickMinImg = "Images/UpClick.gif";
            }
            if (onClickMaxImg == null)
            {
                onClickMaxImg = "Images/DownClick.gif";
            }
            // FontStyle.Regular is zero, so an unset style and an explicit Regular look the same
            // here and both become Bold.
            if (fontStyle == FontStyle.Regular)
            {
                fontStyle = FontStyle.Bold;
            }

            if (panelBorderColor.IsEmpty)
            {
                panelBorderColor = Color.Blue;
            }
            if (panelBorderWidth.IsEmpty)
            {
                panelBorderWidth = Unit.Pixel(1);
            }

            if (titleBgColor.IsEmpty)
            {
                titleBgColor = Color.White;
            }

            if (titleBackImgUrl == null)
            {
                titleBackImgUrl = "Images/bgLine2.gif";
            }
            if (titleImgPaddingLeft.IsEmpty)
            {
                titleImgPaddingLeft = Unit.Pixel(0);
            }
            if (TitleImgPaddingRight.IsEmpty)
            {
                TitleImgPaddingRight = Unit.Pixel(5);
            }

            if (titleBottomBorderColor.IsEmpty)
            {
                titleBottomBorderColor = Color.Blue;
            }

            if (titleBottomHeight.IsEmpty)
            {
                titleBottomHeight = Unit.Pixel(1);
            }
            // With these defaults the panel is 200px high and stretches to the full width of its
            // container.
            if (height.IsEmpty)
            {
                height = Unit.Pixel(200);
            }

            if (width.IsEmpty)
            {
                width = Unit.Percentage(100);
            }

            if (workAreaBgColor.IsEmpty)
            {
                // The work area has no IsEmpty guard when rendered, so it relies on this default
                // to always produce a bgcolor value.
                workAreaBgColor = System.Drawing.ColorTranslator.FromHtml("#f0f0f0");
            }
        }


        /// <summary>
        /// Writes each child control in collection order. Render does not call the base rendering,
        /// so children appear only where Render calls this, inside the work-area cell.
        /// </summary>
        protected override void RenderChildren(HtmlTextWriter output)
        {
            if (HasControls())
            {
                foreach (Control c in Controls)
                {
                    c.RenderControl(output);
                }
            }
        }

        /// <summary>
        /// HtmlTextWriter queues each AddAttribute and AddStyleAttribute call and applies it to the
        /// next RenderBeginTag, so every attribute must be added just before the tag it belongs to,
        /// and reordering these calls moves attributes onto the wrong element.
        /// </summary>
        protected override void Render(HtmlTextWriter output)
        {

            // The script goes out ahead of the table on every render, one function per panel
            // instance, named from that panel's UniqueID.
            output.Write(WriteJavaScript());//添加方法定义
            //Table标签
            output.AddAttribute(HtmlTextWriterAttribute.Width, width.ToString());
            if (panelLeftBorderImgUrl != null || panelRightBorderImgUrl != null || panelTopBorderImgUrl != null || panelBottomBorderImgUrl != null)
            {
                output.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
                output.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
            }
            else
            {
                output.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
                output.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
            }
            output.AddAttribute(HtmlTextWriterAttribute.Border, "0");
            output.RenderBeginTag(HtmlTextWriterTag.Table);
            {
                //当前表格第一行
                output.RenderBeginTag(HtmlTextWriterTag.Tr);
                {
                    // The left border cell spans the first three rows (top border, title bar,
                    // underline); the fourth-row left cell spans the last two, giving one unbroken
                    // left edge.
                    output.AddAttribute(HtmlTextWriterAttribute.Rowspan, "3");
                    if (!panelBorderColor.IsEmpty)
                    {
                        output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, System.Drawing.ColorTranslator.ToHtml(panelBorderColor));
                    }
                    if (!panelBorderWidth.IsEmpty)
                    {
                        output.AddStyleAttribute(HtmlTextWriterStyle.Width, panelBorderWidth.ToString());
                    }
                    output.RenderBeginTag(HtmlTextWriterTag.Td);
                    if (panelLeftBorderImgUrl != null)
                    {
                        output.AddAttribute("src", panelLeftBorderImgUrl);
                        output.RenderBeginTag(HtmlTextWriterTag.Img);
                        output.RenderEndTag();
                    }
                    output.RenderEndTag();

                    // The top border cell uses PanelBorderWidth as its height, so the same number
                    // sets the thickness of both vertical and horizontal edges.
                    if (!panelBorderColor.IsEmpty)
                    {
                        output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, System.Drawing.ColorTranslator.ToHtml(panelBorderColor));
                    }


                    if (!panelBorderWidth.IsEmpty)
                    {
                        output.AddStyleAttribute(HtmlTextWriterStyle.Height, panelBorderWidth.ToString());
                    }
                    output.RenderBeginTag(HtmlTextWriterTag.Td);
                    if (panelTopBorderImgUrl != null)
                    {
                        output.AddAttribute("src", panelTopBorderImgUrl);
                        output.RenderBeginTag(HtmlTextWriterTag.Img);
                        output.RenderEndTag();
                    }
                    output.RenderEndTag();

                    // The right border cell mirrors the left one, also spanning the first three
                    // rows.
                    output.AddAttribute(HtmlTextWriterAttribute.Rowspan, "3");
                    if (!panelBorderColor.IsEmpty)
                    {
                        output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, System.Drawing.ColorTranslator.ToHtml(panelBorderColor));
                    }

                    if (!panelBorderWidth.IsEmpty)
                    {
                        output.AddStyleAttribute(HtmlTextWriterStyle.Width, PanelBorderWidth.ToString());
                    }
                    output.RenderBeginTag(HtmlTextWriterTag.Td);
                    if (panelRightBorderImgUrl != null)
                    {
                        output.AddAttribute("src", panelRightBorderImgUrl);
                        output.RenderBeginTag(HtmlTextWriterTag.Img);
                        output.RenderEndTag();
                    }
                    output.RenderEndTag();
                }
                output.RenderEndTag();

                //第二行
                {
                    output.RenderBeginTag(HtmlTextWriterTag.Tr);
                    // These attributes are added after the row tag has opened, so they land on the
                    // title cell below, not on the row.
                    output.AddAttribute(HtmlTextWriterAttribute.Height, titleAreaHeight.ToString());
                    // Only the Bold flag is read: Bold or Bold|Italic gives bold, and Italic alone
                    // gives normal weight; no other style bits are emitted.
                    output.AddStyleAttribute(HtmlTextWriterStyle.FontWeight, (fontStyle & FontStyle.Bold) != 0 ? "bold" : "normal");

                    // A background image takes precedence, and TitleBgColor is applied only when
                    // TitleBackImgUrl is null.
                    if (titleBackImgUrl != null)
                    {

                        output.AddStyleAttribute("background-image", "url(" + titleBackImgUrl + ")");
                    }
                    else if (!titleBgColor.IsEmpty)
                    {
                        output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, System.Drawing.ColorTranslator.ToHtml(titleBgColor));
                    }
                    output.RenderBeginTag(HtmlTextWriterTag.Td);
                    {
                        // The title bar is a nested one-row table with three cells: icon, title
                        // text (taking 100% width) and the collapse button.
                        output.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0px");
                        output.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0px");
                        output.RenderBeginTag(HtmlTextWriterTag.Table);
                        {
                            output.RenderBeginTag(HtmlTextWriterTag.Tr);
                            {
                                output.AddAttribute(HtmlTextWriterAttribute.Align, "left");
                                output.AddStyleAttribute(HtmlTextWriterStyle.PaddingLeft, titleImgPaddingLeft.ToString());
                                output.AddStyleAttribute(HtmlTextWriterStyle.PaddingRight, TitleImgPaddingRight.ToString());
                                output.RenderBeginTag(HtmlTextWriterTag.Td);
                                {

                                    if (titleImgUrl != null)
                                    {
                                        output.AddAttribute("src", titleImgUrl);
                                        output.AddAttribute("align", "absmiddle");
                                        output.RenderBeginTag(HtmlTextWriterTag.Img);
                                        output.RenderEndTag();
                                    }
                                }
                                output.RenderEndTag();
                                output.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
                                if (!titleForeColor.IsEmpty)
                                {
                                    output.AddStyleAttribute(HtmlTextWriterStyle.Color, System.Drawing.ColorTranslator.ToHtml(titleForeColor));
                                }
                                output.RenderBeginTag(HtmlTextWriterTag.Td);
                                {
                                    if (title != null)
                                    {
                                        // Title is wrapped in its own bold 12-size font element
                                        // with a leading non-breaking space.
                                        output.Write("<font style=\"font-weight:bold;font-size:12\">&nbsp;" + title + "</font>");
                                    }
                                }
                                output.RenderEndTag();
                                output.AddAttribute(HtmlTextWriterAttribute.Align, "right");

                                output.RenderBeginTag(HtmlTextWriterTag.Td);
                                {
                                    if (onClickMinImg != null)
                                    {
                                        // Ties the button to the function from WriteJavaScript;
                                        // both build the name the same way, so they stay in step.
                                        // For a UniqueID of ctl00:Panel1 the handler is
                                        // Minctl00Panel1(this).
                                        output.AddAttribute("onclick", "Min" + GetScriptUniqueId() + "(this)");
                                        output.AddAttribute("align", "absmiddle");
                                        output.AddAttribute("src", onClickMinImg);
                                        output.AddStyleAttribute("cursor", "hand");
                                        output.RenderBeginTag(HtmlTextWriterTag.Img);
                                        output.RenderEndTag();
                                    }
                                    // The two non-breaking spaces keep a gap between the button
                                    // and the right edge, and they are written even when there is
                                    // no button.
                                    output.Write("&nbsp;&nbsp;");
                                }
                                output.RenderEndTag();
                            }
                            output.RenderEndTag();

                        }
                        output.RenderEndTag();
                    }

                    output.RenderEndTag();

                    output.RenderEndTag();
                }

                //第三行
                {
                    // The underline is a single empty middle-column cell whose height and color
                    // come from TitleBottomHeight and TitleBottomBorderColor.
                    output.RenderBeginTag(HtmlTextWriterTag.Tr);
                    if (!titleBottomBorderColor.IsEmpty)
                    {
                        output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, System.Drawing.ColorTranslator.ToHtml(titleBottomBorderColor));
                    }
                    if (!TitleBottomHeight.IsEmpty)
                    {
                        output.AddStyleAttribute(HtmlTextWriterStyle.Height, titleBottomHeight.ToString());
                    }
                    output.RenderBeginTag(HtmlTextWriterTag.Td);
                    output.RenderEndTag();
                    output.RenderEndTag();
                }
                //第四行
                {
                    // This row is index 3 of the outer table; the script hides it together with
                    // row 4 to collapse the panel.
                    output.RenderBeginTag(HtmlTextWriterTag.Tr);

                    output.AddAttribute(HtmlTextWriterAttribute.Rowspan, "2");
                    if (!panelBorderColor.IsEmpty)
                    {
                        output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, System.Drawing.ColorTranslator.ToHtml(panelBorderColor));
                    }

                    if (!panelBorderWidth.IsEmpty)
                    {
                        output.AddStyleAttribute(HtmlTextWriterStyle.Width, panelBorderWidth.ToString());
                    }
                    output.RenderBeginTag(HtmlTextWriterTag.Td);
                    if (panelLeftBorderImgUrl != null)
                    {
                        output.AddAttribute("src", panelLeftBorderImgUrl);
                        output.RenderBeginTag(HtmlTextWriterTag.Img);
                        output.RenderEndTag();
                    }
                    output.RenderEndTag();
                    // The work area height comes from Height, TitleBottomHeight and
                    // PanelBorderWidth. Changing any of them moves the content area.
                    // The work area gets the panel height less the title underline and the top and
                    // bottom borders. With the defaults, 200 - 1 - (1 * 2) = 197px. Only the
                    // numeric Values are subtracted, and their unit types are not compared.
                    double workAreaHeight = height.Value - titleBottomHeight.Value - (panelBorderWidth.Value*2);
                    output.AddAttribute(HtmlTextWriterAttribute.Height, workAreaHeight.ToString()+"px");
                    // The work-area cell takes whatever width remains between the two border
                    // columns.
                    output.AddAttribute(HtmlTextWriterAttribute.Width, "*");
                    output.AddAttribute(HtmlTextWriterAttribute.Bgcolor, System.Drawing.ColorTranslator.ToHtml(workAreaBgColor));
                    output.AddStyleAttribute("padding", "2px");
                    output.RenderBeginTag(HtmlTextWriterTag.Td);
                    RenderChildren(output);
                    output.RenderEndTag();

                    output.AddAttribute(HtmlTextWriterAttribute.Rowspan, "2");
                    if (!panelBorderColor.IsEmpty)
                    {
                        output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, System.Drawing.ColorTranslator.ToHtml(panelBorderColor));
                    }

                    if (!panelBorderWidth.IsEmpty)
                    {
                        output.AddStyleAttribute(HtmlTextWriterStyle.Width, PanelBorderWidth.ToString());
                    }
                    output.RenderBeginTag(HtmlTextWriterTag.Td);
                    if (panelRightBorderImgUrl != null)
                    {
                        output.AddAttribute("src", panelRightBorderImgUrl);
                        output.RenderBeginTag(HtmlTextWriterTag.Img);
                        output.RenderEndTag();
                    }
                    output.RenderEndTag();
                    output.RenderEndTag();
                }

                //第五行
                {
                    // Row index 4 holds only the middle-column bottom border, since the left and
                    // right cells of row 3 span into it.
                    output.RenderBeginTag(HtmlTextWriterTag.Tr);
                    if (!panelBorderColor.IsEmpty)
                    {
                        output.AddAttribute(HtmlTextWriterAttribute.Bgcolor, System.Drawing.ColorTranslator.ToHtml(panelBorderColor));
                    }

                    if (!panelBorderWidth.IsEmpty)
                    {
                        output.AddStyleAttribute(HtmlTextWriterStyle.Height, panelBorderWidth.ToString());
                    }
                    output.RenderBeginTag(HtmlTextWriterTag.Td);
                    if (panelBottomBorderImgUrl != null)
                    {
                        output.AddAttribute("src", panelBottomBorderImgUrl);
                        output.RenderBeginTag(HtmlTextWriterTag.Img);
                        output.RenderEndTag();
                    }
                    output.RenderEndTag();
                    output.RenderEndTag();
                }
                // Closes the outer table opened before the first row.
                output.RenderEndTag();
            }
        }

        /// <summary>
        /// 动态生成JavaScript脚本
        /// </summary>
        /// <returns></returns>
        private String WriteJavaScript()
        {

            // Relies on OnInit's defaults; a null OnClickMinImg or OnClickMaxImg here throws.
            // GetFileName keeps only the file part, so Images/DownClick.gif becomes DownClick.gif.
            string strMinFileName = System.IO.Path.GetFileName(onClickMinImg.Trim());
            string strMaxFileName = System.IO.Path.GetFileName(OnClickMaxImg.Trim());
            String strScript = "\n<script language='javascript'>\n";
            // The generated function uppercases the tail of the clicked image's src after the last
            // slash and compares it with the uppercased max file name, so the path and letter case
            // are ignored. If the button currently shows the max image, the panel is collapsed: it
            // restores the min image and shows rows 3 and 4. Otherwise it shows the max image and
            // hides them.
            strScript += "function Min" + GetScriptUniqueId() + "(Sender){ \n" +
"    var strFile=Sender.src.substring(Sender.src.lastIndexOf('/')+1).toUpperCase();\n" +
"     var obj=Sender.parentElement.parentElement.parentElement.parentElement.parentElement.parentElement.parentElement.parentElement;\n" + //tbody
                          "    if (strFile=='" + strMaxFileName.Trim() + "'.toUpperCase())    { \n" +
"        Sender.src='" + onClickMinImg.Trim() + "';\n " +
         "        obj.rows[3].style.display='';obj.rows[4].style.display='';\n" +
         "    }\n" +
"    else \n" +
"    {\n" +
"        Sender.src='" + OnClickMaxImg.Trim() + "';\n" +
"       obj.rows[3].style.display='none';obj.rows[4].style.display='none';\n" +
"    }\n" +
"}\n";

            strScript += "</script>\n";
            return strScript;
        }
        private String GetScriptUniqueId(String Value)
        {
            return Value.Replace(":", "").Replace(".", "");
        }
        /// <summary>
        /// Strips colons and dots from UniqueID so it can form part of a script function name, for
        /// example ctl00:Panel1 becomes ctl00Panel1.
        /// </summary>
        private String GetScriptUniqueId()
        {
            return UniqueID.Replace(":", "").Replace(".", "");
        }
        #endregion
    }
}
