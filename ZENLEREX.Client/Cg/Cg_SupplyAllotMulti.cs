/*
 * Splits a plan quantity across the rows of an editable grid and saves the split. On Load the form
 * enables Save and runs BrowseOperation, which sends a copy of SupplyAllotQuery to the web service
 * and fills the bill with the reply. SaveButtonOperation accepts the split only when all of these
 * hold: AllotQuantity has a value, MaterialCode is filled, the grid has at least one row, and the
 * grid's Quantity values add up exactly to AllotQuantity. It then sends the query copy and a copy
 * of the grid table. A successful save sets OperationState to 2, which blocks any further saves.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Cg
{
	/// <summary>
	/// Cg_SupplyAllotMulti 的摘要说明。
	/// </summary>
	public class Cg_SupplyAllotMulti : ZENLEREX.Win.Frm.FrmBill
	{
		private System.Windows.Forms.ToolBarButton SaveButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;


		/// <summary>
		/// Null until the caller sets SupplyAllotQuery; while it is null, both loading and saving
		/// return at once.
		/// </summary>
		private DataTable _SupplyAllotQuery=null;

		public Cg_SupplyAllotMulti()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Cg_SupplyAllotMulti));
			this.SaveButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						   this.SaveButton,
																						   this.toolBarButton1,
																						   this.SysHelpButton,
																						   this.ExitButton});
			this.toolBarBase.ButtonSize = new System.Drawing.Size(27, 26);
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.Size = new System.Drawing.Size(678, 43);
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
			// 
			// SaveButton
			// 
			this.SaveButton.ImageIndex = 2;
			this.SaveButton.Tag = "SaveButton";
			this.SaveButton.Text = "保存";
			this.SaveButton.ToolTipText = "保存单据(F6)";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Pushed = true;
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// ExitButton
			// 
			this.ExitButton.ImageIndex = 13;
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			// 
			// SysHelpButton
			// 
			this.SysHelpButton.ImageIndex = 12;
			this.SysHelpButton.Tag = "SysHelpButton";
			this.SysHelpButton.Text = "帮助";
			this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
			// 
			// Cg_SupplyAllotMulti
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(680, 403);
			this.InputTextStylesCode = "Cg_SupplyAllotMulti";
			this.Name = "Cg_SupplyAllotMulti";
			this.Text = "FrmBill---新增";
			this.ServerInsertOperationObjectCode = "Cg_Plan_SupplyAllotMultiSave";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cg_SupplyAllotMulti_KeyDown);
			this.Load += new System.EventHandler(this.Cg_SupplyAllotMulti_Load);

		}
		#endregion

		#region 修改界面状态
		/// <summary>
		/// 修改界面状态
		/// </summary>
		private void ToolState()
		{
			SaveButton.Enabled=true;
		}
		#endregion

		#region 加载数据
		/// <summary>
		/// 加载记录
		/// </summary>
		private void BrowseOperation()
		{
			if (_SupplyAllotQuery==null)
				return;

			DataSet ds_Result=null;
			// The query table is appended to the request built from this template.
			DataSet ds_Temp=new ZENLEREX.Win.Common.AccessDataSet().CreatInDataSet("Cg_Plan_SupplyAllotMultiQuery");//载入Cg_Plan_SupplyAllotMultiQuery.xml

			// A copy is added because a DataTable can belong to only one DataSet.
			ds_Temp.Tables.Add(_SupplyAllotQuery.Copy());
				
			// On failure the text shown comes from the first row of the reply's "Exception" table,
			// and only if a reply came back.
			if(StaticVariable.sZENLEREXWebService.Execute(ds_Temp, ref ds_Result))
			{
				base.BillBrowseData(ds_Result, false);
			}
			else
			{
				if(ds_Result != null)
				{
					MessageWindow.Show(ds_Result.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}					
			}

			// The request and the reply are disposed whether or not the call succeeded.
			if(ds_Result!=null)
			{
				ds_Result.Dispose();
				ds_Result=null;
			}

			if(ds_Temp!=null)
			{
				ds_Temp.Dispose();
				ds_Temp=null;
			}
			
		}
		#endregion

		#region 保存
		/// <summary>
		/// 保存操作
		/// </summary>
		private void SaveButtonOperation()
		{
			//如果是浏览状态，不做任何动作，直接返回
			if (base.OperationState==2)
				return;

			//检查基本档案录入的正确性
			if (!this.BillDataValidity())
				return;
	
			if (_SupplyAllotQuery==null)
				return;

			// An empty or "null" AllotQuantity is treated as having nothing left to split, and the
			// save is refused.
			if(((MyInputText)base.FindControl("AllotQuantity")).Text==""||base.FindControl("AllotQuantity").Text=="null")
			{
				MessageWindow.Show("已做了订单可分解数量小于等于零，不可再做分解！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else if(base.FindControl("MaterialCode").Text=="null"||base.FindControl("MaterialCode").Text.Trim()=="")
			{
				MessageWindow.Show("请刷新采购计划列表！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else if(((GridInput)base.FindControl("Grid")).GridDataSource.Rows.Count==0)
			{
				MessageWindow.Show("未分解,不可保存！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else
			{
				// The sum is an exact decimal comparison. For example, rows of 30 and 70 against
				// an AllotQuantity of 100 give 100, which passes. Rows of 30 and 60 give 90, and
				// the save is refused. decimal.Parse throws if any Quantity cell is empty or not
				// numeric.
				decimal Quantity = 0;
				foreach(DataRow dr in ((GridInput)base.FindControl("Grid")).GridDataSource.Rows)
					Quantity += decimal.Parse(dr["Quantity"].ToString());

				if( Quantity !=decimal.Parse(((MyInputText)base.FindControl("AllotQuantity")).Text))
				{
					MessageWindow.Show("分解前后的计划数量之和不等于可分解数量！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
				else
				{
					// Grid分解的详细数据赋给ds_Temp
					DataSet ds_Temp=new ZENLEREX.Win.Common.AccessDataSet().CreatInDataSet("Cg_Plan_SupplyAllotMultiSave");//载入

					ds_Temp.Tables.Add(_SupplyAllotQuery.Copy());
					// The grid's table is copied so the live grid source is not attached to the
					// request DataSet. The request holds the template tables, then the query copy,
					// then the split rows.
					ds_Temp.Tables.Add(((GridInput)base.FindControl("Grid")).GridDataSource.Copy());
				
					DataSet ds_Result=null;
					if(StaticVariable.sZENLEREXWebService.Execute(ds_Temp, ref ds_Result))
					{
						MessageWindow.Show("分解保存成功！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
						//新增完成以后更改为浏览状态
						base.OperationState=2;
					}
					else
					{
						// On failure the message is read from the reply's first table by position.
						MessageWindow.Show(ds_Result.Tables[0].Rows[0]["Message"].ToString(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					}   
					if(ds_Result!=null)
					{
						ds_Result.Dispose();
						ds_Result=null;
					}
					if(ds_Temp!=null)
					{
						ds_Temp.Dispose();
						ds_Temp=null;
					}
				}
			}

		}
		#endregion

		#region  工具栏点击事件
		/// <summary>
		/// Buttons are matched by their Tag string. The untagged separator returns early, and Help
		/// is passed on as an F1 keystroke.
		/// </summary>
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button.Tag==null)
				return;
			switch (e.Button.Tag.ToString())
			{
				case "SaveButton"://保存按钮
					this.SaveButtonOperation();
					break;

				case "SysHelpButton":
					SendKeys.Send("{F1}");
					break;

				case "ExitButton":
					Close();
					break;

				default:
					break;
			}
		}
		#endregion

		#region 装载窗体
		private void Cg_SupplyAllotMulti_Load(object sender, System.EventArgs e)
		{
			// Save is enabled before loading, so a missing query or a failed load leaves it
			// available.
			ToolState();
			//加载数据
			BrowseOperation();
		}
		#endregion

		#region 键盘快捷键事件
		/// <summary>
		/// F6 behaves like the Save button and respects its Enabled state.
		/// </summary>
		private void Cg_SupplyAllotMulti_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.F6://保存
					if (SaveButton.Enabled)
						SaveButtonOperation();
					break;
			}
		}
		#endregion


		#region 属性
		/// <summary>
		/// Assign before the form loads so that BrowseOperation has a query to send.
		/// </summary>
		public DataTable SupplyAllotQuery
		{
			get{ return _SupplyAllotQuery;}
			set{ _SupplyAllotQuery=value;}
		}
		#endregion

	}
}
