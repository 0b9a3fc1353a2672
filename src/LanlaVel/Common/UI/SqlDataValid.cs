using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace LanlaVel.Common.UI
{
	#region <V>CheckType--验证类型
	/// <summary>
	/// Empty is 0, so an unset CheckType means the empty check.
	/// </summary>
	public enum CheckType
	{
		/// <summary>
		/// 验证是否为空
		/// </summary>
		Empty=0,
		/// <summary>
		/// 验证日期类型
		/// </summary>
		DateType
	}
	#endregion	

	#region <V>CheckRange--验证范围
	/// <summary>
	/// Only Sign is numbered, so SignLess is 1 and All is 2. Inserting a member before them shifts
	/// their values.
	/// </summary>
	public enum CheckRange
	{
		/// <summary>
		/// 大于等于
		/// </summary>
		Sign=0,
		/// <summary>
		/// 小于等于
		/// </summary>
		SignLess,
		/// <summary>
		/// 大于等于，小于等于
		/// </summary>
		All
	}
	#endregion

	#region <V>DataType--验证数据类型
	public enum DataType
	{
		/// <summary>
		/// 数字型
		/// </summary>
		Number=0,
		/// <summary>
		/// 字符串
		/// </summary>
		String,
		/// <summary>
		/// 日期型
		/// </summary>	
		Date
	}
	#endregion

	#region <V>RunTime--验证运行时间
	public enum RunTime
	{
		/// <summary>
		/// 加载后
		/// </summary>
		OnLoad=0,
		/// <summary>
		/// 立即运行，必须定义 RelationControlID属性
		/// </summary>
		AtOnce
	}
	#endregion
}
