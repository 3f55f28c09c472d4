/*
 * Drives an in-game action button with a cooldown bar and a point cost, and on press arms the
 * SpawnPosition singleton for one mode. Update treats _remainTime as elapsed time climbing toward
 * _time: while it is below, the bar fills and _check marks the button busy. The front sprite
 * covers the button while busy or while UISetting's pointCount is below _point. ActionButton acts
 * only in the Play state and leaves exactly one of SpawnPosition's four mode flags true, chosen by
 * _buttonKind.
 */
using UnityEngine;
using System.Collections;

public class ItemActionProgress : MonoBehaviour
{
    public Action _buttonKind;
    public float _time;
    public float _remainTime;
    public int _point;
    public bool _check;
    public UISprite _progress;
    public UITexture _characterTexture;
    public UITexture _characterGrayTexture;
    public GameObject _selectSprite;
    public GameObject _progressBar;
    public GameObject _frontSprite;
    public UISprite _progressLine;
    public UILabel _pointLabel;
    public ButtonSetting _buttonSetting;

    void Start()
    {
        _progressBar.SetActive(false);
        _pointLabel.gameObject.SetActive(true);
    }

    void Update()
    {
        if (_time > _remainTime)
        {
            _check = true;
            _progressBar.SetActive(true);
            _pointLabel.gameObject.SetActive(true);
            // Fill is elapsed over total: _time 10 and _remainTime 2.5 give 0.25, rising each
            // frame until _remainTime reaches 10 and the else branch hides the bar.
            _progressLine.fillAmount = _remainTime / _time;
            _remainTime = _remainTime + Time.deltaTime;
            _frontSprite.SetActive(true);
        }
        else if(_time <= _remainTime)
        {
            _check = false;
            _progressBar.SetActive(false);
            _pointLabel.gameObject.SetActive(true);
        }

        if(!_check && _point <= UISetting.Instance.pointCount)
        {
            _frontSprite.SetActive(false);
        }
        else
        {
            _frontSprite.SetActive(true);
        }
    }

    public void ActionButton()
    {
        if (GameManager.Instance._gameState == GameState.Play)
        {
            // SpawnPosition's _check is cleared at once and restored 0.1 seconds later by Check,
            // even when the press is rejected for cost or cooldown.
            SpawnPosition.Instance._check = false;
            StartCoroutine(Check());
            if (!_check && _point <= UISetting.Instance.pointCount)
            {
                // Every branch calls Button first and then sets its own flag; a _buttonKind
                // outside these four changes no flag.
                if (_buttonKind == Action.None)
                {
                    Button();
                    SpawnPosition.Instance._positionPlace = true;
                    SpawnPosition.Instance._healing = false;
                    SpawnPosition.Instance._infection = false;
                    SpawnPosition.Instance._attack = false;
                }
                else if (_buttonKind == Action.Healing)
                {
                    Button();
                    SpawnPosition.Instance._positionPlace = false;
                    SpawnPosition.Instance._healing = true;
                    SpawnPosition.Instance._infection = false;
                    SpawnPosition.Instance._attack = false;
                }
                else if (_buttonKind == Action.Infection)
                {
                    Button();
                    SpawnPosition.Instance._positionPlace = false;
                    SpawnPosition.Instance._healing = false;
                    SpawnPosition.Instance._infection = true;
                    SpawnPosition.Instance._attack = false;
                }
                else if (_buttonKind == Action.Attack)
                {
                    Button();
                    SpawnPosition.Instance._positionPlace = false;
                    SpawnPosition.Instance._healing = false;
                    SpawnPosition.Instance._infection = false;
                    SpawnPosition.Instance._attack = true;
                }
            }
        }
    }

    private void Button()
    {
        _buttonSetting.IsOnDisable();
        // Shared by all four modes, so any accepted press leaves _pointTag as Planet.
        SpawnPosition.Instance._pointTag = "Planet";
        _selectSprite.gameObject.SetActive(true);
    }

    IEnumerator Check()
    {
        yield return new WaitForSeconds(0.1f);
        SpawnPosition.Instance._check = true;
    }
}
