/*
 * Builds the empty QueryCondition table with string Name and Value columns, which callers fill
 * with one row per condition before running a query.
 */
using System.Data;

namespace ZENLEREX.Client.CR
{
	/// <summary>
	/// 生成查询条件表
	/// </summary>
	public class CreatorQueryConditionTable
	{
		/// <summary>
		/// 空的查询条件表QueryCondition(Name,Value)
		/// </summary>
		public DataTable Creator()
		{
			DataTable oQueryConditionTable = new DataTable("QueryCondition");
			oQueryConditionTable.Columns.Add("Name", typeof(string));
			oQueryConditionTable.Columns.Add("Value", typeof(string));
			return oQueryConditionTable;
		}
	}
}
