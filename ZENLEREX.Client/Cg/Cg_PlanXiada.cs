/*
 * Shows the rows for the query table the caller supplies, then saves them together with a
 * salesperson, a sender and a send date. On Load the form enables Save and runs BrowseOperation.
 * BrowseOperation sends a copy of PlanXiadaQuery to the web service and passes the result to
 * BillBrowseData. The Save button and F6 both lead to SaveButtonOperation. That method checks the
 * form fields, sends the query copy plus a one-row header table, and on success sets
 * OperationState to 2, which makes every later save attempt return at once.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

using ZENLEREX.Client.Cg.NowQuantity;

namespace ZENLEREX.Client.Cg
{
	/// <summary>
	/// Cg_PlanXiada 的摘要说明。
	/// </summary>
	public class Cg_PlanXiada : ZENLEREX.Win.Frm.FrmBill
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
		/// Null until the caller sets PlanXiadaQuery; while it is null, loading shows nothing and
		/// saving does nothing.
		/// </summary>
		private DataTable _PlanXiadaQuery=null;

		public Cg_PlanXiada()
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Cg_PlanXiada));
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
			// Cg_PlanXiada
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(680, 403);
			this.InputTextStylesCode = "Cg_PlanXiada";
			this.Name = "Cg_PlanXiada";
			this.Text = "FrmBill---新增";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cg_PlanXiada_KeyDown);
			this.Load += new System.EventHandler(this.Cg_PlanXiada_Load);

		}
		#endregion

		#region 属性
		/// <summary>
		/// Read during Load, so the table has to be assigned before the form is shown for the
		/// initial load to use it.
		/// </summary>
		public DataTable PlanXiadaQuery
		{
			get{ return _PlanXiadaQuery;}
			set{ _PlanXiadaQuery=value;}
		}
		#endregion

		#region 修改界面状态
		/// <summary>
		/// 修改界面状态
		/// </summary>
		private void ToolState()
		{
			// Nothing in this class disables Save again, so the F6 handler's Enabled check depends
			// only on what the base form does.
			SaveButton.Enabled=true;
		}
		#endregion

		#region 加载数据
		/// <summary>
		/// 加载记录
		/// </summary>
		private void BrowseOperation()
		{
			if (_PlanXiadaQuery==null)
				return;

			DataSet ds_Result=null;
			// The query table is appended to the request built from this template.
			DataSet ds_Temp=new ZENLEREX.Win.Common.AccessDataSet().CreatInDataSet("Cg_Plan_XiadaQuery");//载入Cg_Plan_XiadaQuery.xml

			// A copy is added because a DataTable can belong to only one DataSet, and the caller's
			// table may already have one.
			ds_Temp.Tables.Add(_PlanXiadaQuery.Copy());
				
			// Execute reports success as a bool and returns the reply through ds_Result. On
			// failure the text shown comes from the first row of the reply's "Exception" table.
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

			// The request and the reply are disposed on both the success path and the failure
			// path.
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
	
			if (_PlanXiadaQuery==null)
				return;

			string strPersonCode=string.Empty;
			string strSender=string.Empty;
			string strSendDate=string.Empty;

			// The checks stop at the first failure and focus that control: salesperson first, then
			// the send date. The date check also rejects the literal text "null".
			if(base.FindControl("PersonCode").Text.Trim()=="")
			{
				MessageWindow.Show("\"业务员\"不能为空！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				base.FindControl("PersonCode").Focus();
			}
				//单据日期不能为空
			else if(base.FindControl("SendDate").Text.Trim()==""||base.FindControl("SendDate").Text=="null")
			{
				MessageWindow.Show("\"下达日期\"不能为空！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				base.FindControl("SendDate").Focus();
			}
			else
			{
				// Columns added by name only are string columns, so the three trimmed texts are
				// stored unchanged in a single row.
				DataTable Person=new DataTable("PlanXDPerson");
				Person.Columns.Add("PersonCode");
				Person.Columns.Add("Sender");
				Person.Columns.Add("SendDate");
				
				strPersonCode=((MyInputText)base.FindControl("PersonCode")).Text.Trim();
				strSender=((MyInputText)base.FindControl("Sender")).Text.Trim();
				strSendDate=((MyInputText)base.FindControl("SendDate")).Text.Trim();
			
				Person.Rows.Add(new object[]{strPersonCode,strSender,strSendDate});
				// The request holds the save template's tables, then the query copy, then
				// PlanXDPerson, in that order.
				DataSet ds_Temp=new ZENLEREX.Win.Common.AccessDataSet().CreatInDataSet("Cg_Plan_XDaSave");//载入Cg_Plan_XDaSave.xml
				ds_Temp.Tables.Add(_PlanXiadaQuery.Copy());
				ds_Temp.Tables.Add(Person);
				
				DataSet ds_Result=null;
				if(StaticVariable.sZENLEREXWebService.Execute(ds_Temp, ref ds_Result))
				{
					MessageWindow.Show("下达保存成功！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
					//新增完成以后更改为浏览状态
					base.OperationState=2;
				}
				else
				{
					// Unlike BrowseOperation, this reads the message from the reply's first table
					// by position, not by name.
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
		#endregion

		#region  工具栏点击事件
		/// <summary>
		/// Buttons are matched by their Tag string. The separator has no Tag, so clicking it
		/// returns early, and Help is passed on as an F1 keystroke.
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
		private void Cg_PlanXiada_Load(object sender, System.EventArgs e)
		{
			// ToolState runs first, so Save is enabled even when there is no query or the load
			// fails.
			ToolState();
			//加载数据
			BrowseOperation();
		}
		#endregion

		#region 键盘快捷键事件
		/// <summary>
		/// F6 behaves like the Save button and respects its Enabled state; other keys are left
		/// alone.
		/// </summary>
		private void Cg_PlanXiada_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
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
	}
}
