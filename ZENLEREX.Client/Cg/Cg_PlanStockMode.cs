/*
 * Edit dialog that saves one record through the update object code "Cg_PlanStockMode_Update" and
 * reads it back through "Cg_PlanStockMode_QueryOne", both fixed in the designer. A save validates
 * the inputs and packs them, together with a copy of the caller-supplied TransDataQuery table,
 * into one web service request. On success it refreshes the attached list when QueryData is set,
 * reports success and closes. Each failed server call shows the first message from the returned
 * Exception table. The Save button is disabled whenever the operation state becomes 2.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Cg
{
    /// <summary>
    /// Cg_PlanStockMode 的摘要说明。
    /// </summary>
    public class Cg_PlanStockMode : FrmCommonlyInput
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Table supplied by the caller and sent with every save; it must be set before saving,
        /// because SaveOperation calls Copy on it.
        /// </summary>
        private System.Data.DataTable _TransDataQuery = null;

        public Cg_PlanStockMode()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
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
            // Cg_PlanStockMode
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(410, 271);
            this.InputControlsStylesCode = "Cg_PlanStockMode";
            this.Name = "Cg_PlanStockMode";
            this.ServerQueryOperationObjectCode = "Cg_PlanStockMode_QueryOne";
            this.ServerUpdateOperationObjectCode = "Cg_PlanStockMode_Update";
            this.Text = "FrmCommonlyInput---新增";
            this.OperationStateChange += new System.EventHandler(this.Cg_PlanStockMode_OperationStateChange);

        }
        #endregion

        public System.Data.DataTable TransDataQuery
        {
            get { return _TransDataQuery; }
            set { _TransDataQuery = value; }
        }

    
        //保存
        private bool SaveOperation()
        {
            bool Result = false;
            DataSet InDataSet = null;
            DataSet OutDataSet = null;

            // When the base form's input validation fails, the save stops before any server call
            // is made.
            if (!CommonlyInputDataValidity())
                return false;
            InDataSet = new AccessDataSet().CreatInDataSet(ServerUpdateOperationObjectCode);
            CommonlyInputGetData(InDataSet);
            // A DataTable can belong to only one DataSet, so a copy is added; this also leaves the
            // caller's table untouched.
            InDataSet.Tables.Add(TransDataQuery.Copy());
            if (StaticVariable.sZENLEREXWebService.Execute(InDataSet, ref OutDataSet))
            {
                // When QueryData is set, the query condition is updated, the record is queried
                // again, and that result's main table is passed to UpdateQueryData; a failed
                // re-query still leaves the save counted as done.
                if (QueryData != null)
                {
                    UpdateQueryCondition();
                    DataSet dst;
                    //如果返回的行集不为空则行集添加到列表
                    if (QueryOperation(ServerQueryOperationObjectCode, out dst))
                        UpdateQueryData(dst.Tables[MainTableName]);

                }
                Result = true;
                MessageWindow.Show("保存完毕！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
            }
            else
                MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return Result;
        }
        
        //修改操时前检查被修改行记录是否已经删除
        private bool BrowseOperation()
        {
            // Re-queries the record and returns true only if the main table still has a row; an
            // empty result shows a deleted-record message, and a failed query returns false after
            // QueryOperation has already shown its error.
            DataSet dsSet;
            if (QueryOperation(ServerQueryOperationObjectCode, out dsSet))
                if (dsSet.Tables[MainTableName].Rows.Count == 0)
                {
                    MessageWindow.Show("当前记录已被删除！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                else return true;
            else
                return false;
        }
        //查询数据
        private bool QueryOperation(string ObjectCode, out DataSet OutDataSet)
        {
            // The request carries only what CreatInDataSet builds for the object code, with no
            // condition table added here; it is disposed on both paths, and the reply is whatever
            // Execute places in OutDataSet.
            DataSet InDataSet = new AccessDataSet().CreatInDataSet(ObjectCode);
            OutDataSet = null;

            if (StaticVariable.sZENLEREXWebService.Execute(InDataSet, ref OutDataSet))
            {
                InDataSet.Dispose();
                return true;
            }
            else
            {
                InDataSet.Dispose();
                MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        #region 事件
        private void SaveButton_Click(object sender, System.EventArgs e)
        {
            if (SaveOperation())
            {
                if (OperationState == 0)
                    OperationState = 0;
                else
                    this.Close();
            }
        }
        private void CancelOperationButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        private void Cg_PlanStockMode_OperationStateChange(object sender, System.EventArgs e)
        {
            if (OperationState == 2)
                SaveButton.Enabled = false;
        }
        #endregion
    }
}
