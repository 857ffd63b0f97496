/*
 * A form for a report template's datasets that reuses the CR_ReportModelInput base and is keyed on
 * the DatasetCode column.
 */
namespace ZENLEREX.Client.CR
{
	/// <summary>
	/// 报表模板的数据集:数据集编码、名称和取数语句,打开报表时每个数据集的数据显示在一页表格中。
	/// 外观编码和操作编码为CR_ReportModelDatasetList
	/// </summary>
	public class CR_ReportModelDatasetList : ZENLEREX.Client.GR.CR_ReportModelInput
	{
		public CR_ReportModelDatasetList()
		{
			this.Name = "CR_ReportModelDatasetList";
			this.Text = "模板数据集";
			this.KeyColumnName = "DatasetCode";
		}
	}
}
