/*
 * Waits a set number of seconds of frame time, then optionally messages a receiver and destroys a
 * target object, which Start sets to this object when left unset.
 */
using UnityEngine;

public class AutoDestory : MonoBehaviour
{
	public GameObject destoryTarget = null;
	
	public string NotifyDestroyFunction = string.Empty;
	public GameObject completeReceiver = null;
	
	public float fDestoryDelay = 1f;
	private float fElapsedTime = 0f;
	
	void Start()
	{
		if(destoryTarget == null)
		{
			destoryTarget = this.gameObject;
		}
	}
	
	void Update()
	{
		fElapsedTime += Time.deltaTime;

		if(fElapsedTime >= fDestoryDelay)
		{
			if(completeReceiver != null)
			{
				// The message passes this object, not the target.
				completeReceiver.SendMessage(NotifyDestroyFunction, this.gameObject, SendMessageOptions.DontRequireReceiver);
			}
			
			GameObject.Destroy(destoryTarget);
			// Done once, also when the target is another object.
			enabled = false;
		}
	}
}
