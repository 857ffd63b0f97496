/*
 * Configures the CR_ReportModelInput base with this form's name, its title and ParameterCode as
 * the key column.
 */
namespace ZENLEREX.Client.GR
{
	/// <summary>
	/// 报表模板的参数:参数编码、名称、类型(1字符,2日期,3数值)、参照和校验、默认值;
	/// 打开报表时在查询条件中输入参数值。外观编码和操作编码为CR_ModelParameter
	/// </summary>
	public class CR_ModelParameter : CR_ReportModelInput
	{
		public CR_ModelParameter()
		{
			this.Name = "CR_ModelParameter";
			this.Text = "模板参数";
			this.KeyColumnName = "ParameterCode";
		}
	}
}
