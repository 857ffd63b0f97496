/*
 * Lists outbound bill lines and lets the user match one to inbound stock or undo a match. The
 * toolbar handler gates each button through SecurityOperation and dispatches by the button's Tag.
 * Matching opens Chhs_SinglePrice as a modal dialog, passing the selected row's fields as
 * name/value pairs. Afterwards it sums the FactOutMoney of the rows the dialog returns and writes
 * that money and the derived unit price back onto the row. Undoing sends Chhs_SinglePrice_Abandon
 * with the row's IDs and blanks those two cells on success, while querying goes through the
 * Chhs_SinglePriceQc dialog and refresh reruns the stored QueryCondition.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using C1.Win.C1FlexGrid;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.Chhs
{
    public class Chhs_SinglePriceList : ZENLEREX.Win.Frm.FrmList
    {
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton RefreshButton;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        private System.Windows.Forms.ToolBarButton toolBarButton5;
        private System.Windows.Forms.ToolBarButton QueryButton;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        private System.Windows.Forms.ToolBarButton PriceButton;
        private System.Windows.Forms.ToolBarButton AbandonButton;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Chhs_SinglePriceList()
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

        #region
        /// <summary>
        /// Builds the toolbar in display order, with Tag strings that BaseSettoolBar_ButtonClick
        /// switches on, and names Chhs_SinglePrice_QueryOutBill as the server query that fills
        /// gridQuery1.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Chhs_SinglePriceList));
            this.PriceButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
            this.RefreshButton = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.QueryButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.AbandonButton = new System.Windows.Forms.ToolBarButton();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
            // 
            // gridQuery1
            // 
            this.gridQuery1.Location = new System.Drawing.Point(0, 90);
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.Rows.Count = 1;
            this.gridQuery1.Size = new System.Drawing.Size(536, 219);
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.QueryButton,
            this.RefreshButton,
            this.toolBarButton5,
            this.PriceButton,
            this.AbandonButton,
            this.toolBarButton1,
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(952, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
            // 
            // imageListBase
            // 
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            // 
            // TitleBar
            // 
            this.TitleBar.Name = "TitleBar";
            this.TitleBar.Size = new System.Drawing.Size(536, 48);
            // 
            // PriceButton
            // 
            this.PriceButton.ImageIndex = 12;
            this.PriceButton.Tag = "PriceButton";
            this.PriceButton.Text = "核销";
            this.PriceButton.ToolTipText = "选择对应入库";
            // 
            // toolBarButton5
            // 
            this.toolBarButton5.Pushed = true;
            this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // RefreshButton
            // 
            this.RefreshButton.ImageIndex = 8;
            this.RefreshButton.Tag = "RefreshButton";
            this.RefreshButton.Text = "刷新";
            this.RefreshButton.ToolTipText = "刷新当前表格内容";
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
            // toolBarButton1
            // 
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // AbandonButton
            // 
            this.AbandonButton.ImageIndex = 13;
            this.AbandonButton.Tag = "AbandonButton";
            this.AbandonButton.Text = "反销";
            this.AbandonButton.ToolTipText = "删除核销关系";
            // 
            // Chhs_SinglePriceList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BrowseQueryConditionColmnsCode = "InOutMainId";
            this.ClientSize = new System.Drawing.Size(536, 309);
            this.InputControlsStylesCode = "Chhs_SinglePriceList";
            this.Name = "Chhs_SinglePriceList";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Chhs_SinglePrice_QueryOutBill";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Chhs_SinglePriceList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

        }
        #endregion

        private void PriceButtonOperation()
        {
            // Returns when the current row is a fixed header row or there is no current row.
            if (gridQuery1.Row < gridQuery1.Rows.Fixed || gridQuery1.Row < 0)
                return;

            Chhs_SinglePrice childInputFormSinglePrice = new Chhs_SinglePrice();
            // The dialog looks up its grid by this name through FindControl, so it must be set
            // before the dialog is shown.
            childInputFormSinglePrice.GridName = "Grid";	

            DataTable dtInDataSetClient;
            // The dialog's Load matches each pair's Name against its control names;
            // FactOutQuantity becomes the quantity that the ticked inbound rows must add up to.
            dtInDataSetClient = new DataTable("dtQueryConditionTable");
            dtInDataSetClient.Columns.Add("Name");
            dtInDataSetClient.Columns.Add("Value");								
			
            DataRow dataRow;

            dataRow = dtInDataSetClient.NewRow();
            dataRow["Name"] = "WareHouseCode";
            dataRow["Value"] = gridQuery1[gridQuery1.Row,"WareHouseCode"].ToString();
            dtInDataSetClient.Rows.Add(dataRow);

            dataRow = dtInDataSetClient.NewRow();
            dataRow["Name"] = "WareHouseName";
            dataRow["Value"] = gridQuery1[gridQuery1.Row,"WareHouseName"].ToString();
            dtInDataSetClient.Rows.Add(dataRow);

            dataRow = dtInDataSetClient.NewRow();
            dataRow["Name"] = "MaterialCode";
            dataRow["Value"] = gridQuery1[gridQuery1.Row,"MaterialCode"].ToString();
            dtInDataSetClient.Rows.Add(dataRow);

            dataRow = dtInDataSetClient.NewRow();
            dataRow["Name"] = "MaterialName";
            dataRow["Value"] = gridQuery1[gridQuery1.Row,"MaterialName"].ToString();
            dtInDataSetClient.Rows.Add(dataRow);

            dataRow = dtInDataSetClient.NewRow();
            dataRow["Name"] = "Model";
            dataRow["Value"] = gridQuery1[gridQuery1.Row,"Model"].ToString();
            dtInDataSetClient.Rows.Add(dataRow);

            dataRow = dtInDataSetClient.NewRow();
            dataRow["Name"] = "InOutMainID";
            dataRow["Value"] = gridQuery1[gridQuery1.Row,"InOutMainID"].ToString();
            dtInDataSetClient.Rows.Add(dataRow);

            dataRow = dtInDataSetClient.NewRow();
            dataRow["Name"] = "InOutSubID";
            dataRow["Value"] = gridQuery1[gridQuery1.Row,"InOutSubID"].ToString();
            dtInDataSetClient.Rows.Add(dataRow);

            dataRow = dtInDataSetClient.NewRow();
            dataRow["Name"] = "Kjyear";
            dataRow["Value"] = gridQuery1[gridQuery1.Row,"Kjyear"].ToString();
            dtInDataSetClient.Rows.Add(dataRow);

            dataRow = dtInDataSetClient.NewRow();
            dataRow["Name"] = "BillDate";
            dataRow["Value"] = gridQuery1[gridQuery1.Row,"BillDate"].ToString();
            dtInDataSetClient.Rows.Add(dataRow);

            dataRow = dtInDataSetClient.NewRow();
            dataRow["Name"] = "FactOutQuantity";
            dataRow["Value"] = gridQuery1[gridQuery1.Row,"FactOutQuantity"].ToString();
            dtInDataSetClient.Rows.Add(dataRow);

			childInputFormSinglePrice.dtQueryConditionTable = dtInDataSetClient.Copy();

            // ShowDialog blocks until the dialog closes, so SelectData is read only afterwards.
            childInputFormSinglePrice.ShowDialog();
            // When SelectData is null the row is left unchanged.
            if (childInputFormSinglePrice.SelectData!=null)
            {	
                DataTable dtSelectGrid=childInputFormSinglePrice.SelectData.Tables[0];
                DataRow drSelectGrid;
						
                // Sums FactOutMoney over the returned rows; e.g. 200 and 150 give 350, and with
                // FactOutQuantity 100 the row's price becomes 3.5 after UnitPriceDeci.
                int iUpperBounds=dtSelectGrid.Rows.Count;
                decimal dMoney=0;

                for(int i=0;i<iUpperBounds;i++)
                {					
                    drSelectGrid=dtSelectGrid.Rows[i];
                    dMoney=dMoney+decimal.Parse(drSelectGrid["FactOutMoney"].ToString());
                }

                // A zero total leaves the row's money and price as they were.
                if(dMoney!=0)
                {
                    gridQuery1[gridQuery1.Row,"FactOutMoney"]=dMoney;
                    gridQuery1[gridQuery1.Row,"FactPrice"]=CommonFunction.UnitPriceDeci(dMoney/decimal.Parse(gridQuery1[gridQuery1.Row,"FactOutQuantity"].ToString()));
                }
            }
        }

        /// <summary>
        /// Sends the selected row's main and sub IDs to the server to delete its match; the row's
        /// money and price cells are blanked only on success.
        /// </summary>
        private void AbandonButtonOperation()
        {
            if (gridQuery1.Row < gridQuery1.Rows.Fixed || gridQuery1.Row < 0)
                return;

            DataTable dtInDataSetClient;
            dtInDataSetClient = new DataTable("dtQueryConditionTable");
            dtInDataSetClient.Columns.Add("Name");
            dtInDataSetClient.Columns.Add("Value");								
			
            DataRow dataRow;

            dataRow = dtInDataSetClient.NewRow();
            dataRow["Name"] = "InOutMainID";
            dataRow["Value"] = gridQuery1[gridQuery1.Row,"InOutMainID"].ToString();
            dtInDataSetClient.Rows.Add(dataRow);

            dataRow = dtInDataSetClient.NewRow();
            dataRow["Name"] = "InOutSubID";
            dataRow["Value"] = gridQuery1[gridQuery1.Row,"InOutSubID"].ToString();
            dtInDataSetClient.Rows.Add(dataRow);
			
            AccessDataSet datasetClient=new AccessDataSet();
            DataSet ds;
            ds = datasetClient.CreatInDataSet("Chhs_SinglePrice_Abandon");
            ds.Tables.Add(dtInDataSetClient);
			
            DataSet ReturnDataSetClient=null;
            if(StaticVariable.sZENLEREXWebService.Execute(ds,ref ReturnDataSetClient))
            {
                gridQuery1[gridQuery1.Row,"FactOutMoney"]=null;
                gridQuery1[gridQuery1.Row,"FactPrice"]=null;
                MessageWindow.Show("反核销完毕！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
            }
            else
				MessageWindow.Show(ReturnDataSetClient.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Stop);
        }
        /// <summary>
        /// With bShowDialog true the condition dialog is shown, and a query runs only if it returns
        /// a condition, which is kept for refresh; with false the stored condition is rerun, and
        /// nothing happens while none is stored.
        /// </summary>
        private void QueryButtonOperation(bool bShowDialog)
        {
            if(bShowDialog)
            {
                Chhs_SinglePriceQc InputQueryCondition=new Chhs_SinglePriceQc();
                InputQueryCondition.ShowDialog();
		
                if(InputQueryCondition.QueryCondition!=null)
                {	
                    QueryCondition=InputQueryCondition.QueryCondition;	
                    QueryOperation();
                }
            }
            else 
            {
                if(QueryCondition!=null)
                    QueryOperation();
            }

        }
        private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {			
            // Separators carry no Tag, so clicks on them end here.
            if (e.Button.Tag == null) 
                return;
            if (!SecurityOperation(sender, e.Button.Tag.ToString())) 
                return;

            switch (e.Button.Tag.ToString())
            {
                case "PriceButton":
                    PriceButtonOperation();
                    break;
                case "AbandonButton":
                    AbandonButtonOperation();
                    break;
                case "RefreshButton":
                    QueryButtonOperation(false);
                    break;
                case "SysHelpButton":
                    // Help is raised by sending the F1 key to the form.
                    SendKeys.Send("{F1}");
                    break;
                case "ExitButton":
                    this.Close();
                    break;
                case "QueryButton":
                    QueryButtonOperation(true);
                    break;
            }
        }

        /// <summary>
        /// When ShowFormQuery is set the stored condition is rerun without the dialog; otherwise
        /// the condition dialog opens.
        /// </summary>
        private void Chhs_SinglePriceList_Load(object sender, System.EventArgs e)
        {
            //打开界面时，查询如果提前退出则重新打开
            if(ShowFormQuery)
                QueryButtonOperation(false);
            if(ShowFormQuery)
                return;
            QueryButtonOperation(true);

        }
		/// <summary>
		/// Only CopyButton and AddButton are checked against the Chhs_SinglePrice permission; an
		/// empty key and every other key pass, which covers all the Tags on this form's toolbar.
		/// </summary>
		private bool SecurityOperation(object sender,string KeyString)
		{
			if (KeyString == "") 			
				return true;

			string PopedomQueryCode="Chhs_SinglePrice";			
			switch (KeyString)
			{
				case "CopyButton":
					return ZENLEREX.Win.Common.CommonFunction.Security(PopedomQueryCode);
				case "AddButton":					
					return ZENLEREX.Win.Common.CommonFunction.Security(PopedomQueryCode);
				default: 
					return true ;
			}
		}
	}
}
