/*
 * A Gy_CusInput subclass whose form name selects its layout and server operations.
 */
namespace ZENLEREX.Client.Xs
{
	/// <summary>
	/// 客户变更记录:按打开者给出的客户编码录入,外观编码和操作编码为Gy_CusChange
	/// </summary>
	public class Gy_CusChange : Gy_CusInput
	{
		public Gy_CusChange()
		{
			this.Name = "Gy_CusChange";
			this.Text = "客户变更记录";
		}
	}
}
