/*
 * A Gy_CusInput subclass whose form name selects its layout and server operations.
 */
namespace ZENLEREX.Client.Xs
{
	/// <summary>
	/// 客户联系人:按打开者给出的客户编码录入,外观编码和操作编码为Gy_CusContact
	/// </summary>
	public class Gy_CusContact : Gy_CusInput
	{
		public Gy_CusContact()
		{
			this.Name = "Gy_CusContact";
			this.Text = "客户联系人";
		}
	}
}
