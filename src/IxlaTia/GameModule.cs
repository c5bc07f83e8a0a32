/*
 * Holds the state of one puzzle round: the four target counts, the step and score counters exposed
 * through UIElement bindings, the board size, fire count and time limit, and the cell list and
 * position map that GameUIController fills and reads.
 */
using LiteDB;
using IxlaTia;
using Summoner;
using Summoner.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

namespace IxlaTia
{
    public class GameModule: LogicModuleBase
    {
        [UIElement("一号问题")]
        public byte oneQ = 0;

        [UIElement("二号问题")]
        public byte twoQ = 0;

        [UIElement("三号问题")]
        public byte threeQ = 0;

        [UIElement("四号问题")]
        public byte fourQ = 0;

        [UIElement("当前步数")]
        public uint stepNum = 0;

        [UIElement("当前积分")]
        public uint rankNum = 0;

        public float timeCD;

        public int level;

        public int fireNum;

        public int width;

        public int height;

        public List<LogicModuleBase> chessList;

        public Dictionary<Vector2Int, ItemChessModule> pos2Module;

        public GameModule() : base("")
        {

        }
    }
}
