namespace ZENLEREX.Client.CR
{
	/// <summary>
	/// 自定义报表的公共常量
	/// </summary>
	public class ReportCommon
	{
		/// <summary>
		/// 报表编辑方式(模板列表打开模板时为1)
		/// </summary>
		public class ReportEditState
		{
			/// <summary>
			/// 报表编辑
			/// </summary>
			public const int InugurationEdit = 2;
		}

		/// <summary>
		/// 报表状态(模板列表打开模板时为1)
		/// </summary>
		public class TableOperationState
		{
			/// <summary>
			/// 编辑
			/// </summary>
			public const int Edit = 2;
		}
	}
}
