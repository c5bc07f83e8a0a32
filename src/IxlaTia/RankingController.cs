/*
 * Shows the ranking dialogue. SetModule binds RankList to a list of ItemRank entries under
 * ViewPort, and closing disposes that list before the dialogue closes.
 */
using Summoner.UI;
using System.Transactions;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaTia
{
    // 待绑定的对象
    [UILogicModule(typeof(RankingModule))]
    public class RankingController : UIControllerBase
    {
        [UIElement("关闭按钮")]
        public Button Btn_CloseRanking;

        [UIElement("排名窗口")]
        public RectTransform ViewPort;

        public UIListController rankCtr;

        public RankingController(BindingHolder holder) : base(holder)
        {

        }

        public override void SetModule(LogicModuleBase module)
        {
            base.SetModule(module);

            RankingModule rm = (RankingModule)module;
            // The list controller is created on first use and only rebound to the new RankList
            // after that.
            if (rankCtr == null)
            {
                rankCtr = AddList("ItemRank", ViewPort, rm.RankList);
            }
            else
            {
                rankCtr.SetModule(rm.RankList);
            }
        }

        [UIFunction("关闭窗口")]
        public void RankingCloseWindows()
        {
            // Closing, disposing and then nulling rankCtr makes the next SetModule create a fresh
            // list controller.
            if (rankCtr != null)
            {
                rankCtr.Close();
                rankCtr.Dispose();
                rankCtr = null;
            }

            CloseDialogue();
        }
    }
}
