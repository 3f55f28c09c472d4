/*
 * Scrolls the renderer's main texture diagonally by _squareMove per second, resetting
 * Time.timeScale to 1 on every frame.
 */
using UnityEngine;

public class BackgroundRenderer : MonoBehaviour {
	
	public Renderer		renderer;
	
	private float		offset;
	[SerializeField]private float		_squareMove = 0.1f;
	
	void Update()
	{
		if(Time.timeScale != 1)
		{
			Time.timeScale = 1;
		}
		
		offset += Time.deltaTime * _squareMove;
		
		renderer.material.SetTextureOffset("_MainTex", new Vector2(offset, offset));
	}
}
