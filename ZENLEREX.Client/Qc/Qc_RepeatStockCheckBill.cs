/*
 * Runs the inspection form as a repeat-inspection bill with Qc_RepeatStockCheck codes, rule 1522
 * and isRepeat set.
 */
namespace ZENLEREX.Client.Qc
{
	/// <summary>
	/// 复检单(单据类型1522):复制原检验单新增,记下原检验单,不引用通知单;
	/// 与检验单存在同一处,外观编码为Qc_RepeatStockCheckBill,操作编码为Qc_RepeatStockCheck_*
	/// </summary>
	public class Qc_RepeatStockCheckBill : Qc_StockCheckBill
	{
		public Qc_RepeatStockCheckBill() : base("Qc_RepeatStockCheck", "1522")
		{
			this.isRepeat = true;
			// Set after the base constructor so it replaces the inspection-bill caption.
			this.Text = "复检单";
		}
	}
}
