using System;

namespace ZENLEREX.Client.Cg
{
	/// <summary>
	/// 现有库存量:采购计划单按当前行的物料打开(条件MaterialCode、IsMaterial),即库存的现有库存量列表
	/// </summary>
	public class Cg_NowQuantityList : ZENLEREX.Client.Kf.Kf_NowQuantityList
	{
	}
}
