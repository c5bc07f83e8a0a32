/*
 * Lobby controller: the constructor creates its LobbyModel and LobbyView, and Start, Update and
 * End only forward to BaseController.
 */
using Summoner.DB;
using ULogger;

namespace PeldeBex
{
    /// <summary>
    /// 大厅业务处理
    /// </summary>
    public class LobbyController : BaseController
    {
        public LobbyController()
        {
            _model = new LobbyModel();
            _view = new LobbyView();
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
