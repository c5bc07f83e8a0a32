/*
 * Login controller. Unlike LobbyController, it assigns its LoginModel and LoginView in Start after
 * base.Start has run, and otherwise only forwards Update and End.
 */
using Summoner;
using UnityEngine;
using Newtonsoft.Json;

namespace PeldeBex
{
    /// <summary>
    /// 登录的业务处理
    /// </summary>
    public class LoginController : BaseController
    {
        public LoginController()
        {

        }

        public override void Start()
        {
            base.Start();

            _model = new LoginModel();
            _view = new LoginView();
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
