/*
 * Extends the DataGrid so it sorts by a clicked column and pages rows through its own page bar.
 * Settings and sort state live in the control's Attributes, and the data, query text and
 * connection string live in ViewState, so each postback can rebuild the current page. In the
 * General way the grid's built-in paging runs over a DataTable held in ViewState. In the Advanced
 * way AutoPagable re-runs the SQL query or reads the stored table, sorts it, and copies one page
 * of rows into a new table. Render wraps the grid with page bars whose links post back to
 * RaisePostBackEvent, after LoadPostData has captured the jump box text.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Data;
using System.Drawing; 
using System.Data.SqlClient;
using System.Collections.Specialized;
using System.ComponentModel;

namespace TaldeTro.Web.UI.WebControl
{
	/// <summary>
	/// 可自动排序的可分页的控件
	/// </summary>
	public class AutoSortablePageableGrid : DataGrid,IPostBackEventHandler,IPostBackDataHandler
	{
		private string autoPageClass;
		private string autoPageSkipInputClass;
		private string autoPageGoButtonClass;
		private ButtonMode autoPageGoButtonMode;
		private string autoPageGoButtonImageUrl;
		private string autoPageGoButtonText;
		private Unit autoPageFontSize;
		/// <summary>
		/// When true, RenderPageBar writes the custom bar; OnInit forces it on for the General way.
		/// </summary>
		private bool hasPageBar;
		private Way autoPageWay;
		private Way autoSortWay;
		/// <summary>
		/// Text typed into the jump box for this request. LoadPostData fills it before
		/// RaisePostBackEvent reads it, and RenderPageBar echoes it back into the box.
		/// </summary>
		private string GotoValue = "";
        /// <summary>
        /// When empty, OnItemCreated marks the current pager label in bold blue instead of applying
        /// a class.
        /// </summary>
        private string m_PagerCurrentPageCssClass = "";
        private string m_PagerOtherPageCssClass = "";
		
		public AutoSortablePageableGrid():base()
		{
			// Markup values are applied after the constructor runs, so these assignments act as
			// defaults that declarative attributes can override.
			if(this.Attributes["AllowAutoSort"]==null)
			{
				this.Attributes["AllowAutoSort"]="true";
			}

			if(this.Attributes["DefaultSortString"]==null)
			{
				this.Attributes["DefaultSortString"]="";
			}


			if(this.Attributes["AutoCreateStyle"]==null)
			{
				this.Attributes["AutoCreateStyle"]="yes";
			}
			if(this.Attributes["AutoPageLocation"]==null)
			{
				this.Attributes["AutoPageLocation"]=((int)Location.Top).ToString();
			}

			// The defaults just set make both flags true here, so sorting and the built-in look
			// are on unless markup changes them later.
			if(this.AllowAutoSort)
			{
				this.AllowSorting=true;
			}

			if(this.AutoCreateStyle)
			{
				this.CellSpacing=2;
				this.BorderColor = System.Drawing.ColorTranslator.FromHtml("#CCCCCC"); 
				this.BorderStyle = BorderStyle.None;
				this.BorderWidth = 1;
				this.Font.Size=FontUnit.XSmall;
				this.Font.Name="宋体";
				this.Style.Add("font-size","12px");
				this.GridLines = GridLines.Both ;
				this.ItemStyle.CssClass="Ew_GridItemStyle";
				this.AlternatingItemStyle.CssClass="Ew_GridAlternatingItemStyle";
				this.HeaderStyle.HorizontalAlign=HorizontalAlign.Center;
				this.HeaderStyle.Height=Unit.Pixel(23);
				this.HeaderStyle.CssClass="Ew_GridHeaderStyle";
			}

			// Sorting starts out ascending, so the first header click on a new column sorts
			// ascending.
			this.Attributes["SortedAscending"]=this.AllowSorting?"yes":"no";

			// The grid handles its own events, so pages do not need to wire up sorting or paging
			// handlers.
			this.ItemCreated+=new DataGridItemEventHandler(OnItemCreated);
			this.SortCommand+=new DataGridSortCommandEventHandler(OnSortCommand);
			this.PageIndexChanged+=new DataGridPageChangedEventHandler(OnPageIndexChanged);
			if(this.Attributes["AutoPageLocation"]==null)
			{
				this.Attributes["AutoPageLocation"]=((int)Location.Top).ToString();
			}
		}
		/// <summary>
		/// Kept as the text "True" or "False" in Attributes. Convert.ToBoolean turns a missing
		/// value into false, and text other than those two words makes it throw.
		/// </summary>
		[System.ComponentModel.Category("自动化设置")]
		[System.ComponentModel.Description("是否自动生成排序动作.需要将AllowSorting设为true时,该属性才生效。") ]
		public bool AllowAutoSort
		{
			get
			{
				return Convert.ToBoolean(this.Attributes["AllowAutoSort"]);
			}
			set
			{
				this.Attributes["AllowAutoSort"]=value.ToString();
			}
		}

		/// <summary>
		/// Appended as an "order by" clause by AutoPagable when the query text has no ordering of
		/// its own.
		/// </summary>
		[System.ComponentModel.Description("默认排序字段") ]
		[System.ComponentModel.Category("自动化设置")]
		public string DefaultSortString
		{
			get
			{
				return this.Attributes["DefaultSortString"];
			}
			set
			{
				this.Attributes["DefaultSortString"]=value;
			}
		}

		/// <summary>
		/// 排序字段属性
		/// </summary>
		public string SortExpression
		{
			// Stays null until OnSortCommand stores the first clicked column's sort expression.
			get
			{
				return this.Attributes["SortExpression"];
			}
		}
		/// <summary>
		/// 是否是升序的属性
		/// </summary>
		public bool IsSortedAscending
		{
			get
			{
				return this.Attributes["SortedAscending"]=="yes";
			}
		}

		/// <summary>
		/// 是否自动生成外观样式
		/// </summary>
		[System.ComponentModel.Category("自动化设置")]
		[System.ComponentModel.Description("是否自动生成外观样式.") ]
		public bool AutoCreateStyle
		{
			get
			{
				return this.Attributes["AutoCreateStyle"]=="yes";
			}
			set
			{
				this.Attributes["AutoCreateStyle"]=value?"yes":"no";
			}
		}

		/// <summary>
		/// 是否自动生成分页动作.需要将AllowPaging设为true,或AllowCustomPaging设为true,该属性才生效。
		/// </summary>
		[System.ComponentModel.Category("自动化设置")]
		[System.ComponentModel.Description("是否自动生成分页动作.需要将AllowPaging设为true,或AllowCustomPaging设为true,该属性才生效。") ]
		public bool AllowAutoPaging
		{
			// Convert.ToBoolean returns false for a missing attribute, so this is false unless
			// set. OnInit overwrites it from AutoPageWay.
			get
			{
				return Convert.ToBoolean(this.Attributes["AllowAutoPaging"]);
			}
			set
			{
				this.Attributes["AllowAutoPaging"]=value.ToString();
			}
		}

		/// <summary>
		/// 是否自动创建分页项.需要将AllowCustomPaging设为true时,该属性才生效。
		/// </summary>
		[System.ComponentModel.Category("自动化设置")]
		[System.ComponentModel.Description("是否自动创建分页项.需要将AllowCustomPaging设为true时,该属性才生效。") ]
		public bool AllowCreatePageItem
		{
			get
			{
				return Convert.ToBoolean(this.Attributes["AllowCreatePageItem"]);
			}
			set
			{
				this.Attributes["AllowCreatePageItem"]=value.ToString();
			}
		}

		/// <summary>
		/// 自动生成的分页项位置,顶部:Top,底部:Bottom
		/// </summary>
		[System.ComponentModel.Category("自动化设置")]
		[System.ComponentModel.Description("自动生成的分页项位置,顶部:Top,底部:Bottom") ]
		public Location AutoPageLocation
		{
			// Stored as the enum's integer text. RenderPageBar parses that text directly to choose
			// top, bottom or both.
			get
			{
				return (Location)Convert.ToInt16(this.Attributes["AutoPageLocation"]);
			}
			set
			{
				this.Attributes["AutoPageLocation"]=((int)value).ToString();	
			}
		}

		/// <summary>
		/// 总页数
		/// </summary>
		[System.ComponentModel.Category("自动化设置")]
		[System.ComponentModel.Description("总页数") ]
		public int TotalPageCount
		{
			get
			{
				return Convert.ToInt32(this.Attributes["TotalPageCount"]);
			}
			set
			{
				this.Attributes["TotalPageCount"]=value.ToString();	
			}
		}

		/// <summary>
		/// 总记录数
		/// </summary>
		[System.ComponentModel.Category("自动化设置")]
		[System.ComponentModel.Description("总记录数") ]
		public int RecordCount
		{
			// Set by DataBind, OnPageIndexChanged and AutoPagable from the row count of the data
			// they bind. Convert.ToInt32 gives 0 for a missing value.
			get
			{
				return Convert.ToInt32(this.Attributes["RecordCount"]);
			}
			set
			{
				this.Attributes["RecordCount"]=value.ToString();	
			}
		}

		/// <summary>
		/// 页码样式
		/// </summary>
		[System.ComponentModel.Category("自动化设置")]
		[System.ComponentModel.Description("页码样式") ]
		public string AutoPageClass
		{
			get{return autoPageClass;}
			set{autoPageClass=value;}
		}

		/// <summary>
		/// 跳转文本筐样式
		/// </summary>
		[System.ComponentModel.Category("自动化设置")]
		[System.ComponentModel.Description("跳转文本筐样式") ]
		public string AutoPageSkipInputClass
		{
			get{return autoPageSkipInputClass;}
			set{autoPageSkipInputClass=value;}
		}

		/// <summary>
		/// 跳转按钮样式
		/// </summary>
		[System.ComponentModel.Category("自动化设置")]
		[System.ComponentModel.Description("跳转按钮样式") ]
		public string AutoPageGoButtonClass
		{
			get{return autoPageGoButtonClass;}
			set{autoPageGoButtonClass=value;}
		}

		/// <summary>
		/// 跳转按钮样式
		/// </summary>
		[System.ComponentModel.Category("自动化设置")]
		[System.ComponentModel.Description("跳转按钮样式") ]
		public ButtonMode AutoPageGoButtonMode
		{
			get{return autoPageGoButtonMode;}
			set{autoPageGoButtonMode=value;}
		}

		/// <summary>
		/// 跳转按钮图片Url
		/// </summary>
		[System.ComponentModel.Category("自动化设置")]
		[System.ComponentModel.Description("跳转按钮图片Url") ]
		public string AutoPageGoButtonImageUrl
		{
			get{return autoPageGoButtonImageUrl;}
			set{autoPageGoButtonImageUrl=value;}
		}

		/// <summary>
		/// 跳转按钮文本描述
		/// </summary>
		[System.ComponentModel.Category("自动化设置")]
		[System.ComponentModel.Description("跳转按钮文本描述") ]
		public string AutoPageGoButtonText
		{
			get{return autoPageGoButtonText;}
			set{autoPageGoButtonText=value;}
		}

		/// <summary>
		/// 分页文本字体大小
		/// </summary>
		[System.ComponentModel.Category("自动化设置")]
		[System.ComponentModel.Description("分页文本字体大小") ]
		public Unit AutoPageFontSize
		{
			get{return autoPageFontSize;}
			set{autoPageFontSize=value;}
		}

		/// <summary>
		/// 是否生成自定义分页条
		/// </summary>
		[System.ComponentModel.Category("自动化设置")]
		[System.ComponentModel.Description("是否生成自定义分页条") ]
		public bool HasPageBar
		{
			get{return hasPageBar;}
			set{hasPageBar=value;}
		}

		/// <summary>
		/// 查询字符串,用于扩展分页方式
		/// </summary>
		[System.ComponentModel.Category("自动化设置")]
		[System.ComponentModel.Description("查询字符串,用于扩展分页方式") ]
		public string QueryString
		{
			// Kept in ViewState so the page-bar postbacks can rerun the same query. An empty value
			// makes AutoPagable read ViewState["SortTable"] instead.
			get
			{
				if(this.ViewState["QueryString"]!=null)
				{
					return this.ViewState["QueryString"].ToString();
				}
				else
				{
					return "";
				}
			}
			set
			{
				this.ViewState["QueryString"]=value;
			}
		}

		/// <summary>
		/// 页数
		/// </summary>
		[System.ComponentModel.Category("自动化设置")]
		[System.ComponentModel.Description("页数") ]
		public int AutoPageCount
		{
			// A missing attribute reads as 0. The Next and Last buttons compare the current page
			// with this value.
			get{return int.Parse(this.Attributes["AutoPageCount"]==null?"0":this.Attributes["AutoPageCount"]);}
			set{this.Attributes["AutoPageCount"]=value.ToString();}
		}

		/// <summary>
		/// 连接字符串
		/// </summary>
		[System.ComponentModel.Category("自动化设置")]
		[System.ComponentModel.Description("连接字符串") ]
		public string StrConnectionString
		{
			get
			{
				if(this.ViewState["StrConnectionString"]!=null)
				{
					return this.ViewState["StrConnectionString"].ToString();
				}
				else
				{
					return "";
				}
			}
			set
			{
				this.ViewState["StrConnectionString"]=value;
			}
		}

		/// <summary>
		/// 自动分页方式,普通型显示数字,高级,显示更详细的分页条
		/// </summary>
		[System.ComponentModel.Category("自动化设置")]
		[System.ComponentModel.Description("自动分页方式,普通型显示数字,高级,显示更详细的分页条") ]
		public Way AutoPageWay
		{
			get{return autoPageWay;}
			set{autoPageWay=value;}
		}

		/// <summary>
		/// 自动分页方式,普通型显示数字,高级,显示更详细的分页条
		/// </summary>
		[System.ComponentModel.Category("自动化设置")]
		[System.ComponentModel.Description("自动分页方式,普通型显示数字,高级,显示更详细的分页条") ]
		public Way AutoSortWay
		{
			get{return autoSortWay;}
			set{autoSortWay=value;}
		}

        /// <summary>
        /// 分页条所显示的页码,普通方式的CurrentPageIndex从0开始
        /// </summary>
        private int PageBarCurrentPageIndex
        {
            // Gives a one-based page number in both ways. In General, DataGrid's zero-based index
            // 0 shows as 1. In Advanced, CurrentPageIndex already holds the one-based number, or 0
            // when there are no rows.
            get
            {
                return this.AutoPageWay == Way.General ? this.CurrentPageIndex + 1 : this.CurrentPageIndex;
            }
        }

        public string PagerCurrentPageCssClass
        {
            get
            {
                return m_PagerCurrentPageCssClass;
            }
            set
            {
                m_PagerCurrentPageCssClass = value;
            }
        }

        public string PagerOtherPageCssClass
        {
            get
            {
                return m_PagerOtherPageCssClass;
            }
            set
            {
                m_PagerOtherPageCssClass = value;
            }
        }

		#region 重写基类的方法

		protected override void OnInit(EventArgs e)
		{
			// AllowAutoPaging follows the way chosen in markup, so only the General way switches
			// on the DataGrid's own numeric pager.
			if(autoPageWay==Way.General)this.AllowAutoPaging=true;else this.AllowAutoPaging=false;
			if(this.AutoPageWay==Way.General && this.AllowAutoPaging)
			{
				this.AllowPaging=true;
				this.PagerStyle.Mode=PagerMode.NumericPages;
				this.PagerStyle.BackColor = Color.Gainsboro;
				this.PagerStyle.PageButtonCount=10;
				this.PagerStyle.HorizontalAlign=HorizontalAlign.Right;
			}
			else if(this.AutoPageWay==Way.Advanced)
			{
				// In the Advanced way the grid receives only one page of rows from AutoPagable, so
				// built-in paging must stay off.
				this.AllowPaging=false;
			}
			if(this.autoPageFontSize.IsEmpty)
			{
				this.autoPageFontSize=Unit.Pixel(12);
			}		    
			
			if(this.autoPageGoButtonText==null)
			{
				this.autoPageGoButtonText="Go";
			}
			
			// General mode always gets the custom bar, alongside the DataGrid's numeric pager.
			if(this.hasPageBar.Equals(null)|| this.AutoPageWay==Way.General)
			{
				this.hasPageBar=true;
			}
			
			if(this.autoPageWay.Equals(null))
			{
				this.autoPageWay=Way.Advanced;
			}

			if(this.autoSortWay.Equals(null))
			{
				this.autoSortWay=Way.Advanced;
			}

			if(this.StrConnectionString==null)
			{
				this.StrConnectionString="";
			}
			//ViewState中的连接字符串含密码,须加密;回发时须在载入ViewState前注册
			this.Page.RegisterRequiresViewStateEncryption();

			if(this.QueryString==null)
			{
				this.QueryString="";
			}

			if(this.AutoPageCount.Equals(null))
			{
				this.AutoPageCount=0;
			}
			
			if(this.AutoPageSkipInputClass==null)
			{
				this.AutoPageSkipInputClass = "Ew_Input";
			}
			
			// The defaults above are set before the base initialisation runs.
			base.OnInit (e);
		}

        protected override void Render(HtmlTextWriter writer)
        {
            // The outer table holds optional page-bar rows above and below a single cell that
            // contains the grid itself.
            writer.AddAttribute("name", "Table"+this.ClientID);
            writer.AddAttribute("width", this.Width.ToString());
            writer.AddAttribute("cellpadding", "0");
            writer.AddAttribute("cellspacing", "0");
            writer.RenderBeginTag("table");
            RenderPageBar(writer, Location.Top);
            writer.RenderBeginTag("TR");
            writer.RenderBeginTag("TD");
            // Positions the grid relative to its cell in the outer table.
            this.Style["LEFT"] = "0";
            this.Style["TOP"] = "0";
            this.Style["POSITION"] = "relative";
            base.Render(writer);
            writer.RenderEndTag();
            writer.RenderEndTag();
            RenderPageBar(writer, Location.Bottom);
            writer.RenderEndTag();
        }

        /// <summary>
        /// 在location(顶部或底部)及AutoPageLocation为All时输出分页条
        /// </summary>
        private void RenderPageBar(HtmlTextWriter writer, Location location)
        {
            // AutoPageLocation is parsed on each call. The bar is written when it names this
            // location, or when it names All.
            if (int.Parse(this.Attributes["AutoPageLocation"]) == ((int)location) || int.Parse(this.Attributes["AutoPageLocation"]) == ((int)Location.All))
            {
                if (hasPageBar)
                {
                    writer.RenderBeginTag("TR");
                    writer.AddAttribute("align", "right");
                    writer.AddStyleAttribute("font-size", "12px");
                    writer.RenderBeginTag("TD");
                    writer.Write("跳转至:");
                    //跳转框
                    writer.AddAttribute("class", this.autoPageSkipInputClass);
                    writer.AddAttribute("id", "Goto_" + this.ClientID);
                    // Both bars use UniqueID as the input name, so with AutoPageLocation set to
                    // All two values post back under one key. LoadPostData picks between them.
                    writer.AddAttribute("name", this.UniqueID);
                    writer.AddStyleAttribute("width", "80px");
                    writer.AddAttribute("MaxLength", "10");
                    writer.AddAttribute("value", GotoValue.Trim().Length > 0 ? GotoValue : "");
                    writer.AddAttribute("Type", "Text");
                    
                    writer.RenderBeginTag("input");
                    writer.RenderEndTag();

                    writer.AddAttribute("class", this.autoPageGoButtonClass);
                    writer.AddAttribute("id", this.ClientID + "Go");
                    writer.AddAttribute("title", this.autoPageGoButtonText);
                    // The postback argument ClientID + "Go" is what RaisePostBackEvent matches to
                    // jump to the typed page.
                    writer.AddAttribute("onclick", Page.GetPostBackEventReference(this, this.ClientID + "Go"));

                    // Every mode carries the onclick added above, whether the tag is an input, an
                    // image or a link.
                    switch (autoPageGoButtonMode)
                    {
                        case ButtonMode.Button:
                            writer.AddAttribute("value", this.autoPageGoButtonText);
                            writer.AddAttribute("type", "button");
                            writer.RenderBeginTag("input");
                            writer.RenderEndTag();
                            break;
                        case ButtonMode.Image:
                            writer.AddAttribute("src", this.AutoPageGoButtonImageUrl);
                            writer.RenderBeginTag("Img");
                            writer.RenderEndTag();
                            break;
                        case ButtonMode.Text:
                            writer.AddAttribute("href", "#");
                            writer.RenderBeginTag("A");
                            writer.Write(this.autoPageGoButtonText);
                            writer.RenderEndTag();
                            break;
                        default:
                            break;
                    }

                    writer.Write("&nbsp;&nbsp;&nbsp;&nbsp;");

                    writer.AddAttribute("class", this.AutoPageClass);
                    writer.AddStyleAttribute("font-size", AutoPageFontSize.ToString());
                    writer.RenderBeginTag("span");
                    writer.Write("当前页:");
                    writer.Write(this.PageBarCurrentPageIndex);
                    writer.Write("&nbsp;&nbsp;&nbsp;&nbsp;总页数:");
                    // General reports DataGrid's PageCount; Advanced reports the AutoPageCount
                    // computed by AutoPagable.
                    writer.Write(this.AutoPageWay == Way.General ? this.PageCount : this.AutoPageCount);
                    writer.Write("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;");
                    writer.Write("总记录数:");
                    writer.Write(RecordCount);
                    writer.Write("&nbsp;&nbsp;&nbsp;");

                    //第一页
                    writer.AddAttribute("id", this.ClientID + "_First");
                    // Page 1 has nothing before it, and 0 means the Advanced way found no rows.
                    // Either case leaves the link without an href.
                    if ((this.PageBarCurrentPageIndex) == 1 || (this.PageBarCurrentPageIndex) == 0)
                    {
                       writer.AddAttribute("disabled", "disabled");
                    }
					else
                    {
                        writer.AddAttribute("href", Page.GetPostBackClientHyperlink(this, this.ClientID + "_First"));
                    }
                    writer.RenderBeginTag("A");
                    writer.Write("首页");
                    writer.RenderEndTag();

                    writer.Write("&nbsp;&nbsp;");
                    //上一页
                    writer.AddAttribute("id", this.ClientID + "_Previous");
                    if ((this.PageBarCurrentPageIndex) == 1 || (this.PageBarCurrentPageIndex) == 0)
                    {
                        writer.AddAttribute("disabled", "disabled");
                    }
                    else
                    {
                        writer.AddAttribute("href", Page.GetPostBackClientHyperlink(this, this.ClientID + "_Previous"));
                    }
                    writer.RenderBeginTag("A");
                    writer.Write("上一页");
                    writer.RenderEndTag();
                    writer.Write("&nbsp;&nbsp;");

                    //下一页
                    writer.AddAttribute("id", this.ClientID + "_Next");
                    // Disabled on the last page, for example page 3 of 3, or when there are no
                    // rows.
                    if ((this.PageBarCurrentPageIndex) == AutoPageCount || (this.PageBarCurrentPageIndex) == 0)
                    {
						writer.AddAttribute("disabled", "disabled");
					}
                    else
                    {
                        writer.AddAttribute("href", Page.GetPostBackClientHyperlink(this, this.ClientID + "_Next"));
                    }
                    writer.RenderBeginTag("A");
                    writer.Write("下一页");
                    writer.RenderEndTag();
                    writer.Write("&nbsp;&nbsp;");
					
					//尾页
                    writer.AddAttribute("id", this.ClientID + "_Last");
                    if ((this.PageBarCurrentPageIndex) == AutoPageCount || (this.PageBarCurrentPageIndex) == 0)
                    {
						writer.AddAttribute("disabled", "disabled");
					}
                    else
                    {
                        writer.AddAttribute("href", Page.GetPostBackClientHyperlink(this, this.ClientID + "_Last"));
                    }
                    writer.RenderBeginTag("A");
                    writer.Write("尾页");
                    writer.RenderEndTag();
                    writer.Write("&nbsp;&nbsp;");
                    // Closes the span, the cell and the row opened for this bar.
                    writer.RenderEndTag();
                    writer.RenderEndTag();
                    writer.RenderEndTag();
				}
            }
        }
		#endregion

		#region 排序相关代码

		public void OnItemCreated(object sender,DataGridItemEventArgs e)
		{
			bool AscendingOrder;
			string SortColumn;
			string Sort;
			ListItemType itemType=e.Item.ItemType;

			//标注当前页码

			if(itemType==ListItemType.Pager )
			{
				// The pager item holds a single cell whose children are the page links. The loop
				// steps by 2 to skip the literal separators the numeric pager puts between them.
				TableCell pager=(TableCell)e.Item.Controls[0];

				for(int i=0;i<pager.Controls.Count ;i+=2)
				{
					// Other pages are LinkButtons. The current page is a Label, so the cast fails
					// and the catch branch restyles it instead.
					try
					{
						((LinkButton)pager.Controls[i]).Text="[ " + ((LinkButton)pager.Controls[i]).Text + " ]";
                        ((LinkButton)pager.Controls[i]).CssClass = this.m_PagerOtherPageCssClass;
                    }
					catch
					{
                        ((Label)pager.Controls[i]).Text = "Page " + ((Label)pager.Controls[i]).Text;
                        if (this.m_PagerCurrentPageCssClass == "")
                        {
                            ((Label)pager.Controls[i]).ForeColor = System.Drawing.Color.Blue;
                            ((Label)pager.Controls[i]).Font.Bold = true;
                        }
                        else
                            ((Label)pager.Controls[i]).CssClass = this.m_PagerCurrentPageCssClass;
                    }
				}
            }

			//如果允许自动产生排序,而且控件绑定了排序条件,那么声明了DataItem数据行.用于循环给控件的列加上排序小图标

			if(this.AllowAutoSort && this.AllowSorting && itemType==ListItemType.Header)
			{
				
				// Only the column whose SortExpression equals the stored one gets a marker. Before
				// any sort, SortColumn is null, and only a column with a null SortExpression would
				// match.
				SortColumn=this.Attributes["SortExpression"];
				AscendingOrder=this.Attributes["SortedAscending"]=="yes";
				// The label uses the webdings font, so ascending and descending show as different
				// glyphs.
				Sort=AscendingOrder?" 5":" 6";
				
				for(int i=0;i<this.Columns.Count ;i++)
				{
					if(SortColumn==this.Columns[i].SortExpression)
					{
						TableCell cell=e.Item.Cells[i];
						Label sortLabel=new Label();
						sortLabel.Font.Name="webdings";
						sortLabel.Font.Size=FontUnit.XSmall;
						sortLabel.Text=Sort;
						cell.Controls.Add(sortLabel);
					}
				}
			}
		}

		public void OnSortCommand(object sender,DataGridSortCommandEventArgs e)
		{
			if(this.AllowAutoSort &&this.AllowSorting)
			{
				// Reads the previous column and direction before overwriting them, so a repeat
				// click can be detected.
				string SortColumn=this.Attributes["SortExpression"];
				string AscendingOrder=this.Attributes["SortedAscending"];

				this.Attributes["SortExpression"]=e.SortExpression;
				this.Attributes["SortedAscending"]="yes";
				
				// Clicking the same column again flips the direction. A new column always starts
				// ascending. For example, clicking Name twice gives "Name ASC" and then "Name
				// Desc".
				if(e.SortExpression.Equals(SortColumn))
				{
					AscendingOrder=AscendingOrder=="yes"?"no":"yes";
					this.Attributes["SortedAscending"]=AscendingOrder;
				}
				
				//排序规则

				this.Attributes["Sort"]=e.SortExpression + " " + (this.Attributes["SortedAscending"]=="yes"?"ASC":"Desc");
				
				//此为部分方式数据自动排序点滴静态数据多用此方式

				if(this.AutoSortWay==Way.General)
				{
					// The General way re-sorts the DataTable saved by DataBind. Without a saved
					// table the click changes only the stored sort state.
					if(this.ViewState["SortTable"]!=null)
					{
						DataTable dt=(DataTable)ViewState["SortTable"];
						this.RecordCount = dt.Rows.Count;

						dt.DefaultView.Sort=this.Attributes["Sort"];
						this.DataSource=dt.DefaultView;
						base.DataBind();
					}
				}
				else
				{
					// The Advanced way reloads from page 1 so the new order starts at the top.
					this.AutoPagable(1);
				}
			} 
		}

		public void OnPageIndexChanged(object sender,DataGridPageChangedEventArgs e)
		{
			// Relies on DataBind having saved the table; without it, dt is null and reading its
			// rows throws.
			DataTable dt=(DataTable)ViewState["SortTable"];
			
			int RecordCount = dt.Rows.Count ;
			double pageCount = System.Math.Ceiling((double)RecordCount/this.PageSize);
			if(pageCount>0)
			{
				// Clamps the requested page to the last one. For example, 25 rows with PageSize 10
				// give 3 pages, so NewPageIndex 4 becomes 2.
				this.CurrentPageIndex=(pageCount>e.NewPageIndex?e.NewPageIndex:(int)pageCount-1);
			}
			else
			{
				this.CurrentPageIndex=1;
			}
			
			this.RecordCount=RecordCount;
			// The stored sort is reapplied on each page change, so paging keeps the order chosen
			// by the last header click.
			dt.DefaultView.Sort=(this.Attributes["Sort"]==null?"":this.Attributes["Sort"]);
			this.DataSource=(dt.DefaultView);
			base.DataBind();
		}
		#endregion

		#region 数据绑定代码
		public override void DataBind()
		{
			// The source is cast to DataTable, so in this branch DataSource must be a DataTable or
			// a DataView. AutoPageCount is the rounded-up page count, for example 25 rows over
			// PageSize 10 gives 3.
			if(this.AllowAutoSort && this.autoSortWay==Way.General)
			{			
				//DataView不能存入ViewState,存其所示的行
				this.ViewState["SortTable"]=this.DataSource is DataView?((DataView)this.DataSource).ToTable():this.DataSource;
				this.RecordCount=((DataTable)this.ViewState["SortTable"]).Rows.Count;
				this.AutoPageCount=(int)System.Math.Ceiling((double)this.RecordCount/this.PageSize);
				base.DataBind();
			}
            base.DataBind();
        }

        public void DataBind(string QueryString, string ConnectionString)
        {
            // In the General way the query and connection are not used: the DataSource already
            // assigned is saved and bound directly.
            if (this.AllowAutoSort && this.autoSortWay == Way.General)
            {
				this.ViewState["SortTable"]=this.DataSource is DataView?((DataView)this.DataSource).ToTable():this.DataSource;
                base.DataBind();
                return;
            }
			// Saved in ViewState so page-bar postbacks can requery without the caller binding
			// again.
			this.QueryString=QueryString;
			this.StrConnectionString=ConnectionString;
			this.AutoPagable(1);
		}

		public void DataBind(DataTable Value)
		{
			// AutoPagable reads this table back only while QueryString is empty; a query stored
			// earlier takes priority.
			this.ViewState["SortTable"]=Value;
			this.AutoPagable(1);
		}

		public void DataBind(string QueryString,SqlConnection Connection)
		{
            if (this.AllowAutoSort && this.autoSortWay == Way.General)
            {
				this.ViewState["SortTable"]=this.DataSource is DataView?((DataView)this.DataSource).ToTable():this.DataSource;
                base.DataBind();
                return;
            }
			this.QueryString=QueryString;
			// Only the string is kept for later postbacks. Once a SqlConnection has been opened,
			// its ConnectionString omits the password unless Persist Security Info is true.
			this.StrConnectionString=Connection.ConnectionString;
			// This overload closes and disposes the caller's connection when it finishes.
			this.AutoPagable(1,Connection);
		}

		public void RaisePostBackEvent(string eventArgument)
		{
			// Each branch rebuilds data through AutoPagable, which clamps the target page.
			// Previous on page 1 asks for 0, which is raised to 1.
			if(eventArgument==this.ClientID+"Go")
			{
				// With an empty box the current page is reloaded. Text that is not an integer
				// makes int.Parse throw.
				this.AutoPagable(GotoValue.Trim().Length > 0 ? int.Parse(GotoValue) : this.PageBarCurrentPageIndex);
			}
            if (eventArgument == this.ClientID + "_First")
            {
                this.AutoPagable(1);
            }
            if (eventArgument == this.ClientID + "_Previous")
            {
                this.AutoPagable(this.PageBarCurrentPageIndex-1);
            }
            if (eventArgument == this.ClientID + "_Next")
            {
                this.AutoPagable(this.PageBarCurrentPageIndex + 1);
            }
            if (eventArgument == this.ClientID + "_Last")
            {
                this.AutoPagable(AutoPageCount);
            }
		}


		#endregion

		#region 高级分页代码

		private void AutoPagable(int AutoPageCurrentPageIndex)
		{
			//分页方法块，包含分页的主体方法,使用SqlConnection的链接方式

			DataTable dt = null;
            string querystr = this.QueryString;
            // IndexOf is case-sensitive, so only a lower-case "order by" counts as already
            // present.
            if (this.Attributes["DefaultSortString"].Length > 0 && querystr.IndexOf("order by") == -1)
            {
                querystr = querystr + " order by " + this.Attributes["DefaultSortString"];
            }
            if (this.QueryString.Trim().Length > 0)
            {
                // Each call refills the whole result set from the database and then slices out one
                // page in memory.
                SqlConnection Connection = new SqlConnection(this.StrConnectionString);
                SqlDataAdapter Adapter = new SqlDataAdapter(querystr, Connection);
                dt = new DataTable();
                Adapter.Fill(dt);
                Connection.Close();
                Connection.Dispose();
            }
            else
            {
                dt = (DataTable)ViewState["SortTable"];
            }


			DataTable dtcoll=null;
			
			int start,end;
			DataView dv=new DataView(dt);
			// The Attributes sort from OnSortCommand is applied on top of any SQL ordering, and
			// the slicing below indexes this sorted view.
			dv.Sort = (this.Attributes["Sort"]==null?"":this.Attributes["Sort"]);

			// For example, 25 rows with PageSize 10 give 3 pages. A request for page 5 is lowered
			// to 3, and with no rows the page becomes 0.
			this.AutoPageCount=(int)System.Math.Ceiling(((double)(dv.Table.Rows.Count)/this.PageSize));
			this.RecordCount=dv.Table.Rows.Count;

			if(this.AutoPageCount>0)
			{
				if(AutoPageCurrentPageIndex>this.AutoPageCount)
				{
					AutoPageCurrentPageIndex=this.AutoPageCount;
				}
            
				if(AutoPageCurrentPageIndex<=0)
				{
					AutoPageCurrentPageIndex=1;
				}
			}
			else
			{
				AutoPageCurrentPageIndex=0;
			}

			//将翻数赋给CurrentPageIndex作为第几页有自定义分页项决定
			this.CurrentPageIndex=AutoPageCurrentPageIndex;

			if(this.AutoPageWay==Way.General)
			{
				//普通方式由DataGrid自身分页,其页码从0开始
				this.CurrentPageIndex=System.Math.Max(AutoPageCurrentPageIndex-1,0);
				this.DataSource=dv;
			}
			else
			{
				// Clone copies the schema only, so dtcoll starts empty with the same columns.
				dtcoll=dv.Table.Clone();

				//根据AutoPageCurrentPageIndex计算起止数字
				//根据记录数循环所要显示的次数执行dtcoll.ImportRow(dv[i].Row);方法
				
				//将DataRowView[i]转换成DataRow 加入dtColl表中
				
				end=(AutoPageCurrentPageIndex*this.PageSize)-1;
				
				start=end-this.PageSize+1;
				for(int i=start;i<=end;i++)
				{
					if(i<this.RecordCount && i>=0)
					{
						dtcoll.ImportRow(dv[i].Row);
					}					
				}
				
				this.DataSource=dtcoll;

			}

			base.DataBind();

			//清空所占用的内存

			if(dtcoll!=null)
			{
				// Clear runs after base.DataBind has already built the grid items from the rows.
				dtcoll.Clear();
			}
		}

		private void AutoPagable(int AutoPageCurrentPageIndex,SqlConnection Connection)
		{
			//分页方法块，包含分页的主体方法,使用SqlConnection的链接方式
			
			string querystr=this.QueryString;
            // This overload looks for " order by" with a leading space, unlike the string
            // overload.
            if (this.Attributes["DefaultSortString"].Length > 0 && querystr.IndexOf(" order by") == -1)
            {
                querystr = querystr + " order by " + this.Attributes["DefaultSortString"];
            }
            
			SqlDataAdapter Adapter =new SqlDataAdapter(querystr,Connection);
			DataTable dt = new DataTable();
			// Fill opens a closed connection itself, so the caller may pass it closed or open.
			Adapter.Fill(dt);

			DataTable dtcoll=null;
			
			int start,end;
			DataView dv=new DataView(dt);
			dv.Sort = (this.Attributes["Sort"]==null?"":this.Attributes["Sort"]);

			this.AutoPageCount=(int)System.Math.Ceiling(((double)(dv.Table.Rows.Count)/this.PageSize));
			this.RecordCount=dv.Table.Rows.Count;

			if(this.AutoPageCount>0)
			{
				if(AutoPageCurrentPageIndex>this.AutoPageCount)
				{
					AutoPageCurrentPageIndex=this.AutoPageCount;
				}
            
				if(AutoPageCurrentPageIndex<=0)
				{
					AutoPageCurrentPageIndex=1;
				}
			}
			else
			{
				AutoPageCurrentPageIndex=0;
			}

			//将翻数赋给CurrentPageIndex作为第几页有自定义分页项决定
			this.CurrentPageIndex=AutoPageCurrentPageIndex;

			// The whole sorted view is bound only when no paging flag is set in the General way.
			// Every other case takes the same one-page slice as the string overload.
			if(!(this.AllowAutoPaging || this.AllowPaging) && this.AutoPageWay==Way.General)
			{
				this.DataSource=dv;
			}
			else
			{
				dtcoll=dv.Table.Clone();

				//根据AutoPageCurrentPageIndex计算起止数字
				//根据记录数循环所要显示的次数执行dtcoll.ImportRow(dv[i].Row);方法
				
				//将DataRowView[i]转换成DataRow 加入dtColl表中
				
				end=(AutoPageCurrentPageIndex*this.PageSize)-1;
				
				start=end-this.PageSize+1;
				for(int i=start;i<=end;i++)
				{
					if(i<this.RecordCount && i>=0)
					{
						dtcoll.ImportRow(dv[i].Row);
					}					
				}
				
				this.DataSource=dtcoll;

			}

			base.DataBind();

			//清空所占用的内存

			dt.Clear();
			if(dtcoll!=null)
			{
				dtcoll.Clear();
			}

			Connection.Close();
			Connection.Dispose();
		}

		#endregion
		
		#region IPostBackDataHandler 成员

		/// <summary>
		/// Nothing is raised here; paging happens in RaisePostBackEvent.
		/// </summary>
		public void RaisePostDataChangedEvent()
		{
		}

		/// <summary>
		/// Returning true lets ASP.NET call RaisePostDataChangedEvent. Saving GotoValue in
		/// ViewState gives the next postback a value to compare with. For example, with last value
		/// "3", top box "3" and bottom box "7", GotoValue becomes "7".
		/// </summary>
		public bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
		{
			//顶部及底部各有一个跳转框时，取与上次显示的值不同的那个
			string lastValue = (string)this.ViewState["GotoValue"] ?? "";
			GotoValue = lastValue;
			foreach (string value in postCollection.GetValues(postDataKey))
			{
				if (value != lastValue) { GotoValue = value; break; }
			}
			this.ViewState["GotoValue"] = GotoValue;
			return true;
		}
		#endregion

	}
}
