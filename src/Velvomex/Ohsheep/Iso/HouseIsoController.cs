namespace Velvomex.Ohsheep.Iso
{
    using Database;
    using Events;
    using UnityEngine;

    /// <summary>
    /// Houses 1 to houseCount hold sheepPerLevel sheep for each level; levels and sheep are stored.
    /// Filling the last free slot raises the house-full warning.
    /// </summary>
    public class HouseIsoController : MonoBehaviour
    {
        public int houseCount = 1;
        public int sheepPerLevel = 20;

        public int GetEmptySheepSlots()
        {
            int capacity = 0;
            for (int i = 1; i <= houseCount; i++)
            {
                capacity += DatabaseManager.GetInt("HouseLevel" + i, 0) * sheepPerLevel;
            }
            return capacity - DatabaseManager.GetInt("SheepCount", 0);
        }

        public void UpgradeHouseAtIndex(int index, int level)
        {
            DatabaseManager.SetInt("HouseLevel" + index, level);
        }

        public void AddSheep()
        {
            if (GetEmptySheepSlots() > 0)
            {
                DatabaseManager.SetInt("SheepCount", DatabaseManager.GetInt("SheepCount", 0) + 1);
                if (GetEmptySheepSlots() == 0)
                {
                    EventManager.DoHouseWarningNotification(true, 1f, true);
                }
            }
        }
    }
}
