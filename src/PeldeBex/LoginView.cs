/*
 * Login view whose Start, Update and End only call the BaseView versions, with no UI handling of
 * its own.
 */
using LiteDB;
using Summoner;
using Summoner.DB;
using Summoner.UI;
using UnityEngine;
using UnityEngine.UI;

namespace PeldeBex
{
    /// <summary>
    /// 显示层
    /// </summary>
    public class LoginView : BaseView
    {
        public LoginView()
        {

        }
        public override void Start()
        {
            base.Start();    
        }

        public override void Update()
        {
            base.Update();
        }

        public override void End()
        {
            base.End();
        }
    }
}
