/*
 * Shows a browse list of export records. Toolbar clicks are routed by each button's Tag string.
 * Query and refresh both go through QueryButtonOperation, which can first collect a condition from
 * the Ft_ExportBrowseQc dialog, then runs the inherited query, then reorders grid columns from a
 * returned display-field table. On load, a form flagged with ShowFormQuery reruns its existing
 * condition; otherwise the dialog opens first.
 */
namespace ZENLEREX.Client.Ft
{
	public class Ft_ExportBrowseList : ZENLEREX.Win.Frm.FrmList
	{
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton RefreshButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton QueryButton;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        System.Data.DataSet dsQueryConditionForm = new System.Data.DataSet();

		public Ft_ExportBrowseList()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
            base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ft_ExportBrowseList));
            this.RefreshButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.QueryButton = new System.Windows.Forms.ToolBarButton();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
            // 
            // gridQuery1
            // 
            this.gridQuery1.Location = new System.Drawing.Point(0, 90);
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.Rows.Count = 2;
            this.gridQuery1.Size = new System.Drawing.Size(592, 233);
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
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
            this.TitleBar.Size = new System.Drawing.Size(592, 48);
            // 
            // RefreshButton
            // 
            this.RefreshButton.ImageIndex = 8;
            this.RefreshButton.Tag = "RefreshButton";
            this.RefreshButton.Text = "刷新";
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
            this.QueryButton.ToolTipText = "录入查询条件";
            // 
            // Ft_ExportBrowseList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(592, 323);
            this.InputControlsStylesCode = "Ft_ExportBrowseList";
            this.Name = "Ft_ExportBrowseList";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Ft_ExportBrowseQc";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Ft_ExportBrowse_Load);
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

        }
		#endregion

        /// <summary>
        /// When bShowDialog is true the condition dialog opens first. If it closes without
        /// producing a condition, the method returns and the earlier condition and grid stay
        /// unchanged. When false, the stored QueryCondition is reused, so refresh does nothing
        /// until some condition exists.
        /// </summary>
        private void QueryButtonOperation(bool bShowDialog)
        {
            if (bShowDialog)
            {
                // 进行查询
                Ft_ExportBrowseQc Ob = new Ft_ExportBrowseQc();
                Ob.ShowDialog();
                if (Ob.QueryCondition != null)
                {
                    this.QueryCondition = Ob.QueryCondition;
                    // 抬头条件不能有错
                    ZENLEREX.Win.Frm.CommonProcess CP = new ZENLEREX.Win.Frm.CommonProcess();
                    // Passes the dialog's TitleCondition to the title bar under the name
                    // "QueryCondition", so the header reflects the condition just chosen.
                    CP.BrowseRowData(this.TitleBar, "QueryCondition", Ob.TitleCondition);
                }
                else
                    return;
            }
            if (this.QueryCondition != null)
            {
                // Columns are rearranged only after QueryOperation, so the layout follows the
                // latest query.
                this.QueryOperation();
                this.TransactGridColumns();

            }

        }

        private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Buttons without a Tag, such as the separator, are ignored. Matching is on the Tag
            // text, so a changed Tag makes its button do nothing.
            if (e.Button.Tag == null)
                return;
           
            switch (e.Button.Tag.ToString())
            {
                case "QueryButton":
                    QueryButtonOperation(true);
                    break;
                case "RefreshButton":
                    QueryButtonOperation(false);
                    break;
                case "SysHelpButton":
                    // Help is reached by sending an F1 keystroke rather than by opening help
                    // directly.
                    System.Windows.Forms.SendKeys.Send("{F1}");
                    break;
                case "ExitButton":
                    this.Close();
                    break;
            }
        }

        private void Ft_ExportBrowse_Load(object sender, System.EventArgs e)
        {
            // ShowFormQuery is either true or false, so exactly one of the two calls runs.
            if (this.ShowFormQuery)
            {
                this.QueryButtonOperation(false); // 做过查询操作了
            }
            if (!this.ShowFormQuery)
            {
                this.QueryButtonOperation(true);   // 也没有做过查询操作
            }
        }

        private void TransactGridColumns()
        {
            // 看看有没有显示栏位的第三张表，如果有则处理
            System.Data.DataSet ds = this.QueryReturnAllInfo.Copy();
            // Only the column names of the optional "DisplayFieldNames" table are used; its rows
            // are never read.
            System.Data.DataTable DisplayTable = ds.Tables["DisplayFieldNames"];
            if (DisplayTable != null)
            {
                int i;
                // Starts at 1, so column 0 is never hidden.
                for (i = 1; i < this.gridQuery1.Cols.Count; i++)
                    this.gridQuery1.Cols[i].Visible = false;

                int nFixed = this.gridQuery1.Cols.Fixed;

                for (i = 0; i < DisplayTable.Columns.Count; i++)
                {
                    this.gridQuery1.Cols[DisplayTable.Columns[i].ColumnName].Visible = true;

                    // Listed columns are placed right after the fixed columns in list order. For
                    // example, with nFixed 1 and names A then B, A moves to index 1 and B to index
                    // 2.
                    this.gridQuery1.Cols.Move(this.gridQuery1.Cols[DisplayTable.Columns[i].ColumnName].Index, nFixed + i);

                }

            }   // end of if 显示栏位表的处理
        }
   }
}
