namespace ZENLEREX.Client.Xs
{
	/// <summary>
	/// 客户物料:按打开者给出的客户编码录入,外观编码和操作编码为Gy_CusMaterial
	/// </summary>
	public class Gy_CusMaterial : Gy_CusInput
	{
		public Gy_CusMaterial()
		{
			this.Name = "Gy_CusMaterial";
			this.Text = "客户物料";
		}
	}
}
