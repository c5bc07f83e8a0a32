using Summoner.UI;
using UnityEngine;

namespace IxlaTia
{
    // 待绑定的对象
    [UILogicModule(typeof(ItemChessModule))]
    public class ItemChessController : UIControllerBase
    {
        public ItemChessController(BindingHolder holder) : base(holder)
        {

        }

        /// <summary>
        /// The cell shows its colour and what stands on it through the asset names.
        /// </summary>
        public override void Update()
        {
            ItemChessModule icm = (ItemChessModule)_module;
            icm.blockAsset = icm.block.ToString();
            icm.pieceAsset = icm.entity.ToString();

            base.Update();
        }

        [UIFunction("点击格子")]
        public void ClickChess()
        {
            ItemChessModule icm = (ItemChessModule)_module;

            if (icm.GetOverState())
            {
                return;
            }

            ItemChessModule clicked = icm.CheckClick();
            if (icm.entity == Entity.RedFire)
            {
                // A fire is selected; a second click on the same fire drops the selection.
                icm.isClick = clicked != icm;
            }
            else if (clicked != null)
            {
                // The selected fire moves to this cell.
                clicked.entity = Entity.None;
                icm.entity = Entity.RedFire;
                icm.AddStep();
                icm.ShowAnswerNum();
            }
        }
    }
}
