/*
 * Public fields holding an entry's kind, id, flag and NGUI widget references; the class has no
 * logic of its own.
 */
using UnityEngine;

public class CharacterBatchItem : MonoBehaviour {
	
	public CharacterKind	_characterkind;
	public int				_id;
	public bool				_useCheck;
	public UILabel			_useLabel;
	public UILabel			_nameLabel;
	public UISprite			_backSprite;
	public UITexture		_characterTexture;
	public UILabel			_levelLabel;
	public UILabel			_pointLabel;
	public UILabel			_pointNameLabel;
}
