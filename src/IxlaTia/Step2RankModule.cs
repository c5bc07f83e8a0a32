/*
 * Dialogue data with no fields of its own; GameUIController uses it only to open the step
 * dialogue.
 */
using Summoner.UI;
using System;
using System.Transactions;
using UnityEngine;

namespace IxlaTia
{
    public class Step2RankModule : DialogueModuleBase
    {
        public Step2RankModule(string itemAssetName, float lifeTime = 0, bool isModel = false, Action<object> callback = null) : base(itemAssetName, lifeTime, isModel, callback)
        {
        }
    }
}
