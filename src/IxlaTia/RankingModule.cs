/*
 * Dialogue data for the ranking panel; GameUIController fills RankList with ItemRankModule rows
 * before the dialogue opens.
 */
using Summoner.UI;
using System;
using System.Collections.Generic;
using System.Transactions;
using UnityEngine;

namespace IxlaTia
{
    public class RankingModule : DialogueModuleBase
    {
        public List<LogicModuleBase> RankList;

        public RankingModule(string itemAssetName, float lifeTime = 0, bool isModel = false, Action<object> callback = null) : base(itemAssetName, lifeTime, isModel, callback)
        {
        }
    }
}
