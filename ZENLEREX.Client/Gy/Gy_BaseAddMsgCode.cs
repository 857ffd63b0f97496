/*
 * Wraps one message code string in a new one-row DataTable, with the table and its column both
 * named MsgCode.
 */
using System.Data;
namespace ZENLEREX.Client.Gy
{
	/// <summary>
	/// Gy_BaseAddMsgCode 的摘要说明。
	/// </summary>
	public class Gy_BaseAddMsgCode
	{
		public Gy_BaseAddMsgCode()
		{
		}
		public DataTable AddMsgCode(string MsgCode)
		{
			System.Data.DataTable MsgCodeTable = new System.Data.DataTable("MsgCode");
			// A column added by name alone holds strings.
			MsgCodeTable.Columns.Add("MsgCode");
			System.Data.DataRow MsgCodeRow = MsgCodeTable.NewRow();
			MsgCodeRow["MsgCode"] = MsgCode;
			MsgCodeTable.Rows.Add(MsgCodeRow);
			return MsgCodeTable;
		}
	}
}
