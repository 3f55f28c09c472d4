/*
 * Storage list entry that, on click, copies its id, storage id, kind and save key into the shared
 * DepositoryManager and styles the manager's class label by kind.
 */
using UnityEngine;

public class DepositoryItem : MonoBehaviour {

	public DepositoryManager _depositoryManager;

	public int _id;
	public int _storageId;
	public string _kindState;
	public string _saveName;

	public VerifyManager.Storage _storage;

	public void Click(){
		SoundManager.Instance.PlaySound ("UI/FX0149", 0f, new Vector3(), false);
		_depositoryManager._id = _id;
		_depositoryManager._storageId = _storageId;
		_depositoryManager._kindState = _kindState;
		// Runs after _id, _storageId and _kindState are copied but before _selectObject, _storage
		// and _saveName, so it still sees the previous values of those three.
		_depositoryManager.DepositoryItem ();
		_depositoryManager._selectObject = gameObject;
		_depositoryManager._storage = _storage;
		_depositoryManager._saveName = _saveName;

		// Each known kind sets the label text, its gradient and the storage key; any other kind
		// leaves the label and _storageKey unchanged.
		if (_kindState == "Item") {
			_depositoryManager._classLabel.text = Language.Instance.StringLocal (92);
			_depositoryManager._classLabel.gradientTop =  new Color(1f, 1f, 1f);
			_depositoryManager._classLabel.gradientBottom = new Color(0f, 1f, 1f);
			_depositoryManager._storageKey = _saveName;
		} else if (_kindState == "Common") {
			_depositoryManager._classLabel.text = Language.Instance.StringLocal (68);
			_depositoryManager._classLabel.gradientTop =  new Color(1f, 1f, 1f);
			_depositoryManager._classLabel.gradientBottom = new Color(0f, 1f, 1f);
			_depositoryManager._storageKey = _saveName;
		} else if (_kindState == "Rare") {
			_depositoryManager._classLabel.text = Language.Instance.StringLocal (69);
			_depositoryManager._classLabel.gradientTop =  new Color(1f, 1f, 1f);
			_depositoryManager._classLabel.gradientBottom = new Color(1f, 0.7f, 0f);
			_depositoryManager._storageKey = _saveName;
		}  else if (_kindState == "Legend") {
			_depositoryManager._classLabel.text = Language.Instance.StringLocal (70);
			_depositoryManager._classLabel.gradientTop =  new Color(1f, 1f, 0f);
			_depositoryManager._classLabel.gradientBottom = new Color(1f, 0f, 0f);
			_depositoryManager._storageKey = _saveName;
		} 
		// Activates this entry's Sprite child; nothing in this class turns it off.
		transform.FindChild ("Sprite").gameObject.SetActive (true);
		Debug.Log (_saveName + _id + " " + _storageId);
	}
}
