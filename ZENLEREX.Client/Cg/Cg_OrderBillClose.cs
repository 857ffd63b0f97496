/*
 * Lets a user close or reopen a purchase order, depending on ServerInsertOperationObjectCode. The
 * caller fills the public string fields and sets that code after construction, because
 * InitializeComponent sets it to empty. Load copies the fields into the input controls and sets
 * the title and whether CloseReason can be edited. Save sends the order condition plus closer,
 * date and reason to the web service. The result is left in _ResultDiaglog: "1" after a successful
 * save, "2" after cancel, and empty if the form is closed any other way.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using ZENLEREX.Win.Frm;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;



namespace ZENLEREX.Client.Cg
{
	/// <summary>
	/// Cg_OrderBillClose 的摘要说明。
	/// </summary>
	public class Cg_OrderBillClose : ZENLEREX.Win.Frm.FrmCommonlyInput
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		public string _ResultDiaglog="";
        /// <summary>
        /// These values are only copied into the controls in the Load handler, so they must be set
        /// before the form is shown.
        /// </summary>
        public string sOrderCode = string.Empty;
        public string sBillDate = string.Empty;
        public string sSupplierCode = string.Empty;
        public string sSupplierName = string.Empty;
        public string sPersonCode = string.Empty;
        public string sPersonName = string.Empty;
        public string sDeptCode = string.Empty;
        public string sDeptName = string.Empty;
        public string sCloseReason = string.Empty;
        public Cg_OrderBillClose()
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
			// 
			// CancelOperationButton
			// 
			this.CancelOperationButton.Location = new System.Drawing.Point(303, 14);
			this.CancelOperationButton.Name = "CancelOperationButton";
            this.CancelOperationButton.Click += new System.EventHandler(this.CancelOperationButton_Click);
			// 
			// SaveButton
			// 
			this.SaveButton.Location = new System.Drawing.Point(221, 14);
			this.SaveButton.Name = "SaveButton";
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // Cg_OrderBillClose
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(410, 271);
			this.InputControlsStylesCode = "Cg_OrderBillClose";
			this.Name = "Cg_OrderBillClose";
			this.QueryConditionObjectCode = "OrderCode";
			this.QueryConditionComObjectCode = "";
			this.ServerInsertOperationObjectCode = "";
			this.ServerQueryOperationObjectCode = "Cg_OrderBillClose_QueryOne";
			this.ServerUpdateOperationObjectCode = "Cg_OrderBillClose_Update";
			this.OperationStateChange += new System.EventHandler(this.Cg_OrderBillClose_OperationStateChange);
			this.Load += new System.EventHandler(this.Cg_OrderBillClose_Load);

		}
		#endregion

        /// <summary>
        /// Returns true only when validation passes and the web service call succeeds; the request
        /// DataSet is built only when OperationState is 0.
        /// </summary>
        private bool SaveOperation()      //保存基本信息的业务处理
        {
            if (!this.CommonlyInputDataValidity()) return false;

            bool bSucceed = false;

            DataSet InDataSet = null;


            if (OperationState == 0)         //业务差别     
            {
                InDataSet = new AccessDataSet().CreatInDataSet(ServerInsertOperationObjectCode);

                // A copy is used so the added rows do not change the form's own QueryCondition
                // table. The copy keeps the table name the server request expects.
                DataTable dt = QueryCondition.Copy();

                DataRow myrow;

                // Adds name/value rows, for example Name "Closer" with Value set to the current
                // user code, followed by CloseDate and the trimmed CloseReason text.
                myrow = dt.NewRow();
                myrow["Name"] = "Closer";
                myrow["Value"] = StaticVariable.OperationUserCode;
                dt.Rows.Add(myrow);
                myrow = dt.NewRow();
                myrow["Name"] = "CloseDate";
                myrow["Value"] = StaticVariable.NewDateTime.ToString();
                dt.Rows.Add(myrow);
                myrow = dt.NewRow();
                myrow["Name"] = "CloseReason";

                myrow["Value"] = ((MyInputText)FindControl("CloseReason")).TextBoxText.Trim();
                dt.Rows.Add(myrow);
                InDataSet.Tables.Add(dt);

            }
            
                // Kept in the public field whatever the state, so the caller can read the entered
                // reason after the form closes.
                sCloseReason = ((MyInputText)FindControl("CloseReason")).TextBoxText.Trim();
            //调用Web服务的接口
            DataSet OutDataSet = null;

            if (StaticVariable.sZENLEREXWebService.Execute(InDataSet, out OutDataSet))
            {
                //OutDataset是接受Server端发来的数据返回集，主要是查询
                //判断Server端的数据处理是否成功 
                    bSucceed = true;
                // The message depends on the operation code. Any code other than these two still
                // counts as success, but no message is shown.
                if (ServerInsertOperationObjectCode == "Cg_Order_Close")
                    {
                        MessageWindow.Show("成功关闭！",
                            StaticVariable.MessageBoxTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                if (ServerInsertOperationObjectCode == "Cg_Order_Open")
                {
                    MessageWindow.Show("成功打开！",
                        StaticVariable.MessageBoxTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                _ResultDiaglog = "1";
            }
            else
            {
                // On failure, the text shown comes from the first row of the Exception table
                // returned by the server.
                MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
                    StaticVariable.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            return bSucceed;
        }

        /// <summary>
        /// Queries one record by the form's condition. An empty main table is reported as a deleted
        /// record and returns false, so the fields are not filled.
        /// </summary>
        private bool BrowseOperation()      //浏览基本信息的业务处理
        {
            DataSet OutDataSet = null;
            //根据查询条件，查询相关信息

            if (this.QueryOperation(ServerQueryOperationObjectCode, out OutDataSet))
            {
                if (OutDataSet.Tables[MainTableName].Rows.Count == 0)
                {
                    MessageWindow.Show("当前记录已被删除！",
                        StaticVariable.MessageBoxTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Stop);

                    return false;
                }
                this.CommonlyInputBrowseData(OutDataSet);

                return true;
            }
            return false;



        }

        /// <summary>
        /// Sends the shared QueryCondition table with the given object code. Returns false after
        /// showing the server's exception message.
        /// </summary>
        private bool QueryOperation(string ObjectCode, out DataSet OutDataSet)
        {
            //产生数据的InData 
            DataSet InDataSet = new AccessDataSet().CreatInDataSet(ObjectCode);
            //加入查询条件
            InDataSet.Tables.Add(QueryCondition);
            //调用数据的Server端接口
            if (StaticVariable.sZENLEREXWebService.Execute(InDataSet, out OutDataSet))
            {
                // A DataTable can belong to only one DataSet at a time. Detaching it here lets
                // QueryCondition be added to a request again without an exception.
                InDataSet.Tables.Remove("QueryCondition");
                InDataSet.Dispose();
                return true;
            }

            else
            {
                InDataSet.Tables.Remove("QueryCondition");
                InDataSet.Dispose();
                MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),
                    StaticVariable.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

		/// <summary>
		/// The two operation codes decide the title and whether the reason can be typed. Opening an
		/// order shows the stored reason read-only.
		/// </summary>
		private void Cg_OrderBillClose_Load(object sender, System.EventArgs e)
		{
            if (ServerInsertOperationObjectCode == "Cg_Order_Close")
            {
                ((MyInputText)FindControl("CloseReason")).ReadOnly = false;
                
                    this.Text = "采购订单关闭";
                
            }
            if (ServerInsertOperationObjectCode == "Cg_Order_Open")
            {
                ((MyInputText)FindControl("CloseReason")).ReadOnly = true;

                this.Text = "采购订单打开";

            }

            // Treats both null and the literal text "null" as no department, so the control shows
            // an empty box.
            if(sDeptCode == null || sDeptCode == "null")
                sDeptCode = "";
            ((MyInputText)FindControl("OrderCode")).TextBoxText = sOrderCode;
            ((MyInputText)FindControl("BillDate")).TextBoxText = sBillDate;
            ((MyInputText)FindControl("SupplierCode")).TextBoxText = sSupplierCode;
            ((MyInputText)FindControl("SupplierName")).TextBoxText = sSupplierName;
            ((MyInputText)FindControl("PersonCode")).TextBoxText = sPersonCode;
            ((MyInputText)FindControl("PersonName")).TextBoxText = sPersonName;
            ((MyInputText)FindControl("DeptCode")).TextBoxText = sDeptCode;
            ((MyInputText)FindControl("DeptName")).TextBoxText = sDeptName;
            ((MyInputText)FindControl("CloseReason")).TextBoxText = sCloseReason;
            //在编辑状态浏览基本信息
            if ((OperationState == 1) || (OperationState == 2) || Copy)
            {
                // In edit, browse or copy states, server data is loaded after the fields are
                // filled. A failed load sets IsAllowOperation to false.
                if (!this.BrowseOperation())
                    IsAllowOperation = false;
            }
		}

        /// <summary>
        /// The form closes only after a successful save. A failed save leaves it open so the user
        /// can retry or cancel.
        /// </summary>
        private void SaveButton_Click(object sender, System.EventArgs e)
        {
            //如果当前状态为增加状态

            if (this.SaveOperation())
                if (OperationState == 0)
                {
                    this.OperationState = 0;
                    this.Close();
                }
                else
                    this.Close();
        }

        private void CancelOperationButton_Click(object sender, System.EventArgs e)
        {
            // Tells the caller the dialog was cancelled, as distinct from "1" for a successful
            // save.
            _ResultDiaglog = "2";

            this.Close();
        }

        private void Cg_OrderBillClose_OperationStateChange(object sender, System.EventArgs e)
        {
            // State 2 is treated as browse-only, so saving is disabled whenever the form enters
            // it.
            if (OperationState == 2)
                SaveButton.Enabled = false;

        }

	}
}
