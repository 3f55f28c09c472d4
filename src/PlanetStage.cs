/*
 * Builds the list of planets for one stage and scrolls it to the player's current planet. When the
 * object is enabled it fills a 90-slot array, but only for the ten slots that belong to
 * `_stageId`. Each slot gets an instance of the `_planetItem` prefab, with its stars, labels and
 * button set from `VerifyManager`, the planet data table and `Language`. A coroutine then enables
 * the grid and, after a short delay, shifts the panel using the offset that `CurrentPosition`
 * returns. `OnDisable` destroys the instances and resets the clip offset, so each enable rebuilds
 * the list from scratch.
 */
using UnityEngine;
using System.Collections;

public class PlanetStage : MonoBehaviour {

	/// <summary>
	/// Planet instances indexed by 0-based planet number across all stages (0..89); only the
	/// current stage's ten slots are filled.
	/// </summary>
	GameObject[] _planet;
	GameObject _planetGrid;

	/// <summary>
	/// Selects the block of ten planets shown: stage s covers indices s*10 to s*10+9, so stage 2
	/// shows indices 20..29. Values outside 0..8 create no items.
	/// </summary>
	public int _stageId;
	public GameObject _planetItem;

	private void OnEnable()
	{
		// Reallocated on every enable, so only items from the current activation are tracked;
		// `OnDisable` has already destroyed the previous ones.
		_planet = new GameObject[90];
		_planetGrid = transform.FindChild ("UIGrid").gameObject;
		
		// Each branch accepts i only inside its stage's range. The net effect is that
		// `PlanetCreate` runs for i from `_stageId*10` to `_stageId*10+9`.
		for(int i=0; i<_planet.Length; i++)
		{
			if(_stageId == 0 && i>=0 && i<10)
			{
				PlanetCreate(i);
			}
			else if(_stageId == 1 && i>=10 && i<20)
			{
				PlanetCreate(i);
			}
			else if(_stageId == 2 && i>=20 && i<30)
			{
				PlanetCreate(i);
			}
			else if(_stageId == 3 && i>=30 && i<40)
			{
				PlanetCreate(i);
			}
			else if(_stageId == 4 && i>=40 && i<50)
			{
				PlanetCreate(i);
			}
			else if(_stageId == 5 && i>=50 && i<60)
			{
				PlanetCreate(i);
			}
			else if(_stageId == 6 && i>=60 && i<70)
			{
				PlanetCreate(i);
			}
			else if(_stageId == 7 && i>=70 && i<80)
			{
				PlanetCreate(i);
			}
			else if(_stageId == 8 && i>=80 && i<90)
			{
				PlanetCreate(i);
			}
		}

		// Runs after all items are parented to the grid, so the grid's layout and the scroll
		// offset apply to the full set.
		StartCoroutine(WaitLerp());
	}//OnEnable

	/// <summary>
	/// `id` is the 0-based planet index. Data lookups and the item's `_id` use `id + 1`, the
	/// 1-based planet number.
	/// </summary>
	void PlanetCreate(int id)
	{
		_planet [id] = NGUITools.AddChild (_planetGrid.gameObject, _planetItem);
		GamePlanetItem planetItem = _planet [id].GetComponent<GamePlanetItem> ();
		planetItem.name = "GamePlanetItem" + id;
		planetItem._planetStage = UIManager.Instance._planetManager;
		// Every planet in a stage shares one texture, picked by `_stageId` rather than by planet.
		planetItem._itemTexture.mainTexture = CharacterTexture.Instance._planetTexture [_stageId];
	
		// Shows 0 to 3 stars from the saved score. A value outside 0..3 matches no branch and
		// leaves the prefab's star objects as they are.
		if (SingletonDontDestroy<VerifyManager>.Instance._star [id] == 0) 
		{
			planetItem._planetStar[0].SetActive(false);
			planetItem._planetStar[1].SetActive(false);
			planetItem._planetStar[2].SetActive(false);
		}
		if (SingletonDontDestroy<VerifyManager>.Instance._star [id] == 1) 
		{
			planetItem._planetStar[0].SetActive(true);
			planetItem._planetStar[1].SetActive(false);
			planetItem._planetStar[2].SetActive(false);
		}
		if (SingletonDontDestroy<VerifyManager>.Instance._star [id] == 2) 
		{
			planetItem._planetStar[0].SetActive(true);
			planetItem._planetStar[1].SetActive(true);
			planetItem._planetStar[2].SetActive(false);
		}
		if (SingletonDontDestroy<VerifyManager>.Instance._star [id] == 3) 
		{
			planetItem._planetStar[0].SetActive(true);
			planetItem._planetStar[1].SetActive(true);
			planetItem._planetStar[2].SetActive(true);
		}
	
		planetItem._planetLabel.text = Language.Instance.PlanetStageName (id + 1);
		planetItem._pointLabel.text = Language.Instance.StringLocal (42) + " " + TBL.DataTable.Planet.map[id + 1].NeedEnergy;
		planetItem._gameLabel.text = Language.Instance.StringLocal (44);
		planetItem._id = id + 1;
		planetItem._gameButton.onClick.Add (new EventDelegate(planetItem.StartGame));

		// `_currentPlanet` is compared as a 1-based number against the 0-based id. With
		// `_currentPlanet` = 3, ids 0..2 (planets 1..3) keep their button and id 3 (planet 4)
		// onward are hidden.
		if (SingletonDontDestroy<VerifyManager>.Instance._currentPlanet <= id) {
			planetItem._gameButton.gameObject.SetActive(false);
		}

		// Only planet number 1 is checked. Once progress passes it, its button stays visible but
		// gets no clicks, because the collider is off, and is drawn with the grey sprite.
		if (SingletonDontDestroy<VerifyManager>.Instance._currentPlanet > 1 && planetItem._id == 1) {
		
			planetItem._gameButton.GetComponent <BoxCollider> ().enabled = false;
			planetItem._gameButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "GrayButton";
		}
	}//PlanetCreate

