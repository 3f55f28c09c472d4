/*
 * Handles the drop of a dragged character card onto a deployment slot. When the drop lands on an
 * object that has DragDropCharacterSurface, the slot gets a new child built from prefab, which
 * shows the character's texture and cost. The choice is then written to the slot, to the
 * CharacterBatchManager and VerifyManager singletons, and to PlayerPrefs. If the slot was already
 * filled, its previous occupant is released in the list and its child destroyed first. Afterwards
 * the source list item, known through OnClone, is marked used and locked, and the dragged copy is
 * destroyed. Drops anywhere else go to the NGUI base handler.
 */
using UnityEngine;

public class DragDropCharacterBatch : UIDragDropItem
{
    /// <summary>
    /// Template created under the slot on every successful drop. Its root must carry a UISprite,
    /// and it needs children named Texture (with a UITexture) and Label (with a UILabel), or the
    /// lookups below throw.
    /// </summary>
    public GameObject prefab;

    /// <summary>
    /// List item this dragged copy was made from. OnClone must set it before a drop reaches either
    /// slot branch, because both branches end by changing its components.
    /// </summary>
    GameObject original;

    /// <summary>
    /// There are three outcomes. With no surface, or a surface without DragDropCharacterSurface,
    /// the base class takes over. An occupied slot (onCheck true) is released and refilled. An
    /// empty slot is filled directly. The two fill paths repeat the same statements, so a change to
    /// one has to be copied into the other.
    /// </summary>
    protected override void OnDragDropRelease(GameObject surface)
    {
        // A null surface means the pointer was released over nothing that NGUI reports, and it is
        // passed straight to the base handler at the bottom.
        if (surface != null)
        {
            // Only objects that carry this component count as slots. Any other object under the
            // drop point falls through to the base handler.
            DragDropCharacterSurface templet = surface.GetComponent<DragDropCharacterSurface>();
            if (templet != null)
            {
                // onCheck is set to true on every fill and never reset in this code, so every
                // later drop on the same slot comes through this branch.
                if (templet.onCheck == true)
                {
                    // 카드 제거
                    if (templet._characterKind == CharacterKind.Common)
                    {
                        // Undoes the earlier placement using the slot's stored _inId and
                        // _characterKind. These must be read here, before the statements further
                        // down overwrite them. The old list entry's _useCheck, its VerifyManager
                        // use flag and its label are cleared, and its drag component is re-enabled
                        // so it can be dragged again. Example: if the slot held common character
                        // 4, common entry 4 is freed.
                        CharacterBatchManager.Instance._commonCharacter[templet._inId]._useCheck = false;
                        VerifyManager.Instance._commonCharacter[templet._inId].use = false;
                        CharacterBatchManager.Instance._commonCharacter[templet._inId]._useLabel.gameObject.SetActive(false);
                        CharacterBatchManager.Instance._commonCharacter[templet._inId].GetComponent<DragDropCharacterBatch>().enabled = true;
                    }
                    else if (templet._characterKind == CharacterKind.Rare)
                    {
                        // Same release for a rare occupant. Ids are per kind, so an _inId of 4
                        // here means rare entry 4, not common entry 4.
                        CharacterBatchManager.Instance._rareCharacter[templet._inId]._useCheck = false;
                        VerifyManager.Instance._rareCharacter[templet._inId].use = false;
                        CharacterBatchManager.Instance._rareCharacter[templet._inId]._useLabel.gameObject.SetActive(false);
                        CharacterBatchManager.Instance._rareCharacter[templet._inId].GetComponent<DragDropCharacterBatch>().enabled = true;
                    }
                    else if (templet._characterKind == CharacterKind.Legend)
                    {
                        // Legend occupant release. If _characterKind matched none of the three
                        // kinds, no list entry is freed, but the child below is still destroyed.
                        CharacterBatchManager.Instance._legendCharacter[templet._inId]._useCheck = false;
                        VerifyManager.Instance._legendCharacter[templet._inId].use = false;
                        CharacterBatchManager.Instance._legendCharacter[templet._inId]._useLabel.gameObject.SetActive(false);
                        CharacterBatchManager.Instance._legendCharacter[templet._inId].GetComponent<DragDropCharacterBatch>().enabled = true;
                    }

                    // Unity's Destroy takes effect at the end of the frame, so the reference is
                    // cleared at once and the slot never points at a dying object while the new
                    // child is built.
                    Destroy(templet._obj);
                    templet._obj = null;

                    // Builds the slot's card as a child of the slot through NGUI and copies the
                    // slot's local scale onto it, so the card is sized like the slot.
                    GameObject _object = NGUITools.AddChild(templet.gameObject,prefab);
                    _object.transform.localScale = templet.transform.localScale;
                    // This fixed local offset is also used in the empty-slot path, and both copies
                    // must be changed together.
                    _object.transform.localPosition = new Vector3(-3.56f, -5.5f, 0f);
                    // Raises the new card's sprite depth by one over the prefab's value, so NGUI
                    // sorts it above widgets that share the prefab's depth.
                    _object.GetComponent<UISprite>().depth++;

                    // From here on the slot records what it holds. onCheck marks it filled, _inId
                    // is the dropped character's list id read from the dragged copy, and _obj is
                    // the new card, which the next release destroys.
                    templet.onCheck = true;
                    templet._inId = mTrans.GetComponent<CharacterBatchItem>()._id;
                    templet._obj = _object;

                    // second selects which of two parallel slot sets this slot belongs to. The
                    // same flag picks _takeUnitObject or _takeUnitObject2, _takeCharacter or
                    // _takeCharacter2, and plain or 2-prefixed PlayerPrefs keys, all indexed by
                    // the slot's _id.
                    if (templet.second == false)
                    {
                        CharacterBatchManager.Instance._takeUnitObject[templet._id] = _object;
                    }
                    else
                    {
                        CharacterBatchManager.Instance._takeUnitObject2[templet._id] = _object;
                    }


                    // The kind comes from this dragged object's CharacterBatchItem. It selects the
                    // texture array, the cost and time columns and the VerifyManager list. The
                    // slot stores it so a later drop can release this occupant from the right
                    // list.
                    if (GetComponent<CharacterBatchItem>()._characterkind == CharacterKind.Common)
                    {
                        templet._characterKind = CharacterKind.Common;
                        // Texture arrays are indexed by the 0-based list id, but the data table is
                        // keyed by id + 1. For example, list id 0 reads texture [0] and table row
                        // 1.
                        _object.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._commonCharacters[mTrans.GetComponent<CharacterBatchItem>()._id];
      
                        // The card label shows the raw CommonCoast number as text, so a value of 3
                        // displays as "3".
                        _object.transform.FindChild("Label").GetComponent<UILabel>().text = TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].CommonCoast.ToString();

                        // Only one of the two take lists and one of the two PlayerPrefs key groups
                        // is written per drop, as chosen by the slot's second flag.
                        if (templet.second == false)
                        {
                            // Records the pick for the first slot set: the name from
                            // VerifyManager's common list, the list id, the class string "Common",
                            // and the cost and time from table row id + 1.
                            VerifyManager.Instance._takeCharacter[templet._id] = new VerifyManager.TakeCharacter(VerifyManager.Instance._commonCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].name,
                                                                    mTrans.GetComponent<CharacterBatchItem>()._id,
                                                                    "Common",
                                                                    TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].CommonCoast,
                                                                    TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].CommonTime);
                            // Persists the same pick for each slot. The {0:0} format writes the
                            // slot id without padding, so slot 0 uses TakeCharacterName0,
                            // TakeCharacterID0 and TakeCharacterClass0. The class is stored as the
                            // same text that was passed to TakeCharacter.
                            PlayerPrefs.SetString(string.Format("TakeCharacterName{0:0}", templet._id), VerifyManager.Instance._commonCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].name);
                            PlayerPrefs.SetInt(string.Format("TakeCharacterID{0:0}", templet._id), mTrans.GetComponent<CharacterBatchItem>()._id);
                            PlayerPrefs.SetString(string.Format("TakeCharacterClass{0:0}", templet._id), "Common");
                        }
                        else 
                        {
                            // The second slot set repeats the first one's record, but it goes into
                            // _takeCharacter2 at the same slot id.
                            VerifyManager.Instance._takeCharacter2[templet._id] = new VerifyManager.TakeCharacter(VerifyManager.Instance._commonCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].name,
                                                                    mTrans.GetComponent<CharacterBatchItem>()._id,
                                                                    "Common",
                                                                    TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].CommonCoast,
                                                                    TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].CommonTime);
                            // These keys carry a 2 before the slot id, so slot 0 writes
                            // TakeCharacterName20, TakeCharacterID20 and TakeCharacterClass20.
                            PlayerPrefs.SetString(string.Format("TakeCharacterName2{0:0}", templet._id), VerifyManager.Instance._commonCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].name);
                            PlayerPrefs.SetInt(string.Format("TakeCharacterID2{0:0}", templet._id), mTrans.GetComponent<CharacterBatchItem>()._id);
                            PlayerPrefs.SetString(string.Format("TakeCharacterClass2{0:0}", templet._id), "Common");
                        }
                        // Flags the character as used in VerifyManager's common list. The release
                        // step at the top clears this same flag when another card replaces it in a
                        // slot.
                        VerifyManager.Instance._commonCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].use = true;
                    }
                    
                    else if (GetComponent<CharacterBatchItem>()._characterkind == CharacterKind.Rare)
                    {
                        // The rare path repeats the common steps with the rare texture array, the
                        // RareCoast and RareTime columns and VerifyManager's rare list.
                        templet._characterKind = CharacterKind.Rare;
                        _object.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._rareCharacters[mTrans.GetComponent<CharacterBatchItem>()._id];
                        _object.transform.FindChild("Label").GetComponent<UILabel>().text = TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].RareCoast.ToString();

                        if (templet.second == false)
                        {
                            // The stored class string is "Rare". The release step never reads it
                            // and relies on the slot's _characterKind instead.
                            VerifyManager.Instance._takeCharacter[templet._id] = new VerifyManager.TakeCharacter(VerifyManager.Instance._rareCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].name,
                                                                    mTrans.GetComponent<CharacterBatchItem>()._id,
                                                                    "Rare",
                                                                    TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].RareCoast,
                                                                    TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].RareTime);
                            PlayerPrefs.SetString(string.Format("TakeCharacterName{0:0}", templet._id), VerifyManager.Instance._rareCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].name);
                            PlayerPrefs.SetInt(string.Format("TakeCharacterID{0:0}", templet._id), mTrans.GetComponent<CharacterBatchItem>()._id);
                            PlayerPrefs.SetString(string.Format("TakeCharacterClass{0:0}", templet._id), "Rare");
                        }
                        else
                        {
                            // Second slot set record for a rare pick. It has the same fields as
                            // above and is written to _takeCharacter2.
                            VerifyManager.Instance._takeCharacter2[templet._id] = new VerifyManager.TakeCharacter(VerifyManager.Instance._rareCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].name,
                                                                    mTrans.GetComponent<CharacterBatchItem>()._id,
                                                                    "Rare",
                                                                    TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].RareCoast,
                                                                    TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].RareTime);
                            PlayerPrefs.SetString(string.Format("TakeCharacterName2{0:0}", templet._id), VerifyManager.Instance._rareCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].name);
                            PlayerPrefs.SetInt(string.Format("TakeCharacterID2{0:0}", templet._id), mTrans.GetComponent<CharacterBatchItem>()._id);
                            PlayerPrefs.SetString(string.Format("TakeCharacterClass2{0:0}", templet._id), "Rare");
                        }
                        // Only the rare list entry is flagged. A common or legend entry with the
                        // same id is left unchanged.
                        VerifyManager.Instance._rareCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].use = true;
                    }
                    
                    else if (GetComponent<CharacterBatchItem>()._characterkind == CharacterKind.Legend)
                    {
                        // The legend path uses the legend texture array, the LegendCoast and
                        // LegendTime columns and VerifyManager's legend list.
                        templet._characterKind = CharacterKind.Legend;
                        _object.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._legendCharacters[mTrans.GetComponent<CharacterBatchItem>()._id];
                        // Cost label for a legend pick comes from LegendCoast in row id + 1.
                        _object.transform.FindChild("Label").GetComponent<UILabel>().text = TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].LegendCoast.ToString();

                        if (templet.second == false)
                        {
                            // First slot set record, with the class string "Legend".
                            VerifyManager.Instance._takeCharacter[templet._id] = new VerifyManager.TakeCharacter(VerifyManager.Instance._legendCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].name,
                                                                    mTrans.GetComponent<CharacterBatchItem>()._id,
                                                                    "Legend",
                                                                    TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].LegendCoast,
                                                                    TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].LegendTime);
                            PlayerPrefs.SetString(string.Format("TakeCharacterName{0:0}", templet._id), VerifyManager.Instance._legendCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].name);
                            PlayerPrefs.SetInt(string.Format("TakeCharacterID{0:0}", templet._id), mTrans.GetComponent<CharacterBatchItem>()._id);
                            PlayerPrefs.SetString(string.Format("TakeCharacterClass{0:0}", templet._id), "Legend");
                        }
                        else
                        {
                            // Second slot set record, with the class string "Legend".
                            VerifyManager.Instance._takeCharacter2[templet._id] = new VerifyManager.TakeCharacter(VerifyManager.Instance._legendCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].name,
                                                                    mTrans.GetComponent<CharacterBatchItem>()._id,
                                                                    "Legend",
                                                                    TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].LegendCoast,
                                                                    TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].LegendTime);
                            PlayerPrefs.SetString(string.Format("TakeCharacterName2{0:0}", templet._id), VerifyManager.Instance._legendCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].name);
                            PlayerPrefs.SetInt(string.Format("TakeCharacterID2{0:0}", templet._id), mTrans.GetComponent<CharacterBatchItem>()._id);
                            PlayerPrefs.SetString(string.Format("TakeCharacterClass2{0:0}", templet._id), "Legend");
                        }
                        // If the kind matched none of the three branches, the slot keeps its
                        // previous _characterKind, the card has no texture or cost set, and no use
                        // flag is raised.
                        VerifyManager.Instance._legendCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].use = true;
                    }


                    

                    // Locks the source list entry. _useCheck and the visible label mark it as
                    // placed, and disabling its DragDropCharacterBatch stops it from being dragged
                    // into a second slot until a later release re-enables it.
                    original.GetComponent<CharacterBatchItem>()._useCheck = true;
                    original.GetComponent<CharacterBatchItem>()._useLabel.gameObject.SetActive(true);
                    original.GetComponent<DragDropCharacterBatch>().enabled = false;
                    // The slot's new child now stands for the character, so the dragged copy is
                    // removed.
                    NGUITools.Destroy(this.gameObject);
                }
                else
                {
                    // Empty-slot path. It is the same as the occupied path minus the release and
                    // Destroy steps, because there is no earlier card or occupant to clear.
                    GameObject _object = NGUITools.AddChild(templet.gameObject, prefab);

                    _object.transform.localScale = templet.transform.localScale;
                    _object.transform.localPosition = new Vector3(-3.56f, -5.5f, 0f);
                    _object.GetComponent<UISprite>().depth++;

                    // Setting onCheck here sends the next drop on this slot into the release
                    // branch above.
                    templet.onCheck = true;
                    templet._inId = mTrans.GetComponent<CharacterBatchItem>()._id;
                    templet._obj = _object;

                    // Same second-flag choice between the two parallel unit-object arrays as in
                    // the occupied path.
                    if (templet.second == false)
                    {
                        CharacterBatchManager.Instance._takeUnitObject[templet._id] = _object;
                    }
                    else
                    {
                        CharacterBatchManager.Instance._takeUnitObject2[templet._id] = _object;
                    }

                    // Same kind dispatch as the occupied path. The kind is read from this object,
                    // while the id is read through mTrans.
                    if (GetComponent<CharacterBatchItem>()._characterkind == CharacterKind.Common)
                    {
                        templet._characterKind = CharacterKind.Common;
                        _object.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._commonCharacters[mTrans.GetComponent<CharacterBatchItem>()._id];
                        _object.transform.FindChild("Label").GetComponent<UILabel>().text = TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].CommonCoast.ToString();

                        // For the second-set keys below, slot 1 gives TakeCharacterName21, and so
                        // on for the ID and Class keys.
                        if (templet.second == false)
                        {
                            VerifyManager.Instance._takeCharacter[templet._id] = new VerifyManager.TakeCharacter(VerifyManager.Instance._commonCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].name,
                                                                    mTrans.GetComponent<CharacterBatchItem>()._id,
                                                                    "Common",
                                                                    TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].CommonCoast,
                                                                    TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].CommonTime);
                            // In the first slot set, slot 1 writes TakeCharacterName1,
                            // TakeCharacterID1 and TakeCharacterClass1.
                            PlayerPrefs.SetString(string.Format("TakeCharacterName{0:0}", templet._id), VerifyManager.Instance._commonCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].name);
                            PlayerPrefs.SetInt(string.Format("TakeCharacterID{0:0}", templet._id), mTrans.GetComponent<CharacterBatchItem>()._id);
                            PlayerPrefs.SetString(string.Format("TakeCharacterClass{0:0}", templet._id), "Common");
                        }
                        else
                        {
                            VerifyManager.Instance._takeCharacter2[templet._id] = new VerifyManager.TakeCharacter(VerifyManager.Instance._commonCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].name,
                                                                    mTrans.GetComponent<CharacterBatchItem>()._id,
                                                                    "Common",
                                                                    TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].CommonCoast,
                                                                    TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].CommonTime);
                            PlayerPrefs.SetString(string.Format("TakeCharacterName2{0:0}", templet._id), VerifyManager.Instance._commonCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].name);
                            PlayerPrefs.SetInt(string.Format("TakeCharacterID2{0:0}", templet._id), mTrans.GetComponent<CharacterBatchItem>()._id);
                            PlayerPrefs.SetString(string.Format("TakeCharacterClass2{0:0}", templet._id), "Common");
                        }
                        // This use flag is what the release branch clears when a later drop
                        // replaces this card.
                        VerifyManager.Instance._commonCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].use = true;
                    }

                    else if (GetComponent<CharacterBatchItem>()._characterkind == CharacterKind.Rare)
                    {
                        templet._characterKind = CharacterKind.Rare;
                        _object.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._rareCharacters[mTrans.GetComponent<CharacterBatchItem>()._id];
                        // The rare cost label reads row id + 1, so list id 2 shows RareCoast from
                        // row 3.
                        _object.transform.FindChild("Label").GetComponent<UILabel>().text = TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].RareCoast.ToString();

                        if (templet.second == false)
                        {
                            VerifyManager.Instance._takeCharacter[templet._id] = new VerifyManager.TakeCharacter(VerifyManager.Instance._rareCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].name,
                                                                    mTrans.GetComponent<CharacterBatchItem>()._id,
                                                                    "Rare",
                                                                    TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].RareCoast,
                                                                    TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].RareTime);
                            PlayerPrefs.SetString(string.Format("TakeCharacterName{0:0}", templet._id), VerifyManager.Instance._rareCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].name);
                            PlayerPrefs.SetInt(string.Format("TakeCharacterID{0:0}", templet._id), mTrans.GetComponent<CharacterBatchItem>()._id);
                            PlayerPrefs.SetString(string.Format("TakeCharacterClass{0:0}", templet._id), "Rare");
                        }
                        else
                        {
                            VerifyManager.Instance._takeCharacter2[templet._id] = new VerifyManager.TakeCharacter(VerifyManager.Instance._rareCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].name,
                                                                    mTrans.GetComponent<CharacterBatchItem>()._id,
                                                                    "Rare",
                                                                    TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].RareCoast,
                                                                    TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].RareTime);
                            PlayerPrefs.SetString(string.Format("TakeCharacterName2{0:0}", templet._id), VerifyManager.Instance._rareCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].name);
                            PlayerPrefs.SetInt(string.Format("TakeCharacterID2{0:0}", templet._id), mTrans.GetComponent<CharacterBatchItem>()._id);
                            PlayerPrefs.SetString(string.Format("TakeCharacterClass2{0:0}", templet._id), "Rare");
                        }
                        // Flags the rare list entry used.
                        VerifyManager.Instance._rareCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].use = true;
                    }

                    else if (GetComponent<CharacterBatchItem>()._characterkind == CharacterKind.Legend)
                    {
                        templet._characterKind = CharacterKind.Legend;
                        _object.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = CharacterTexture.Instance._legendCharacters[mTrans.GetComponent<CharacterBatchItem>()._id];
                        // The legend cost label reads LegendCoast from row id + 1.
                        _object.transform.FindChild("Label").GetComponent<UILabel>().text = TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].LegendCoast.ToString();

                        if (templet.second == false)
                        {
                            VerifyManager.Instance._takeCharacter[templet._id] = new VerifyManager.TakeCharacter(VerifyManager.Instance._legendCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].name,
                                                                    mTrans.GetComponent<CharacterBatchItem>()._id,
                                                                    "Legend",
                                                                    TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].LegendCoast,
                                                                    TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].LegendTime);
                            PlayerPrefs.SetString(string.Format("TakeCharacterName{0:0}", templet._id), VerifyManager.Instance._legendCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].name);
                            PlayerPrefs.SetInt(string.Format("TakeCharacterID{0:0}", templet._id), mTrans.GetComponent<CharacterBatchItem>()._id);
                            PlayerPrefs.SetString(string.Format("TakeCharacterClass{0:0}", templet._id), "Legend");
                        }
                        else
                        {
                            VerifyManager.Instance._takeCharacter2[templet._id] = new VerifyManager.TakeCharacter(VerifyManager.Instance._legendCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].name,
                                                                    mTrans.GetComponent<CharacterBatchItem>()._id,
                                                                    "Legend",
                                                                    TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].LegendCoast,
                                                                    TBL.DataTable.Characters.map[mTrans.GetComponent<CharacterBatchItem>()._id + 1].LegendTime);
                            PlayerPrefs.SetString(string.Format("TakeCharacterName2{0:0}", templet._id), VerifyManager.Instance._legendCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].name);
                            PlayerPrefs.SetInt(string.Format("TakeCharacterID2{0:0}", templet._id), mTrans.GetComponent<CharacterBatchItem>()._id);
                            PlayerPrefs.SetString(string.Format("TakeCharacterClass2{0:0}", templet._id), "Legend");
                        }
                        // Flags the legend list entry used.
                        VerifyManager.Instance._legendCharacter[mTrans.GetComponent<CharacterBatchItem>()._id].use = true;
                    }

                    // Same locking of the source entry and removal of the dragged copy as in the
                    // occupied path.
                    original.GetComponent<CharacterBatchItem>()._useCheck = true;
                    original.GetComponent<CharacterBatchItem>()._useLabel.gameObject.SetActive(true);
                    original.GetComponent<DragDropCharacterBatch>().enabled = false;
                    NGUITools.Destroy(this.gameObject);
                }
                
            }
            else
            {
                // The drop landed on something that is not a slot. The base UIDragDropItem handles
                // the dragged copy, and nothing here touches the source entry, so it stays
                // draggable.
                base.OnDragDropRelease(surface);
            }
        }
        else
        {
            // No surface under the pointer at all. This case is handled the same way as a non-slot
            // surface.
            base.OnDragDropRelease(surface);
        }
    }

    /// <summary>
    /// Dims six widgets of the dragged item to half opacity. A successful drop destroys this
    /// object, so nothing here sets them back.
    /// </summary>
    protected override void OnDragDropStart()
    {

        // Each line fetches CharacterBatchItem again through mTrans. A missing component or a null
        // widget field throws before the base start logic runs.
        mTrans.GetComponent<CharacterBatchItem>()._backSprite.alpha = 0.5f;
        mTrans.GetComponent<CharacterBatchItem>()._characterTexture.alpha = 0.5f;
        mTrans.GetComponent<CharacterBatchItem>()._levelLabel.alpha = 0.5f;
        mTrans.GetComponent<CharacterBatchItem>()._nameLabel.alpha = 0.5f;
        mTrans.GetComponent<CharacterBatchItem>()._pointLabel.alpha = 0.5f;
        mTrans.GetComponent<CharacterBatchItem>()._pointNameLabel.alpha = 0.5f;

        // The base start logic runs after the dimming, so the drag starts with the faded look
        // already applied.
        base.OnDragDropStart();
    }

    /// <summary>
    /// The base class calls this on the copy it creates for dragging and passes the item it was
    /// copied from. The parameter shadows the field, which is why this.original is used.
    /// </summary>
    protected override void OnClone(GameObject original)
    {

        this.original = original;
    }

}
