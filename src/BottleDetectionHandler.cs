/*
 * Counts every collider entering the trigger and, after a random 30 to 39 entries, makes the next
 * Bottle-tagged arrival drop its bottle through its SheepController, then restarts the count.
 */
using UnityEngine;
using Velvomex.Ohsheep.Iso;

public class BottleDetectionHandler : MonoBehaviour
{
	
	private int bottlesToPass;
	private int minRange = 30;
	private int maxRange = 40;

	private bool dropBottle;

	public bool dropOnRight;
	public bool isPickableBottle;

	void Start ()
	{
		bottlesToPass = Random.Range(minRange, maxRange);
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Any collider is counted, not only bottles; once zero is reached the flag stays set until
		// a Bottle-tagged collider enters.
		bottlesToPass--;
		if(bottlesToPass == 0)
		{
			dropBottle = true;
		}

		if (other.gameObject.tag == "Bottle" && dropBottle)
		{
			dropBottle = false;
			bottlesToPass = Random.Range(minRange, maxRange);
			SheepController bottle = other.gameObject.GetComponent<SheepController>();
			if (bottle != null)
			{
				bottle.DropBottle(dropOnRight, isPickableBottle);
			}
		}
	}
}
