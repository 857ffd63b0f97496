/*
 * Wraps one message level string in a new one-row DataTable, with the table and its column both
 * named MsgLevel.
 */
using System.Data;
namespace ZENLEREX.Client.Gy
{
	/// <summary>
	/// Gy_BaseAddMsgLevel 的摘要说明。
	/// </summary>
	public class Gy_BaseAddMsgLevel
	{
		public Gy_BaseAddMsgLevel()
		{
		}
		public DataTable AddMsgLevel(string MsgLevel)
		{
			// The table name MsgLevel lets a caller find it by name once it is added to a DataSet.
			System.Data.DataTable MsgLevelTable = new System.Data.DataTable("MsgLevel");
			MsgLevelTable.Columns.Add("MsgLevel");
			System.Data.DataRow MsgLevelRow = MsgLevelTable.NewRow();
			MsgLevelRow["MsgLevel"] = MsgLevel;
			MsgLevelTable.Rows.Add(MsgLevelRow);
			return MsgLevelTable;
		}
	}
}
