/*
 * Dialogue data for the settings panel; SaveRank is the action the controller calls to store the
 * current score.
 */
using Summoner.UI;
using System;
using System.Transactions;
using UnityEngine;

namespace IxlaTia
{
    public class SettingModule : DialogueModuleBase
    {
        public Action SaveRank;

        public SettingModule(string itemAssetName, float lifeTime = 0, bool isModel = false, Action<object> callback = null) : base(itemAssetName, lifeTime, isModel, callback)
        {
        }
    }
}
