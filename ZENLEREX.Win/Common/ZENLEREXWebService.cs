/*
 * Business-server client over HTTP POST. Each call writes a DataSet with its schema as XML to
 * url/method and reads a DataSet back. The login steps (GetDataServer, GetCountingRoomName,
 * GetCoWithUser or GetCoFramework, then Login) store the chosen server, account set and user in
 * fields that every later request sends as headers, so they must run before Execute. Transport and
 * server errors both surface as an Exception table in the reply and a false result.
 */
using System;
using System.Data;
using System.IO;
using System.Net;

namespace ZENLEREX.Win.Common
{
    /// <summary>
    /// 业务服务器连接:每个方法把数据集以XML发往 url/方法名,读回应答数据集;
    /// 应答中有Exception表(Code,Message)时返回false
    /// </summary>
    public class ZENLEREXWebService
    {
        /// <summary>
        /// 连接方式,由TitleInfo.xml设置
        /// </summary>
        public static int ConnectType = 0;
        /// <summary>
        /// 业务服务器地址
        /// </summary>
        private string sUrl = string.Empty;
        /// <summary>
        /// 前面选定的数据服务器和账套,Login和Execute不带这两个参数,所以每次调用都发送
        /// </summary>
        private string sDataServer = string.Empty;
        private string sDataBases = string.Empty;
        /// <summary>
        /// 登录成功的用户,以后每次调用都发送,如同会话(如考勤统计的审核不带审核人,服务器取登录的用户)
        /// </summary>
        private string sUser = string.Empty;

        public ZENLEREXWebService(string sBusinessServerUrl)
        {
            // Trailing slashes are removed so that appending '/' and the method name never doubles
            // the slash.
            sUrl = sBusinessServerUrl.Trim().TrimEnd('/');
        }

        #region 登录
        /// <summary>
        /// 取数据服务器列表
        /// </summary>
        public bool GetDataServer(ref DataSet outDataSet)
        {
            return Call("GetDataServer", new DataSet("InDataSet"), ref outDataSet);
        }
        /// <summary>
        /// 取数据服务器的账套列表
        /// </summary>
        public bool GetCountingRoomName(string sDataServerName, ref DataSet outDataSet)
        {
            // The selection is stored before the call, so it is kept even when the server rejects
            // it.
            sDataServer = sDataServerName;
            return Call("GetCountingRoomName", Parameter("DataServerName", sDataServerName), ref outDataSet);
        }
        /// <summary>
        /// 取用户可用的公司
        /// </summary>
        public bool GetCoWithUser(string sDataBasesName, string sUserCode, ref DataSet outDataSet)
        {
            sDataBases = sDataBasesName;
            return Call("GetCoWithUser", Parameter("DataBasesName", sDataBasesName, "UserCode", sUserCode), ref outDataSet);
        }
        /// <summary>
        /// 取全部公司
        /// </summary>
        public bool GetCoFramework(string sDataBasesName, ref DataSet outDataSet)
        {
            sDataBases = sDataBasesName;
            return Call("GetCoFramework", Parameter("DataBasesName", sDataBasesName), ref outDataSet);
        }
        /// <summary>
        /// 登录,成功时保存用户权限
        /// </summary>
        public bool Login(string sCompanyID, string sUserCode, string sPassWord, string sOperationDate, string sClientVersion, string sHostName, string sClientIP, ref DataSet outDataSet)
        {
            bool bLogin = Call("Login", Parameter("CompanyID", sCompanyID, "UserCode", sUserCode, "PassWord", sPassWord, "OperationDate", sOperationDate,
                "ClientVersion", sClientVersion, "HostName", sHostName, "ClientIP", sClientIP), ref outDataSet);
            // 用户权限供CommonFunction.Security检查
            if (bLogin) StaticVariable.dtUserRight = outDataSet.Tables["Gy_UserRight"];
            // sUser is set only on success, so requests carry the user header only after a good
            // login.
            if (bLogin) sUser = sUserCode;
            return bLogin;
        }
        #endregion

