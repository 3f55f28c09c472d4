/*
 * Runs the tutorial steps that UI callbacks trigger. Most steps play a notify sound, change points
 * or spawn a unit, hide their own panel and hand off to the next TutorialManager step. Update
 * enables the buttons on panels five and six only while points reach 60 and 80. Count is shared by
 * TutorialEvent02, 03 and 08: each call spends 60 points and spawns one common unit at the rocket
 * place. The call that brings _num to exactly 5 hides panel five, and panel six appears three
 * seconds later.
 */
using UnityEngine;
using System.Collections;

public class TutorialEvent : MonoBehaviour 
{
    public GameObject _tutorial02;
    public GameObject _tutorial03;
    public GameObject _tutorial04;
    public GameObject _tutorial05;
    public GameObject _tutorial06;
    public GameObject _tutorial07;
    public GameObject _tutorial08;
    public GameObject _tutorial09;
    public GameObject _tutorial10;
    public GameObject _tutorial11;
    
    /// <summary>
    /// Counts the units spawned by Count across all the steps that call it; it is never reset here.
    /// </summary>
    private int _num;
    /// <summary>
    /// Alternates between true and false on each TutorialRotationZoom call; it starts false.
    /// </summary>
    private bool b;

    void Update()
    {
        if (_tutorial05.activeSelf)
        {            
            // The 60-point threshold matches the cost Count deducts. Below it, the panel's button
            // collider is disabled and its hint sprite is hidden.
            if (UISetting.Instance.pointCount < 60)
            {
                _tutorial05.transform.FindChild("Sprite").GetComponent<BoxCollider>().enabled = false;
                _tutorial05.transform.FindChild("Sprite (1)").gameObject.SetActive(false);
            }
            else
            {
                _tutorial05.transform.FindChild("Sprite").GetComponent<BoxCollider>().enabled = true;
                _tutorial05.transform.FindChild("Sprite (1)").gameObject.SetActive(true);
                // Reaching 60 points also sets _timeCheck to true, every frame that panel five
                // stays active.
                UISetting.Instance._timeCheck = true;
            }
        }
        if (_tutorial06.activeSelf)
        {            
            // Panel six uses an 80-point threshold and toggles only the collider.
            if (UISetting.Instance.pointCount < 80)
            {
                _tutorial06.transform.FindChild("Sprite").GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                _tutorial06.transform.FindChild("Sprite").GetComponent<BoxCollider>().enabled = true;
                UISetting.Instance._timeCheck = true;
            }
        }
    }
    public void TutorialEvent00()
    {
        SoundManager.Instance.PlaySound("Game/effectNotify", 0f, new Vector3(0, 0, 0), false);
        // Reads the price before the level is incremented, so the price used is the current
        // level's. For example, at level 2 row 2's price is used, the level becomes 3, and the
        // label shows row 3's price.
        UISetting.Instance.PointCount(TBL.DataTable.Point.map[UISetting.Instance.pointLevel].PointPrice, true);
        UISetting.Instance.pointLevel++;
        UISetting.Instance.GetComponent<ButtonSetting>()._pointLevelUpButton.transform.FindChild("LevelLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(9) + " " + UISetting.Instance.pointLevel;
        // At level 9 the price label shows localized string 11 instead of a table price.
        if (UISetting.Instance.pointLevel == 9)
        {
            UISetting.Instance.GetComponent<ButtonSetting>()._pointLevelUpButton.transform.FindChild("PointLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(11);
        }
        else
        {
            UISetting.Instance.GetComponent<ButtonSetting>()._pointLevelUpButton.transform.FindChild("PointLabel").GetComponent<UILabel>().text = TBL.DataTable.Point.map[UISetting.Instance.pointLevel].PointPrice.ToString();
        }        
        
        _tutorial02.SetActive(false);
        TutorialManager.Instance.Tutorial02();
    }

    public void TutorialEvent01()
    {
        SoundManager.Instance.PlaySound("Game/effectNotify", 0f, new Vector3(0, 0, 0), false);
        TutorialManager.Instance.Tutorial03();        
    }

    public void TutorialEvent02()
    {
        Count();        
        // Count has already incremented _num, so the label shows the number that includes this
        // unit.
        _tutorial05.transform.FindChild("PlaceHelp").GetComponent<UILabel>().text = string.Format(Language.Instance.Tutorial(4), _num);
        TutorialManager.Instance.Tutorial04();
    }

    IEnumerator SpawnEffectSound(Transform unit)
    {        
        // Waits at least one frame before placing the effect at the unit's position and copying
        // its local rotation. The effect is destroyed after five seconds.
        yield return new WaitForSeconds(0.01f);
        GameObject fx = Util.Instance.LoadPrefabInstance("Effects/3D_GroundAttack_01");
        fx.transform.parent = FxManager.Instance.transform;
        fx.transform.position = unit.position;
        fx.transform.localRotation = unit.localRotation;
        SoundManager.Instance.PlaySound("Game/SFX_FireMagic_02", 0f, new Vector3(0, 0, 0), false);
        Destroy(fx, 5);
    }
    public void TutorialEvent03()
    {
        Count();  
        // The fourth unit switches the label to tutorial text 5. For example, one call to
        // TutorialEvent02 followed by three to TutorialEvent03 reaches 4.
        if (_num == 4)
        {
            _tutorial05.transform.FindChild("PlaceHelp").GetComponent<UILabel>().text = string.Format(Language.Instance.Tutorial(5), _num);
        }
        else
        {
            _tutorial05.transform.FindChild("PlaceHelp").GetComponent<UILabel>().text = string.Format(Language.Instance.Tutorial(4), _num);
        }
        TutorialManager.Instance.Tutorial05();
    }

    private void Count()
    {
        _num++;
        // A flat 60 points, the same figure Update checks for panel five.
        UISetting.Instance.pointCount -= 60;
        SoundManager.Instance.PlaySound("Game/effectNotify", 0f, new Vector3(0, 0, 0), false);
        GameObject _commonUnit = Util.Instance.LoadPrefabInstance("Characters/Game/Common/CommonCharacter01");        
        PlayerManager.Instance._commonUnit.Add(_commonUnit);
        // Parented to the planet through SpawnPosition.Instance, which must already be set.
        _commonUnit.transform.position = RocketPlace.Instance._spawnPosition.position;
        _commonUnit.transform.parent = SpawnPosition.Instance.geoSphere;
        _commonUnit.GetComponent<CharacterAI>()._kind = CharacterKind.Common;
        _commonUnit.GetComponent<CharacterAI>()._id = 0;
        // Speed comes from Characters row 1; the HP and attack stats come from the level of common
        // character 0. _hp equals _maxHP, so the unit starts at full health.
        _commonUnit.GetComponent<CharacterAI>().walkSpeed = TBL.DataTable.Characters.map[1].CommonSpeed;
        _commonUnit.GetComponent<HP>()._level = VerifyManager.Instance._commonCharacter[0].level;
        _commonUnit.GetComponent<HP>()._maxHP = DataTableManager.Instance.HP(CharacterKind.Common, 0, VerifyManager.Instance._commonCharacter[0].level);
        _commonUnit.GetComponent<HP>()._hp = DataTableManager.Instance.HP(CharacterKind.Common, 0, VerifyManager.Instance._commonCharacter[0].level);
        _commonUnit.GetComponent<HP>()._attack = DataTableManager.Instance.Attack(CharacterKind.Common, 0, VerifyManager.Instance._commonCharacter[0].level);        
        StartCoroutine(SpawnEffectSound(_commonUnit.transform));        
        // Only the call that makes _num exactly 5 hides panel five and schedules panel six.
        if (_num == 5)
        {                                                
            _tutorial05.SetActive(false);            
            StartCoroutine(WaitRote());
        }        
    }

    IEnumerator WaitRote()
    {
        // Panel six appears three seconds after panel five hides, and its help text is set as it
        // appears.
        yield return new WaitForSeconds(3f);
        _tutorial06.SetActive(true);        
        _tutorial06.transform.FindChild("PlaceHelp").GetComponent<UILabel>().text = Language.Instance.Tutorial(6);
    }

    public void TutorialEvent04()
    {
        SoundManager.Instance.PlaySound("Game/effectNotify", 0f, new Vector3(0, 0, 0), false);
        // Uses the current level's price, then jumps the level straight to 6 instead of
        // incrementing it, so the price label shows row 6.
        UISetting.Instance.PointCount(TBL.DataTable.Point.map[UISetting.Instance.pointLevel].PointPrice, true);
        UISetting.Instance.pointLevel = 6;
        UISetting.Instance.GetComponent<ButtonSetting>()._pointLevelUpButton.transform.FindChild("LevelLabel").GetComponent<UILabel>().text = Language.Instance.StringLocal(9) + " " + UISetting.Instance.pointLevel;
        UISetting.Instance.GetComponent<ButtonSetting>()._pointLevelUpButton.transform.FindChild("PointLabel").GetComponent<UILabel>().text = TBL.DataTable.Point.map[UISetting.Instance.pointLevel].PointPrice.ToString();

        // The coroutine hides panel six at once, before the next line runs. MudHut follows one
        // second later, after _timeCheck is cleared and the camera move has started.
        StartCoroutine(WaitEvent04());
        UISetting.Instance._timeCheck = false;
        TutorialManager.Instance.MudHutCamMove();
    }
    
    IEnumerator WaitEvent04()
    {
        _tutorial06.SetActive(false);
        yield return new WaitForSeconds(1f);
        TutorialManager.Instance.MudHut();
    }

    public void TutorialEvent05()
    {
        SoundManager.Instance.PlaySound("Game/effectNotify", 0f, new Vector3(0, 0, 0), false);        
        // Hides panel eight and moves on to the healing step.
        _tutorial08.SetActive(false);
        TutorialManager.Instance.Hilling();
    }

    public void TutorialEvent06()
    {
        SoundManager.Instance.PlaySound("Game/effectNotify", 0f, new Vector3(0, 0, 0), false);
        // Hides panel nine and moves on to the infection step.
        _tutorial09.SetActive(false);
        TutorialManager.Instance.Infection();
    }

    public void TutorialEvent07()
    {
        SoundManager.Instance.PlaySound("Game/effectNotify", 0f, new Vector3(0, 0, 0), false);
        // Hides panel ten and moves on to the missile step.
        _tutorial10.SetActive(false);
        TutorialManager.Instance.MissileAttack();        
    }

    public void TutorialEvent08()
    {
        // Spawns one more common unit, then restores pinch zoom and sets the HUD panel depth to 0.
        Count();        
        _tutorial11.SetActive(false);
        UISetting.Instance.GetComponent<ButtonSetting>()._pinchZoom.enabled = true;
        TutorialManager.Instance._hudPanel.depth = 0;
    }

    public void TutorialRotationZoom()
    {
        // The first call shows tutorial text 8, and the next shows text 11. Both branches set the
        // same sprite name, so only the text alternates.
        b = !b;
        if (b)
        {
            _tutorial07.transform.FindChild("PlaceHelp").GetComponent<UILabel>().text = Language.Instance.Tutorial(8);
            _tutorial07.transform.FindChild("Sprite (1)").GetComponent<UISprite>().spriteName = "Rotation_icon";
        }
        else
        {
            _tutorial07.transform.FindChild("PlaceHelp").GetComponent<UILabel>().text = Language.Instance.Tutorial(11);
            _tutorial07.transform.FindChild("Sprite (1)").GetComponent<UISprite>().spriteName = "Rotation_icon";
        }
    }
}
