using System;
using System.Data;
using System.Windows.Forms;

namespace ZENLEREX.Win.Frm
{
    /// <summary>
    /// 带分类树的列表的公共部分:左边分类树treeView1,右边查询表格
    /// </summary>
    public class FrmTreeBase : FrmListBase
    {
        public System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Splitter splitter1;
        /// <summary>
        /// 分类的编码、名称、上级编码、末级标志字段,表格中连接分类的列,根节点名称
        /// </summary>
        public string TreeCodeFieldCode = string.Empty;
        public string TreeNameFieldCode = string.Empty;
        public string TreeParentFieldCode = string.Empty;
        public string TreeEndFlagFieldCode = string.Empty;
        public string TreeGridConnectCode = string.Empty;
        public string TreeRootName = string.Empty;

        public FrmTreeBase()
        {
            treeView1 = new TreeView();
            treeView1.Name = "treeView1";
            treeView1.Dock = DockStyle.Left;
            treeView1.Width = 200;
            treeView1.HideSelection = false;
            splitter1 = new Splitter();
            splitter1.Dock = DockStyle.Left;
            Controls.Add(splitter1);
            Controls.Add(treeView1);
            splitter1.BringToFront();
            gridQuery1.BringToFront();
        }

        /// <summary>
        /// 由分类表生成树:根节点为TreeRootName(Tag为null),各节点文字为"名称(编码)",Tag为编码
        /// </summary>
        protected void FillTree(DataTable dtSort)
        {
            treeView1.Nodes.Clear();
            TreeNode root = treeView1.Nodes.Add(TreeRootName);
            if (dtSort != null) AddNodes(root, dtSort, string.Empty);
            root.Expand();
        }

        private void AddNodes(TreeNode parent, DataTable dtSort, string sParentCode)
        {
            foreach (DataRow dr in dtSort.Rows)
            {
                string sParent = dtSort.Columns.Contains(TreeParentFieldCode) ? dr[TreeParentFieldCode].ToString().Trim() : string.Empty;
                string sCode = dr[TreeCodeFieldCode].ToString().Trim();
                if (sParent != sParentCode || sCode == sParentCode || sCode == string.Empty) continue;
                TreeNode node = parent.Nodes.Add(dr[TreeNameFieldCode].ToString().Trim() + "(" + sCode + ")");
                node.Tag = sCode;
                AddNodes(node, dtSort, sCode);
            }
        }
    }

    /// <summary>
    /// 树形列表:QueryOperation按给定的条件表查询(null为全部),结果显示在表格并生成树;
    /// 选中树的节点时表格定位到TreeGridConnectCode列等于该节点编码的行
    /// </summary>
    public class FrmTreeList : FrmTreeBase
    {
        public FrmTreeList()
        {
            treeView1.AfterSelect += new TreeViewEventHandler(treeView1_AfterSelect);
        }

        /// <summary>
        /// 按条件查询,结果显示在表格和树
        /// </summary>
        public void QueryOperation(DataTable dtQueryCondition)
        {
            DataSet dsReturn;
            if (Execute(ServerQueryOperationObjectCode, new DataTable[] { dtQueryCondition }, out dsReturn))
            {
                ShowQueryReturn(dsReturn);
                FillTree(QueryReturnTable);
            }
            else
                ShowException(dsReturn);
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Tag == null || gridQuery1.Cols[TreeGridConnectCode] == null) return;
            int iRow = gridQuery1.FindRow(e.Node.Tag.ToString(), gridQuery1.Rows.Fixed, gridQuery1.Cols[TreeGridConnectCode].Index, false);
            if (iRow >= 0) gridQuery1.Select(iRow, gridQuery1.Col < gridQuery1.Cols.Fixed ? gridQuery1.Cols.Fixed : gridQuery1.Col);
        }
    }

    /// <summary>
    /// 分类树加查询表格:QuerySortOperation读取分类生成树并选中根节点,
    /// QueryOperation按条件表QueryCondition(Name,Value)查询
    /// </summary>
    public class FrmTreeQueryList : FrmTreeBase
    {
        public string ServerQuerySortOperationObjectCode = string.Empty;
        private DataTable dtQueryCondition = FrmList.NewQueryConditionTable();

        /// <summary>
        /// 查询条件
        /// </summary>
        public DataTable QueryCondition
        {
            get { return dtQueryCondition; }
            set { dtQueryCondition = value; }
        }

        /// <summary>
        /// 读取分类,生成树后选中根节点
        /// </summary>
        public void QuerySortOperation()
        {
            DataSet dsReturn;
            if (Execute(ServerQuerySortOperationObjectCode, new DataTable[0], out dsReturn))
            {
                FillTree(dsReturn.Tables["ReturnTable"]);
                treeView1.SelectedNode = treeView1.Nodes[0];
            }
            else
                ShowException(dsReturn);
        }

        /// <summary>
        /// 按QueryCondition查询,结果显示在表格
        /// </summary>
        public void QueryOperation()
        {
            DataSet dsReturn;
            if (Execute(ServerQueryOperationObjectCode, new DataTable[] { dtQueryCondition }, out dsReturn))
                ShowQueryReturn(dsReturn);
            else
                ShowException(dsReturn);
        }
    }
}
