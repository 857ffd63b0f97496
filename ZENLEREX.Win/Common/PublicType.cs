/*
 * Shared small types for forms. These include several parallel sets of state codes that all use 0,
 * 1 and 2 for new, edit and browse, a static lookup hashtable, and helpers for (Name,Value)
 * condition tables. ConsultQueryParameter builds the kind of table that
 * GetQueryConditionValue.GetValue searches, and DecomposeObjectName extracts @-prefixed names from
 * check statements.
 */
using System;
using System.Collections;
using System.Data;
using System.Text.RegularExpressions;

namespace ZENLEREX.Win.Common
{
    /// <summary>
    /// 由菜单打开的窗体接收菜单索引
    /// </summary>
    public interface IMenuIndex
    {
        object MenuIndex { get; set; }
    }

    /// <summary>
    /// 控件状态:新增
    /// </summary>
    public class Lookup
    {
        public const int Add = 0;
        public const int Update = 1;
        public const int Browse = 2;
    }

    /// <summary>
    /// 单据状态:0新增,1修改,2浏览
    /// </summary>
    public class OperationStates
    {
        public const int Insert = 0;
        public const int Update = 1;
        public const int Browse = 2;
    }

    /// <summary>
    /// 编辑窗体状态
    /// </summary>
    public class OperationListState
    {
        public const int New = 0;
        public const int Modify = 1;
        public const int Browse = 2;
    }

    /// <summary>
    /// 编辑窗体状态
    /// </summary>
    public class StaffFormOperationState
    {
        public const int New = 0;
        public const int Edit = 1;
        public const int Browse = 2;
    }

    /// <summary>
    /// 单据状态
    /// </summary>
    public enum enumOperationState
    {
        Insert = 0,
        Update = 1,
        Readonly = 2
    }

    /// <summary>
    /// 公共常量
    /// </summary>
    public class PublicStaticConstant
    {
        public enum OperationState
        {
            ADD = 0,
            EDIT = 1,
            BROWSE = 2
        }
        /// <summary>
        /// 单据处理窗体的来源:0新增,1变更
        /// </summary>
        public enum FrmADList
        {
            Adding = 0,
            Changeing = 1
        }
    }

    /// <summary>
    /// 共用的表
    /// </summary>
    public class SharedTables
    {
        /// <summary>
        /// Process-wide and unsynchronized; it stays null until some caller assigns it.
        /// </summary>
        private static Hashtable htLookupTable = null;
        public static Hashtable LookupTable
        {
            get { return htLookupTable; }
            set { htLookupTable = value; }
        }
    }

    /// <summary>
    /// 取条件表(Name,Value)中某个条件的值
    /// </summary>
    public class GetQueryConditionValue
    {
        public static string GetValue(DataTable dtQueryCondition, string sName)
        {
            if (dtQueryCondition == null) return string.Empty;
            foreach (DataRow dr in dtQueryCondition.Rows)
            {
                // Only stored names are trimmed, and the first matching row wins. A missing name
                // and a null table both give an empty string, indistinguishable from an empty
                // value.
                if (dr["Name"].ToString().Trim() == sName) return dr["Value"].ToString();
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// 条件参数表(Name,Value)
    /// </summary>
    public class ConsultQueryParameter : DataTable
    {
        /// <summary>
        /// The table name QueryCondition is the one CommonProcess.BrowseRowData looks for inside a
        /// condition dataset.
        /// </summary>
        public ConsultQueryParameter() : base("QueryCondition")
        {
            Columns.Add("Name", typeof(string));
            Columns.Add("Value", typeof(string));
        }
    }

    /// <summary>
    /// 分解校验语句中以@开头的控件名称
    /// </summary>
    public class DecomposeObjectName
    {
        /// <summary>
        /// 返回控件名称,键为0..n-1
        /// </summary>
        public Hashtable Execute(string sSql)
        {
            Hashtable ht = new Hashtable();
            if (sSql == null) return ht;
            // \w+ takes letters, digits and underscores after @, so '@a.b' yields only 'a'.
            foreach (Match m in Regex.Matches(sSql, @"@(\w+)"))
            {
                // Keys are the current count, so @x, @y, @x yields {0:x, 1:y}; the ContainsValue
                // scan keeps duplicates out.
                if (!ht.ContainsValue(m.Groups[1].Value)) ht.Add(ht.Count, m.Groups[1].Value);
            }
            return ht;
        }
    }
}
