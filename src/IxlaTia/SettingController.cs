/*
 * Handles the settings dialogue's buttons. Both saving paths call the SaveRank action that
 * GameUIController supplies, then either quit the application or go back.
 */
using Summoner;
using Summoner.UI;
using System.Transactions;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaTia
{
    // 待绑定的对象
    [UILogicModule(typeof(SettingModule))]
    public class SettingController : UIControllerBase
    {
        [UIElement("关闭按钮")]
        public Button Btn_CloseSetting;

        [UIElement("主界面")]
        public Button Btn_Main;

        [UIElement("退出")]
        public Button Btn_Exit;

        public SettingController(BindingHolder holder) : base(holder)
        {

        }

        [UIFunction("退出游戏")]
        public void ExitGame()
        {
            SettingModule sm = (SettingModule)_module;

            // The score is stored before Application.Quit, so the current total reaches the
            // ranking.
            sm.SaveRank.Invoke();
            Application.Quit();
        }

        [UIFunction("关闭窗口")]
        public void SettingCloseWindows()
        {
            CloseDialogue();
        }

        [UIFunction("存储分数")]
        public void SaveRank()
        {
            SettingModule sm = (SettingModule)_module;

            sm.SaveRank();
            // After saving, the router steps back one screen instead of only closing the dialogue.
            UIRouter.Instance.Backward();
        }
    }
}