        /// <summary>
        /// 执行服务器操作,操作由数据集InOperation表的ObjectCode决定;成功和失败都返回应答数据集
        /// </summary>
        public bool Execute(DataSet inDataSet, ref DataSet outDataSet)
        {
            // A null request is replaced by an empty InDataSet, so WriteXml always has something
            // to write.
            return Call("Execute", inDataSet == null ? new DataSet("InDataSet") : inDataSet, ref outDataSet);
        }

        /// <summary>
        /// 单行参数表Parameter,参数按名称,值成对给出
        /// </summary>
        private static DataSet Parameter(params string[] sNameValue)
        {
            DataSet ds = new DataSet("InDataSet");
            DataTable dt = ds.Tables.Add("Parameter");
            DataRow dr = dt.NewRow();
            // Names and values alternate: Parameter("A","1","B","2") gives one row with string
            // columns A=1 and B=2; a repeated name throws when its column is added.
            for (int i = 0; i < sNameValue.Length; i += 2)
            {
                dt.Columns.Add(sNameValue[i], typeof(string));
                dr[sNameValue[i]] = sNameValue[i + 1];
            }
            dt.Rows.Add(dr);
            return ds;
        }

        private bool Call(string sMethod, DataSet inDataSet, ref DataSet outDataSet)
        {
            DataSet dsReturn = new DataSet();
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sUrl + "/" + sMethod);
                request.Method = "POST";
                request.ContentType = "text/xml; charset=utf-8";
                // No proxy is used, so the request goes straight to sUrl.
                request.Proxy = null;
                // Values are percent-escaped so non-ASCII names, such as Chinese account-set
                // names, fit in HTTP headers; unset fields send empty headers.
                request.Headers["ZENLEREX-DataServer"] = Uri.EscapeDataString(sDataServer);
                request.Headers["ZENLEREX-DataBase"] = Uri.EscapeDataString(sDataBases);
                request.Headers["ZENLEREX-User"] = Uri.EscapeDataString(sUser);
                // The schema is written with the data so the server can rebuild typed tables, and
                // the reply is read back the same way.
                using (Stream s = request.GetRequestStream())
                    inDataSet.WriteXml(s, XmlWriteMode.WriteSchema);
                using (WebResponse response = request.GetResponse())
                using (Stream s = response.GetResponseStream())
                    dsReturn.ReadXml(s, XmlReadMode.ReadSchema);
            }
            catch (Exception er)
            {
                // Any failure, including a partly read reply, is replaced by a fresh dataset
                // holding one Exception row with code 'connect', so callers see the same shape as
                // a server-reported error.
                dsReturn = new DataSet();
                DataTable dt = dsReturn.Tables.Add("Exception");
                dt.Columns.Add("Code", typeof(string));
                dt.Columns.Add("Message", typeof(string));
                dt.Rows.Add(new object[] { "connect", "连接业务服务器失败:" + er.Message });
            }
            outDataSet = dsReturn;
            // Success means only that no table named Exception came back; the reply dataset is
            // handed out either way.
            return dsReturn.Tables["Exception"] == null;
        }
    }

}

namespace ZENLEREX
{
    using System.Data;
    using ZENLEREX.Win.Common;

    /// <summary>
    /// 以out方式调用Execute的写法;放在根命名空间,各模块不必引用ZENLEREX.Win.Common
    /// </summary>
    public static class ZENLEREXWebServiceOut
    {
        /// <summary>
        /// Extension method that exposes the ref parameter as out, starting it at null. Call always
        /// assigns it, so callers receive a dataset on both outcomes.
        /// </summary>
        public static bool Execute(this ZENLEREXWebService service, DataSet inDataSet, out DataSet outDataSet)
        {
            outDataSet = null;
            return service.Execute(inDataSet, ref outDataSet);
        }
    }
}
