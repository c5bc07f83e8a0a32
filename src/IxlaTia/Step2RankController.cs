/*
 * Controller for the StepingDialogue panel opened from the game screen; it binds a close button,
 * and its one function closes the dialogue.
 */
using Summoner.UI;
using System.Transactions;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaTia
{
    // 待绑定的对象
    [UILogicModule(typeof(Step2RankModule))]
    public class Step2RankController : UIControllerBase
    {
        [UIElement("关闭按钮")]
        public Button Btn_CloseStep2Rank;

        public Step2RankController(BindingHolder holder) : base(holder)
        {

        }

        [UIFunction("关闭窗口")]
        public void Step2RankCloseWindow()
        {
            CloseDialogue();
        }
    }
}
