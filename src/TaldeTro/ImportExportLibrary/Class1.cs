/*
 * Stores SQL Server connection settings in a small XML file and turns them into a connection
 * string. GetConnectionClass creates the file from built-in defaults when it is missing, then
 * reads five elements in fixed order under a ConnectionString root into a ConnectionClass, whose
 * GetConnectionString formats them. CreateConnectionStringFile writes the same five elements in
 * the same order, so any file it produces can be read back. Reading depends on that order, because
 * each read expects the named element to come next.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using System.Xml;

namespace TaldeTro.ImportExportLibrary
{
	/// <summary>
	/// Static helpers only, with no instance state; the constants give both the element names
	/// shared by reader and writer and the values used for a new file.
	/// </summary>
	public class ConnectionXMLDocument
	{
		#region 内部常量 <SqlConnection>
		/// <summary>
		/// 服务器名称标签
		/// </summary>
		private const string SERVER_NAME_TITLE="SqlServerName";
		/// <summary>
		/// 数据库名称标签
		/// </summary>
		private const string SERVER_DATABASE_NAME_TITLE="DataBaseName";
		/// <summary>
		/// 用户名称标签
		/// </summary>
		private const string SERVER_USER_NAME_TITLE="UserName";
		/// <summary>
		/// 用户密码标签
		/// </summary>
		private const string SERVER_USER_PASSWORD_TITLE="PassWord";
		/// <summary>
		/// 备用标签
		/// </summary>
		private const string SERVER_OTHER_TITLE="Other";
		/// <summary>
		/// 服务器名称
		/// 默认值
		/// </summary>
		private const string SERVER_NAME="localhost";
		/// <summary>
		/// 数据库名称
		/// 默认值
		/// </summary>
		private const string SERVER_DATABASE_NAME="Dravinix";
		/// <summary>
		/// 用户名称
		/// 默认值
		/// </summary>
		private const string SERVER_USER_NAME="sa";
		/// <summary>
		/// 用户密码
		/// 默认值
		/// </summary>
		private const string SERVER_USER_PASSWORD="";
		/// <summary>
		/// 备用
		/// 默认值
		/// </summary>
		private const string SERVER_OTHER="persist security info=False;";
		#endregion
		/// <summary>
		/// 返回数据库连接字符串
		/// </summary>
		/// <param name="strPath">数据库连接文件路径</param>
		/// <returns>数据库连接字符串</returns>
		public static string GetConnectionString(string strPath)
		{
			// GetConnectionClass may first create the file, so this call can write to disk.
			ConnectionClass myConn=GetConnectionClass(strPath);
			return myConn.GetConnectionString();
		}

		/// <summary>
		/// 创建默认的连接字符串，并返回连接字符串
		/// </summary>
		/// <param name="strPath">连接文件路径，包含文件名和.xml扩展名</param>
		/// <returns>连接字符串</returns>
		public static string CreateDefaultConnectionString(string strPath)
		{
			// Builds an instance from the default constants; the file written from it is the
			// starting point a user then edits by hand.
			ConnectionClass myConn=new ConnectionClass(SERVER_NAME,SERVER_DATABASE_NAME,SERVER_USER_NAME,SERVER_USER_PASSWORD,SERVER_OTHER);
			// XmlTextWriter created from a path creates the file, replacing any existing one at
			// strPath.
			ConnectionClass newConn=CreateConnectionStringFile(strPath,myConn);
			return newConn.GetConnectionString();
		}

		/// <summary>
		/// 返回连接字符串类
		/// </summary>
		/// <param name="strPath">数据库连接文件路径</param>
		/// <returns>数据库连接字符串类</returns>
		public	static ConnectionClass GetConnectionClass(string strPath)
		{
			// A missing file is written with defaults first, so the reader below always opens an
			// existing file.
			if (!System.IO.File.Exists(strPath))
			{	//如果文件不存在则创建默认的文件
				CreateDefaultConnectionString(strPath);
			}
			XmlTextReader reader=new XmlTextReader(strPath);
			// Prohibiting DTDs makes a DOCTYPE in the file raise an XmlException instead of being
			// processed.
			reader.DtdProcessing=DtdProcessing.Prohibit;
			
			string strSqlServerName="";
			string strSqlDataBaseName="";
			string strSqlUserName="";
			string strSqlPassword="";
			string strSqlOther="";

			try
			{
				// Each ReadElementString moves past comments and whitespace, then throws
				// XmlException if the next element has another name, so reordering or renaming
				// elements in the file breaks loading.
				reader.ReadStartElement("ConnectionString");
				strSqlServerName =reader.ReadElementString(SERVER_NAME_TITLE);
				strSqlDataBaseName=reader.ReadElementString(SERVER_DATABASE_NAME_TITLE);
				strSqlUserName =reader.ReadElementString(SERVER_USER_NAME_TITLE);
				strSqlPassword=reader.ReadElementString(SERVER_USER_PASSWORD_TITLE);
				strSqlOther=reader.ReadElementString(SERVER_OTHER_TITLE);
				reader.ReadEndElement();
			}
			catch(XmlException e)
			{
				// Only XmlException is wrapped, with the path and original message; other
				// exceptions pass through unchanged.
				throw new Exception(string.Format("数据库连接文件({0})有错误，建议您将其删除，再次运行程序时，系统会自动从新创建此文件，您可以跟据实际情况对其进行修改!\n\n系统错误信息:{1}",strPath,e.Message));
			}
			finally
			{
				// Runs on success and failure alike, so the file handle is released either way.
				reader.Close();
			}
			return new ConnectionClass(strSqlServerName,strSqlDataBaseName,strSqlUserName,strSqlPassword,strSqlOther);
		}

		/// <summary>
		/// 保存配置文件
		/// </summary>
		/// <param name="strPath">连接文件路径，包含文件名和.xml扩展名</param>
		/// <param name="myConn">连接字符串类实例</param>
		public static ConnectionClass CreateConnectionStringFile(string strPath,ConnectionClass myConn)
		{
			//创建配置文件写入器
			XmlTextWriter writer=new XmlTextWriter(strPath,System.Text.Encoding.UTF8);
			// Indented output keeps the file readable for the manual editing the inline comments
			// invite.
			writer.Formatting=System.Xml.Formatting.Indented;
			writer.WriteStartDocument();
			writer.WriteStartElement("ConnectionString");

			
			writer.WriteComment("服务器名称(可以输入Ip地址)");
			writer.WriteElementString(SERVER_NAME_TITLE,myConn.SqlServerName);

			writer.WriteComment("数据库名称");
			writer.WriteElementString(SERVER_DATABASE_NAME_TITLE,myConn.SqlDataBaseName);

			writer.WriteComment("用户名称(不能随便更改)");
			writer.WriteElementString(SERVER_USER_NAME_TITLE,myConn.SqlUserName);

			writer.WriteComment("用户密码，一般情况下为空");
			writer.WriteElementString(SERVER_USER_PASSWORD_TITLE,myConn.SqlPassword);

			writer.WriteComment("连接字符串的其他部分");
			writer.WriteElementString(SERVER_OTHER_TITLE,myConn.SqlOther);

			writer.WriteEndElement();
			writer.WriteEndDocument();
			// Close flushes the output; without it the read that follows in GetConnectionClass
			// could meet an incomplete file.
			writer.Close();
			// Returns the instance that was passed in, not values read back from disk.
			return myConn;
		}
	}

	/// <summary>
	/// Plain holder for the five connection parts; every property is settable after construction.
	/// </summary>
	public class ConnectionClass
	{
		private string _SqlServerName;
		private string _SqlDataBaseName;
		private string _SqlUserName;
		private string _SqlPassword;
		private string _SqlOther;

		/// <summary>
		/// 服务器名称
		/// </summary>
		public string SqlServerName
		{
			get{return _SqlServerName;}
			set{_SqlServerName=value;}
		}
		/// <summary>
		/// 数据库名称
		/// </summary>
		public string SqlDataBaseName 
		{
			get{return _SqlDataBaseName;}
			set{_SqlDataBaseName=value;}	
		}
		/// <summary>
		/// 用户名称
		/// </summary>
		public string SqlUserName
		{
			get{return _SqlUserName;}
			set{_SqlUserName=value;}
		}
		/// <summary>
		/// 用户密码
		/// </summary>
		public string SqlPassword
		{
			get{return _SqlPassword;}
			set{_SqlPassword=value;}
		}
		/// <summary>
		/// 连接字符串的其他部分
		/// </summary>
		public string SqlOther
		{
			get{return _SqlOther;}
			set{_SqlOther=value;}
		}

		public ConnectionClass (
			string SqlServerName,
			string SqlDataBaseName,
			string SqlUserName,
			string SqlPassword,
			string SqlOther
			)
		{
			_SqlServerName=SqlServerName;
			_SqlDataBaseName=SqlDataBaseName;
			_SqlUserName=SqlUserName;
			_SqlPassword=SqlPassword;
			_SqlOther=SqlOther;
		}
	
		/// <summary>
		/// 返回数据库连接字符串
		/// </summary>
		/// <returns>数据库连接字符串</returns>
		public string GetConnectionString()
		{
			// With server "localhost", catalog "db", user "sa", password "p" and the default extra
			// part, the result is "data source=localhost;initial catalog=db;user
			// id=sa;password=p;persist security info=False;". SqlOther is appended as given, so it
			// must carry its own key=value pairs and separators.
			string strReturn="data source={0};initial catalog={1};user id={2};password={3};{4}";
			return string.Format(strReturn,SqlServerName,SqlDataBaseName,SqlUserName,SqlPassword,SqlOther);
		}
	}
}
