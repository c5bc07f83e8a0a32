/*
 * Controller for one ranking row, bound to ItemRankModule; it adds nothing beyond the base
 * binding.
 */
using Summoner.UI;
using System.Transactions;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaTia
{
    // 待绑定的对象
    [UILogicModule(typeof(ItemRankModule))]
    public class ItemRankController : UIControllerBase
    {
        public ItemRankController(BindingHolder holder) : base(holder)
        {

        }
    }
}
