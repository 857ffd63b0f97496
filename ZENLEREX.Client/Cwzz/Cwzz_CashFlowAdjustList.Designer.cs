using System;
using System.ComponentModel;

namespace ZENLEREX.Client.Cwzz
{
	partial class Cwzz_CashFlowAdjustList
	{
        private System.ComponentModel.IContainer components = null;

        #region 组件设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Cwzz_CashFlowAdjustList));
            this.panel2 = new System.Windows.Forms.Panel();
            this.gridQuery2 = new ZENLEREX.Win.UserControl.GridQuery();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.gridQuery1 = new ZENLEREX.Win.UserControl.GridQuery();
            this.imageListTree = new System.Windows.Forms.ImageList(this.components);
            this.tbnQuery = new System.Windows.Forms.ToolBarButton();
            this.tbnCheck = new System.Windows.Forms.ToolBarButton();
            this.tbnUnCheck = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.tbnHelp = new System.Windows.Forms.ToolBarButton();
            this.tbnExit = new System.Windows.Forms.ToolBarButton();
            this.RefreshButton = new System.Windows.Forms.ToolBarButton();
            this.CashButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
            this.SuspendLayout();
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tbnQuery,
            this.RefreshButton,
            this.tbnCheck,
            this.tbnUnCheck,
            this.toolBarButton2,
            this.CashButton,
            this.toolBarButton3,
            this.tbnHelp,
            this.tbnExit});
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(3224, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
            // 
            // imageListBase
            // 
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            // 
            // TitleBar
            // 
            this.TitleBar.Name = "TitleBar";
            this.TitleBar.Size = new System.Drawing.Size(584, 48);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.gridQuery2);
            this.panel2.Controls.Add(this.splitter2);
            this.panel2.Controls.Add(this.gridQuery1);
            this.panel2.Location = new System.Drawing.Point(0, 43);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(584, 298);
            this.panel2.TabIndex = 13;
            // 
            // gridQuery2
            // 
            this.gridQuery2.AllowFreezing = ((C1.Win.C1FlexGrid.AllowFreezingEnum)((C1.Win.C1FlexGrid.AllowFreezingEnum.Columns | C1.Win.C1FlexGrid.AllowFreezingEnum.Rows)));
            this.gridQuery2.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Fixed;
            this.gridQuery2.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
            this.gridQuery2.ColumnInfo = "1,1,0,0,0,75,Columns:0{Width:2;}\t";
            this.gridQuery2.DataRowHeigth = 20;
            this.gridQuery2.DataTableName = "";
            this.gridQuery2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridQuery2.FixedRowHeigth = 20;
            this.gridQuery2.GroupSortString = "";
            this.gridQuery2.IFColsChanged = false;
            this.gridQuery2.InputControlsStylesCode = "";
            this.gridQuery2.Location = new System.Drawing.Point(0, 222);
            this.gridQuery2.Name = "gridQuery2";
            this.gridQuery2.Rows.Count = 1;
            this.gridQuery2.Rows.DefaultSize = 18;
            this.gridQuery2.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.gridQuery2.ShowCursor = true;
            this.gridQuery2.ShowSheetObjName = "";
            this.gridQuery2.ShowSubtotalRow = true;
            this.gridQuery2.Size = new System.Drawing.Size(584, 76);
            this.gridQuery2.SortString = "";
            this.gridQuery2.StyleInfo = "Normal{Font:宋体, 9pt;}\tAlternate{}\tFixed{BackColor:223, 223, 223;ForeColor:Control" +
                "Text;Border:Raised,1,Black,Both;}\tHighlight{BackColor:91, 122, 159;ForeColor:Hig" +
                "hlightText;}\tFocus{BackColor:91, 122, 159;ForeColor:White;}\tEditor{}\tSearch{Bac" +
                "kColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tNewRow{}\tEm" +
                "ptyArea{BackColor:White;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColo" +
                "r:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}" +
                "\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:Contr" +
                "olDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White" +
                ";}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:Con" +
                "trolDarkDark;ForeColor:White;}\t";
            this.gridQuery2.StylesData = null;
            this.gridQuery2.StylesDataColmns = null;
            this.gridQuery2.SubtotalPosition = C1.Win.C1FlexGrid.SubtotalPositionEnum.BelowData;
            this.gridQuery2.SumLabel = "";
            this.gridQuery2.TabIndex = 5;
            this.gridQuery2.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.None;
            this.gridQuery2.ZeroClear = false;
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(0, 216);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(584, 6);
            this.splitter2.TabIndex = 6;
            this.splitter2.TabStop = false;
            // 
            // gridQuery1
            // 
            this.gridQuery1.AllowFreezing = ((C1.Win.C1FlexGrid.AllowFreezingEnum)((C1.Win.C1FlexGrid.AllowFreezingEnum.Columns | C1.Win.C1FlexGrid.AllowFreezingEnum.Rows)));
            this.gridQuery1.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Fixed;
            this.gridQuery1.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
            this.gridQuery1.ColumnInfo = "1,1,0,0,0,75,Columns:0{Width:2;}\t";
            this.gridQuery1.DataRowHeigth = 20;
            this.gridQuery1.DataTableName = "";
            this.gridQuery1.Dock = System.Windows.Forms.DockStyle.Top;
            this.gridQuery1.FixedRowHeigth = 20;
            this.gridQuery1.GroupSortString = "";
            this.gridQuery1.IFColsChanged = false;
            this.gridQuery1.InputControlsStylesCode = "";
            this.gridQuery1.Location = new System.Drawing.Point(0, 0);
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.Rows.Count = 1;
            this.gridQuery1.Rows.DefaultSize = 18;
            this.gridQuery1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.gridQuery1.ShowCursor = true;
            this.gridQuery1.ShowSheetObjName = "";
            this.gridQuery1.ShowSubtotalRow = true;
            this.gridQuery1.Size = new System.Drawing.Size(584, 216);
            this.gridQuery1.SortString = "";
            this.gridQuery1.StyleInfo = "Normal{Font:宋体, 9pt;}\tAlternate{}\tFixed{BackColor:223, 223, 223;ForeColor:Control" +
                "Text;Border:Raised,1,Black,Both;}\tHighlight{BackColor:91, 122, 159;ForeColor:Hig" +
                "hlightText;}\tFocus{BackColor:91, 122, 159;ForeColor:White;}\tEditor{}\tSearch{Bac" +
                "kColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tNewRow{}\tEm" +
                "ptyArea{BackColor:White;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColo" +
                "r:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}" +
                "\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:Contr" +
                "olDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White" +
                ";}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:Con" +
                "trolDarkDark;ForeColor:White;}\t";
            this.gridQuery1.StylesData = null;
            this.gridQuery1.StylesDataColmns = null;
            this.gridQuery1.SubtotalPosition = C1.Win.C1FlexGrid.SubtotalPositionEnum.BelowData;
            this.gridQuery1.SumLabel = "";
            this.gridQuery1.TabIndex = 4;
            this.gridQuery1.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.None;
            this.gridQuery1.ZeroClear = false;
            this.gridQuery1.LeaveCell += new System.EventHandler(this.gridQuery1_LeaveCell);
            this.gridQuery1.Click += new System.EventHandler(this.gridQuery1_Click);
            this.gridQuery1.DoubleClick += new System.EventHandler(this.gridQuery1_DoubleClick);
            this.gridQuery1.Leave += new System.EventHandler(this.gridQuery1_Leave);
            this.gridQuery1.RowColChange += new System.EventHandler(this.gridQuery1_RowColChange);
            // 
            // imageListTree
            // 
            this.imageListTree.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageListTree.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTree.ImageStream")));
            this.imageListTree.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tbnQuery
            // 
            this.tbnQuery.ImageIndex = 11;
            this.tbnQuery.Tag = "QueryButton";
            this.tbnQuery.Text = "查询";
            this.tbnQuery.ToolTipText = "查询(Ctrl+F)";
            // 
            // tbnCheck
            // 
            this.tbnCheck.Tag = "CheckButton";
            this.tbnCheck.Text = "审核";
            this.tbnCheck.Visible = false;
            // 
            // tbnUnCheck
            // 
            this.tbnUnCheck.Tag = "UnCheckButton";
            this.tbnUnCheck.Text = "弃审";
            this.tbnUnCheck.Visible = false;
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbnHelp
            // 
            this.tbnHelp.ImageIndex = 9;
            this.tbnHelp.Tag = "HelpButton";
            this.tbnHelp.Text = "帮助";
            // 
            // tbnExit
            // 
            this.tbnExit.ImageIndex = 10;
            this.tbnExit.Tag = "ExitButton";
            this.tbnExit.Text = "退出";
            // 
            // RefreshButton
            // 
            this.RefreshButton.ImageIndex = 8;
            this.RefreshButton.Tag = "RefreshButton";
            this.RefreshButton.Text = "刷新";
            // 
            // CashButton
            // 
            this.CashButton.ImageIndex = 13;
            this.CashButton.Tag = "CashButton";
            this.CashButton.Text = "分配";
            this.CashButton.ToolTipText = "进行现金流量分配";
            // 
            // toolBarButton3
            // 
            this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // Cwzz_CashFlowAdjustList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(236)))), ((int)(((byte)(243)))));
            this.ClientSize = new System.Drawing.Size(584, 341);
            this.Controls.Add(this.panel2);
            this.Name = "Cwzz_CashFlowAdjustList";
            this.ShowPrintButton = false;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cwzz_CashFlowAdjustList_KeyDown);
            this.Load += new System.EventHandler(this.Cwzz_CashFlowAdjustList_Load);
            this.Controls.SetChildIndex(this.TitleBar, 0);
            this.Controls.SetChildIndex(this.panel2, 0);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
	}
}
