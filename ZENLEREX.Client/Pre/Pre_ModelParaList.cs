/*
 * Lists records of the server query object "Pre_ModelPara_QueryAll" in gridQuery1 and routes the
 * list's actions to other forms. The grid is filled through the inherited QueryOperation, both on
 * load and on refresh. Toolbar clicks and the F5 and Ctrl+C keys first pass SecurityOperation,
 * which checks the "Pre_ModelPara" menu code for some buttons. They then open Pre_ModelParaEdit
 * with an OperationState: 0 for add or copy, 1 for update, 2 for browse. Alternatively they open
 * Pre_ModelParaDsc for the selected row's Paragraph. The edit form shares the inherited
 * BrowseRowQueryCondition and QueryReturnTable with this list.
 */
using System;
using System.Windows.Forms;
using System.Data;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Pre
{
    /// <summary>
    /// 列表界面
    /// </summary>
    public partial class Pre_ModelParaList     : FrmList 
    {
        public Pre_ModelParaList()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 浏览选中行记录
        /// </summary>
        private void BrowseRowOperation(int OperationState, bool Copy)
        {
            // Nothing opens when the grid holds only fixed header rows, or when the current row is
            // the last fixed row. For example, with Fixed = 1, Count = 1 means no data and Row = 0
            // is the header.
            if ((gridQuery1.Rows.Count == gridQuery1.Rows.Fixed) || (gridQuery1.Row == (gridQuery1.Rows.Fixed - 1)))
                return;   
            //更新浏览控制行
            UpdateBrowseRowQueryCondition();

            // The condition is passed only after UpdateBrowseRowQueryCondition has run above, so
            // that call must stay first. ShowDialog blocks until the edit form closes.
            Pre_ModelParaEdit Edit = new Pre_ModelParaEdit();
            Edit.Copy = Copy;
            Edit.QueryCondition = this.BrowseRowQueryCondition;
            Edit.OperationState = OperationState;
            Edit.QueryData = this.QueryReturnTable;
            Edit.ShowDialog();
        }

        //新增行
        private void AddRowOperation()
        {
            // Adding passes no QueryCondition and leaves Copy unset, so only the query table and
            // state 0 reach the form.
            Pre_ModelParaEdit Edit = new Pre_ModelParaEdit();
            Edit.QueryData = this.QueryReturnTable;
            Edit.OperationState = 0;
            Edit.ShowDialog();
        }
        /// <summary>
        /// 删除按钮的操作事件
        /// </summary>
        private void DeleteButtonOperation()
        {           
            DeleteOperation();
        }

        private void SelectButtonOperation(int OperationState,bool Copy)
        {
            // Permission is tested here before the grid checks, independently of the toolbar's
            // SecurityOperation.
            if (!CommonFunction.Security ("Pre_ModelPara")) return;

            if ((gridQuery1.Rows.Count == gridQuery1.Rows.Fixed) || (gridQuery1.Row == (gridQuery1.Rows.Fixed - 1)))
                return;   

            // Builds a one-row Name/Value table, for example Name "Paragraph" with the value of
            // the Paragraph column in row RowSel.
            DataTable ModelParaDscQuery = new DataTable("BillInfo");
            ModelParaDscQuery.Columns.Add("Name");
            ModelParaDscQuery.Columns.Add("Value");
            DataRow row =ModelParaDscQuery.NewRow();
            row["Name"] = "Paragraph";
            row["Value"] = gridQuery1.Rows[gridQuery1.RowSel]["Paragraph"];
            ModelParaDscQuery.Rows.Add(row);

            Pre_ModelParaDsc Edit = new Pre_ModelParaDsc();
            Edit.Copy = Copy;
            Edit.OperationState = OperationState;
            // The form gets a copy of the table, so disposing the local table at the end does not
            // touch what the form holds, even while a non-modal form is still open.
            Edit.ModelParaDscQuery = ModelParaDscQuery.Copy();
            Edit.GraphMode = gridQuery1.Rows[gridQuery1.RowSel]["GraphMode"].ToString ();
            // Under an MDI parent the form opens as a non-modal child and this method returns at
            // once; otherwise it blocks as a modal dialog.
            if (this.MdiParent != null)
            {
                Edit.MdiParent = this.MdiParent;
                Edit.Show();
            }
            else Edit.ShowDialog();

            if (ModelParaDscQuery != null) ModelParaDscQuery.Dispose();
        }

        /// <summary>
        /// 表格双击事件
        /// </summary>
        private void gridQuery1_DoubleClick(object sender, EventArgs e)
        {
            // Double-click browses with state 2, the same as BrowseButton.
            BrowseRowOperation(2, false);
        }

        #region 按键事件
        private void Pre_ModelParaList_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F5:
                    // F5 acts only while AddButton is enabled and uses the same permission check
                    // as the toolbar, keyed by the button's Tag.
                    if (AddButton.Enabled)
                    {
                        if (!SecurityOperation(sender, AddButton.Tag.ToString())) return;
                        AddRowOperation();
                    }
                    break;
                case Keys.C:
                    // ModifierKeys is read when the key arrives, so a plain C without Control does
                    // nothing.
                    if (((Keys.Control & ModifierKeys) == Keys.Control) && CopyButton.Enabled)
                    {
                        if (!SecurityOperation(sender, CopyButton.Tag.ToString())) return;
                        BrowseRowOperation(0,true);
                    }
                    break;
            }
        }

        private void toolBarBase_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Separator buttons have no Tag, so their clicks stop here before ToString is called
            // on null.
            if (e.Button.Tag == null)
            {
                return;
            }
            if (!SecurityOperation(sender, e.Button.Tag.ToString())) return;
            // Cases match the Tag strings assigned in InitializeComponent; a changed Tag silently
            // falls through.
            switch (e.Button.Tag.ToString())
            {
                case "BrowseButton":
                    BrowseRowOperation(2, false);
                    break;
                case "CopyButton":
                    BrowseRowOperation(0, true);
                    break;
                case "AddButton":
                    AddRowOperation();
                    break;
                case "UpdateButton":
                    BrowseRowOperation(1, false);
                    break;
                case "DelButton":
                    DeleteButtonOperation();
                    break;
                case "SelectButton":
                    SelectButtonOperation (2,false );
                    break;
                case "RefreshButton":
                    QueryOperation();
                    break;
                case "SysHelpButton":
                    // Help is raised by sending an F1 keystroke to the control that has focus.
                    System.Windows.Forms.SendKeys.Send("{F1}");
                    break;
                case "ExitButton":
                    Close();
                    break;
            }
        }

        private bool SecurityOperation(object sender, string KeyString)
        {
            if (KeyString == "") return true;//如果是图片按钮操作无权限设置，默认为全部支持
            string MenuCode = "Pre_ModelPara";
            // Copy, Add, Update and Select all check the same menu code; every other key,
            // including browse and delete, returns true unchecked.
            switch (KeyString)
            {
                case "CopyButton":
                    return CommonFunction.Security(MenuCode);
                case "AddButton":
                    return CommonFunction.Security(MenuCode);
                case "UpdateButton":
                    return CommonFunction.Security(MenuCode);
                case "SelectButton":
                    return CommonFunction.Security(MenuCode);
                default: return true;
            }

        }
        #endregion
        /// <summary>
        /// 加载操作
        /// </summary>
        private void Pre_ModelParaList_Load(object sender, EventArgs e)
        {
            // Loading runs the same inherited query as RefreshButton.
            QueryOperation();
        }

    }
}
