/*
 * Supplies the library's database connection strings. Both properties read the string from
 * Config.xml in the application base directory on every get, and PortalConnectString returns the
 * same value.
 */
using System;

namespace TaldeTro.ImportExportLibrary
{
	/// <summary>
	/// Summary description for MyConstant.
	/// </summary>
	public class MyConstant
	{
		#region DravinixConnectString
		private const string strDefaultDravinixConnectString = "data source=localhost;initial catalog=Dravinix;persist security info=False;user id=sa;";

		private MyConstant(){}
		public static string DravinixConnectString
		{
			get
			{
				// BaseDirectory and the file name are joined by plain concatenation, with no
				// separator added.
				return ConnectionXMLDocument.GetConnectionString(AppDomain.CurrentDomain.BaseDirectory + @"Config.xml");

			}
		}
		#endregion

		#region PortalConnectString
		public static string PortalConnectString
		{
			get
			{
				return MyConstant.DravinixConnectString;
			}
		}
		#endregion

	}
}