	IEnumerator WaitLerp()
	{
		// The first delay gives the newly added children time to exist before the grid is enabled
		// to arrange them.
		yield return new WaitForSeconds (0.2f);
		// Lerp with t = `deltaTime` gives an alpha between 0.995 and 1, depending on the current
		// frame time.
		GetComponent<UIPanel> ().alpha = Mathf.Lerp (0.995f, 1f, Time.deltaTime * 1f);
		_planetGrid.GetComponent<UIGrid> ().enabled = true;
		// The second delay lets the grid finish placing the items before the view is shifted to
		// the current planet.
		yield return new WaitForSeconds (0.2f);
		// Shifting the clip offset by +x and the panel's local position by -x together scroll the
		// view while keeping the clip window over the content. x comes from `CurrentPosition`.
		GetComponent<UIPanel> ().clipOffset = new Vector2(CurrentPosition(SingletonDontDestroy<VerifyManager>.Instance._currentPlanet), 0);
		transform.localPosition = new Vector2(-CurrentPosition(SingletonDontDestroy<VerifyManager>.Instance._currentPlanet), 0);
		UIManager.Instance.BackButtonActive ();
	}//WaitLerp

	void OnDisable()
	{
		for (int i = 0; i < _planet.Length; i++) 
		{
			// Slots outside the current stage were never assigned and are passed to `Destroy` as
			// null.
			Destroy (_planet [i]);
		}
		// Only the clip offset is reset here; local position is set again by `WaitLerp` on the
		// next enable.
		GetComponent<UIPanel> ().clipOffset = new Vector2 (0, 0);
	}//OnDisable
	/// <summary>
	/// Maps a 1-based planet number to a horizontal scroll offset within the current stage. The
	/// first two planets of a stage share 11 and the last two share 2213. For stage 1, planet 14
	/// returns 630.8933. A number outside the stage's range, such as 25 while `_stageId` is 1,
	/// matches nothing and returns the default 11.
	/// </summary>
	float CurrentPosition(int _id)
	{
		// Default for any `_stageId` or planet number that no branch matches.
		float _pos = 11;

		if (_stageId == 0)
		{
			if(_id == 1)
			{
				_pos = 11;
			}
			else if(_id == 2)
			{
				_pos = 11;
			}
			else if(_id == 3)
			{
				_pos = 306.453f;
			}
			else if(_id == 4)
			{
				_pos = 630.8933f;
			}
			else if(_id == 5)
			{
				_pos = 944.3276f;
			}
			else if(_id == 6)
			{
				_pos = 1261.533f;
			}
			else if(_id == 7)
			{
				_pos = 1588.996f;
			}
			else if(_id == 8)
			{
				_pos = 1900.224f;
			}
			else if(_id == 9)
			{
				_pos = 2213f;
			}
			else if(_id == 10)
			{
				_pos = 2213f;
			}
		}//Stage 1

		else if (_stageId == 1)
		{
			if(_id == 11)
			{
				_pos = 11;
			}
			else if(_id == 12)
			{
				_pos = 11;
			}
			else if(_id == 13)
			{
				_pos = 306.453f;
			}
			else if(_id == 14)
			{
				_pos = 630.8933f;
			}
			else if(_id == 15)
			{
				_pos = 944.3276f;
			}
			else if(_id == 16)
			{
				_pos = 1261.533f;
			}
			else if(_id == 17)
			{
				_pos = 1588.996f;
			}
			else if(_id == 18)
			{
				_pos = 1900.224f;
			}
			else if(_id == 19)
			{
				_pos = 2213f;
			}
			else if(_id == 20)
			{
				_pos = 2213f;
			}
		}//Stage 2

		else if (_stageId == 2)
		{
			if(_id == 21)
			{
				_pos = 11;
			}
			else if(_id == 22)
			{
				_pos = 11;
			}
			else if(_id == 23)
			{
				_pos = 306.453f;
			}
			else if(_id == 24)
			{
				_pos = 630.8933f;
			}
			else if(_id == 25)
			{
				_pos = 944.3276f;
			}
			else if(_id == 26)
			{
				_pos = 1261.533f;
			}
			else if(_id == 27)
			{
				_pos = 1588.996f;
			}
			else if(_id == 28)
			{
				_pos = 1900.224f;
			}
			else if(_id == 29)
			{
				_pos = 2213f;
			}
			else if(_id == 30)
			{
				_pos = 2213f;
			}
		}//Stage 3
		
		else if (_stageId == 3)
		{
			if(_id == 31)
			{
				_pos = 11;
			}
			else if(_id == 32)
			{
				_pos = 11;
			}
			else if(_id == 33)
			{
				_pos = 306.453f;
			}
			else if(_id == 34)
			{
				_pos = 630.8933f;
			}
			else if(_id == 35)
			{
				_pos = 944.3276f;
			}
			else if(_id == 36)
			{
				_pos = 1261.533f;
			}
			else if(_id == 37)
			{
				_pos = 1588.996f;
			}
			else if(_id == 38)
			{
				_pos = 1900.224f;
			}
			else if(_id == 39)
			{
				_pos = 2213f;
			}
			else if(_id == 40)
			{
				_pos = 2213f;
			}
		}//Stage 4

		else if (_stageId == 4)
		{
			if(_id == 41)
			{
				_pos = 11;
			}
			else if(_id == 42)
			{
				_pos = 11;
			}
			else if(_id == 43)
			{
				_pos = 306.453f;
			}
			else if(_id == 44)
			{
				_pos = 630.8933f;
			}
			else if(_id == 45)
			{
				_pos = 944.3276f;
			}
			else if(_id == 46)
			{
				_pos = 1261.533f;
			}
			else if(_id == 47)
			{
				_pos = 1588.996f;
			}
			else if(_id == 48)
			{
				_pos = 1900.224f;
			}
			else if(_id == 49)
			{
				_pos = 2213f;
			}
			else if(_id == 50)
			{
				_pos = 2213f;
			}
		}//Stage 5

		else if (_stageId == 5)
		{
			if(_id == 51)
			{
				_pos = 11;
			}
			else if(_id == 52)
			{
				_pos = 11;
			}
			else if(_id == 53)
			{
				_pos = 306.453f;
			}
			else if(_id == 54)
			{
				_pos = 630.8933f;
			}
			else if(_id == 55)
			{
				_pos = 944.3276f;
			}
			else if(_id == 56)
			{
				_pos = 1261.533f;
			}
			else if(_id == 57)
			{
				_pos = 1588.996f;
			}
			else if(_id == 58)
			{
				_pos = 1900.224f;
			}
			else if(_id == 59)
			{
				_pos = 2213f;
			}
			else if(_id == 60)
			{
				_pos = 2213f;
			}
		}//Stage 6

		else if (_stageId == 6)
		{
			if(_id == 61)
			{
				_pos = 11;
			}
			else if(_id == 62)
			{
				_pos = 11;
			}
			else if(_id == 63)
			{
				_pos = 306.453f;
			}
			else if(_id == 64)
			{
				_pos = 630.8933f;
			}
			else if(_id == 65)
			{
				_pos = 944.3276f;
			}
			else if(_id == 66)
			{
				_pos = 1261.533f;
			}
			else if(_id == 67)
			{
				_pos = 1588.996f;
			}
			else if(_id == 68)
			{
				_pos = 1900.224f;
			}
			else if(_id == 69)
			{
				_pos = 2213f;
			}
			else if(_id == 70)
			{
				_pos = 2213f;
			}
		}//Stage 7

		else if (_stageId == 7)
		{
			if(_id == 71)
			{
				_pos = 11;
			}
			else if(_id == 72)
			{
				_pos = 11;
			}
			else if(_id == 73)
			{
				_pos = 306.453f;
			}
			else if(_id == 74)
			{
				_pos = 630.8933f;
			}
			else if(_id == 75)
			{
				_pos = 944.3276f;
			}
			else if(_id == 76)
			{
				_pos = 1261.533f;
			}
			else if(_id == 77)
			{
				_pos = 1588.996f;
			}
			else if(_id == 78)
			{
				_pos = 1900.224f;
			}
			else if(_id == 79)
			{
				_pos = 2213f;
			}
			else if(_id == 80)
			{
				_pos = 2213f;
			}
		}//Stage 8
		
		else if (_stageId == 8)
		{
			if(_id == 81)
			{
				_pos = 11;
			}
			else if(_id == 82)
			{
				_pos = 11;
			}
			else if(_id == 83)
			{
				_pos = 306.453f;
			}
			else if(_id == 84)
			{
				_pos = 630.8933f;
			}
			else if(_id == 85)
			{
				_pos = 944.3276f;
			}
			else if(_id == 86)
			{
				_pos = 1261.533f;
			}
			else if(_id == 87)
			{
				_pos = 1588.996f;
			}
			else if(_id == 88)
			{
				_pos = 1900.224f;
			}
			else if(_id == 89)
			{
				_pos = 2213f;
			}
			else if(_id == 90)
			{
				_pos = 2213f;
			}
		}
		
		return _pos;
	}//CurrentPosition
}//class
