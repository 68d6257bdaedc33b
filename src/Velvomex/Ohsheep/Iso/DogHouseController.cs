namespace Velvomex.Ohsheep.Iso
{
    using Database;
    using UnityEngine;

    /// <summary>
    /// Dogs 1 to 5: which are owned and which one is selected (0 for none), stored.
    /// </summary>
    public class DogHouseController : MonoBehaviour
    {
        public GameObject[] dogPrefabs;

        private GameObject currentDog;

        public int SelectedDog
        {
            get { return DatabaseManager.GetInt("SelectedDog", 0); }
        }

        public bool IsDogAtIndexBeenPurchased(int index)
        {
            return DatabaseManager.GetBool("DogPurchased" + index, false);
        }

        public void PurchaseDog(int index, bool isGift, bool useDog)
        {
            DatabaseManager.SetBool("DogPurchased" + index, true);
            if (useDog)
            {
                UseDog(index);
            }
        }

        public void UseDog(int index)
        {
            DatabaseManager.SetInt("SelectedDog", index);
        }

        /// <summary>
        /// The selected dog, if any, comes into the world at the dog house.
        /// </summary>
        public void DogEntry()
        {
            if (SelectedDog == 0) return;
            if (currentDog != null) Destroy(currentDog);
            currentDog = Instantiate(dogPrefabs[SelectedDog - 1]);
            currentDog.transform.SetParent(transform, false);
        }
    }
}
