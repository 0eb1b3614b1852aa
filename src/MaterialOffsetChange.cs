/*
 * Scrolls the main texture of this renderer during gameplay only, along X, Y or both. The offset
 * is Time.time times scrollSpeed, so it keeps growing instead of wrapping.
 */
using UnityEngine;

public class MaterialOffsetChange : MonoBehaviour {
	public Renderer rend;
	public float scrollSpeed = 0.5f;
	public bool Xaxis;
	public bool Yaxis;
	public bool DownToTop;
	private float Xoffset;
	private float Yoffset;
	// Use this for initialization
	void Start () {
		rend = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {

		if(StaticVariable.mGameState!=eGameState.GamePlay)
		return;

		if (Yaxis && Xaxis)
		{
			Xoffset = Time.time * scrollSpeed;
			Yoffset = Time.time * scrollSpeed;
		}
		else if (Xaxis) {
			Xoffset = Time.time * scrollSpeed;
		}
		else if(Yaxis)
		{
			if (DownToTop)
			{
					// DownToTop reverses only the Y-only case. When both axes are set, it is
					// ignored.
					Yoffset = Time.time * scrollSpeed* -1;
			}
			else
			{
					Yoffset = Time.time * scrollSpeed;					
			}
		}

		rend.material.SetTextureOffset ("_MainTex",new Vector2 (Xoffset, Yoffset));
	}
}
