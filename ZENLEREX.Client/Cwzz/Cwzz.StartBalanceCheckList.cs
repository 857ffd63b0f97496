/*
 * Runs the opening-balance account check for a year, a period and the operating company, and shows
 * which of seven checks failed. QueryButtonOperation is the single entry point: it resets the
 * seven lblCheck/lbltitle label pairs to hidden and black and empties the grid. It then calls
 * CheckAccount, which calls the service, passes the result to HandleLabel and loads any failing
 * rows into gridQuery1. The check starts from the toolbar's check button, from Load when
 * ShowFormQuery is true, or from the first activation otherwise. IsRight becomes true only when
 * the service succeeds and returns no rows.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;
using System.Data;

namespace ZENLEREX.Client.Cwzz 
{
  /// <summary>
  /// Cwzz_StartBalanceCheckList 的摘要说明。
  /// </summary>
	public class Cwzz_StartBalanceCheckList : ZENLEREX.Win.Frm.FrmList
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null ;

        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        private System.Windows.Forms.ToolBarButton toolBarButton4;
        private System.Windows.Forms.ToolBarButton CheckButton;
        DataSet dsQueryConditionForm = new DataSet();

        #region 私有变量
        /// <summary>
        /// Reset to false at the start of each check; callers read it through IsRight after the
        /// form closes.
        /// </summary>
        private bool _IsRight = false;
        private string _KjYear = "";
        private string _Period = "";
        #endregion

        #region 属性
        /// <summary>
        /// 获得是否对帐正确
        /// </summary>
        [CategoryAttribute("新增"), Description("是否对帐正确")]
        public bool IsRight
        {
            get { return _IsRight; }
        }

        /// <summary>
        /// 设置会计年
        /// </summary>
        [CategoryAttribute("新增"), Description("会计年")]
        public string KjYear
        {
            set { _KjYear = value; }
        }

        /// <summary>
        /// 设置会计期间
        /// </summary>
        [CategoryAttribute("新增"), Description("会计期间")]
        public string Period
        {
            set { _Period = value; }
        }
        #endregion

        #region 方法

        #region 查询对帐结果
        private DataTable QueryCheckResult()
        {
            AccessDataSet add = new AccessDataSet();
            DataSet dsSend = add.CreatInDataSet("Cwzz_StartBalance_CheckAccount");
            //传进查询条件
            DataTable dtInBaseSetDataTable = new DataTable("QueryCondition");
            dtInBaseSetDataTable.Columns.Add("Name");
            dtInBaseSetDataTable.Columns.Add("Value");

            DataRow drBaseSetDataTable = dtInBaseSetDataTable.NewRow();
            drBaseSetDataTable["Name"] = "KjYear";
            drBaseSetDataTable["Value"] = _KjYear;
            dtInBaseSetDataTable.Rows.Add(drBaseSetDataTable);

            drBaseSetDataTable = dtInBaseSetDataTable.NewRow();
            drBaseSetDataTable["Name"] = "Period";
            drBaseSetDataTable["Value"] = _Period;
            dtInBaseSetDataTable.Rows.Add(drBaseSetDataTable);

            drBaseSetDataTable = dtInBaseSetDataTable.NewRow();
            drBaseSetDataTable["Name"] = "CompanyID";
            // Besides the caller-set year and period, the check is limited to the company in
            // StaticVariable.OperationCompanyID.
            drBaseSetDataTable["Value"] = StaticVariable.OperationCompanyID.ToString();
            dtInBaseSetDataTable.Rows.Add(drBaseSetDataTable);

            dsSend.Tables.Add(dtInBaseSetDataTable);

            DataSet dsReceive = new DataSet();
            if (StaticVariable.sZENLEREXWebService.Execute(dsSend, ref dsReceive))
            {
                // Returned as is, whether empty or not; CheckAccount treats an empty table as
                // every check passing.
                DataTable dtResult = dsReceive.Tables["BaseSetDataTable"];
                return dtResult;
            }
            else
            {
                MessageWindow.Show(dsReceive.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
                    StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Null after a failure leaves the labels as QueryButtonOperation reset them and
                // keeps IsRight false.
                return null;
            }
        }
        #endregion

        #region 对帐结果中标签处理
        private void HandleLabel(DataTable dtResult)

        {
            int i;
            int j=7;

            // On a failed query all labels stay as QueryButtonOperation left them: hidden and
            // black.
            if (dtResult == null)
                return;

            // No rows means every check passed, so all seven check marks show in blue.
            if (dtResult.Rows.Count <= 0)
            {
                for (i = 0; i < 7; i++)
                {
                    CommonFunction.FindControl(this, "lblCheck" + (i + 1).ToString()).Visible = true;
                    CommonFunction.FindControl(this, "lblCheck" + (i + 1).ToString()).ForeColor = Color.Blue;
                }
            }
            else
            {
                for (j = 0; j < 7; j++)
                {
                    // Each result row carries a Flag from 0 to 6 naming a failed check, which maps
                    // to label number Flag + 1. For example, any row with Flag=2 hides lblCheck3
                    // and turns lbltitle3 red. Select uses DataTable filter syntax, so Flag must
                    // be a column of the result.
                    if (dtResult.Select("Flag=" + j.ToString()).Length > 0)
                    {
                        CommonFunction.FindControl(this, "lblCheck" + (j + 1).ToString()).Visible = false;
                        CommonFunction.FindControl(this, "lbltitle" + (j + 1).ToString()).ForeColor = Color.Red;
                    }
                    else
                    {
                        CommonFunction.FindControl(this, "lblCheck" + (j + 1).ToString()).Visible = true;
                        CommonFunction.FindControl(this, "lblCheck" + (j + 1).ToString()).ForeColor = Color.Blue;
                    }
                }
            }
        }
        #endregion

        #region 对账
        private void CheckAccount()
        {
            #region 查询
            _IsRight = false;
            DataTable dtResult = QueryCheckResult();
            HandleLabel(dtResult);
            if (dtResult == null)
                return;

            if (dtResult.Rows.Count <= 0)
            {
                // Only a successful query with no failing rows counts as correct. A failed call or
                // any failing row leaves _IsRight false.
                _IsRight = true;
                return;
            }
            #endregion

            #region 福值
            // Only failing rows reach the grid; a clean result leaves it empty after the reset in
            // QueryButtonOperation.
            gridQuery1.DataInitialize(dtResult);
            #endregion
        }

        #endregion

        #region 查询按钮处理程序
        private void QueryButtonOperation()
        {
            for (int i = 0; i < 7; i++)
            {
                CommonFunction.FindControl(this, "lblCheck" + (i + 1).ToString()).Visible = false;
                CommonFunction.FindControl(this, "lbltitle" + (i + 1).ToString()).ForeColor = Color.Black;
            }

            // Cutting the row count to the fixed rows removes the previous data rows but keeps the
            // header, so an empty or failed result shows an empty grid.
            gridQuery1.Rows.Count = gridQuery1.Rows.Fixed;
            CheckAccount();
        }
        #endregion

        #endregion

        #region 处理按钮事件
        private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // The separator button has no Tag, so clicks on it are ignored here.
            if (e.Button.Tag == null) return;
            switch (e.Button.Tag.ToString())
            {
                case "CheckButton"://对帐
                    QueryButtonOperation();
                    break;
                case "SysHelpButton"://系统帮助
                    // Sends F1 to the focused window so the usual help-key handling runs.
                    SendKeys.Send("{F1}");
                    break;
                case "ExitButton"://退出
                    this.Close();
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region 事件处理程序
        private void Cwzz_StartBalanceCheckList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape://浏览行中Escape处理
                    this.Close();
                    break;
                default:
                    break;
            }        
        }

        private void Cwzz_StartBalanceCheckList_Activated(object sender, System.EventArgs e)
        {
            // When ShowFormQuery is true the Load handler has already run the check, so activation
            // must not repeat it.
            if (ShowFormQuery)//是否显示查询条件
            {
                return;
            }
            if (IsFirstLoad)
            {
                // Paints the form before the service call. IsFirstLoad is cleared before querying,
                // so an activation during the call, such as after an error message box, does not
                // start a second check.
                this.Refresh();
                IsFirstLoad = false;
                QueryButtonOperation();
            }         
        }

        private void Cwzz_StartBalanceCheckList_Load(object sender, System.EventArgs e)
        {
            this.Text = "帐目核对";
            if (ShowFormQuery)//是否显示查询条件
            {
                QueryButtonOperation();
            }
        }

        #endregion

        #region 窗体缺省生成代码
        public Cwzz_StartBalanceCheckList()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Cwzz_StartBalanceCheckList));
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.CheckButton = new System.Windows.Forms.ToolBarButton();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
            // 
            // gridQuery1
            // 
            this.gridQuery1.Location = new System.Drawing.Point(0, 90);
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.Rows.Count = 2;
            this.gridQuery1.Rows.DefaultSize = 18;
            this.gridQuery1.Size = new System.Drawing.Size(600, 233);
            this.gridQuery1.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.None;
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.CheckButton,
            this.toolBarButton4,
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(1168, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
            // 
            // imageListBase
            // 
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            // 
            // TitleBar
            // 
            this.TitleBar.Name = "TitleBar";
            this.TitleBar.Size = new System.Drawing.Size(600, 48);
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
            // CheckButton
            // 
            this.CheckButton.ImageIndex = 14;
            this.CheckButton.Tag = "CheckButton";
            this.CheckButton.Text = "对账";
            // 
            // Cwzz_StartBalanceCheckList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(600, 323);
            this.InputControlsStylesCode = "Cwzz_StartBalanceCheckList";
            this.Name = "Cwzz_StartBalanceCheckList";
            this.QueryReturnTableName = "ReturnTable";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cwzz_StartBalanceCheckList_KeyDown);
            this.Activated += new System.EventHandler(this.Cwzz_StartBalanceCheckList_Activated);
            this.Load += new System.EventHandler(this.Cwzz_StartBalanceCheckList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

        }

        #endregion

        #endregion

  }
}
