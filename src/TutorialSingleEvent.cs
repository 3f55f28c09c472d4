/*
 * Handlers for one-shot tutorial buttons. Each resets TutorialManager's HUD panel depth to 0, runs
 * the matching TutorialManager action, clears UISetting._timeCheck after that call and destroys
 * its own object, so each button works once.
 */
using UnityEngine;

public class TutorialSingleEvent : MonoBehaviour {


	public void SingTutorial() {
		TutorialManager.Instance._hudPanel.depth = 0;
		TutorialManager.Instance.SingleTutorial();
		UISetting.Instance._timeCheck = false;
		// Destroy takes effect at the end of the frame, after the lines above have run.
		Destroy(gameObject);
	}



	public void HillingTutorial() {
		TutorialManager.Instance._hudPanel.depth = 0;
		TutorialManager.Instance.HillCreate();
		UISetting.Instance._timeCheck = false;
		// Stops the camera easing that Hilling started.
		TutorialManager.Instance._camCheck = false;
		Destroy(gameObject);
	}


	public void InfectionTutorial() {
		TutorialManager.Instance._hudPanel.depth = 0;
		TutorialManager.Instance.InfectionCreate();
		UISetting.Instance._timeCheck = false;
		TutorialManager.Instance._camCheck = false;
		Destroy(gameObject);
	}


	public void MissileAttackTutorial() {
		TutorialManager.Instance._hudPanel.depth = 0;
		TutorialManager.Instance.MissileArrackCreate();
		UISetting.Instance._timeCheck = false;
		TutorialManager.Instance._camCheck = false;
		Destroy(gameObject);
	}

}
