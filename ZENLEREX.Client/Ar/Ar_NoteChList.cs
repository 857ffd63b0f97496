/*
 * List of note close bills that runs a condition query into gridQuery1 and opens the matching bill
 * form for the selected row. Query, from the button or Ctrl+F, shows the Ar_NoteChQc dialog; a
 * confirmed condition is stored, written into the title bar, and the base query runs. Refresh
 * reruns the stored condition without the dialog. Browse, from the button or a double click,
 * checks the current row, builds the row's browse condition and picks one of four bill forms from
 * NoteCloseTypeCode.
 */
using System;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.Ar
{
    /// <summary>
    /// 票据列表类
    /// </summary>
    public partial class Ar_NoteChList : ZENLEREX.Win.Frm.FrmList
    {
        public Ar_NoteChList()
        {
            InitializeComponent();
        }

        // 浏览行操作
        private void BrowseRowOperation( int OperationState, bool Copy )
        {
            // 表格为空行录入操作
            if( gridQuery1.Rows.Count == gridQuery1.Rows.Fixed || gridQuery1.Row == gridQuery1.Rows.Fixed - 1 ) return;

            //检查当前行ID列数据有效性
            if( gridQuery1[gridQuery1.Row, BrowseQueryConditionColmnsCode] == null || gridQuery1[gridQuery1.Row, BrowseQueryConditionColmnsCode].ToString().Trim() == "" ) return;

            //生成浏览查询条件
            UpdateBrowseRowQueryCondition();

            // UpdateBrowseRowQueryCondition has already run at this point, so a row with no type
            // code still updates the browse condition but opens nothing.
            if( gridQuery1[gridQuery1.Row, "NoteCloseTypeCode"] == null ) return;
            // After trimming, "01" to "04" open the encash, transfer-out, discount and endorse
            // forms, and any other code opens nothing; for example, " 02 " trims to "02" and opens
            // Ar_NoteBillTurnOut.
            switch( gridQuery1[gridQuery1.Row, "NoteCloseTypeCode"].ToString().Trim() )
            {
                case "01":
                    EncashBrowse();
                    break;
                case "02":
                    TurnOutBrowse();
                    break;
                case "03":
                    DiscountBrowse();
                    break;
                case "04":
                    EndorseBrowse();
                    break;
            }
        }

        //查询按钮操作
        private void QueryButtonOperation( bool bShowDialog )
        {
            //bShowDialog表示是否显示查询条件输入窗口
            //true为显示查询条件窗口
            //false不显示

            if( bShowDialog )
            {
                Ar_NoteChQc Qc = new Ar_NoteChQc();
                Qc.ShowDialog();
                //用户中途取消时QueryCondition为Null 
                if( Qc.QueryCondition != null )
                {
                    // Only a confirmed dialog replaces the stored condition, writes its title text
                    // into the TitleBar QueryCondition field and queries again, so cancelling
                    // keeps the old condition and grid.
                    this.QueryCondition = Qc.QueryCondition;

                    ZENLEREX.Win.Frm.CommonProcess commonProcess = new ZENLEREX.Win.Frm.CommonProcess();
                    commonProcess.BrowseRowData( this.TitleBar, "QueryCondition", Qc.TitleCondition );

                    base.QueryOperation();
                }
            }
            else
                if( QueryCondition != null )
                base.QueryOperation();
        }

        //表头grid双击事件
        private void gridQuery1_DoubleClick( object sender, System.EventArgs e )
        {
            // A double click takes the same path as the Browse button.
            BrowseRowOperation( (int)PublicStaticConstant.OperationState.BROWSE, false );
        }

        // 基本表格工具栏按钮事件
        private void BaseSettoolBar_ButtonClick( object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e )
        {
            // Buttons without a Tag, such as the separators, are ignored.
            if( e.Button.Tag == null ) return;
            switch( e.Button.Tag.ToString() )
            {
                case "BrowseButton":				//浏览单据
                    BrowseRowOperation( (int)PublicStaticConstant.OperationState.BROWSE, false ); break;
                case "RefreshButton":				//刷新清单
                    // Refresh reruns the last stored condition, and before the first query, when
                    // QueryCondition is still null, it does nothing.
                    QueryButtonOperation( false ); break;
                case "SysHelpButton":				//系统帮助信息
                    SendKeys.Send( "{F1}" ); break;
                case "ExitButton":					//退出系统
                    this.Close(); break;
                case "QueryButton":					//查询条件输入
                    QueryButtonOperation( true ); break;
            }
        }

        private void Ar_NoteChList_KeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
        {
            switch( e.KeyCode )
            {
                case Keys.F:
                    // Ctrl+F depends on the Browse button being enabled, not the Query button.
                    if( ( ModifierKeys & System.Windows.Forms.Keys.Control ) == Keys.Control && BrowseButton.Enabled == true ) { QueryButtonOperation( true ); return; }
                    break;
            }
        }

        //收款
        private void EncashBrowse()
        {
            // Each browse helper gives the new form the selected row's condition and the whole
            // list result table, sets BROWSE state and shows it modelessly, so several forms can
            // be open at once.
            Ar_NoteBillEncash frm = new Ar_NoteBillEncash();
            frm.QueryCondition = BrowseRowQueryCondition;
            frm.OperationState = (int)PublicStaticConstant.OperationState.BROWSE;
            frm.QueryData = QueryReturnTable;
            frm.Show();
        }

        //转出
        private void TurnOutBrowse()
        {
            // QueryState, ChangeFlag and NoteID are not set here and keep their defaults, so with
            // QueryState 0 the transfer-out form disables Save in BROWSE.
            Ar_NoteBillTurnOut frm = new Ar_NoteBillTurnOut();
            frm.QueryCondition = BrowseRowQueryCondition;
            frm.OperationState = (int)PublicStaticConstant.OperationState.BROWSE;
            frm.QueryData = QueryReturnTable;
            frm.Show();
        }

        //贴现
        private void DiscountBrowse()
        {
            Ar_NoteBillDiscount frm = new Ar_NoteBillDiscount();
            frm.QueryCondition = BrowseRowQueryCondition;
            frm.OperationState = (int)PublicStaticConstant.OperationState.BROWSE;
            frm.QueryData = QueryReturnTable;
            frm.Show();
        }

        //背书
        private void EndorseBrowse()
        {
            Ar_NoteBillEndorse frm = new Ar_NoteBillEndorse();
            frm.QueryCondition = BrowseRowQueryCondition;
            frm.OperationState = (int)PublicStaticConstant.OperationState.BROWSE;
            frm.QueryData = QueryReturnTable;
            frm.Show();
        }
    }
}
