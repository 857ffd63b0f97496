/*
 * Lists attendance analysis results in gridQuery1 and drives the actions on them from a toolbar
 * whose clicks dispatch on each button's Tag string. Querying opens KQ_AtendenceStatQC, stores its
 * QueryCondition and calls the base QueryOperation, using the server object and return table set
 * at the end of InitializeComponent; Refresh re-runs the stored condition. Double-clicking a row
 * opens its exception details. Check and abandon-check send the IDs of rows ticked in grid column
 * 1 to the server, then update those rows in place. Ctrl+F and Space give keyboard access to
 * querying and a quick name search.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.KQ
{
	/// <summary>
	/// KQ_AtendenceStatList 的摘要说明。
	/// </summary>
	public class KQ_AtendenceStatList : ZENLEREX.Win.Frm.FrmList
	{
		/// <summary>
		/// Each named button's Tag must match a case in BaseSettoolBar_ButtonClick; toolBarButton1,
		/// 2, 4 and 5 are separators with no Tag.
		/// </summary>
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton RefreshButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton QueryButton;
		private System.Windows.Forms.ToolBarButton StatButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton CheckButton;
		private System.Windows.Forms.ToolBarButton AbandonCheckButton;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton SelAllButton;
		private System.Windows.Forms.ToolBarButton DelAllButton;
		private System.ComponentModel.IContainer components = null;

		public KQ_AtendenceStatList()
		{
			// 该调用是 Windows 窗体设计器所必需的。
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KQ_AtendenceStatList));
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.RefreshButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.QueryButton = new System.Windows.Forms.ToolBarButton();
			this.StatButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.CheckButton = new System.Windows.Forms.ToolBarButton();
			this.AbandonCheckButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.SelAllButton = new System.Windows.Forms.ToolBarButton();
			this.DelAllButton = new System.Windows.Forms.ToolBarButton();
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
			this.SuspendLayout();
			// 
			// gridQuery1
			// 
			this.gridQuery1.Name = "gridQuery1";
			this.gridQuery1.Rows.Count = 2;
			this.gridQuery1.Rows.DefaultSize = 18;
			this.gridQuery1.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.None;
			this.gridQuery1.Click += new System.EventHandler(this.gridQuery1_Click);
			this.gridQuery1.DoubleClick += new System.EventHandler(this.gridBaseSetQuery_DoubleClick);
			// 
			// toolBarBase
			// 
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						   this.StatButton,
																						   this.toolBarButton5,
																						   this.SelAllButton,
																						   this.DelAllButton,
																						   this.toolBarButton2,
																						   this.CheckButton,
																						   this.AbandonCheckButton,
																						   this.toolBarButton1,
																						   this.QueryButton,
																						   this.RefreshButton,
																						   this.toolBarButton4,
																						   this.SysHelpButton,
																						   this.ExitButton});
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.Size = new System.Drawing.Size(1152, 43);
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
			// 
			// imageListBase
			// 
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			// 
			// TitleBar
			// 
			this.TitleBar.Name = "TitleBar";
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.Pushed = true;
			this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBarButton5.Visible = false;
			// 
			// RefreshButton
			// 
			this.RefreshButton.ImageIndex = 8;
			this.RefreshButton.Tag = "RefreshButton";
			this.RefreshButton.Text = "刷新";
			this.RefreshButton.ToolTipText = "刷新当前表格内容";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// SysHelpButton
			// 
			this.SysHelpButton.ImageIndex = 9;
			this.SysHelpButton.Tag = "SysHelpButton";
			this.SysHelpButton.Text = "帮助";
			this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
			// 
			// ExitButton
			// 
			this.ExitButton.ImageIndex = 10;
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			// 
			// QueryButton
			// 
			this.QueryButton.ImageIndex = 11;
			this.QueryButton.Tag = "QueryButton";
			this.QueryButton.Text = "查询";
			this.QueryButton.ToolTipText = "查询(Ctrl+F)";
			// 
			// StatButton
			// 
			this.StatButton.ImageIndex = 12;
			this.StatButton.Tag = "StatButton";
			this.StatButton.Text = "分析";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// CheckButton
			// 
			this.CheckButton.ImageIndex = 13;
			this.CheckButton.Tag = "CheckButton";
			this.CheckButton.Text = "审核";
			// 
			// AbandonCheckButton
			// 
			this.AbandonCheckButton.ImageIndex = 14;
			this.AbandonCheckButton.Tag = "AbandonCheckButton";
			this.AbandonCheckButton.Text = "弃审";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBarButton2.Visible = false;
			// 
			// SelAllButton
			// 
			this.SelAllButton.ImageIndex = 16;
			this.SelAllButton.Tag = "SelAllButton";
			this.SelAllButton.Text = "全选";
			this.SelAllButton.Visible = false;
			// 
			// DelAllButton
			// 
			this.DelAllButton.ImageIndex = 15;
			this.DelAllButton.Tag = "DelAllButton";
			this.DelAllButton.Text = "全消";
			this.DelAllButton.Visible = false;
			// 
			// KQ_AtendenceStatList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BrowseQueryConditionColmnsCode = "AttendanceStatResultID";
			this.ClientSize = new System.Drawing.Size(592, 323);
			this.InputControlsStylesCode = "KQ_AtendenceStatList";
			this.Name = "KQ_AtendenceStatList";
			this.QueryReturnTableName = "ReturnTable";
			this.ServerQueryOperationObjectCode = "KQ_AtendenceStat_ConditionQuery";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KQ_AtendenceStatList_KeyDown);
			this.Load += new System.EventHandler(this.KQ_AtendenceStatList_Load);
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

	
	
		/// <summary>
		/// With bShowDialog true, the condition dialog is shown modally and a non-null condition
		/// from it replaces the stored one before querying; with false, the stored condition is
		/// queried again.
		/// </summary>
		private void QueryButtonOperation(bool bShowDialog)
		{
			if(bShowDialog)
			{
				KQ_AtendenceStatQC QCInput = new KQ_AtendenceStatQC();
				QCInput.ShowDialog();
				if(QCInput.QueryCondition!=null)
				{
					this.QueryCondition = QCInput.QueryCondition;
					if(this.QueryCondition!=null)
					{
						this.QueryOperation();
					}
				}
			}
			else
			{
				// While no condition is stored, Refresh does nothing.
				if(this.QueryCondition!=null)
				{
					this.QueryOperation();
				}
			}
		}

		/// <summary>
		/// Sends the current row's KjYear, Period, DeptCode and PersonCode to
		/// KQ_AtendenceStat_ShowException and opens the result in a KQ_ExceptionList. The grid must
		/// expose columns by those names and by PersonName.
		/// </summary>
		private void gridBaseSetQuery_DoubleClick(object sender, System.EventArgs e)
		{
			// Skips an empty grid or a selection on the header: with one fixed row, a Rows.Count
			// of 1 means no data, and Row 0 is the header.
			if(this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed || this.gridQuery1.Row == this.gridQuery1.Rows.Fixed - 1)
			{
				return;
			}
			string KjYear = "";
			string Period = "";
			string DeptCode = "";
			string PersonCode = "";
			string PersonName = "";

			KjYear = this.gridQuery1[gridQuery1.Row,"KjYear"].ToString();
			Period = this.gridQuery1[gridQuery1.Row,"Period"].ToString();
			DeptCode = this.gridQuery1[gridQuery1.Row,"DeptCode"].ToString();
			PersonCode = this.gridQuery1[gridQuery1.Row,"PersonCode"].ToString();
			PersonName = this.gridQuery1[gridQuery1.Row,"PersonName"].ToString();
			//创建通讯协议的DataSet
			DataSet defset = new AccessDataSet().CreatInDataSet("KQ_AtendenceStat_ShowException");
			//创建查询条件Table
			DataTable QCTable = new DataTable("QueryCondition");
			QCTable.Columns.Add("Name");
			QCTable.Columns.Add("Value");

			DataRow row = QCTable.NewRow();
			row["Name"]="KjYear";
			row["Value"]=KjYear;
			QCTable.Rows.Add(row);

			row = QCTable.NewRow();
			row["Name"]="Period";
			row["Value"]=Period;
			QCTable.Rows.Add(row);

			row = QCTable.NewRow();
			row["Name"]="DeptCode";
			row["Value"]=DeptCode;
			QCTable.Rows.Add(row);

			row = QCTable.NewRow();
			row["Name"]="PersonCode";
			row["Value"]=PersonCode;
			QCTable.Rows.Add(row);

			defset.Tables.Add(QCTable);
			DataSet returnSet = null;
			if(StaticVariable.sZENLEREXWebService.Execute(defset,ref returnSet))
			{
				// The detail list opens non-modally under the same MDI parent, so it can stay open
				// beside this list; it gets its own copy of the reply.
				KQ_ExceptionList DispListInput=new KQ_ExceptionList();
				DispListInput.QueryCondition=returnSet.Copy();
				DispListInput.MdiParent=this.MdiParent;
				// PersonName is not part of the server request; it is handed to the detail form
				// only.
				DispListInput.KQ_PersonName=PersonName;
				DispListInput.Show();
			}
			else
			{
				MessageBox.Show(returnSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button.Tag==null)
			{
				return;
			}
			else
			{
				switch(e.Button.Tag.ToString())
				{
					case "RefreshButton":	//刷新
						this.QueryButtonOperation(false);
						break;
					case "SysHelpButton":	//帮助
						System.Windows.Forms.SendKeys.Send("{F1}");
						break;
					case "ExitButton":		//退出
						this.Close();
						break;
					case "QueryButton":		//查询
						this.QueryButtonOperation(true);
						break;
					case "StatButton":		//分析
						// The grid is not re-queried after analysis; Refresh shows new results
						// with the stored condition.
						new KQ_AtendenceStatAns().ShowDialog();
						break;
					case "CheckButton":		//审核
						this.CheckButtonOperation();
						break;
					case "AbandonCheckButton":		//弃审
						this.AbandonCheckButtonOperation();
						break;
					case "SelAllButton"://全选
						// Both loops start at row 1, the first row below a single fixed header,
						// and write 1 or 0 into column 1, the column that check and abandon-check
						// later read to find ticked rows.
						for(int i=1;i<this.gridQuery1.Rows.Count;i++)
						{
							this.gridQuery1[i,1]=1;
						}
						break;
					case "DelAllButton"://全消
						for(int i=1;i<this.gridQuery1.Rows.Count;i++)
						{
							this.gridQuery1[i,1]=0;
						}	
						break;
				}
			}
		}
	
		private void KQ_AtendenceStatList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.F:
					// Ctrl is tested as one bit of Control.ModifierKeys, so Ctrl+Shift+F also
					// opens the query dialog.
					if(((int)Control.ModifierKeys & (int)Keys.Control) == (int)Keys.Control)
					{
						this.QueryButtonOperation(true);
					}
					break;		
				case Keys.Space:
					//快速搜寻
					this.LocateOperation(6,"PersonName");
					break;
			}
		}

		private void KQ_AtendenceStatList_Load(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Upper-cases the QuickLocate text as the key and walks down from the row after the
		/// current one to find a cell whose text, or its GetFirstLetter result, starts with that
		/// key. For example, typing "li" gives the key "LI", which matches "Li Ming". Starting
		/// below the current row makes each Space press jump to the next match.
		/// </summary>
		private void LocateOperation(int iCol, string sColName)
		{	
			if (CommonFunction.FindControl(this,"QuickLocate").Text=="")
			{
				MessageWindow.Show("请先录入搜索需要的姓名声母,然后再按‘空格’键进行搜索!",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			string key = CommonFunction.FindControl(this,"QuickLocate").Text.ToString().Trim().ToUpper(); 
			if(this.gridQuery1.Rows.Fixed==this.gridQuery1.Rows.Count)
			{
				MessageWindow.Show("请点击‘查询’,查询出结果后再搜索!",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}

			bool found=false;
			for(int i=this.gridQuery1.Row + 1; i < this.gridQuery1.Rows.Count ; i++) 
			{
				string value = this.gridQuery1[i,sColName].ToString().Trim().ToUpper();
				if (value.StartsWith(key) || CommonFunction.GetFirstLetter(value).StartsWith(key)) 
				{
					this.gridQuery1.TopRow = i;
					this.gridQuery1.Row = i;
					this.gridQuery1.Col = iCol;
					this.gridQuery1.Focus();
					found=true;
					break;
				}
			}
			// With no match the cursor returns to the first data row and column iCol, so the next
			// Space press searches again from near the top.
			if(!found)
			{
				MessageWindow.Show("已经搜到末尾,继续按‘空格’键,系统将从第一行开始,重新搜索！");
				this.gridQuery1.Row=this.gridQuery1.Rows.Fixed;
				this.gridQuery1.Col=iCol;
				this.gridQuery1.Focus();
			}
		}

		private void gridQuery1_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Collects the AttendanceStatResultID of each ticked row into a one-column QueryCondition
		/// table and sends it as KQ_AtendenceStat_Check. On success it unticks those rows and
		/// stamps the current user's code and name into Checker and CheckerName without
		/// re-querying.
		/// </summary>
		private void CheckButtonOperation()
		{
			if(this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed || this.gridQuery1.Row == this.gridQuery1.Rows.Fixed - 1)
			{
				return;
			}
			//创建通讯协议的Table
			DataTable QCTable = new DataTable("QueryCondition");
			QCTable.Columns.Add("AttendanceStatResultID");

			DataRow mrow;
			int iTemp = 0;
			for(int i=1;i<this.gridQuery1.Rows.Count;i++)
			{
				// A row counts as ticked only when the text in column 1 is exactly "True".
				if(this.gridQuery1[i,1]!=null && this.gridQuery1[i,1].ToString().Trim()=="True")
				{
					mrow = QCTable.NewRow();
					mrow["AttendanceStatResultID"] = this.gridQuery1[i,"AttendanceStatResultID"].ToString().Trim();
					QCTable.Rows.Add(mrow);
					iTemp++;
				}
			}
		
			if(iTemp == 0)
			{
				MessageWindow.Show("请选择记录！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else
			{
				//创建通讯协议的DataSet
				DataSet defset = new AccessDataSet().CreatInDataSet("KQ_AtendenceStat_Check");
				defset.Tables.Add(QCTable);
				DataSet returnSet = null;
				if(StaticVariable.sZENLEREXWebService.Execute(defset,ref returnSet))
				{
					// This pass finds the same rows as the first, since the ticks are unchanged in
					// between; resetting them to 0 keeps a second click from resending them.
					for(int i=1;i<this.gridQuery1.Rows.Count;i++)
					{
						if(this.gridQuery1[i,1]!=null && this.gridQuery1[i,1].ToString().Trim()=="True")
						{
							this.gridQuery1[i,1]=0;
							this.gridQuery1[i,"Checker"]=StaticVariable.OperationUserCode;
							this.gridQuery1[i,"CheckerName"]=StaticVariable.OperationUserName;
						}
					}
				}
				else
				{
					MessageWindow.Show(returnSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}

				defset.Tables.Remove(QCTable);
				QCTable.Clear();
			}
		}

		/// <summary>
		/// Mirrors CheckButtonOperation with KQ_AtendenceStat_AbandonCheck and, on success, blanks
		/// Checker and CheckerName on the ticked rows instead of filling them.
		/// </summary>
		private void AbandonCheckButtonOperation()
		{
			if(this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed || this.gridQuery1.Row == this.gridQuery1.Rows.Fixed - 1)
			{
				return;
			}
			//创建通讯协议的Table
			DataTable QCTable = new DataTable("QueryCondition");
			QCTable.Columns.Add("AttendanceStatResultID");

			DataRow mrow;
			int iTemp = 0;
			for(int i=1;i<this.gridQuery1.Rows.Count;i++)
			{
				if(this.gridQuery1[i,1]!=null && this.gridQuery1[i,1].ToString().Trim()=="True")
				{
					mrow = QCTable.NewRow();
					mrow["AttendanceStatResultID"] = this.gridQuery1[i,"AttendanceStatResultID"].ToString().Trim();
					QCTable.Rows.Add(mrow);
					iTemp++;
				}
			}
		
			if(iTemp == 0)
			{
				MessageWindow.Show("请选择记录！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else
			{
				//创建通讯协议的DataSet
				DataSet defset = new AccessDataSet().CreatInDataSet("KQ_AtendenceStat_AbandonCheck");
				defset.Tables.Add(QCTable);
				DataSet returnSet = null;
				if(StaticVariable.sZENLEREXWebService.Execute(defset,ref returnSet))
				{
					for(int i=1;i<this.gridQuery1.Rows.Count;i++)
					{
						if(this.gridQuery1[i,1]!=null && this.gridQuery1[i,1].ToString().Trim()=="True")
						{
							this.gridQuery1[i,1]=0;
							this.gridQuery1[i,"Checker"]="";
							this.gridQuery1[i,"CheckerName"]="";
						}
					}
				}
				else
				{
					MessageWindow.Show(returnSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}

				defset.Tables.Remove(QCTable);
				QCTable.Clear();
			}
		}
	}
}
