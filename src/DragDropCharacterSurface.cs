/*
 * Per-slot state that DragDropCharacterBatch reads and overwrites on each drop onto this slot.
 */
using UnityEngine;

public class DragDropCharacterSurface : MonoBehaviour
{

    public int _id;
    public bool onCheck = false;
    public bool second = false;
    
    public int _inId;
    public CharacterKind _characterKind;

    public GameObject _obj;
}
