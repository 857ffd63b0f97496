/*
 * Opens the purchase plan list as an MDI child of the currently active form, in execution mode
 * (state "01") or handling mode (state "02"), setting the mode before the form is shown.
 */
using System.Windows.Forms;

namespace ZENLEREX.Client.Cg
{
    public class Cg_PlanListShow
    {
        public Cg_PlanListShow()
        {
        }

        //采购计划执行表
        public void PlanList()
        {
            Cg_PlanList f = new Cg_PlanList();
            f.MdiParent = Form.ActiveForm;
            f.sPlanListState = "01";
            f.Show();
        }

        //采购计划处理表
        public void PlanDeal()
        {
            Cg_PlanList f = new Cg_PlanList();
            f.MdiParent = Form.ActiveForm;
            f.sPlanListState = "02";
            f.Show();
        }
    }
}
