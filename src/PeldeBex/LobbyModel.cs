/*
 * Lobby data model whose Start, Update and End only call the BaseModel versions; it holds no state
 * of its own.
 */
using Summoner.DB;

namespace PeldeBex
{
    /// <summary>
    /// 大厅数据
    /// </summary>
    public class LobbyModel : BaseModel
    {
        public LobbyModel()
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
