namespace ZENLEREX.Client.Ar
{
    partial class Ar_NoteBillRefer
    {
        private System.ComponentModel.Container components = null;

        protected override void Dispose( bool disposing )
        {
            if( disposing ) if( components != null ) components.Dispose();
            base.Dispose( disposing );
        }

        #region 
        private void InitializeComponent()
        {
            this.AllSelectButton.Name = "AllSelectButton";
            this.AllClearButton.Name = "AllClearButton";
            this.OkButton.Name = "OkButton";
            this.OkButton.Click += new System.EventHandler( this.OkButton_Click );
            this.CancelOperationButton.Name = "CancelOperationButton";
            this.QueryButton.Name = "QueryButton";
            // 
            // FrmSelectBox
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size( 6, 14 );
            this.ClientSize = new System.Drawing.Size( 592, 325 );
            this.InputTextStylesCode = "Ar_PayApplyBillRefer";
            this.Name = "Ar_PayApplyBillRefer";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Ar_NoteCh_BillReferQuery";
        }
        #endregion

        // 确认操作
        private void OkButton_Click( object sender, System.EventArgs e )
        {
            //判断输入数据的有效性
            if( !( (ZENLEREX.Win.UserControl.GridInput)FindControl( GridName ) ).DataValidity() ) return;

            System.Data.DataTable FilterDataGridTextBox = ( (ZENLEREX.Win.UserControl.GridInput)FindControl( GridName ) ).GridDataSource;
            if( FilterDataGridTextBox.Rows.Count == 0 )
                ZENLEREX.Win.Common.MessageWindow.Show( "请选定一条付款申请单分录！", ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error );
            else
            {
                SelectData = new System.Data.DataSet();
                SelectData.Tables.Add( FilterDataGridTextBox );
                this.Close();
            }
        }
    }
}
