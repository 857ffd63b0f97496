/*
 * Two helpers for the paragraph editor: one tests that at least one of the show-table and
 * show-graph boxes is checked, the other ties the graph-mode combo to the show-graph box.
 */
using System;
using System.Windows.Forms;

using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Pre
{
	/// <summary>
	/// 报告段落编辑:显示数据表和显示图形
	/// </summary>
	public partial class Pre_ModelParaEdit
	{
		/// <summary>
		/// 显示数据表或显示图形至少选中一个
		/// </summary>
		private bool IsShowTableOrGraph()
		{
			// The casts need controls named IsShowTable and IsShowGraph of type InputCheckBox to
			// exist.
			return ((InputCheckBox)FindControl("IsShowTable")).Checked || ((InputCheckBox)FindControl("IsShowGraph")).Checked;
		}

		/// <summary>
		/// 图形方式随显示图形:选中时可以选择,未选中时清空并只读
		/// </summary>
		private void AssCheck()
		{
			InputCheckBox objShowGraph = (InputCheckBox)FindControl("IsShowGraph");
			InputComboBox objGraphMode = (InputComboBox)FindControl("GraphMode");
			if (!objShowGraph.Checked)
				objGraphMode.SelectedValue = null;
			objGraphMode.ReadOnly = !objShowGraph.Checked;
		}
	}
}
