/*
 * One ranking row: Rank is the 1-based position and Num is the score, both shown through UIElement
 * bindings.
 */
using Summoner.UI;
using System.Transactions;
using UnityEngine;

namespace IxlaTia
{
    public class ItemRankModule : LogicModuleBase
    {
        [UIElement("排名")]
        public int Rank;

        [UIElement("分数")]
        public uint Num;

        public ItemRankModule() : base("")
        {

        }

    }
}
