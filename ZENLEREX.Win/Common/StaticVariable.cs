/*
 * Process-wide static state that login fills in and every form reads: session identity, the shared
 * server connection, numeric precision, account-set parameters and user rights. The fields are
 * plain public statics with no locking. GetAccInformation searches the (Name,Value) parameter
 * table, and RefreshAccInformation reloads it with the Gy_Information_QueryAll operation through
 * the shared ZENLEREXWebService.
 */
using System;
using System.Data;

namespace ZENLEREX.Win.Common
{
    /// <summary>
    /// 全局变量:登录时由FrmLogin设置,各窗体读取
    /// </summary>
    public class StaticVariable
    {
        #region 常量
        /// <summary>
        /// 新增状态
        /// </summary>
        public const int Operation_New = 0;
        /// <summary>
        /// 浏览状态
        /// </summary>
        public const int Operation_Brower = 2;
        /// <summary>
        /// 单据状态:0新增,1修改,2浏览
        /// </summary>
        public class OperationStatee
        {
            /// <summary>
            /// Same 0/1/2 codes as OperationStates, nested here under StaticVariable.
            /// </summary>
            public const int Insert = 0;
            public const int Update = 1;
            public const int Browse = 2;
        }
        #endregion

        #region 登录信息
        /// <summary>
        /// 消息框标题
        /// </summary>
        public static string MessageBoxTitle = string.Empty;
        /// <summary>
        /// 登录成功后共用的业务服务器连接
        /// </summary>
        public static ZENLEREXWebService sZENLEREXWebService = null;
        /// <summary>
        /// 用户编码
        /// </summary>
        public static string OperationUserCode = string.Empty;
        /// <summary>
        /// 用户名称
        /// </summary>
        public static string OperationUserName = string.Empty;
        /// <summary>
        /// 机构ID
        /// </summary>
        public static string OperationCompanyID = string.Empty;
        /// <summary>
        /// 机构名称
        /// </summary>
        public static string OperationCompanyName = string.Empty;
        /// <summary>
        /// 操作日期
        /// </summary>
        public static DateTime NewDateTime = DateTime.Today;
        /// <summary>
        /// 会计年度
        /// </summary>
        public static int KjYear = DateTime.Today.Year;
        /// <summary>
        /// 会计期间
        /// </summary>
        public static int Period = DateTime.Today.Month;
        /// <summary>
        /// 金额、数量、单价的整数位数和小数位数
        /// </summary>
        public static int MoneyIntDigits = 12;
        /// <summary>
        /// The DecimalDigits values feed CommonFunction.MoneyDeci, NumberDeci and UnitPriceDeci;
        /// Math.Round accepts only 0 to 28 digits and throws outside that range.
        /// </summary>
        public static int MoneyDecimalDigits = 2;
        public static int NumberIntDigits = 12;
        public static int NumberDecimalDigits = 2;
        public static int UnitPriceIntDigits = 12;
        /// <summary>
        /// Unit price keeps 4 places by default, so UnitPriceDeci turns 1.23456 into 1.2346.
        /// </summary>
        public static int UnitPriceDecimalDigits = 4;
        /// <summary>
        /// 账套参数(Name,Value)
        /// </summary>
        public static DataTable dtAccInformation = null;
        /// <summary>
        /// 用户权限(RightCode)
        /// </summary>
        public static DataTable dtUserRight = null;
        /// <summary>
        /// 本位币以外的外币
        /// </summary>
        public static string ForeignCurrCode = string.Empty;
        public static string ForeignCurrName = string.Empty;
        /// <summary>
        /// 客户端版本
        /// </summary>
        public static string ClientVersion = string.Empty;
        /// <summary>
        /// 登录类型:0桌面,1开发工具,2打印设计工具
        /// </summary>
        public static int LoginType = 0;
        /// <summary>
        /// 取消登录时是否退出系统
        /// </summary>
        public static bool LoginApplicationExit = false;
        /// <summary>
        /// TitleInfo.xml中的标题
        /// </summary>
        public static string sDesktopTitle = string.Empty;
        public static string sDesignTitle = string.Empty;
        public static string sPrintDesignTitle = string.Empty;
        public static string sDesktopRootNode = string.Empty;
        public static string sWebServerAsmx = string.Empty;
        public static string HelpNamespace = string.Empty;
        /// <summary>
        /// 客户端计算机名和IP
        /// </summary>
        public static string sHostName = string.Empty;
        public static string sClientIP = string.Empty;
        /// <summary>
        /// 操作日志
        /// </summary>
        public static DataSet sinDataSet = null;
        public static DataSet soutDataSet = null;
        public static bool bReturnValue = false;
        /// <summary>
        /// 注册信息、密钥和使用权单位
        /// </summary>
        public static string RegistrationInfo = string.Empty;
        public static string Key = string.Empty;
        public static string UsufructName = string.Empty;
        #endregion

        #region 账套参数
        /// <summary>
        /// 取账套参数,没有时返回null
        /// </summary>
        public static string GetAccInformation(string sName)
        {
            // Returns null, not an empty string, both when no table is loaded and when the name is
            // absent, so callers can tell a missing parameter from an empty value.
            if (dtAccInformation == null) return null;
            foreach (DataRow dr in dtAccInformation.Rows)
            {
                // Both name and value are trimmed, and the first matching row wins.
                if (dr["Name"].ToString().Trim() == sName) return dr["Value"].ToString().Trim();
            }
            return null;
        }
        /// <summary>
        /// 从业务服务器重新读取账套参数
        /// </summary>
        public static void RefreshAccInformation()
        {
            // Does nothing until login has created the shared connection.
            if (sZENLEREXWebService == null) return;
            DataSet dsIn = new AccessDataSet().CreatInDataSet("Gy_Information_QueryAll");
            DataSet dsOut = null;
            // A failed call, or a reply without Gy_Information, leaves the previously loaded table
            // in place.
            if (sZENLEREXWebService.Execute(dsIn, ref dsOut) && dsOut.Tables["Gy_Information"] != null)
                dtAccInformation = dsOut.Tables["Gy_Information"];
            // Only the request is disposed; the table now held in dtAccInformation still belongs
            // to dsOut, which is left alone.
            dsIn.Dispose();
        }
        #endregion
    }
}
