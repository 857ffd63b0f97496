/*
 * A Gy_CusInput subclass; its Name drives the layout code and the server operation names.
 */
namespace ZENLEREX.Client.Xs
{
	/// <summary>
	/// 客户来往信息:按打开者给出的客户编码录入,外观编码和操作编码为Gy_CusComeInfo
	/// </summary>
	public class Gy_CusComeInfo : Gy_CusInput
	{
		public Gy_CusComeInfo()
		{
			this.Name = "Gy_CusComeInfo";
			this.Text = "客户来往信息";
		}
	}
}
