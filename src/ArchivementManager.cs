/*
 * Builds an achievement list from the Archive table, one row per entry, pairing a progress counter
 * held by VerifyManager with the tier that counter has reached. Array index i reads table key i +
 * 1 and a counter chosen by i. Step finds the first tier whose threshold covers the counter, Max
 * returns that threshold, and RewardCount returns the reward for that tier. Start does all the
 * work once, filling each Archivement and a row prefab instance with labels and a sprite. A short
 * coroutine then enables the grid and raises a flag that Update reads to set the panel alpha for
 * 0.4 seconds, and Exit hides the object.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Serializable so that public fields of this type, such as the manager's array, are stored and
/// shown by Unity.
/// </summary>
[System.Serializable]
public class Archivement
{
	public string _name;
	/// <summary>
	/// Zero-based array index, one less than the Archive table key used for the same entry.
	/// </summary>
	public int _id;
	/// <summary>
	/// Tier 1 to 5 found by Step, or 0 when the counter is above every threshold or the index has
	/// no case in Step.
	/// </summary>
	public int _step;
	/// <summary>
	/// Threshold of the current tier from Max; it is 0 in the same cases where _step is 0, which
	/// makes Start show a plain count instead of current/max.
	/// </summary>
	public int _max;
	/// <summary>
	/// Counter value read through CurrentArchive when the row was built.
	/// </summary>
	public int _current;
	/// <summary>
	/// Reward amount for _step from RewardCount; it is 0 when _step is outside 1 to 5.
	/// </summary>
	public int _reward;
	/// <summary>
	/// StepKind string of the table entry, also used as the reward button's sprite name.
	/// </summary>
	public string _kind;
	
	/// <summary>
	/// Parameters shadow the fields of the same names, so each assignment needs the this qualifier.
	/// </summary>
	public Archivement(string _name, int _id, int _step, int _max, int _current, int _reward, string _kind)
	{
		this._name = _name;
		this._id = _id;
		this._step = _step;
		this._max = _max;
		this._current = _current;
		this._reward = _reward;
		this._kind = _kind;
	}
}

/// <summary>
/// Expects children at BackSprite/EditLabel, ExitButton and Panel/ItemScrollView/UIGrid, since
/// Start, Update and WaitItem look them up by path and call GetComponent on the result.
/// </summary>
public class ArchivementManager : MonoBehaviour {

	/// <summary>
	/// Rebuilt in Start with one slot per Archive table entry, so any contents assigned in the
	/// inspector are replaced.
	/// </summary>
	public Archivement[]		_archivement;
	
	/// <summary>
	/// Row prefab loaded from Resources in Start; it must carry an ArchivementItem component and
	/// the child paths used in the loop.
	/// </summary>
	private GameObject			_archiveItem;
	/// <summary>
	/// Row instances, parallel to _archivement by index.
	/// </summary>
	private GameObject[]		_item;
	
	/// <summary>
	/// True only during the 0.4 second window in WaitItem; Update reads it.
	/// </summary>
	private bool				_alphaCheck;

	// Use this for initialization
	void Start () {
		transform.FindChild("BackSprite/EditLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(118);
		
		// Exit is the only listener added here.
		transform.FindChild("ExitButton").GetComponent<UIButton>().onClick.Add(new EventDelegate(Exit));
		
		_archiveItem = Resources.Load("Lobby/ArchiveItem") as GameObject;
		
		// The table's Count sets the row count, but the helpers have cases only for indices 0 to
		// 7. Any further entries get tier 0, max 0, count 0, no reward and an empty kind.
		_archivement = new Archivement[TBL.DataTable.Archive.map.Count];
		_item = new GameObject[_archivement.Length];
		
		for(int i = 0; i < _archivement.Length; i++)
		{
			// Placeholder element so that RewardCount on the next line, which reads
			// _archivement[i]._step, finds a non-null entry. Its arguments run before the
			// assignment, so without this line that read would throw a NullReferenceException.
			_archivement[i] = new Archivement(Language.Instance.ArchivementName(i + 1), i, Step(i), Max(i), CurrentArchive(i), 0, string.Empty);
			// Replaces the placeholder with the full record; Step, Max and CurrentArchive run a
			// second time here.
			_archivement[i] = new Archivement(Language.Instance.ArchivementName(i + 1), i, Step(i),  Max(i), CurrentArchive(i), RewardCount(i), RewardKind(i));
			
			// Each row is parented under the grid that WaitItem enables later.
			_item[i] = NGUITools.AddChild(transform.FindChild("Panel/ItemScrollView/UIGrid").gameObject, _archiveItem);
			_item[i].GetComponent<ArchivementItem>()._archivement = _archivement[i];
			// Passes table key i + 1, giving the row all five StepReward values rather than only
			// the current tier's.
			_item[i].GetComponent<ArchivementItem>()._count = Count(i + 1);
			// Index suffix gives each row a distinct name, for example ArchiveItem0 through
			// ArchiveItem7 for eight entries.
			_item[i].name = "ArchiveItem" + i;
			
			_item[i].transform.FindChild("ArchiveLabel").GetComponent<UILabel>().text = _archivement[i]._name;
			_item[i].transform.FindChild("RewardButton/ArchiveLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(117);
			
			// Max is 0 once the counter passes every threshold or the index has no case, so the
			// row shows only the count.
			if(_archivement[i]._max == 0)
			{
				// N0 formats with group separators and no decimals in the current culture; for
				// example, 1200 becomes 1,200 under an English culture.
				_item[i].transform.FindChild("CountLabel").GetComponent<UILabel>().text = CurrentArchive(i).ToString("N0");
			}
			else
			{
				// Example: a counter of 70 with thresholds 10, 50, 100, 500 and 1000 gives Max
				// 100, so the label reads 70/100.
				_item[i].transform.FindChild("CountLabel").GetComponent<UILabel>().text = CurrentArchive(i) + "/" + _archivement[i]._max;
			}
			
			// The sprite name is the raw StepKind string, so an icon appears only if the atlas
			// holds a sprite with exactly that name.
			_item[i].transform.FindChild("RewardButton/KindItemSprite").GetComponent<UISprite>().spriteName = RewardKind(i);
		}
		
		// Started after every row exists, so the grid and alpha window act on the full list.
		StartCoroutine(WaitItem());
	}
	
	void Update()
	{
		if(_alphaCheck == true)
		{
			// Lerp runs between fixed endpoints with t = deltaTime × 5, so the value does not
			// build up across frames. At 60 fps t is about 0.083, and alpha is set to about 0.9954
			// each frame. The panel is also looked up by path on every frame of the window.
			transform.FindChild("Panel").GetComponent<UIPanel>().alpha = Mathf.Lerp(0.995f, 1, Time.deltaTime * 5);
		}
	}
	
	/// <summary>
	/// Takes the table key directly, since Start passes i + 1, and copies StepReward1 to
	/// StepReward5 into a five-element array whose index 0 is tier 1.
	/// </summary>
	int[] Count(int _id)
	{
		int[] _count = new int[5];
		
		_count[0] = TBL.DataTable.Archive.map[_id].StepReward1;
		_count[1] = TBL.DataTable.Archive.map[_id].StepReward2;
		_count[2] = TBL.DataTable.Archive.map[_id].StepReward3;
		_count[3] = TBL.DataTable.Archive.map[_id].StepReward4;
		_count[4] = TBL.DataTable.Archive.map[_id].StepReward5;
		
		return _count;
	}
	
	/// <summary>
	/// Waits 0.05 s, enables the grid, then holds _alphaCheck true for 0.4 s before clearing it.
	/// </summary>
	IEnumerator WaitItem()
	{
		yield return new WaitForSeconds(0.05f);
		
		transform.FindChild("Panel/ItemScrollView/UIGrid").GetComponent<UIGrid>().enabled = true;
		_alphaCheck = true;
		
		yield return new WaitForSeconds(0.4f);
		
		_alphaCheck = false;
	}
	
	/// <summary>
	/// Hooked to ExitButton in Start. Deactivating the object stops Update and running coroutines,
	/// and Unity does not call Start again on reactivation, so the list is not rebuilt when the
	/// panel is shown again.
	/// </summary>
	public void Exit()
	{
		SoundManager.Instance.PlaySound("UI/FX0178");
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Maps index 0 to 7 to table key index + 1 and returns that entry's StepKind, which is the
	/// same for every tier; any other index gets an empty string.
	/// </summary>
	string RewardKind(int _id)
	{
		string _kind = string.Empty;
		
		if(_id == 0)
		{
			_kind = TBL.DataTable.Archive.map[1].StepKind;
		}
		
		if(_id == 1)
		{
			_kind = TBL.DataTable.Archive.map[2].StepKind;
		}
		
		if(_id == 2)
		{
			_kind = TBL.DataTable.Archive.map[3].StepKind;
		}
		
		if(_id == 3)
		{
			_kind = TBL.DataTable.Archive.map[4].StepKind;
		}
		
		if(_id == 4)
		{
			_kind = TBL.DataTable.Archive.map[5].StepKind;
		}
		
		if(_id == 5)
		{
			_kind = TBL.DataTable.Archive.map[6].StepKind;
		}
		
		if(_id == 6)
		{
			_kind = TBL.DataTable.Archive.map[7].StepKind;
		}
		
		if(_id == 7)
		{
			_kind = TBL.DataTable.Archive.map[8].StepKind;
		}
		
		return _kind;
	}
	
	/// <summary>
	/// Needs _archivement[_id] to exist already, since it reads that element's _step; Start's
	/// placeholder construction provides it. The step picks StepReward1 to StepReward5 of table key
	/// _id + 1, so step 3 on index 0 reads map[1].StepReward3. Step 0, any step above 5, or any
	/// index above 7 yields 0.
	/// </summary>
	int RewardCount(int _id)
	{
		int _reward = 0;
		
		if(_id == 0)
		{
			if(_archivement[_id]._step == 1)
			{
				_reward = TBL.DataTable.Archive.map[1].StepReward1;
			}
			else if(_archivement[_id]._step == 2)
			{
				_reward = TBL.DataTable.Archive.map[1].StepReward2;
			}
			else if(_archivement[_id]._step == 3)
			{
				_reward = TBL.DataTable.Archive.map[1].StepReward3;
			}
			else if(_archivement[_id]._step == 4)
			{
				_reward = TBL.DataTable.Archive.map[1].StepReward4;
			}
			else if(_archivement[_id]._step == 5)
			{
				_reward = TBL.DataTable.Archive.map[1].StepReward5;
			}
		}
		
		if(_id == 1)
		{
			if(_archivement[_id]._step == 1)
			{
				_reward = TBL.DataTable.Archive.map[2].StepReward1;
			}
			else if(_archivement[_id]._step == 2)
			{
				_reward = TBL.DataTable.Archive.map[2].StepReward2;
			}
			else if(_archivement[_id]._step == 3)
			{
				_reward = TBL.DataTable.Archive.map[2].StepReward3;
			}
			else if(_archivement[_id]._step == 4)
			{
				_reward = TBL.DataTable.Archive.map[2].StepReward4;
			}
			else if(_archivement[_id]._step == 5)
			{
				_reward = TBL.DataTable.Archive.map[2].StepReward5;
			}
		}
		
		if(_id == 2)
		{
			if(_archivement[_id]._step == 1)
			{
				_reward = TBL.DataTable.Archive.map[3].StepReward1;
			}
			else if(_archivement[_id]._step == 2)
			{
				_reward = TBL.DataTable.Archive.map[3].StepReward2;
			}
			else if(_archivement[_id]._step == 3)
			{
				_reward = TBL.DataTable.Archive.map[3].StepReward3;
			}
			else if(_archivement[_id]._step == 4)
			{
				_reward = TBL.DataTable.Archive.map[3].StepReward4;
			}
			else if(_archivement[_id]._step == 5)
			{
				_reward = TBL.DataTable.Archive.map[3].StepReward5;
			}
		}
		
		if(_id == 3)
		{
			if(_archivement[_id]._step == 1)
			{
				_reward = TBL.DataTable.Archive.map[4].StepReward1;
			}
			else if(_archivement[_id]._step == 2)
			{
				_reward = TBL.DataTable.Archive.map[4].StepReward2;
			}
			else if(_archivement[_id]._step == 3)
			{
				_reward = TBL.DataTable.Archive.map[4].StepReward3;
			}
			else if(_archivement[_id]._step == 4)
			{
				_reward = TBL.DataTable.Archive.map[4].StepReward4;
			}
			else if(_archivement[_id]._step == 5)
			{
				_reward = TBL.DataTable.Archive.map[4].StepReward5;
			}
		}
		
		if(_id == 4)
		{
			if(_archivement[_id]._step == 1)
			{
				_reward = TBL.DataTable.Archive.map[5].StepReward1;
			}
			else if(_archivement[_id]._step == 2)
			{
				_reward = TBL.DataTable.Archive.map[5].StepReward2;
			}
			else if(_archivement[_id]._step == 3)
			{
				_reward = TBL.DataTable.Archive.map[5].StepReward3;
			}
			else if(_archivement[_id]._step == 4)
			{
				_reward = TBL.DataTable.Archive.map[5].StepReward4;
			}
			else if(_archivement[_id]._step == 5)
			{
				_reward = TBL.DataTable.Archive.map[5].StepReward5;
			}
		}
		
		if(_id == 5)
		{
			if(_archivement[_id]._step == 1)
			{
				_reward = TBL.DataTable.Archive.map[6].StepReward1;
			}
			else if(_archivement[_id]._step == 2)
			{
				_reward = TBL.DataTable.Archive.map[6].StepReward2;
			}
			else if(_archivement[_id]._step == 3)
			{
				_reward = TBL.DataTable.Archive.map[6].StepReward3;
			}
			else if(_archivement[_id]._step == 4)
			{
				_reward = TBL.DataTable.Archive.map[6].StepReward4;
			}
			else if(_archivement[_id]._step == 5)
			{
				_reward = TBL.DataTable.Archive.map[6].StepReward5;
			}
		}
		
		if(_id == 6)
		{
			if(_archivement[_id]._step == 1)
			{
				_reward = TBL.DataTable.Archive.map[7].StepReward1;
			}
			else if(_archivement[_id]._step == 2)
			{
				_reward = TBL.DataTable.Archive.map[7].StepReward2;
			}
			else if(_archivement[_id]._step == 3)
			{
				_reward = TBL.DataTable.Archive.map[7].StepReward3;
			}
			else if(_archivement[_id]._step == 4)
			{
				_reward = TBL.DataTable.Archive.map[7].StepReward4;
			}
			else if(_archivement[_id]._step == 5)
			{
				_reward = TBL.DataTable.Archive.map[7].StepReward5;
			}
		}
		
		if(_id == 7)
		{
			if(_archivement[_id]._step == 1)
			{
				_reward = TBL.DataTable.Archive.map[8].StepReward1;
			}
			else if(_archivement[_id]._step == 2)
			{
				_reward = TBL.DataTable.Archive.map[8].StepReward2;
			}
			else if(_archivement[_id]._step == 3)
			{
				_reward = TBL.DataTable.Archive.map[8].StepReward3;
			}
			else if(_archivement[_id]._step == 4)
			{
				_reward = TBL.DataTable.Archive.map[8].StepReward4;
			}
			else if(_archivement[_id]._step == 5)
			{
				_reward = TBL.DataTable.Archive.map[8].StepReward5;
			}
		}
		
		return _reward;
	}
	
	/// <summary>
	/// Each index 0 to 7 reads one VerifyManager counter, and this pairing must match the one
	/// repeated in Step and Max; any other index returns 0.
	/// </summary>
	int CurrentArchive(int _id)
	{
		int _count = 0;
		
		if(_id == 0)
		{
			_count = VerifyManager.Instance._zombieKillCount;
		}
		else if(_id == 1)
		{
			_count = VerifyManager.Instance._colleagueCount;
		}
		else if(_id == 2)
		{
			_count = VerifyManager.Instance._starCont;
		}
		else if(_id == 3)
		{
			_count = VerifyManager.Instance._stageCount;
		}
		else if(_id == 4)
		{
			_count = VerifyManager.Instance._levelUpCount;
		}
		else if(_id == 5)
		{
			_count = VerifyManager.Instance._pickUpCount;
		}
		else if(_id == 6)
		{
			_count = VerifyManager.Instance._bossAttackCount;
		}
		else if(_id == 7)
		{
			_count = VerifyManager.Instance._aboriginalRescueCount;
		}
		
		return _count;
	}
	
	/// <summary>
	/// Checks StepMax1 to StepMax5 of table key _id + 1 in order and returns the first tier whose
	/// threshold is at least the counter, so a counter equal to a threshold stays on that tier.
	/// With thresholds 10, 50, 100, 500 and 1000, a counter of 10 gives 1, 70 gives 3, and 1200
	/// passes every threshold and gives 0. The result is the lowest unmet tier only when the
	/// thresholds rise.
	/// </summary>
	int Step(int _id)
	{
		int _count = 0;
		
		if(_id == 0)
		{
			if(TBL.DataTable.Archive.map[1].StepMax1 >= VerifyManager.Instance._zombieKillCount)
			{
				_count = 1;
			}
			else if(TBL.DataTable.Archive.map[1].StepMax2 >= VerifyManager.Instance._zombieKillCount)
			{
				_count = 2;
			}
			else if(TBL.DataTable.Archive.map[1].StepMax3 >= VerifyManager.Instance._zombieKillCount)
			{
				_count = 3;
			}
			else if(TBL.DataTable.Archive.map[1].StepMax4 >= VerifyManager.Instance._zombieKillCount)
			{
				_count = 4;
			}
			else if(TBL.DataTable.Archive.map[1].StepMax5 >= VerifyManager.Instance._zombieKillCount)
			{
				_count = 5;
			}
		}
		else if(_id == 1)
		{			
			if(TBL.DataTable.Archive.map[2].StepMax1 >= VerifyManager.Instance._colleagueCount)
			{
				_count = 1;
			}
			else if(TBL.DataTable.Archive.map[2].StepMax2 >= VerifyManager.Instance._colleagueCount)
			{
				_count = 2;
			}
			else if(TBL.DataTable.Archive.map[2].StepMax3 >= VerifyManager.Instance._colleagueCount)
			{
				_count = 3;
			}
			else if(TBL.DataTable.Archive.map[2].StepMax4 >= VerifyManager.Instance._colleagueCount)
			{
				_count = 4;
			}
			else if(TBL.DataTable.Archive.map[2].StepMax5 >= VerifyManager.Instance._colleagueCount)
			{
				_count = 5;
			}
		}
		else if(_id == 2)
		{
			if(TBL.DataTable.Archive.map[3].StepMax1 >= VerifyManager.Instance._starCont)
			{
				_count = 1;
			}
			else if(TBL.DataTable.Archive.map[3].StepMax2 >= VerifyManager.Instance._starCont)
			{
				_count = 2;
			}
			else if(TBL.DataTable.Archive.map[3].StepMax3 >= VerifyManager.Instance._starCont)
			{
				_count = 3;
			}
			else if(TBL.DataTable.Archive.map[3].StepMax4 >= VerifyManager.Instance._starCont)
			{
				_count = 4;
			}
			else if(TBL.DataTable.Archive.map[3].StepMax5 >= VerifyManager.Instance._starCont)
			{
				_count = 5;
			}
		}
		else if(_id == 3)
		{
			if(TBL.DataTable.Archive.map[4].StepMax1 >= VerifyManager.Instance._stageCount)
			{
				_count = 1;
			}
			else if(TBL.DataTable.Archive.map[4].StepMax2 >= VerifyManager.Instance._stageCount)
			{
				_count = 2;
			}
			else if(TBL.DataTable.Archive.map[4].StepMax3 >= VerifyManager.Instance._stageCount)
			{
				_count = 3;
			}
			else if(TBL.DataTable.Archive.map[4].StepMax4 >= VerifyManager.Instance._stageCount)
			{
				_count = 4;
			}
			else if(TBL.DataTable.Archive.map[4].StepMax5 >= VerifyManager.Instance._stageCount)
			{
				_count = 5;
			}
		}
		else if(_id == 4)
		{
			if(TBL.DataTable.Archive.map[5].StepMax1 >= VerifyManager.Instance._levelUpCount)
			{
				_count = 1;
			}
			else if(TBL.DataTable.Archive.map[5].StepMax2 >= VerifyManager.Instance._levelUpCount)
			{
				_count = 2;
			}
			else if(TBL.DataTable.Archive.map[5].StepMax3 >= VerifyManager.Instance._levelUpCount)
			{
				_count = 3;
			}
			else if(TBL.DataTable.Archive.map[5].StepMax4 >= VerifyManager.Instance._levelUpCount)
			{
				_count = 4;
			}
			else if(TBL.DataTable.Archive.map[5].StepMax5 >= VerifyManager.Instance._levelUpCount)
			{
				_count = 5;
			}
		}
		else if(_id == 5)
		{
			if(TBL.DataTable.Archive.map[6].StepMax1 >= VerifyManager.Instance._pickUpCount)
			{
				_count = 1;
			}
			else if(TBL.DataTable.Archive.map[6].StepMax2 >= VerifyManager.Instance._pickUpCount)
			{
				_count = 2;
			}
			else if(TBL.DataTable.Archive.map[6].StepMax3 >= VerifyManager.Instance._pickUpCount)
			{
				_count = 3;
			}
			else if(TBL.DataTable.Archive.map[6].StepMax4 >= VerifyManager.Instance._pickUpCount)
			{
				_count = 4;
			}
			else if(TBL.DataTable.Archive.map[6].StepMax5 >= VerifyManager.Instance._pickUpCount)
			{
				_count = 5;
			}
		}
		else if(_id == 6)
		{
			if(TBL.DataTable.Archive.map[7].StepMax1 >= VerifyManager.Instance._bossAttackCount)
			{
				_count = 1;
			}
			else if(TBL.DataTable.Archive.map[7].StepMax2 >= VerifyManager.Instance._bossAttackCount)
			{
				_count = 2;
			}
			else if(TBL.DataTable.Archive.map[7].StepMax3 >= VerifyManager.Instance._bossAttackCount)
			{
				_count = 3;
			}
			else if(TBL.DataTable.Archive.map[7].StepMax4 >= VerifyManager.Instance._bossAttackCount)
			{
				_count = 4;
			}
			else if(TBL.DataTable.Archive.map[7].StepMax5 >= VerifyManager.Instance._bossAttackCount)
			{
				_count = 5;
			}
		}
		else if(_id == 7)
		{
			if(TBL.DataTable.Archive.map[8].StepMax1 >= VerifyManager.Instance._aboriginalRescueCount)
			{
				_count = 1;
			}
			else if(TBL.DataTable.Archive.map[8].StepMax2 >= VerifyManager.Instance._aboriginalRescueCount)
			{
				_count = 2;
			}
			else if(TBL.DataTable.Archive.map[8].StepMax3 >= VerifyManager.Instance._aboriginalRescueCount)
			{
				_count = 3;
			}
			else if(TBL.DataTable.Archive.map[8].StepMax4 >= VerifyManager.Instance._aboriginalRescueCount)
			{
				_count = 4;
			}
			else if(TBL.DataTable.Archive.map[8].StepMax5 >= VerifyManager.Instance._aboriginalRescueCount)
			{
				_count = 5;
			}
		}
		
		return _count;
	}
	
	/// <summary>
	/// Runs the same search as Step but returns the matched threshold instead of its tier number,
	/// so the two must be changed together. With the thresholds 10, 50, 100, 500 and 1000, a
	/// counter of 70 gives 100 and 1200 gives 0.
	/// </summary>
	int Max(int _id)
	{
		int _count = 0;
		
		if(_id == 0)
		{
			if(TBL.DataTable.Archive.map[1].StepMax1 >= VerifyManager.Instance._zombieKillCount)
			{
				_count = TBL.DataTable.Archive.map[1].StepMax1;
			}
			else if(TBL.DataTable.Archive.map[1].StepMax2 >= VerifyManager.Instance._zombieKillCount)
			{
				_count = TBL.DataTable.Archive.map[1].StepMax2;
			}
			else if(TBL.DataTable.Archive.map[1].StepMax3 >= VerifyManager.Instance._zombieKillCount)
			{
				_count = TBL.DataTable.Archive.map[1].StepMax3;
			}
			else if(TBL.DataTable.Archive.map[1].StepMax4 >= VerifyManager.Instance._zombieKillCount)
			{
				_count = TBL.DataTable.Archive.map[1].StepMax4;
			}
			else if(TBL.DataTable.Archive.map[1].StepMax5 >= VerifyManager.Instance._zombieKillCount)
			{
				_count = TBL.DataTable.Archive.map[1].StepMax5;
			}
		}
		else if(_id == 1)
		{			
			if(TBL.DataTable.Archive.map[2].StepMax1 >= VerifyManager.Instance._colleagueCount)
			{
				_count = TBL.DataTable.Archive.map[2].StepMax1;
			}
			else if(TBL.DataTable.Archive.map[2].StepMax2 >= VerifyManager.Instance._colleagueCount)
			{
				_count = TBL.DataTable.Archive.map[2].StepMax2;
			}
			else if(TBL.DataTable.Archive.map[2].StepMax3 >= VerifyManager.Instance._colleagueCount)
			{
				_count = TBL.DataTable.Archive.map[2].StepMax3;
			}
			else if(TBL.DataTable.Archive.map[2].StepMax4 >= VerifyManager.Instance._colleagueCount)
			{
				_count = TBL.DataTable.Archive.map[2].StepMax4;
			}
			else if(TBL.DataTable.Archive.map[2].StepMax5 >= VerifyManager.Instance._colleagueCount)
			{
				_count = TBL.DataTable.Archive.map[2].StepMax5;
			}
		}
		else if(_id == 2)
		{
			if(TBL.DataTable.Archive.map[3].StepMax1 >= VerifyManager.Instance._starCont)
			{
				_count = TBL.DataTable.Archive.map[3].StepMax1;
			}
			else if(TBL.DataTable.Archive.map[3].StepMax2 >= VerifyManager.Instance._starCont)
			{
				_count = TBL.DataTable.Archive.map[3].StepMax2;
			}
			else if(TBL.DataTable.Archive.map[3].StepMax3 >= VerifyManager.Instance._starCont)
			{
				_count = TBL.DataTable.Archive.map[3].StepMax3;
			}
			else if(TBL.DataTable.Archive.map[3].StepMax4 >= VerifyManager.Instance._starCont)
			{
				_count = TBL.DataTable.Archive.map[3].StepMax4;
			}
			else if(TBL.DataTable.Archive.map[3].StepMax5 >= VerifyManager.Instance._starCont)
			{
				_count = TBL.DataTable.Archive.map[3].StepMax5;
			}
		}
		else if(_id == 3)
		{
			if(TBL.DataTable.Archive.map[4].StepMax1 >= VerifyManager.Instance._stageCount)
			{
				_count = TBL.DataTable.Archive.map[4].StepMax1;
			}
			else if(TBL.DataTable.Archive.map[4].StepMax2 >= VerifyManager.Instance._stageCount)
			{
				_count = TBL.DataTable.Archive.map[4].StepMax2;
			}
			else if(TBL.DataTable.Archive.map[4].StepMax3 >= VerifyManager.Instance._stageCount)
			{
				_count = TBL.DataTable.Archive.map[4].StepMax3;
			}
			else if(TBL.DataTable.Archive.map[4].StepMax4 >= VerifyManager.Instance._stageCount)
			{
				_count = TBL.DataTable.Archive.map[4].StepMax4;
			}
			else if(TBL.DataTable.Archive.map[4].StepMax5 >= VerifyManager.Instance._stageCount)
			{
				_count = TBL.DataTable.Archive.map[4].StepMax5;
			}
		}
		else if(_id == 4)
		{
			if(TBL.DataTable.Archive.map[5].StepMax1 >= VerifyManager.Instance._levelUpCount)
			{
				_count = TBL.DataTable.Archive.map[5].StepMax1;
			}
			else if(TBL.DataTable.Archive.map[5].StepMax2 >= VerifyManager.Instance._levelUpCount)
			{
				_count = TBL.DataTable.Archive.map[5].StepMax2;
			}
			else if(TBL.DataTable.Archive.map[5].StepMax3 >= VerifyManager.Instance._levelUpCount)
			{
				_count = TBL.DataTable.Archive.map[5].StepMax3;
			}
			else if(TBL.DataTable.Archive.map[5].StepMax4 >= VerifyManager.Instance._levelUpCount)
			{
				_count = TBL.DataTable.Archive.map[5].StepMax4;
			}
			else if(TBL.DataTable.Archive.map[5].StepMax5 >= VerifyManager.Instance._levelUpCount)
			{
				_count = TBL.DataTable.Archive.map[5].StepMax5;
			}
		}
		else if(_id == 5)
		{
			if(TBL.DataTable.Archive.map[6].StepMax1 >= VerifyManager.Instance._pickUpCount)
			{
				_count = TBL.DataTable.Archive.map[6].StepMax1;
			}
			else if(TBL.DataTable.Archive.map[6].StepMax2 >= VerifyManager.Instance._pickUpCount)
			{
				_count = TBL.DataTable.Archive.map[6].StepMax2;
			}
			else if(TBL.DataTable.Archive.map[6].StepMax3 >= VerifyManager.Instance._pickUpCount)
			{
				_count = TBL.DataTable.Archive.map[6].StepMax3;
			}
			else if(TBL.DataTable.Archive.map[6].StepMax4 >= VerifyManager.Instance._pickUpCount)
			{
				_count = TBL.DataTable.Archive.map[6].StepMax4;
			}
			else if(TBL.DataTable.Archive.map[6].StepMax5 >= VerifyManager.Instance._pickUpCount)
			{
				_count = TBL.DataTable.Archive.map[6].StepMax5;
			}
		}
		else if(_id == 6)
		{
			if(TBL.DataTable.Archive.map[7].StepMax1 >= VerifyManager.Instance._bossAttackCount)
			{
				_count = TBL.DataTable.Archive.map[7].StepMax1;
			}
			else if(TBL.DataTable.Archive.map[7].StepMax2 >= VerifyManager.Instance._bossAttackCount)
			{
				_count = TBL.DataTable.Archive.map[7].StepMax2;
			}
			else if(TBL.DataTable.Archive.map[7].StepMax3 >= VerifyManager.Instance._bossAttackCount)
			{
				_count = TBL.DataTable.Archive.map[7].StepMax3;
			}
			else if(TBL.DataTable.Archive.map[7].StepMax4 >= VerifyManager.Instance._bossAttackCount)
			{
				_count = TBL.DataTable.Archive.map[7].StepMax4;
			}
			else if(TBL.DataTable.Archive.map[7].StepMax5 >= VerifyManager.Instance._bossAttackCount)
			{
				_count = TBL.DataTable.Archive.map[7].StepMax5;
			}
		}
		else if(_id == 7)
		{
			if(TBL.DataTable.Archive.map[8].StepMax1 >= VerifyManager.Instance._aboriginalRescueCount)
			{
				_count = TBL.DataTable.Archive.map[8].StepMax1;
			}
			else if(TBL.DataTable.Archive.map[8].StepMax2 >= VerifyManager.Instance._aboriginalRescueCount)
			{
				_count = TBL.DataTable.Archive.map[8].StepMax2;
			}
			else if(TBL.DataTable.Archive.map[8].StepMax3 >= VerifyManager.Instance._aboriginalRescueCount)
			{
				_count = TBL.DataTable.Archive.map[8].StepMax3;
			}
			else if(TBL.DataTable.Archive.map[8].StepMax4 >= VerifyManager.Instance._aboriginalRescueCount)
			{
				_count = TBL.DataTable.Archive.map[8].StepMax4;
			}
			else if(TBL.DataTable.Archive.map[8].StepMax5 >= VerifyManager.Instance._aboriginalRescueCount)
			{
				_count = TBL.DataTable.Archive.map[8].StepMax5;
			}
		}
		
		return _count;
	}
}
