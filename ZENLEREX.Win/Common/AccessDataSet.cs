/*
 * Builds the request dataset for the business server: a single-row InOperation table whose
 * ObjectCode names the server-side operation, which ZENLEREXWebService.Execute posts as it stands.
 */
using System;
using System.Data;

namespace ZENLEREX.Win.Common
{
    /// <summary>
    /// 生成发往业务服务器的数据集
    /// </summary>
    public class AccessDataSet
    {
        /// <summary>
        /// 数据集中的InOperation表(ObjectCode)指明服务器端的操作
        /// </summary>
        public DataSet CreatInDataSet(string sObjectCode)
        {
            DataSet ds = new DataSet("InDataSet");
            DataTable dt = ds.Tables.Add("InOperation");
            dt.Columns.Add("ObjectCode", typeof(string));
            dt.Rows.Add(new object[] { sObjectCode });
            return ds;
        }
    }
}
