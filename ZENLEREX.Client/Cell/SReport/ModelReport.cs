/*
 * Plain data holder for a model report's code, name, state, accounting year, period and
 * timestamps.
 */
namespace ZENLEREX.Client.Cell.SReport
{
	/// <summary>
	/// 模型报表转换类。
	/// </summary>
	public class ModelReport
	{
		public bool IsModel = false;
		public int OperationState = 0;
		public string ModelCode = "";
		public string ModelName = "";
		public string ReportTime = ""; //系统时间
		public int KjYear = 0; 
		public int Period = 0;
		public string ReportDate = ""; //最后操作时间
	}
}
