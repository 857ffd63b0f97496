using System;

namespace ZENLEREX.Client.Cell.SReport
{
	/// <summary>
	/// 设置列宽：下拉框的序号是列宽的单位(0、1)，切换单位时显示该单位的当前列宽。
	/// </summary>
	public class dialogWidth : dialogHeight
	{
		/// <summary>
		/// 单位1和单位0的当前列宽
		/// </summary>
		public dialogWidth(int iValue1, int iValue0) : base(iValue1, iValue0, "列宽")
		{
		}
	}
}
