/*
 * Scrolls the belt's texture horizontally while shouldMove is set, with the offset driven by
 * elapsed game time.
 */
using UnityEngine;

public class ConveyerBeltMovement : MonoBehaviour
{
	
	[HideInInspector]
	public bool shouldMove;
	
	public float scrollSpeed = 0.5f;
	
	[SerializeField]
	private Renderer beltMeshRenderer;
	
	void Start ()
	{
		beltMeshRenderer = GetComponent<Renderer>();
	}
	
	void Update ()
	{
		if(shouldMove)
		{
			float offset = Time.time * scrollSpeed;
			// sharedMaterial changes the shared material itself, so every renderer using it
			// scrolls too.
			beltMeshRenderer.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(offset, 0));
		}
	}
}
