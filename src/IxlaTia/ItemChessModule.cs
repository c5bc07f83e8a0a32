using Summoner.UI;
using System;

namespace IxlaTia
{
    /// <summary>
    /// One cell of the board. top, down, left and right are its neighbours (null at the edge);
    /// the callbacks are set by GameUIController.CreateChessBoard.
    /// </summary>
    public class ItemChessModule : LogicModuleBase
    {
        public Entity entity;

        public Block block;

        public ItemChessModule top;

        public ItemChessModule down;

        public ItemChessModule left;

        public ItemChessModule right;

        [UIElement("格子")]
        public string blockAsset;

        [UIElement("棋子")]
        public string pieceAsset;

        public bool isClick;

        /// <summary>
        /// Gives the cell clicked before, or null, and clears its click.
        /// </summary>
        public Func<ItemChessModule> CheckClick;

        public Action ShowAnswerNum;

        public Func<bool> GetOverState;

        public Action AddStep;

        public ItemChessModule() : base("")
        {

        }
    }
}
