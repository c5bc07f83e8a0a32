/*
 * Login data model whose Start, Update and End only call the BaseModel versions; it holds no state
 * of its own.
 */
using Summoner.DB;

namespace PeldeBex
{
    /// <summary>
    /// 登录业务数据
    /// </summary>
    public class LoginModel : BaseModel
    {
        public LoginModel()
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
