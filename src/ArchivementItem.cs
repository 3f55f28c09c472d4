/*
 * Drives one row of the achievement list. The row finds the first unclaimed tier of one of eight
 * tracks, shows that tier's reward, and enables the claim button once progress reaches the tier's
 * target. _archivement._id selects two things: a five-flag array on VerifyManager.Instance and the
 * row TBL.DataTable.Archive.map[_id + 1], whose StepMax1 to StepMax5 hold the five targets. Start
 * sets the button sprite, collider and label. RewardButton marks a tier claimed, adds gems, coins
 * or coupons to VerifyManager and writes the flag and balance to PlayerPrefs. It then calls Start
 * again and refreshes the count through ArchivementCounter and MainPanelManager.
 */
using UnityEngine;

/// <summary>
/// Both methods look up the children RewardButton (with a BoxCollider) and RewardButton/Background
/// (with a UISprite) by path through FindChild. If either path or component is missing, the chained
/// GetComponent or property access throws, so the row prefab must keep these names. Both methods
/// pick a tier by looking for the first false flag, so tiers can only be claimed in index order, 0
/// to 4.
/// </summary>
public class ArchivementItem : MonoBehaviour {

	/// <summary>
	/// Supplies _id, which picks the track (0 to 7 are handled), and _current, the progress value
	/// compared against each tier's StepMax target.
	/// </summary>
	public Archivement	_archivement;

	/// <summary>
	/// Shows _reward as a formatted number and is rewritten at the end of every Start call,
	/// including the call made after a claim.
	/// </summary>
	public UILabel		_rewardLabel;

	/// <summary>
	/// Per-tier display amounts indexed 0 to 4. The array needs at least five entries, or Start
	/// throws IndexOutOfRangeException when it reaches a later tier. Only the label reads these
	/// values. RewardButton adds amounts written into its own branches, so the entries must match
	/// those amounts for the label to show what a claim actually gives.
	/// </summary>
	public int[]		_count;

	/// <summary>
	/// Amount shown for the tier currently displayed. Start copies it from _count, and it keeps its
	/// value between calls. This matters when no branch assigns it, because the label then repeats
	/// the previous value.
	/// </summary>
	public int 			_reward;

