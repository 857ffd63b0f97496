namespace ZENLEREX.Client.Xs
{
	/// <summary>
	/// 客户资金账户:按打开者给出的客户编码录入,外观编码和操作编码为Gy_CusMoney
	/// </summary>
	public class Gy_CusMoney : Gy_CusInput
	{
		public Gy_CusMoney()
		{
			this.Name = "Gy_CusMoney";
			this.Text = "客户资金账户";
		}
	}
}
