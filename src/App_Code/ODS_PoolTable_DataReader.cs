/*
 * Reads and updates server rows in the PoolTable table over ADO.NET, using a connection string the
 * constructor loads once from Web.config. The select method hands back a reader on a still-open
 * connection for one server name. The update method rewrites the row matched by its current name
 * and returns a fixed confirmation text. Both methods rely on Initialize having run, which the
 * constructor ensures.
 */
using PersonalLibrary;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.Configuration;


public class ODS_PoolTable_DataReader
{

    #region  宣告區域變數
    private string Sql_ConnString = "";


    public ODS_PoolTable_DataReader()
    {
        // Running this in the constructor gives every method a connection string, and a missing or
        // blank entry throws here before any query is built.
        Initialize();
    }

    #endregion

    #region  SQL連線設定
    public void Initialize()
    {
        if (WebConfigurationManager.ConnectionStrings["PersonalConnectionString"] == null || WebConfigurationManager.ConnectionStrings["PersonalConnectionString"].ConnectionString.Trim() == "")
        {
            throw new Exception("Web.Config 的 <connectionStrings> 區段中，要有一個名稱為 PersonalConnectionString 資料庫連接字串。");
        }
        Sql_ConnString = WebConfigurationManager.ConnectionStrings["PersonalConnectionString"].ConnectionString;
    }
    #endregion


    /// <summary >
    /// 從Personal - PoolTable 查詢服務時間
    /// </summary >
    public SqlDataReader Select_ODS_PoolTable(string ServerName)
    {
        SqlConnection Sql_Conn = new SqlConnection(Sql_ConnString);
        string Sql_Query = "";

        // "top 1" caps the result at one row even when several rows share the name.
        Sql_Query = "Select top 1 ServerName, ServerIP, ServerAct, ServStart, ServEnd From PoolTable  Where ServerName = @ServerName";
        SqlCommand Sql_Comm = new SqlCommand();
        Sql_Comm.Connection = Sql_Conn;
        Sql_Comm.CommandText = Sql_Query;
        Sql_Comm.Parameters.AddWithValue("@ServerName", ServerName);

        Sql_Conn.Open();
        // With CloseConnection, the caller must close or dispose the returned reader, and that
        // also closes the connection opened just above.
        return Sql_Comm.ExecuteReader(CommandBehavior.CloseConnection);

    }

    /// <summary >
    /// 更新 PoolTable 相關參數
    /// </summary >
    public string Update_ODS_PoolTable(string Para_ServerName, string ServerName, string ServerIP, string ServerAct, string ServStart, string ServEnd)
    {

        String_Func String_Func = new String_Func();
        string Alert_Msg = "";
        string Sql_Query;

        SqlCommand Sql_Comm;
        SqlConnection Sql_Conn = new SqlConnection(Sql_ConnString);


        Sql_Query = "Update PoolTable Set ServerName = @ServerName,ServerIP = @ServerIP, ServerAct = @ServerAct, ";
        Sql_Query += " ServStart = @ServStart, ServEnd = @ServEnd Where ServerName = @Para_ServerName";

        Sql_Comm = new SqlCommand(Sql_Query, Sql_Conn);
        #region  Update 條件
        // Para_ServerName finds the existing row while @ServerName carries its new value, so one
        // call can rename a server; a call that matches no row still returns the success message.
        Sql_Comm.Parameters.AddWithValue("@Para_ServerName", Para_ServerName);
        #endregion
        #region  Update 欄位

        Sql_Comm.Parameters.AddWithValue("@ServerIP", ServerIP);
        // ServerAct must parse as an integer and both times as dates, otherwise Convert throws
        // before the connection is opened.
        Sql_Comm.Parameters.AddWithValue("@ServerAct", Convert.ToInt32(ServerAct));
        Sql_Comm.Parameters.AddWithValue("@ServStart", Convert.ToDateTime(ServStart));
        Sql_Comm.Parameters.AddWithValue("@ServEnd", Convert.ToDateTime(ServEnd));
        Sql_Comm.Parameters.AddWithValue("@ServerName", ServerName);
        #endregion

        Sql_Conn.Open();
        using (Sql_Conn) Sql_Comm.ExecuteNonQuery();

        Alert_Msg = "系統參數已更新完成，會在下一次登入時生效!\\n";
        Sql_Comm.Dispose();
        Sql_Conn.Close();
        return Alert_Msg;
    }
}