	// Use this for initialization
	void Start () 
	{
		// The else-if chains only work if flags are set in order, tier 0 before tier 1 and so on,
		// which RewardButton keeps. If all five flags are true, no branch runs: the button stays
		// grey and off as set here, and the label keeps the last value of _reward.
		transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
		// Default state before the track is examined: grey and not clickable. An _id outside 0 to
		// 7 matches none of the branches below and leaves the row in this state.
		transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
		// Each _id pairs its own VerifyManager flag array with table key _id + 1. Here track 0
		// reads _zombieKillCheck with map[1]. Later branches follow the same shape, each shifted
		// by one table row.
		if(_archivement._id == 0)
		{
			// A tier is shown while its flag is false. Once it is claimed, the chain falls through
			// to the next flag. For example, flags {true, true, false, false, false} skip the
			// first two branches and select tier 2, with _count[2] and StepMax3.
			if(!VerifyManager.Instance._zombieKillCheck[0])
			{
				// The label amount is set whether or not the target is reached, so the player sees
				// what the tier pays before it can be claimed.
				_reward = _count[0];
				// The test is inclusive. If StepMax1 is 50, a _current of 50 enables the button
				// and 49 does not. Tier index i always compares against StepMax(i + 1).
				if(TBL.DataTable.Archive.map[1].StepMax1 <= _archivement._current)
				{
					// Blue sprite plus enabled collider is the only state in which a click can
					// reach RewardButton. This comparison is therefore where claimability is
					// decided.
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					// NGUI delivers clicks through the collider, so enabling it is what makes the
					// button respond; the sprite change is only visual.
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					// Progress below the target keeps the button grey and off. With StepMax1 at 50
					// and _current at 30, the row shows tier 0's reward but cannot be claimed.
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._zombieKillCheck[1])
			{
				// Reached only after tier 0's flag is true. The row shows _count[1] and needs
				// StepMax2.
				_reward = _count[1];
				if(TBL.DataTable.Archive.map[1].StepMax2 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._zombieKillCheck[2])
			{
				// Third tier: shows _count[2] and compares against StepMax3. It runs only when the
				// first two zombie-kill flags are both true.
				_reward = _count[2];
				if(TBL.DataTable.Archive.map[1].StepMax3 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._zombieKillCheck[3])
			{
				// Fourth tier: shows _count[3] and compares against StepMax4.
				_reward = _count[3];
				if(TBL.DataTable.Archive.map[1].StepMax4 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._zombieKillCheck[4])
			{
				// Last tier of the track. If _zombieKillCheck[4] is also true, none of the five
				// branches runs and the row keeps the grey default.
				_reward = _count[4];
				if(TBL.DataTable.Archive.map[1].StepMax5 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
		}

		else if(_archivement._id == 1)
		{
			// Track 1 reads _colleagueCheck and table row map[2]. It follows the same five-tier
			// pattern as track 0, with one table row further on.
			if(!VerifyManager.Instance._colleagueCheck[0])
			{
				_reward = _count[0];
				// Same inclusive test as track 0 but on map[2]. For example, StepMax1 of 3 with
				// _current of 3 enables the claim.
				if(TBL.DataTable.Archive.map[2].StepMax1 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._colleagueCheck[1])
			{
				_reward = _count[1];
				if(TBL.DataTable.Archive.map[2].StepMax2 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._colleagueCheck[2])
			{
				_reward = _count[2];
				if(TBL.DataTable.Archive.map[2].StepMax3 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._colleagueCheck[3])
			{
				_reward = _count[3];
				if(TBL.DataTable.Archive.map[2].StepMax4 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._colleagueCheck[4])
			{
				_reward = _count[4];
				if(TBL.DataTable.Archive.map[2].StepMax5 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
		}

		else if(_archivement._id == 2)
		{
			// Track 2 reads _starCheck and table row map[3].
			if(!VerifyManager.Instance._starCheck[0])
			{
				_reward = _count[0];
				if(TBL.DataTable.Archive.map[3].StepMax1 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._starCheck[1])
			{
				_reward = _count[1];
				if(TBL.DataTable.Archive.map[3].StepMax2 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._starCheck[2])
			{
				_reward = _count[2];
				if(TBL.DataTable.Archive.map[3].StepMax3 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._starCheck[3])
			{
				_reward = _count[3];
				if(TBL.DataTable.Archive.map[3].StepMax4 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._starCheck[4])
			{
				_reward = _count[4];
				if(TBL.DataTable.Archive.map[3].StepMax5 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
		}

		else if(_archivement._id == 3)
		{
			// Track 3 reads _stageCheck and table row map[4].
			if(!VerifyManager.Instance._stageCheck[0])
			{
				_reward = _count[0];
				// Example: all _stageCheck flags false, StepMax1 of 10 and _current of 12 give a
				// label of _count[0] and a live blue button. After that claim, the re-run of Start
				// lands on the next branch and compares against StepMax2 instead.
				if(TBL.DataTable.Archive.map[4].StepMax1 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._stageCheck[1])
			{
				_reward = _count[1];
				if(TBL.DataTable.Archive.map[4].StepMax2 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._stageCheck[2])
			{
				_reward = _count[2];
				if(TBL.DataTable.Archive.map[4].StepMax3 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._stageCheck[3])
			{
				_reward = _count[3];
				if(TBL.DataTable.Archive.map[4].StepMax4 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._stageCheck[4])
			{
				_reward = _count[4];
				if(TBL.DataTable.Archive.map[4].StepMax5 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
		}

		else if(_archivement._id == 4)
		{
			// Track 4 reads _levelUpCheck and table row map[5].
			if(!VerifyManager.Instance._levelUpCheck[0])
			{
				_reward = _count[0];
				if(TBL.DataTable.Archive.map[5].StepMax1 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._levelUpCheck[1])
			{
				_reward = _count[1];
				if(TBL.DataTable.Archive.map[5].StepMax2 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._levelUpCheck[2])
			{
				_reward = _count[2];
				if(TBL.DataTable.Archive.map[5].StepMax3 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._levelUpCheck[3])
			{
				_reward = _count[3];
				if(TBL.DataTable.Archive.map[5].StepMax4 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._levelUpCheck[4])
			{
				_reward = _count[4];
				if(TBL.DataTable.Archive.map[5].StepMax5 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
		}

		else if(_archivement._id == 5)
		{
			// Track 5 reads _pickUpCheck and table row map[6].
			if(!VerifyManager.Instance._pickUpCheck[0])
			{
				_reward = _count[0];
				if(TBL.DataTable.Archive.map[6].StepMax1 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._pickUpCheck[1])
			{
				_reward = _count[1];
				if(TBL.DataTable.Archive.map[6].StepMax2 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._pickUpCheck[2])
			{
				_reward = _count[2];
				if(TBL.DataTable.Archive.map[6].StepMax3 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._pickUpCheck[3])
			{
				_reward = _count[3];
				if(TBL.DataTable.Archive.map[6].StepMax4 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._pickUpCheck[4])
			{
				_reward = _count[4];
				if(TBL.DataTable.Archive.map[6].StepMax5 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
		}

		else if(_archivement._id == 6)
		{
			// Track 6 reads _bossAttackCheck and table row map[7].
			if(!VerifyManager.Instance._bossAttackCheck[0])
			{
				_reward = _count[0];
				if(TBL.DataTable.Archive.map[7].StepMax1 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._bossAttackCheck[1])
			{
				_reward = _count[1];
				if(TBL.DataTable.Archive.map[7].StepMax2 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._bossAttackCheck[2])
			{
				_reward = _count[2];
				if(TBL.DataTable.Archive.map[7].StepMax3 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._bossAttackCheck[3])
			{
				_reward = _count[3];
				if(TBL.DataTable.Archive.map[7].StepMax4 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._bossAttackCheck[4])
			{
				_reward = _count[4];
				if(TBL.DataTable.Archive.map[7].StepMax5 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
		}

		else if(_archivement._id == 7)
		{
			// Track 7, the highest _id handled, reads _aboriginalRescueCheck and table row map[8].
			if(!VerifyManager.Instance._aboriginalRescueCheck[0])
			{
				_reward = _count[0];
				if(TBL.DataTable.Archive.map[8].StepMax1 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._aboriginalRescueCheck[1])
			{
				_reward = _count[1];
				if(TBL.DataTable.Archive.map[8].StepMax2 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._aboriginalRescueCheck[2])
			{
				_reward = _count[2];
				if(TBL.DataTable.Archive.map[8].StepMax3 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._aboriginalRescueCheck[3])
			{
				_reward = _count[3];
				if(TBL.DataTable.Archive.map[8].StepMax4 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if(!VerifyManager.Instance._aboriginalRescueCheck[4])
			{
				_reward = _count[4];
				if(TBL.DataTable.Archive.map[8].StepMax5 <= _archivement._current)
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "BlueButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					transform.FindChild("RewardButton/Background").GetComponent<UISprite>().spriteName = "GrayButton";
					transform.FindChild("RewardButton").GetComponent<BoxCollider>().enabled = false;
				}
			}
		}

		// N0 formats with group separators and no decimals in the current culture, so 110000 shows
		// as 110,000 under an English culture. This line runs for every _id. When no branch
		// assigned _reward, the label shows whatever _reward held before.
		_rewardLabel.text = _reward.ToString("N0");
	}
	
	/// <summary>
	/// Claim handler wired to the row's button. It does not compare _current with the target again.
	/// It relies on Start having enabled the collider only when the shown tier's target is met.
	/// Each call claims at most one tier: the first false flag of the track, the same tier Start
	/// picked. The label and the grant therefore refer to the same step.
	/// </summary>
	public void RewardButton () 
	{
		// The click sound plays first, before any state change, and it plays even when no tier is
		// left to claim.
		SoundManager.Instance.PlaySound("UI/FX0178");

		// Track selection mirrors Start. Each _id here must use the same flag array as the
		// matching branch in Start, or the row would display one track and claim another.
		if(_archivement._id == 0)
		{
			// Finds the first unclaimed zombie-kill tier with the same order of checks as Start.
			if(!VerifyManager.Instance._zombieKillCheck[0])
			{
				// The in-memory flag is set before the closing call to Start, which reads this
				// same array and so advances to the next tier. Without it, the same tier would
				// stay claimable.
				VerifyManager.Instance._zombieKillCheck[0] = true;
				// Stores the claimed tier as 1 under a key made from the track name and the tier
				// index. Each tier has its own key, so flags are saved one by one.
				PlayerPrefs.SetInt("ZombieKillCheck0", 1);
				// Zombie-kill tiers pay gems: 5, 10, 20, 40 and 100, or 175 across the track.
				VerifyManager.Instance._gem += 5;
				// Stores the whole new balance, not the increment. A balance of 30 becomes 35, and
				// 35 is written under Gem.
				PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
			}
			else if(!VerifyManager.Instance._zombieKillCheck[1])
			{
				VerifyManager.Instance._zombieKillCheck[1] = true;
				PlayerPrefs.SetInt("ZombieKillCheck1", 1);
				VerifyManager.Instance._gem += 10;
				PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
			}
			else if(!VerifyManager.Instance._zombieKillCheck[2])
			{
				VerifyManager.Instance._zombieKillCheck[2] = true;
				PlayerPrefs.SetInt("ZombieKillCheck2", 1);
				VerifyManager.Instance._gem += 20;
				PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
			}
			else if(!VerifyManager.Instance._zombieKillCheck[3])
			{
				VerifyManager.Instance._zombieKillCheck[3] = true;
				PlayerPrefs.SetInt("ZombieKillCheck3", 1);
				VerifyManager.Instance._gem += 40;
				PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
			}
			else if(!VerifyManager.Instance._zombieKillCheck[4])
			{
				VerifyManager.Instance._zombieKillCheck[4] = true;
				PlayerPrefs.SetInt("ZombieKillCheck4", 1);
				// Final zombie-kill tier. After this, all five flags of the track are true and
				// further clicks find no branch to run.
				VerifyManager.Instance._gem += 100;
				PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
			}
		}

		else if(_archivement._id == 1)
		{
			if(!VerifyManager.Instance._colleagueCheck[0])
			{
				// Marks the first colleague tier claimed in memory so the following Start call
				// moves on to the second.
				VerifyManager.Instance._colleagueCheck[0] = true;
				PlayerPrefs.SetInt("ColleagueCheck0", 1);
				// Colleague tiers pay coins: 5,000, 10,000, 25,000, 50,000 and 110,000, or 200,000
				// across the track.
				VerifyManager.Instance._coin += 5000;
				// Stores the full coin balance under Coin after the addition.
				PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
			}
			else if(!VerifyManager.Instance._colleagueCheck[1])
			{
				VerifyManager.Instance._colleagueCheck[1] = true;
				PlayerPrefs.SetInt("ColleagueCheck1", 1);
				VerifyManager.Instance._coin += 10000;
				PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
			}
			else if(!VerifyManager.Instance._colleagueCheck[2])
			{
				VerifyManager.Instance._colleagueCheck[2] = true;
				PlayerPrefs.SetInt("ColleagueCheck2", 1);
				VerifyManager.Instance._coin += 25000;
				PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
			}
			else if(!VerifyManager.Instance._colleagueCheck[3])
			{
				VerifyManager.Instance._colleagueCheck[3] = true;
				PlayerPrefs.SetInt("ColleagueCheck3", 1);
				VerifyManager.Instance._coin += 50000;
				PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
			}
			else if(!VerifyManager.Instance._colleagueCheck[4])
			{
				VerifyManager.Instance._colleagueCheck[4] = true;
				PlayerPrefs.SetInt("ColleagueCheck4", 1);
				// Largest coin grant of this track. The label only shows it if _count[4] holds the
				// same number.
				VerifyManager.Instance._coin += 110000;
				PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
			}
		}

		else if(_archivement._id == 2)
		{
			if(!VerifyManager.Instance._starCheck[0])
			{
				// Star tiers save under StarCheck0 to StarCheck4.
				VerifyManager.Instance._starCheck[0] = true;
				PlayerPrefs.SetInt("StarCheck0", 1);
				// Star tiers pay the same gem amounts as zombie-kill tiers: 5, 10, 20, 40 and 100.
				VerifyManager.Instance._gem += 5;
				PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
			}
			else if(!VerifyManager.Instance._starCheck[1])
			{
				VerifyManager.Instance._starCheck[1] = true;
				PlayerPrefs.SetInt("StarCheck1", 1);
				VerifyManager.Instance._gem += 10;
				PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
			}
			else if(!VerifyManager.Instance._starCheck[2])
			{
				VerifyManager.Instance._starCheck[2] = true;
				PlayerPrefs.SetInt("StarCheck2", 1);
				VerifyManager.Instance._gem += 20;
				PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
			}
			else if(!VerifyManager.Instance._starCheck[3])
			{
				VerifyManager.Instance._starCheck[3] = true;
				PlayerPrefs.SetInt("StarCheck3", 1);
				VerifyManager.Instance._gem += 40;
				PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
			}
			else if(!VerifyManager.Instance._starCheck[4])
			{
				VerifyManager.Instance._starCheck[4] = true;
				PlayerPrefs.SetInt("StarCheck4", 1);
				VerifyManager.Instance._gem += 100;
				PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
			}
		}

		else if(_archivement._id == 3)
		{
			if(!VerifyManager.Instance._stageCheck[0])
			{
				// Stage tiers save under StageCheck0 to StageCheck4.
				VerifyManager.Instance._stageCheck[0] = true;
				PlayerPrefs.SetInt("StageCheck0", 1);
				// Stage tiers pay coupons: 2, 5, 10, 20 and 30, or 67 across the track.
				VerifyManager.Instance._coupon += 2;
				// Stores the whole coupon balance under Coupon. For example, 3 coupons plus 2
				// stores 5.
				PlayerPrefs.SetInt("Coupon", VerifyManager.Instance._coupon);
			}
			else if(!VerifyManager.Instance._stageCheck[1])
			{
				VerifyManager.Instance._stageCheck[1] = true;
				PlayerPrefs.SetInt("StageCheck1", 1);
				VerifyManager.Instance._coupon += 5;
				PlayerPrefs.SetInt("Coupon", VerifyManager.Instance._coupon);
			}
			else if(!VerifyManager.Instance._stageCheck[2])
			{
				VerifyManager.Instance._stageCheck[2] = true;
				PlayerPrefs.SetInt("StageCheck2", 1);
				VerifyManager.Instance._coupon += 10;
				PlayerPrefs.SetInt("Coupon", VerifyManager.Instance._coupon);
			}
			else if(!VerifyManager.Instance._stageCheck[3])
			{
				VerifyManager.Instance._stageCheck[3] = true;
				PlayerPrefs.SetInt("StageCheck3", 1);
				VerifyManager.Instance._coupon += 20;
				PlayerPrefs.SetInt("Coupon", VerifyManager.Instance._coupon);
			}
			else if(!VerifyManager.Instance._stageCheck[4])
			{
				VerifyManager.Instance._stageCheck[4] = true;
				PlayerPrefs.SetInt("StageCheck4", 1);
				VerifyManager.Instance._coupon += 30;
				PlayerPrefs.SetInt("Coupon", VerifyManager.Instance._coupon);
			}
		}

		else if(_archivement._id == 4)
		{
			if(!VerifyManager.Instance._levelUpCheck[0])
			{
				VerifyManager.Instance._levelUpCheck[0] = true;
				PlayerPrefs.SetInt("LevelUpCheck0", 1);
				// Level-up tiers pay the same coin amounts as colleague tiers, from 5,000 up to
				// 110,000.
				VerifyManager.Instance._coin += 5000;
				PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
			}
			else if(!VerifyManager.Instance._levelUpCheck[1])
			{
				VerifyManager.Instance._levelUpCheck[1] = true;
				PlayerPrefs.SetInt("LevelUpCheck1", 1);
				VerifyManager.Instance._coin += 10000;
				PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
			}
			else if(!VerifyManager.Instance._levelUpCheck[2])
			{
				VerifyManager.Instance._levelUpCheck[2] = true;
				PlayerPrefs.SetInt("LevelUpCheck2", 1);
				VerifyManager.Instance._coin += 25000;
				PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
			}
			else if(!VerifyManager.Instance._levelUpCheck[3])
			{
				VerifyManager.Instance._levelUpCheck[3] = true;
				PlayerPrefs.SetInt("LevelUpCheck3", 1);
				VerifyManager.Instance._coin += 50000;
				PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
			}
			else if(!VerifyManager.Instance._levelUpCheck[4])
			{
				VerifyManager.Instance._levelUpCheck[4] = true;
				PlayerPrefs.SetInt("LevelUpCheck4", 1);
				VerifyManager.Instance._coin += 110000;
				PlayerPrefs.SetInt("Coin", VerifyManager.Instance._coin);
			}
		}

		else if(_archivement._id == 5)
		{
			if(!VerifyManager.Instance._pickUpCheck[0])
			{
				VerifyManager.Instance._pickUpCheck[0] = true;
				PlayerPrefs.SetInt("PickUpCheck0", 1);
				// Pick-up tiers pay the same coupon amounts as stage tiers, from 2 up to 30.
				VerifyManager.Instance._coupon += 2;
				PlayerPrefs.SetInt("Coupon", VerifyManager.Instance._coupon);
			}
			else if(!VerifyManager.Instance._pickUpCheck[1])
			{
				VerifyManager.Instance._pickUpCheck[1] = true;
				PlayerPrefs.SetInt("PickUpCheck1", 1);
				VerifyManager.Instance._coupon += 5;
				PlayerPrefs.SetInt("Coupon", VerifyManager.Instance._coupon);
			}
			else if(!VerifyManager.Instance._pickUpCheck[2])
			{
				VerifyManager.Instance._pickUpCheck[2] = true;
				PlayerPrefs.SetInt("PickUpCheck2", 1);
				VerifyManager.Instance._coupon += 10;
				PlayerPrefs.SetInt("Coupon", VerifyManager.Instance._coupon);
			}
			else if(!VerifyManager.Instance._pickUpCheck[3])
			{
				VerifyManager.Instance._pickUpCheck[3] = true;
				PlayerPrefs.SetInt("PickUpCheck3", 1);
				VerifyManager.Instance._coupon += 20;
				PlayerPrefs.SetInt("Coupon", VerifyManager.Instance._coupon);
			}
			else if(!VerifyManager.Instance._pickUpCheck[4])
			{
				VerifyManager.Instance._pickUpCheck[4] = true;
				PlayerPrefs.SetInt("PickUpCheck4", 1);
				VerifyManager.Instance._coupon += 30;
				PlayerPrefs.SetInt("Coupon", VerifyManager.Instance._coupon);
			}
		}

		else if(_archivement._id == 6)
		{
			if(!VerifyManager.Instance._bossAttackCheck[0])
			{
				VerifyManager.Instance._bossAttackCheck[0] = true;
				PlayerPrefs.SetInt("BossAttackCheck0", 1);
				// Boss-attack tiers pay the same gem amounts again, from 5 up to 100.
				VerifyManager.Instance._gem += 5;
				PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
			}
			else if(!VerifyManager.Instance._bossAttackCheck[1])
			{
				VerifyManager.Instance._bossAttackCheck[1] = true;
				PlayerPrefs.SetInt("BossAttackCheck1", 1);
				VerifyManager.Instance._gem += 10;
				PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
			}
			else if(!VerifyManager.Instance._bossAttackCheck[2])
			{
				VerifyManager.Instance._bossAttackCheck[2] = true;
				PlayerPrefs.SetInt("BossAttackCheck2", 1);
				VerifyManager.Instance._gem += 20;
				PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
			}
			else if(!VerifyManager.Instance._bossAttackCheck[3])
			{
				VerifyManager.Instance._bossAttackCheck[3] = true;
				PlayerPrefs.SetInt("BossAttackCheck3", 1);
				VerifyManager.Instance._gem += 40;
				PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
			}
			else if(!VerifyManager.Instance._bossAttackCheck[4])
			{
				VerifyManager.Instance._bossAttackCheck[4] = true;
				PlayerPrefs.SetInt("BossAttackCheck4", 1);
				VerifyManager.Instance._gem += 100;
				PlayerPrefs.SetInt("Gem", VerifyManager.Instance._gem);
			}
		}

		else if(_archivement._id == 7)
		{
			if(!VerifyManager.Instance._aboriginalRescueCheck[0])
			{
				VerifyManager.Instance._aboriginalRescueCheck[0] = true;
				PlayerPrefs.SetInt("AboriginalRescueCheck0", 1);
				// Rescue tiers pay the same coupon amounts again, from 2 up to 30.
				VerifyManager.Instance._coupon += 2;
				PlayerPrefs.SetInt("Coupon", VerifyManager.Instance._coupon);
			}
			else if(!VerifyManager.Instance._aboriginalRescueCheck[1])
			{
				VerifyManager.Instance._aboriginalRescueCheck[1] = true;
				PlayerPrefs.SetInt("AboriginalRescueCheck1", 1);
				VerifyManager.Instance._coupon += 5;
				PlayerPrefs.SetInt("Coupon", VerifyManager.Instance._coupon);
			}
			else if(!VerifyManager.Instance._aboriginalRescueCheck[2])
			{
				VerifyManager.Instance._aboriginalRescueCheck[2] = true;
				PlayerPrefs.SetInt("AboriginalRescueCheck2", 1);
				VerifyManager.Instance._coupon += 10;
				PlayerPrefs.SetInt("Coupon", VerifyManager.Instance._coupon);
			}
			else if(!VerifyManager.Instance._aboriginalRescueCheck[3])
			{
				VerifyManager.Instance._aboriginalRescueCheck[3] = true;
				PlayerPrefs.SetInt("AboriginalRescueCheck3", 1);
				VerifyManager.Instance._coupon += 20;
				PlayerPrefs.SetInt("Coupon", VerifyManager.Instance._coupon);
			}
			else if(!VerifyManager.Instance._aboriginalRescueCheck[4])
			{
				VerifyManager.Instance._aboriginalRescueCheck[4] = true;
				PlayerPrefs.SetInt("AboriginalRescueCheck4", 1);
				VerifyManager.Instance._coupon += 30;
				// Last write for the highest track. After it, the rescue track's five flags are
				// all true, and Start leaves its button grey.
				PlayerPrefs.SetInt("Coupon", VerifyManager.Instance._coupon);
			}
		}

		// Re-runs the setup so the row shows the next tier's reward and button state straight
		// away. After the last tier, Start only greys the button, as described above.
		Start();

		// Zeroes the count before Counter() runs. The value read after that call is what the main
		// panel receives, so this reset has to stay before it.
		ArchivementCounter.Instance._count = 0;
		// Runs after the flag change above, so it sees the tier that was just claimed.
		ArchivementCounter.Instance.Counter();
		// Hands the count produced by this reset-then-count sequence to the main panel. Reading
		// _count before Counter() would pass the zero set just above.
		MainPanelManager.Instance.ArchiveCount(ArchivementCounter.Instance._count);
	}
}
