/*
 * Extends the ASP.NET DataGrid so that, when it has rows, it renders inside a scrolling div with
 * three empty, absolutely positioned overlay divs. It also registers a startup script that
 * receives the frame's id and the number of leading columns to hold in place. Width,
 * FixColumnsCount and FixColumnsBgColor are kept in ViewState and read during PreRender and
 * Render. OnPreRender builds the script through CreateFixColumnsScript, whose body comes from an
 * embedded resource via ResourceFactory. Render writes the markup that the script and the onscroll
 * handler depend on.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;

namespace FixColumnsDataGridRelease
{
	[ToolboxData("<{0}:FixColumnsDataGrid runat=server></{0}:FixColumnsDataGrid>")]
	[DefaultProperty("Text")]
	public class FixColumnsDataGrid : DataGrid 
	{
		/// 
		/// 布局宽度
		/// 
		[Category("布局")]
		[Description("DataGrid所在容器宽度。")]
		public override Unit Width
		{
			get
			{
				// The value lives under its own ViewState key, so setting it leaves base.Width
				// alone. Render uses it for the scroll div's width, and until it is set the getter
				// returns base.Width.
				object o=this.ViewState["FrameWidth"];
				if(o!=null)
				{
					return (Unit)o;
				}
				return base.Width;
			}
			set
			{
				this.ViewState["FrameWidth"]=value;
			}
		}
		/// 
		/// 固定列信息
		/// 
		[Category("外观")]
		[Editor(typeof(System.Drawing.Design.UITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
		[Description("锁定列数量。")]
		public int FixColumnsCount
		{
			get
			{
				// Zero, the default when unset, turns off the script, the onscroll handler and the
				// overlay divs.
				object o=this.ViewState["FixColumns"];
				if(o!=null)
				{
					return (int)o;
				}
				return 0;
			}
			set
			{
				this.ViewState["FixColumns"]=value;
			}
		}
		/// 
		/// 固定列背景颜色
		/// 
		[Description("固定列背景颜色。")]
		[Category("外观")]
		[Editor(typeof(System.Drawing.Design.UITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
		public System.Drawing.Color FixColumnsBgColor
		{
			get
			{
				// When unset this follows BackColor. If that is empty too, Render writes no
				// background-color on the overlays.
				object o=this.ViewState["FixColumnsBgColor"];
				if(o!=null)
				{
					return (System.Drawing.Color)o;
				}
				return this.BackColor;
			}
			set
			{
				this.ViewState["FixColumnsBgColor"]=value;
			}
		}
		
		protected override void OnItemDataBound(DataGridItemEventArgs e)
		{
			// The base call raises ItemDataBound to attached handlers before the ids below are
			// set.
			base.OnItemDataBound (e);
			//处理脚注格式
			if(ListItemType.Footer==e.Item.ItemType || ListItemType.Pager==e.Item.ItemType )
				return;
			//处理表头格式
			if(e.Item.ItemType==ListItemType.Header)
			{
				// Ids follow cell order, so a header with three cells gets HEADER0, HEADER1 and
				// HEADER2.
				int maxCount=e.Item.Cells.Count;
				for(int i=0;i<maxCount;i++)
				{
					e.Item.Cells[i].Attributes["id"]="HEADER"+i.ToString();
				}
			}
		}
		/// 
		/// 脚本处理固定列的event。 注意 手动编写时请将string中的字符进行转义
		/// 
		/// 被固定的列数量
		/// 完整脚本字符串
		private string CreateFixColumnsScript(int FixColumnsNum)
		{
			StringBuilder script=new StringBuilder();

			script.Append("<script language='javascript'>");
			// For UniqueID Grid1 and a count of 2 this writes var Frame=LayFrame_Grid1;var
			// FixColumnsNum=2; followed by the resource text, and LayFrame_ matches the id Render
			// gives the outer div. With zero or less, only an empty script element is returned.
			if(FixColumnsNum>0 )
			{
				script.Append("var Frame=LayFrame_"+this.UniqueID+";")
					.Append("var FixColumnsNum="+FixColumnsNum+";")
					.Append(ResourceFactory.RManager.GetString("Bao"));
			}
			script.Append("</script>");
			return script.ToString();
		}

		/// <summary>
		/// The key is UniqueID plus a fixed suffix, so each grid registers one script. The test
		/// matches Render's, so the script is sent only when the frame and overlays it refers to
		/// are written.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			//在指定了锁定列并且有数据并且可见时，注册锁定列脚本
			if(FixColumnsCount>0 && this.Visible && this.Items.Count>0)
			{
				//在指定了锁定列的情况下，输出固定列与固定列样式
				this.Page.RegisterStartupScript(this.UniqueID+"FixColumnsSet",CreateFixColumnsScript(FixColumnsCount));
			}
			base.OnPreRender(e);
		}

		protected override void Render(HtmlTextWriter output)
		{
			if(this.Visible)
			{
				// The string test is constant, so the scroll layout is used whenever the grid has
				// items. A grid with no items renders as a plain table with no frame.
				if("SCROLLMODE"=="SCROLLMODE".ToUpper() && this.Items.Count>0)
				{
					//输出滚动DIV标记---模式2输出格式
					output.Write("<div id='LayFrame_"+this.UniqueID+"' style='left:'>");
					//输出 DIV
					output.AddStyleAttribute("OVERFLOW","auto");
					// AddStyleAttribute queues styles for the next RenderBeginTag, so these land
					// on the inner scroll div, not on the outer div written as raw text.
					output.AddStyleAttribute("BORDER-RIGHT","2px inset #c0c0c0");
					output.AddStyleAttribute("BORDER-TOP","1px inset");
					output.AddStyleAttribute("BORDER-LEFT","1px inset");
					output.AddStyleAttribute("BORDER-BOTTOM","1px inset");
					output.AddStyleAttribute("background-color","White");
					output.AddStyleAttribute("position","absolute");
					// The value is written with its unit, so 500px gives "500px" and 50% gives "50%".
					output.AddStyleAttribute("width",this.Width.ToString());
					output.AddStyleAttribute("height",this.Height.ToString());
					
					//控制层叠次序
					output.AddStyleAttribute("Z-INDEX","0");
					//绑定客户端事件----同步滚动条
					// The onscroll handler reads the parent's children[1] and children[3], so it is
					// written only with the three overlay divs, which must keep their order and count.
					if(FixColumnsCount>0)
						output.AddAttribute("onscroll","this.parentElement.children[1].scrollTop=this.scrollTop;this.parentElement.children[3].scrollLeft=this.scrollLeft");
					output.RenderBeginTag(HtmlTextWriterTag.Div);
			
					//输出DataGrid
					//表格头位置移动量
					this.Style["LEFT"]="0";
					// The table is placed at the top left of the scroll div and stretched to its
					// width, and the pager row is hidden in this layout.
					this.Style["TOP"]="0";
					this.Style["POSITION"]="relative";
					this.Style["WIDTH"]="100%"; //让DataGrid尽量宽展开
					this.Style["Height"]="1px";
					//强制分页显示可见性为不可见
					this.PagerStyle.Visible=false;

					base.Render(output);
					output.RenderEndTag();
			
					//输出固定表格头:
					//现在输出 表格
					if(FixColumnsCount>0 && this.Items.Count>0 && this.Visible)
					{
						//背景色
						if(!this.FixColumnsBgColor.IsEmpty)
						{
							// Overlays are written on the same test as the one used to register
							// the script.
							output.AddStyleAttribute("background-color",System.Drawing.ColorTranslator.ToHtml(this.FixColumnsBgColor));
						}
						//控制层叠次序
						output.AddStyleAttribute("position","absolute");
						output.AddStyleAttribute("Z-INDEX","1");
						output.AddStyleAttribute("Left","0");
						output.AddStyleAttribute("top","0");
						output.AddStyleAttribute("BORDER-TOP","1px inset");
						output.AddStyleAttribute("overflow","hidden");
						output.AddStyleAttribute("fontcolor","red");
						//描出颜色表格线
						output.AddStyleAttribute("border-color",System.Drawing.ColorTranslator.ToHtml(this.BorderColor));
						// The overlays are written empty and without a size, in z-index order 1,
						// 3, 2, and become the outer div's children 1 to 3 after the scroll div.
						// Any size or content they get has to come from the client script.
						output.RenderBeginTag(HtmlTextWriterTag.Div);
						output.RenderEndTag();

						//背景色
						if(!this.FixColumnsBgColor.IsEmpty)
						{
							output.AddStyleAttribute("background-color",System.Drawing.ColorTranslator.ToHtml(this.FixColumnsBgColor));
						}
						//控制层叠次序
						output.AddStyleAttribute("position","absolute");
						output.AddStyleAttribute("Z-INDEX","3");
						output.AddStyleAttribute("Left","0");
						output.AddStyleAttribute("top","0");
						output.AddStyleAttribute("BORDER-TOP","1px inset");
						output.AddStyleAttribute("color","yellow");
						output.AddStyleAttribute("overflow","hidden");
						//描出颜色表格线
						output.AddStyleAttribute("border-color",System.Drawing.ColorTranslator.ToHtml(this.BorderColor));
						output.RenderBeginTag(HtmlTextWriterTag.Div);
						output.RenderEndTag();

						//背景色
						if(!this.FixColumnsBgColor.IsEmpty)
						{
							output.AddStyleAttribute("background-color",System.Drawing.ColorTranslator.ToHtml(this.FixColumnsBgColor));
						}
						//控制层叠次序
						output.AddStyleAttribute("position","absolute");
						output.AddStyleAttribute("Z-INDEX","2");
						output.AddStyleAttribute("Left","0");
						output.AddStyleAttribute("top","0");
						output.AddStyleAttribute("BORDER-TOP","1px inset");
						output.AddStyleAttribute("overflow","hidden");
						//描出颜色表格线
						output.AddStyleAttribute("border-color",System.Drawing.ColorTranslator.ToHtml(this.BorderColor));
						output.RenderBeginTag(HtmlTextWriterTag.Div);
						output.RenderEndTag();
					}

					// Closes the div opened with raw text at the start of this branch, so the two
					// writes must stay paired.
					output.Write("</div>");
				}
				else
				{
					base.Render(output);
				}
			}
		}

		/// <summary>
		/// Offers OriginalMode and ScrollMode as a fixed list in a property grid, and being
		/// exclusive it accepts no other typed value.
		/// </summary>
		public class modeConverter:TypeConverter
		{
			private static StandardValuesCollection _modeList=null;
			private StandardValuesCollection getModeList()
			{
				// The list is built once and then shared through the static field by every
				// instance.
				if(_modeList==null)
				{
					String[] strs=new String[]{"OriginalMode","ScrollMode"};
					_modeList= new StandardValuesCollection(strs);
				}
				return _modeList;
			}    
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}
            
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}
            
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				return getModeList();
			}
		}
	}

	internal class ResourceFactory
	{
		private static System.Resources.ResourceManager _rm=null;
		public static System.Resources.ResourceManager RManager
		{
			get
			{
				// Created on first use and reused afterwards; CreateFixColumnsScript reads the key
				// Bao from it.
				if(_rm==null)
				{
					_rm=new System.Resources.ResourceManager("FixColumnsDataGridRelease.test",System.Reflection.Assembly.GetExecutingAssembly());
				}
				return _rm;
			}
		}
	}
}
