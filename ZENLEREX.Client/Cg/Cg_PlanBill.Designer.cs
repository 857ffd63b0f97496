using System;
using System.Data;

namespace ZENLEREX.Client.Cg
{
    public class Cg_PlanBill : ZENLEREX.Win.Frm.FrmBill
    {
        private System.Windows.Forms.ToolBarButton AddButton;
        private System.Windows.Forms.ToolBarButton UpdateButton;
        private System.Windows.Forms.ToolBarButton DelButton;
        private System.Windows.Forms.ToolBarButton SaveButton;
        private System.Windows.Forms.ToolBarButton QuitButton;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        private System.Windows.Forms.ToolBarButton HeadRowButton;
        private System.Windows.Forms.ToolBarButton TopRowButton;
        private System.Windows.Forms.ToolBarButton DownRowButton;
        private System.Windows.Forms.ToolBarButton EndRowButton;
        private System.Windows.Forms.ToolBarButton toolBarButton2;
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton toolBarButton3;
        private System.Windows.Forms.ToolBarButton AbandonCheckButton;
        private System.Windows.Forms.ToolBarButton CheckButton;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        private System.Windows.Forms.ToolBarButton CloseButton;
        private System.Windows.Forms.ToolBarButton OpenButton;
        private System.Windows.Forms.ToolBarButton toolBarButton5;
        private System.Windows.Forms.ToolBarButton toolBarButton4;
        private System.Windows.Forms.ToolBarButton PlanSumButton;
        private System.Windows.Forms.ToolBarButton toolBarButton6;
        private System.Windows.Forms.ToolBarButton CgNowQuanButton;

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public Cg_PlanBill()
        {
            InitializeComponent();          
        }


        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Cg_PlanBill));
            this.AddButton = new System.Windows.Forms.ToolBarButton();
            this.UpdateButton = new System.Windows.Forms.ToolBarButton();
            this.DelButton = new System.Windows.Forms.ToolBarButton();
            this.SaveButton = new System.Windows.Forms.ToolBarButton();
            this.QuitButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.HeadRowButton = new System.Windows.Forms.ToolBarButton();
            this.TopRowButton = new System.Windows.Forms.ToolBarButton();
            this.DownRowButton = new System.Windows.Forms.ToolBarButton();
            this.EndRowButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
            this.AbandonCheckButton = new System.Windows.Forms.ToolBarButton();
            this.CheckButton = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.CloseButton = new System.Windows.Forms.ToolBarButton();
            this.OpenButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.PlanSumButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
            this.CgNowQuanButton = new System.Windows.Forms.ToolBarButton();
            //
            // ImageList
            //
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            //
            // toolBarBase
            //			
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							this.AddButton,
																							this.UpdateButton,
																							this.DelButton,
																							this.SaveButton,
																							this.QuitButton,
																							this.toolBarButton3,
																							this.CheckButton,
																							this.AbandonCheckButton,
																							this.toolBarButton1,
																							this.CloseButton,
																							this.OpenButton,
																							this.toolBarButton5,
																							this.PlanSumButton,
																							this.toolBarButton4,
																							this.CgNowQuanButton,
																							this.toolBarButton6,
																							this.HeadRowButton,
																							this.TopRowButton,
																							this.DownRowButton,
																							this.EndRowButton,
																							this.toolBarButton2,
																							this.SysHelpButton,
																							this.ExitButton});
            this.toolBarBase.ButtonSize = new System.Drawing.Size(27, 26);
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(678, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
            //
            // AddButton
            //			
            this.AddButton.ImageIndex = 0;
            this.AddButton.Tag = "AddButton";
            this.AddButton.Text = "新增";
            this.AddButton.ToolTipText = "新增一张单据(F5)";
            //
            // UpdateButton
            //			
            this.UpdateButton.ImageIndex = 1;
            this.UpdateButton.Tag = "UpdateButton";
            this.UpdateButton.Text = "修改";
            this.UpdateButton.ToolTipText = "修改当前单据(F3)";
            //
            // DelButton
            //			
            this.DelButton.ImageIndex = 3;
            this.DelButton.Tag = "DelButton";
            this.DelButton.Text = "删除";
            //
            // SaveButton
            //			
            this.SaveButton.ImageIndex = 2;
            this.SaveButton.Tag = "SaveButton";
            this.SaveButton.Text = "保存";
            this.SaveButton.ToolTipText = "保存单据(F6)";
            //
            // QuitButton
            //			
            this.QuitButton.ImageIndex = 4;
            this.QuitButton.Tag = "QuitButton";
            this.QuitButton.Text = "放弃";
            //
            // toolBarButton1
            //			
            this.toolBarButton1.Pushed = true;
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            //
            // HeadRowButton
            //			
            this.HeadRowButton.ImageIndex = 8;
            this.HeadRowButton.Tag = "HeadRowButton";
            this.HeadRowButton.Text = "首张";
            this.HeadRowButton.ToolTipText = "定位首张单据(Ctrl+Home)";
            //
            // TopRowButton
            //			
            this.TopRowButton.ImageIndex = 9;
            this.TopRowButton.Tag = "TopRowButton";
            this.TopRowButton.Text = "上张";
            this.TopRowButton.ToolTipText = "定位上张单据(Ctrl+PageUp)";
            //
            // DownRowButton
            //			
            this.DownRowButton.ImageIndex = 10;
            this.DownRowButton.Tag = "DownRowButton";
            this.DownRowButton.Text = "下张";
            this.DownRowButton.ToolTipText = "定位下张单据(Ctrl+PageDown)";
            //
            // EndRowButton
            //			
            this.EndRowButton.ImageIndex = 11;
            this.EndRowButton.Tag = "EndRowButton";
            this.EndRowButton.Text = "末张";
            this.EndRowButton.ToolTipText = "定位末张单据(Ctrl+End)";
            //
            // toolBarButton2
            //			
            this.toolBarButton2.Pushed = true;
            this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            //
            // ExitButton
            //			
            this.ExitButton.ImageIndex = 13;
            this.ExitButton.Tag = "ExitButton";
            this.ExitButton.Text = "退出";
            //
            // toolBarButton3
            //			
            this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            //
            // AbandonCheckButton
            //			
            this.AbandonCheckButton.ImageIndex = 6;
            this.AbandonCheckButton.Tag = "AbandonCheckButton";
            this.AbandonCheckButton.Text = "弃审";
            //
            // CheckButton
            //			
            this.CheckButton.ImageIndex = 5;
            this.CheckButton.Tag = "CheckButton";
            this.CheckButton.Text = "审核";
            //
            // SysHelpButton
            //			
            this.SysHelpButton.ImageIndex = 12;
            this.SysHelpButton.Tag = "SysHelpButton";
            this.SysHelpButton.Text = "帮助";
            this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
            //
            // CloseButton
            //			
            this.CloseButton.ImageIndex = 18;
            this.CloseButton.Tag = "CloseButton";
            this.CloseButton.Text = "关闭";
            //
            // OpenButton
            //			
            this.OpenButton.ImageIndex = 16;
            this.OpenButton.Tag = "OpenButton";
            this.OpenButton.Text = "打开";
            //
            // toolBarButton5
            //			
            this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            //
            // toolBarButton4
            //			
            this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.toolBarButton4.Visible = false;
            //
            // PlanSumButton
            //			
            this.PlanSumButton.ImageIndex = 17;
            this.PlanSumButton.Tag = "PlanSumButton";
            this.PlanSumButton.Text = "需求";
            this.PlanSumButton.Visible = false;
            //
            // toolBarButton6
            //			
            this.toolBarButton6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            //
            // CgNowQuanButton
            //		
            this.CgNowQuanButton.ImageIndex = 17;
            this.CgNowQuanButton.Tag = "CgNowQuanButton";
            this.CgNowQuanButton.Text = "库存";
            //
            // Cg_PlanBill
            //			
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BillCodeObjectCode = "PlanCode";
            this.BillIdNumberCode = "1110";
            this.BillIDObjectCode = "PlanMainID";
            this.CheckObjectCode = "Checker";
            this.ClientSize = new System.Drawing.Size(680, 403);
            this.GetKyYearPeriodDateObjectCode = "BillDate";
            this.InputTextStylesCode = "Cg_PlanBill";
            this.Name = "Cg_PlanBill";
            this.QueryConditionObjectCode = "PlanMainID";
            this.ServerAbandonCheckOperationObjectCode = "Cg_Plan_AbandonCheck";
            this.ServerCheckOperationObjectCode = "Cg_Plan_Check";
            this.ServerDelOperationObjectCode = "Cg_Plan_Delete";
            this.ServerInsertOperationObjectCode = "Cg_Plan_Insert";
            this.ServerQueryOperationObjectCode = "Cg_Plan_QueryOne";
            this.ServerUpdateOperationObjectCode = "Cg_Plan_Update";
            this.Text = "FrmBill---新增";
            this.InputGridCellEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.Cg_PlanBill_InputGridCellEditChange);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cg_PlanBill_KeyDown);
            this.OperationStateChange += new System.EventHandler(this.Cg_PlanBill_OperationStateChange);
            this.Load += new System.EventHandler(this.Cg_PlanBill_Load);
            this.InputGridAfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.Cg_PlanBill_InputGridAfterRowColChange);
        }
        #endregion

        #region 自定义事件和方法
        
        /// <summary>
        /// 工具按钮状态更改
        /// </summary>
        private void ToolState()
        {
            switch(base.OperationState)
            {
                case 0:                    
                    AddButton.Enabled = false;
                    UpdateButton.Enabled = false;
                    DelButton.Enabled = false;
                    SaveButton.Enabled = true;
                    QuitButton.Enabled = true;
                    HeadRowButton.Enabled = false;
                    TopRowButton.Enabled = false;
                    DownRowButton.Enabled = false;
                    EndRowButton.Enabled = false;
                    CheckButton.Enabled = false;
                    AbandonCheckButton.Enabled = false;
                    CloseButton.Enabled = false;
                    OpenButton.Enabled = false;
                    break;
                case 1:
                    AddButton.Enabled = false;
                    UpdateButton.Enabled = false;
                    DelButton.Enabled = false;
                    SaveButton.Enabled = true;
                    QuitButton.Enabled = true;
                    HeadRowButton.Enabled = false;
                    TopRowButton.Enabled = false;
                    DownRowButton.Enabled = false;
                    EndRowButton.Enabled = false;
                    CheckButton.Enabled = false;
                    AbandonCheckButton.Enabled = false;
                    CloseButton.Enabled = false;
                    OpenButton.Enabled = false;
                    break;
                case 2:                    
                    AddButton.Enabled = true;
                    UpdateButton.Enabled = true;
                    DelButton.Enabled = true;
                    SaveButton.Enabled = false;
                    QuitButton.Enabled = false;
                    HeadRowButton.Enabled = true;
                    TopRowButton.Enabled = true;
                    DownRowButton.Enabled = true;
                    EndRowButton.Enabled = true;
                    CheckButton.Enabled = true;
                    AbandonCheckButton.Enabled = true;
                    CloseButton.Enabled = false;
                    OpenButton.Enabled = false;
                    break;
            }
        }
        
        /// <summary>
        /// 根据数据状态工具栏状态切换
        /// </summary>
        private void ToolStateData()
        {
            //审核与弃审
            if(FindControl(CheckObjectCode).Text.Trim()!="" && FindControl(CheckObjectCode).Text.Trim()!="null")
            {
                CheckButton.Enabled = false;
                AbandonCheckButton.Enabled = true;
            }
            else
            {
                CheckButton.Enabled = true;
                AbandonCheckButton.Enabled = false;
            }
            //关闭标志 0未关闭 1内部关闭 2强制关闭
            switch(int.Parse(FindControl("ClosedownFlag").Text))
            {
                case 0:
                    if(CheckButton.Enabled)
                        CloseButton.Enabled = false;
                    else
                        CloseButton.Enabled = true;
                    OpenButton.Enabled = false;
                    break;
                case 1:
                    CloseButton.Enabled = false;
                    OpenButton.Enabled = false;
                    AbandonCheckButton.Enabled=false;
                    break;
                case 2:
                    CloseButton.Enabled = false;
                    OpenButton.Enabled = true;
                    AbandonCheckButton.Enabled=false;
                    break;
            }
        }
        
        /// <summary>
        /// 浏览操作
        /// </summary>
        private void BrowseOperation()
        {
            System.Data.DataSet BillData = null;
            if(QueryOperation(ServerQueryOperationObjectCode,out BillData))
            {                
                BillBrowseData(BillData,false);
                if( Copy==false )
                    ToolStateData();
            }
            else
            {
                if(OperationState==2)
                    BillInputControlResume();
                if(BillData!=null)
                    ZENLEREX.Win.Common.MessageWindow.Show(BillData.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
            }
            
            if(BillData!=null)
                BillData.Dispose();
        }

        /// <summary>
        /// 保存操作
        /// </summary>
        private void SaveButtonOperation()
        {
            //保存前验证数据合法性
            if(!BillDataValidity())
                return;

            System.Data.DataSet SaveBillData = null;
            System.Data.DataSet RetBillData =GetBillData;
            
            switch(OperationState)
            {
                case 0:
                    if(SaveOperation(this.ServerInsertOperationObjectCode,RetBillData,out SaveBillData))
                    {
                        OperationState=2;						
                        DetailCode();
                    }
                    else
                        ZENLEREX.Win.Common.MessageWindow.Show((SaveBillData.Tables[0].Rows[0]["Message"].ToString()),ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);

                    break;
                case 1:
                    if(FindControl("PlanMode").Text=="01")
                    {
                        if(RetBillData.Tables["BillSubDataTable"].Rows.Count==0)
                        {
                            this.BrowseOperation();
                            OperationState = 2;	
                        }
                        else if(SaveOperation("Cg_Plan_MrpUpdate",RetBillData,out SaveBillData))
                        {
                            OperationState=2;	
                            DetailCode();
                        }
                        else
                            ZENLEREX.Win.Common.MessageWindow.Show((SaveBillData.Tables[0].Rows[0]["Message"].ToString()),ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    else
                    {
                        if(SaveOperation(this.ServerUpdateOperationObjectCode,RetBillData,out SaveBillData))
                        {
                            OperationState=2;
                            DetailCode();

                        }
                        else
                            ZENLEREX.Win.Common.MessageWindow.Show((SaveBillData.Tables[0].Rows[0]["Message"].ToString()),ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    break;
            }
        }

        /// <summary>
        /// 删除操作
        /// </summary>
        private void DelButtonOperation()
        {
            System.Data.DataSet IDataSet = null;
            if(FindControl(QueryConditionObjectCode).Text.Trim()=="")
            {
                ZENLEREX.Win.Common.MessageWindow.Show("当前无可操作的单据！",ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            //关闭标志 0未关闭 1内部关闭 2强制关闭
            if(int.Parse(FindControl("ClosedownFlag").Text)!=0)
            {	
                ZENLEREX.Win.Common.MessageWindow.Show("当前单据已关闭,不能删除！",ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            //看单据是否已审核
            if(FindControl(CheckObjectCode).Text.Trim()!="" && FindControl(CheckObjectCode).Text.Trim()!="null")
            {
                ZENLEREX.Win.Common.MessageWindow.Show("当前单据已审核,不能删除！",ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
            }
            else
            {
                if(QueryCondition==null)
                    return;
                if(ZENLEREX.Win.Common.MessageWindow.Show("是否删除当前单据？",ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Question)==System.Windows.Forms.DialogResult.No)
                    return;
                
                if(DeleteOperation(this.ServerDelOperationObjectCode,out IDataSet))
                {
                    //删除成功后,将单据控件回复到初始状态
                    BillInputControlResume();	
                    if(QueryCondition!=null)
                        BrowseOperation();
                }
                else
                    ZENLEREX.Win.Common.MessageWindow.Show(IDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// 修改操作
        /// </summary>
        private void UpdateButtonOperation()
        {
            if(FindControl(QueryConditionObjectCode).Text.Trim().Trim()=="")
            {
                ZENLEREX.Win.Common.MessageWindow.Show("当前无可操作的单据！",ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            //关闭标志 0未关闭 1内部关闭 2强制关闭
            if(int.Parse(FindControl("ClosedownFlag").Text)!=0)
            {	
                ZENLEREX.Win.Common.MessageWindow.Show("当前单据已关闭,不能修改！",ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            //看单据是否已审核
            if(FindControl(CheckObjectCode).Text.Trim()!="" && FindControl(CheckObjectCode).Text.Trim()!="null")
            {
                ZENLEREX.Win.Common.MessageWindow.Show("当前单据已审核,不能修改！",ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
            }
            else
            {
                OperationState = 1;
                ZENLEREX.Win.UserControl.GridInput MyGrid = (ZENLEREX.Win.UserControl.GridInput)FindControl(GridInputName);
                 
                if(FindControl("PlanMode").Text=="01")
                {
                    FindControl("CompanyID").Enabled=false;
                    FindControl("KjYear").Enabled=false;
                    FindControl("Period").Enabled=false;
                    FindControl("ExigenceFlag").Enabled=false; 
                    ((ZENLEREX.Win.UserControl.MyInputText)FindControl("BillDate")).ReadOnly=true;
                    ((ZENLEREX.Win.UserControl.MyInputText)FindControl("ProjectCode")).ReadOnly=true;
                    ((ZENLEREX.Win.UserControl.MyInputText)FindControl("Remark")).ReadOnly=true;
                    for(int i =0 ;i<MyGrid.Cols.Count;i++)
                        MyGrid.Cols[i].AllowEditing = false;
                    MyGrid.Cols["MaterialCode"].AllowEditing = true;
                    MyGrid.Cols["Quantity"].AllowEditing = true;

                    MyGrid.ShowInsert = false;
                    MyGrid.ShowDelete = false;
                    MyGrid.Rows[MyGrid.AvailabilityDataRows+1].AllowEditing = false;
                }
            }

        }
		
        /// <summary>
        /// 放弃操作
        /// </summary>
        private void QuitButtonOperation()
        {

            OperationState = 2;
            BillInputControlResume();
			
            if(QueryCondition!=null)
                BrowseOperation();
        }

        /// <summary>
        ///  关闭操作
        /// </summary>
        private void CloseButtonOperation()
        {
            
            System.Data.DataTable Itable;
            System.Data.DataSet IDataSet = null;
            if(FindControl(QueryConditionObjectCode).Text.Trim()=="")
            {
                ZENLEREX.Win.Common.MessageWindow.Show("当前无可操作的单据！",ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
            Itable = QueryCondition.Copy();
			
            System.Data.DataRow drConditionTable;
            drConditionTable = Itable.NewRow();
            drConditionTable["Name"]="Closer";
            drConditionTable["Value"]=ZENLEREX.Win.Common.StaticVariable.OperationUserCode;
            Itable.Rows.Add(drConditionTable);	
			
            drConditionTable = Itable.NewRow();
            drConditionTable["Name"]="CloseDate";
            drConditionTable["Value"]=ZENLEREX.Win.Common.StaticVariable.NewDateTime.ToString();
            Itable.Rows.Add(drConditionTable);	

            if(PublicServerOperation("Cg_Plan_Close",Itable,out IDataSet))
            {
                FindControl("ClosedownFlag").Text="2";
                ToolStateData();
            }
            else
            {
                ZENLEREX.Win.Common.MessageWindow.Show(IDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
            }
            if(IDataSet!=null)
                IDataSet.Dispose();

        }


        /// <summary>
        ///  打开操作
        /// </summary>
        private void OpenButtonOperation()
        {
            
            System.Data.DataTable Itable;
            System.Data.DataSet IDataSet = null;
            if(FindControl(QueryConditionObjectCode).Text.Trim()=="")
            {
                ZENLEREX.Win.Common.MessageWindow.Show("当前无可操作的单据！",ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
            Itable = QueryCondition.Copy();
			

            if(PublicServerOperation("Cg_Plan_Open",Itable,out IDataSet))
            {
                FindControl("ClosedownFlag").Text="0";
                ToolStateData();
            }
            else
            {
                ZENLEREX.Win.Common.MessageWindow.Show(IDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
            }
            if(IDataSet!=null)
                IDataSet.Dispose();

        }

        /// <summary>
        /// 审核操作
        /// </summary>
        private void CheckButtonOperation()
        {
            if(FindControl(QueryConditionObjectCode).Text.Trim()=="")
            {
                ZENLEREX.Win.Common.MessageWindow.Show("当前无可操作的单据！",ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
            }
            else  //当前有可操作单据时
            {
                System.Data.DataTable ITable = QueryCondition.Copy();
                System.Data.DataRow drConditionTable;
						
                drConditionTable = ITable.NewRow();
                drConditionTable["Name"]="Checker";
                drConditionTable["Value"]=ZENLEREX.Win.Common.StaticVariable.OperationUserCode;
                ITable.Rows.Add(drConditionTable);	
			
                drConditionTable = ITable.NewRow();
                drConditionTable["Name"]="CheckDate";
                drConditionTable["Value"]=ZENLEREX.Win.Common.StaticVariable.NewDateTime.ToString();
                ITable.Rows.Add(drConditionTable);	
                System.Data.DataSet IDataSet = null;

                if(CheckOperation(ServerCheckOperationObjectCode,ITable,out IDataSet))
                {
                    FindControl(CheckObjectCode).Text = ZENLEREX.Win.Common.StaticVariable.OperationUserCode;
                    FindControl("CheckerName").Text = ZENLEREX.Win.Common.StaticVariable.OperationUserName;
                    FindControl("CheckDate").Text = ZENLEREX.Win.Common.StaticVariable.NewDateTime.ToString();
                    ToolStateData();
                }
                else            
                    ZENLEREX.Win.Common.MessageWindow.Show(IDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
            }			
        }

        /// <summary>
        /// 弃审操作
        /// </summary>
        private void AbandonCheckButtonOperation()
        {
            if(FindControl(QueryConditionObjectCode).Text.Trim()=="")
            {
                ZENLEREX.Win.Common.MessageWindow.Show("当前无可操作的单据！",ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
            }
            else
            {
                System.Data.DataTable ITable = QueryCondition.Copy();
                System.Data.DataSet IDataSet = null;

                if(CheckOperation(ServerAbandonCheckOperationObjectCode,ITable,out IDataSet))
                {
                    FindControl(CheckObjectCode).Text = "";
                    FindControl("CheckerName").Text = "";	
                    FindControl("CheckDate").Text = "";	
                    ToolStateData();
                }
                else
                    ZENLEREX.Win.Common.MessageWindow.Show(IDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);

                if(IDataSet!=null)
                    IDataSet.Dispose();
            }			
        }

        /// <summary>
        /// 弹出单据首页
        /// </summary>
        private void HeadRowButtonOperation()
        {
            if(HeadPage())			
                BrowseOperation();
        }

        /// <summary>
        /// 弹出单据末页
        /// </summary>
        private void EndRowButtonOperation()
        {
            if(EndPage())			
                BrowseOperation();
        }

        /// <summary>
        ///弹出单据上一张页
        /// </summary>
        private void TopRowButtonOperation()
        {
            if(TopPage())			
                BrowseOperation();
            else if(HeadPage())			
                BrowseOperation();

        }

        /// <summary>
        /// 弹出单据下一页
        /// </summary>
        private void DownRowButtonOperation()
        {
            if(DownPage())			
                BrowseOperation();			
            else if(EndPage())			
                BrowseOperation();
        }

        /// <summary>
        /// 取单据号
        /// </summary>
        private void GetBillIdCodeOperation()
        {
            ZENLEREX.Win.UserControl.InputComboBox FindComCode = (ZENLEREX.Win.UserControl.InputComboBox)FindControl("CompanyID");

            if(FindComCode.SelectedValue == null)
                return;
            System.String strBillID = null;
            System.String strBillCode = null;
            
            
            if(GetBillIdCode(FindComCode.SelectedValue.ToString(),BillIdNumberCode,FindControl(GetKyYearPeriodDateObjectCode).Text.ToString(),"",false,out strBillID,out strBillCode))
            {
                FindControl(BillCodeObjectCode).Text=strBillCode;
                FindControl(BillIDObjectCode).Text=strBillID;
            }
        }

        #endregion        

        #region 程序主事件     
        /// <summary>
        /// 当操作状态更改时触发单据事件
        /// </summary>
        /// <param name="sender">实例本身</param>
        /// <param name="e">参数</param>
        private void Cg_PlanBill_OperationStateChange(object sender, System.EventArgs e)
        {
            ToolState();
            if(OperationState==0)			
                GetBillIdCodeOperation();

            if(OperationState==2)
            	ToolStateData();
        }

        /// <summary>
        /// 工具栏按钮事件
        /// </summary>
        /// <param name="sender">实例本身</param>
        /// <param name="e">参数</param>
        private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            if(e.Button.Tag==null)
                return;
            if(!SecurityOperation(sender,e.Button.Tag.ToString()))
                return;

            switch(e.Button.Tag.ToString())
            {
                case "AddButton":
                    base.OperationState = 0;
                    break;
                case "UpdateButton":
                    this.UpdateButtonOperation();
                    break;
                case "QuitButton":
                    this.QuitButtonOperation();
                    break;
                case "SaveButton":
                    this.SaveButtonOperation();
                    break;
                case "DelButton":
                    this.DelButtonOperation();
                    break;
                case "CheckButton":
                    this.CheckButtonOperation();
                    break;
                case "AbandonCheckButton":
                    this.AbandonCheckButtonOperation();
                    break;
                case "HeadRowButton":
                    this.HeadRowButtonOperation();
                    break;
                case "EndRowButton":
                    this.EndRowButtonOperation();
                    break;
                case "TopRowButton":
                    this.TopRowButtonOperation();
                    break;
                case "DownRowButton":
                    this.DownRowButtonOperation();
                    break;
                case "SysHelpButton":
                    System.Windows.Forms.SendKeys.Send("{F1}");
                    break;
                case "ExitButton":
                    base.Close();
                    break;
                case "CloseButton":
                    this.CloseButtonOperation();
                    break;
                case "OpenButton":
                    this.OpenButtonOperation();
                    break;
                case "PlanSumButton":
                    if(FindControl(CheckObjectCode).Text!="")
                        this.PlanSumEdit();
                    break;
                case "CgNowQuanButton":
                    this.CgNowQuan();
                    break;
            }
        }
        
        #endregion

        #region 表单主事件

        /// <summary>
        /// 表单注册登陆后事件
        /// </summary>
        /// <param name="sender">实例本身</param>
        /// <param name="e">参数</param>
        private void Cg_PlanBill_Load(object sender, System.EventArgs e)
        {
            ToolState();
            if(OperationState==2 || Copy)
            {
                this.BrowseOperation();
                Copy=false;
            }

        }

        /// <summary>
        /// 按键操作
        /// </summary>
        /// <param name="sender">实例本身</param>
        /// <param name="e">参数</param>
        private void Cg_PlanBill_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch(e.KeyCode)
            {
                //新增
                case System.Windows.Forms.Keys.F5:
                    if(AddButton.Enabled)
                    {
                        if(!SecurityOperation(sender,AddButton.Tag.ToString()))
                        {
                            return;
                        }
                        base.OperationState = 0;
                    }
                    break;
                    //修改
                case System.Windows.Forms.Keys.F3:
                    if(UpdateButton.Enabled)
                    {
                        if(!SecurityOperation(sender,UpdateButton.Tag.ToString()))
                        {
                            return;
                        }
                        this.UpdateButtonOperation();
                    }
                    break;
                    //保存
                case System.Windows.Forms.Keys.F6:
                    if(SaveButton.Enabled)
                        this.SaveButtonOperation();
                    break;
                    //向下
                case System.Windows.Forms.Keys.Next:
                    if((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control)==System.Windows.Forms.Keys.Control && DownRowButton.Enabled)
                        this.DownRowButtonOperation();
                    break;
                    //向上
                case System.Windows.Forms.Keys.Prior:
                    if((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control)==System.Windows.Forms.Keys.Control && TopRowButton.Enabled)
                        this.TopRowButtonOperation();
                    break;
                    //向首
                case System.Windows.Forms.Keys.Home:
                    if((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control)==System.Windows.Forms.Keys.Control && HeadRowButton.Enabled)
                        this.HeadRowButtonOperation();
                    break;
                    //向尾
                case System.Windows.Forms.Keys.End:
                    if((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control)==System.Windows.Forms.Keys.Control && EndRowButton.Enabled)
                        this.EndRowButtonOperation();
                    break;
                case System.Windows.Forms.Keys.F4:
                    break;
            }
        }
        #endregion

        #region 单据个性化处理

        /// <summary>
        /// 表格单元格内容更改后计算
        /// </summary>
        /// <param name="sender">实例本身</param>
        /// <param name="e">参数</param>
        private void Cg_PlanBill_InputGridCellEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
        {
            ZENLEREX.Win.UserControl.GridInput InputGrid =(ZENLEREX.Win.UserControl.GridInput)sender; //单据事件源
            decimal DQuantity = 0 ;
            decimal DConvertRate = 0;
            decimal DAssiQuantity = 0;
            decimal DPlanPrice = 0 ;
            bool IsFloat = false;
            
            if( InputGrid[e.Row,"ConverRate"]!=null && InputGrid[e.Row,"ConverRate"].ToString().Trim()!="" && decimal.Parse(InputGrid[e.Row,"ConverRate"].ToString())!=0)
                DConvertRate = decimal.Parse(InputGrid[e.Row,"ConverRate"].ToString());
            else
                InputGrid[e.Row,"ConverRate"] = null;

            if( e.ColumnName == "Quantity" )
            {
                if( InputGrid[e.Row,"Quantity"] !=null )
                    DQuantity = decimal.Parse(InputGrid[e.Row,"Quantity"].ToString());
                if( InputGrid[e.Row,"PlanPrice"] !=null )
                    DPlanPrice = decimal.Parse(InputGrid[e.Row,"PlanPrice"].ToString());
                InputGrid[e.Row,"PlanMoneyBb"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DPlanPrice * DQuantity );
                if( InputGrid[e.Row,"AssiUnitname"] == null || InputGrid[e.Row,"AssiUnitname"].ToString().Trim()=="" || DConvertRate==0 )
                    DAssiQuantity = 0;
                else
				    DAssiQuantity = DQuantity/DConvertRate;
                if( DAssiQuantity!=0 )
                    InputGrid[e.Row,"AssiQuantity"] =ZENLEREX.Win.Common.CommonFunction.NumberDeci(DAssiQuantity);
                else
                    InputGrid[e.Row,"AssiQuantity"] =null;

            }
            else
            {
                if(e.ColumnName =="PlanPrice")
                {
                    if( InputGrid[e.Row,"Quantity"] !=null )
                        DQuantity = decimal.Parse(InputGrid[e.Row,"Quantity"].ToString());
                    if( InputGrid[e.Row,"PlanPrice"] !=null)
                        DPlanPrice = decimal.Parse(InputGrid[e.Row,"PlanPrice"].ToString());
                    InputGrid[e.Row,"PlanMoneyBb"] = ZENLEREX.Win.Common.CommonFunction.MoneyDeci(DPlanPrice * DQuantity );
                }

                if( e.ColumnName == "AssiQuantity" )
                {

                    if( InputGrid[e.Row,"IsFloat"] !=null )
                        IsFloat =bool.Parse(InputGrid[e.Row,"IsFloat"].ToString());
                    if( InputGrid[e.Row,"AssiQuantity"] !=null )
                        DAssiQuantity = decimal.Parse(InputGrid[e.Row,"AssiQuantity"].ToString());
                    if( DConvertRate ==0 || DAssiQuantity ==0)
                    {
                        InputGrid[e.Row,"Quantity"] = null;
                        InputGrid[e.Row,"AssiQuantity"] = null;
                    }
                    else
                    {
                        if(IsFloat)
                        {
                            if( InputGrid[e.Row,"Quantity"]!=null)
                                DQuantity = decimal.Parse(InputGrid[e.Row,"Quantity"].ToString());
                            if(DQuantity ==0)
                                InputGrid[e.Row,"Quantity"]=ZENLEREX.Win.Common.CommonFunction.NumberDeci(DAssiQuantity*DConvertRate);
                            else
                                InputGrid[e.Row,"ConverRate"] =ZENLEREX.Win.Common.CommonFunction.NumberDeci(DQuantity/DAssiQuantity);
                        }
                        else
                        {
                            InputGrid[e.Row,"Quantity"]=ZENLEREX.Win.Common.CommonFunction.NumberDeci(DAssiQuantity*DConvertRate);
                            DQuantity=decimal.Parse(InputGrid[e.Row,"Quantity"].ToString());	
                        }
                    }
                }
                else if(e.ColumnName =="AssiUnitCode" || e.ColumnName =="AssiUnitName")
                {
                    if( InputGrid[e.Row,"AssiUnitname"] == null || InputGrid[e.Row,"AssiUnitname"].ToString().Trim()=="" )
                        InputGrid[e.Row,"AssiQuantity"]= null;
                    if( InputGrid[e.Row,"Quantity"] != null )
                        DQuantity = decimal.Parse(InputGrid[e.Row,"Quantity"].ToString());
                    if(InputGrid[e.Row,"ConverRate"] != null)
                        DConvertRate = decimal.Parse(InputGrid[e.Row,"ConverRate"].ToString());
                    if(DConvertRate ==0)
                        InputGrid[e.Row,"AssiQuantity"]= null;
                    else
                    {
                        DAssiQuantity =ZENLEREX.Win.Common.CommonFunction.NumberDeci(DQuantity/DConvertRate);
                        if(DAssiQuantity!=0)
                            InputGrid[e.Row,"AssiQuantity"] =DAssiQuantity;
                        else
                            InputGrid[e.Row,"AssiQuantity"]= null;
                    }

                }
                else if(e.ColumnName =="MaterialCode")
                {
                    if( InputGrid.Colmns[e.ColumnName].ValidityValue["{" + e.Row + "}"] == string.Empty )
                    {
                        if( InputGrid[e.Row,"Quantity"] != null )
                            DQuantity = decimal.Parse(InputGrid[e.Row,"Quantity"].ToString());
                        if(DConvertRate ==0)
                            InputGrid[e.Row,"AssiQuantity"]= null;
                        else
                        {
                            DAssiQuantity =DQuantity/DConvertRate;
                            if(DAssiQuantity!=0)
                                InputGrid[e.Row,"AssiQuantity"] = ZENLEREX.Win.Common.CommonFunction.NumberDeci(DAssiQuantity);
                            else
                                InputGrid[e.Row,"AssiQuantity"]= null;
                        }
                    }
					
                }
            }

        }
        #endregion		

        #region 表单列事件
        private void Cg_PlanBill_InputGridAfterRowColChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            ZENLEREX.Win.UserControl.GridInput InputGrid =(ZENLEREX.Win.UserControl.GridInput)sender; //单据事件源
			
            if(InputGrid.Row<=0 || InputGrid.Col<=0)
                return;
            string sColumnName;
            sColumnName =InputGrid.Cols[InputGrid.Col].Name.Trim();

            if( sColumnName.Equals("AssiQuantity")) //辅助数量
            {
                if(InputGrid[InputGrid.Row,"AssiUnitname"]!=null &&InputGrid[InputGrid.Row,"AssiUnitname"].ToString().Trim()!="" ) //辅助单位不为空
                    InputGrid.Cols[sColumnName].AllowEditing=true;
                else
                    InputGrid.Cols[sColumnName].AllowEditing=false;
            }
        }
        #endregion

        #region 权限控制        
        /// <summary>
        /// 权限控制
        /// </summary>
        /// <param name="sender">实例本身</param>
        /// <param name="KeyString">控制参数</param>
        /// <returns>控制结果</returns>
        private bool SecurityOperation(object sender, string KeyString)
        {
            if(KeyString.Trim()=="")
                return true;
            string sSecurityNewOperationType= "Cg_PlanInput_Edit" ;
            string sSecurityCheckOperationType = "Cg_PlanInput_Check" ;
            string sSecurityRewriteOperationType = "Cg_PlanSumEdit_Edit" ; 

            switch(KeyString)
            {
                case "AddButton":
                    return ZENLEREX.Win.Common.CommonFunction.Security(sSecurityNewOperationType);
                case "UpdateButton":
                    return ZENLEREX.Win.Common.CommonFunction.Security(sSecurityNewOperationType);
                case "DelButton":
                    return ZENLEREX.Win.Common.CommonFunction.Security(sSecurityNewOperationType);
                case "CheckButton":
                    return ZENLEREX.Win.Common.CommonFunction.Security(sSecurityCheckOperationType);
                case "AbandonCheckButton":
                    return ZENLEREX.Win.Common.CommonFunction.Security(sSecurityCheckOperationType);
                case "PlanSumButton":
                    return ZENLEREX.Win.Common.CommonFunction.Security(sSecurityRewriteOperationType);
                default:
                    return true ;
            }
        }

        #endregion

        private void PlanSumEdit()
        {
            
            string sPlanSumMainID="";
            ZENLEREX.Win.UserControl.GridInput grid = (ZENLEREX.Win.UserControl.GridInput)FindControl ( GridInputName );
            if(grid[grid.Row,"PlanSumMainID"]!=null)
                sPlanSumMainID =grid[grid.Row,"PlanSumMainID"].ToString();
            else
                sPlanSumMainID ="0";
            if(sPlanSumMainID.EndsWith("0"))
                sPlanSumMainID = Math.Ceiling(double.Parse(sPlanSumMainID)/10).ToString();

           
            Cg_PlanSumEdit FrmCg_PlanSumEdit_Input = new Cg_PlanSumEdit();
            FrmCg_PlanSumEdit_Input.sPlanSumMainID = sPlanSumMainID;
            FrmCg_PlanSumEdit_Input.ShowDialog();
        }

        private void CgNowQuan()
        {
            ZENLEREX.Win.UserControl.GridInput grid = (ZENLEREX.Win.UserControl.GridInput)FindControl ( GridInputName );

            string sMatCode="";
            String sIsMaterial = "1";
            if(grid[grid.Row,"MaterialCode"]==null)
                sMatCode ="";
            else
                sMatCode =grid[grid.Row,"MaterialCode"].ToString().Trim();
            
            System.Data.DataTable dt=new System.Data.DataTable("QueryCondition");
            dt.Columns.Add("Name");
            dt.Columns.Add("Value");
            dt.Columns.Add("FieldName");
            dt.Columns.Add("DataType"); //0字符,　1数字, 2日期　
            dt.Columns.Add("QueryConnectionType"); //0等于,　1大于等于, 2小于等于 , 3相似于

            DataRow dr = dt.NewRow();
            dr["Name"] = "MaterialCode";
            dr["Value"] = sMatCode;
            dr["FieldName"] = "MaterialCode";
            dr["DataType"] = "0";
            dr["QueryConnectionType"] = "3";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["Name"] = "IsMaterial";
            dr["Value"] = sIsMaterial;
            dr["FieldName"] = "IsMaterial";
            dr["DataType"] = "0";
            dr["QueryConnectionType"] = "3";
            dt.Rows.Add(dr);

            System.Data.DataSet queryDataset=new System.Data.DataSet();
            queryDataset.Tables.Add(dt);

            Cg_NowQuantityList FrmCg_NowQuantityList_Input = new Cg_NowQuantityList();
            FrmCg_NowQuantityList_Input.QueryCondition = queryDataset;
            FrmCg_NowQuantityList_Input.Show();
        }
        /// <summary>
        /// 获取计划明细号
        /// </summary>
        private void DetailCode()
        {
            System.Data.DataSet MyDataSet = null;
            System.Data.DataSet RetDataSet = null;
 
            System.Data.DataTable dt=new System.Data.DataTable("QueryCondition");
            dt.Columns.Add("Name");
            dt.Columns.Add("Value");


            System.Data.DataTable MyDataTable = GetBillData.Tables["BillSubDataTable"];

             
            System.Data.DataRow dr = dt.NewRow();
            dr["Name"] = "PlanMainID";
            dr["Value"] = MyDataTable.Rows[0]["PlanMainID"].ToString();
            dt.Rows.Add(dr);

            MyDataSet = (new ZENLEREX.Win.Common.AccessDataSet()).CreatInDataSet("Cg_Plan_FindDetailCode");
            MyDataSet.Tables.Add(dt);
            
            if(ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(MyDataSet,ref RetDataSet))
            {
                ZENLEREX.Win.UserControl.GridInput grid = (ZENLEREX.Win.UserControl.GridInput)FindControl ( "Grid" );

                System.Data.DataTable dt1 = RetDataSet.Tables["ReturnTable"];
                if ( dt1.Rows.Count > 0 )
                {
                    for(int i1=0;i1<dt1.Rows.Count;i1++)
                    {
                        for( int i=grid.Rows.Fixed;i<grid.AvailabilityDataRows+grid.Rows.Fixed;i++)
                            if( dt1.Rows[i1]["PlanMainID"].ToString().Trim() ==grid[i,"PlanMainID"].ToString().Trim() && dt1.Rows[i1]["PlanSubID"].ToString().Trim()== grid[i,"PlanSubID"].ToString().Trim())
                                grid[i,"DetailCode"] = dt1.Rows[i1]["DetailCode"];
                    }
                }

            }
            else
            {
                ZENLEREX.Win.Common.MessageWindow.Show(RetDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
            }
            if(RetDataSet!=null)
                RetDataSet.Dispose();
            if(dt!=null)
                dt.Dispose();
 
            
        }
    }
}
