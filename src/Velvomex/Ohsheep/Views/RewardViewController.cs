/*
 * Adds a reward to the currency saved under its RewardType name and updates that currency's text;
 * at start it shows the saved GoldenWool and Cash totals.
 */
namespace Velvomex.Ohsheep.Views
{
    using Database;
    using UnityEngine;
    using UnityEngine.UI;
    using Utils;

    /// <summary>
    /// Credits rewards to their stored currency and shows each currency's total, indexed by
    /// RewardType.
    /// </summary>
    public class RewardViewController : MonoBehaviour
    {
        public Text[] currencyTexts;

        private void Start()
        {
            ShowAmount(RewardType.GoldenWool);
            ShowAmount(RewardType.Cash);
        }

        public void AnimateReward(int amount, RewardType type)
        {
            // A missing key reads as 0, so a first Cash reward of 5 stores 5.
            DatabaseManager.SetInt(type.ToString(), DatabaseManager.GetInt(type.ToString(), 0) + amount);
            ShowAmount(type);
        }

        private void ShowAmount(RewardType type)
        {
            // A RewardType value past the array's end throws.
            currencyTexts[(int)type].text = DatabaseManager.GetInt(type.ToString(), 0).ToString();
        }
    }
}
