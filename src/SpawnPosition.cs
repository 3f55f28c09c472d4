/*
 * Turns one tap on a ground collider with the right tag into placing either the rocket or one of
 * four items at the tapped spot. Update passes input frames to SpawnCount. SpawnCount casts a ray
 * from the main camera through the first touch, out as far as the planet's centre. It stores the
 * hit point and the hit transform, then calls PlaceSpawn only on a touch's Began phase while a
 * mode flag is set. PlaceSpawn runs once while _check holds and handles every set mode flag in
 * order: rocket, unit marker, healing, infection, missile. RotationPivot then aligns each placed
 * object through a temporary helper prefab.
 */
using UnityEngine;
using System.Collections;

// 지형에 스폰 설치 
public class SpawnPosition : MonoBehaviour {

    /// <summary>
    /// Its position sets the ray length, and the rocket is parented to it so the rocket stays
    /// attached to the planet.
    /// </summary>
    public Transform geoSphere;         // 생성할 area의 GeoSphere
    public ButtonSetting _buttonSetting;
    /// <summary>
    /// The hit point raised 0.2 along world up. Item effects and the unit marker are placed here;
    /// the rocket is not.
    /// </summary>
    public Vector3 point;                // 배치할 좌표
    /// <summary>
    /// The transform of the tagged collider that was hit. The rocket copies its position and
    /// rotation exactly rather than using point.
    /// </summary>
    private Transform rayPoint;

    /// <summary>
    /// Each mode flag selects a PlaceSpawn branch, and that branch clears it. Awake sets only
    /// _rocket, so the first placement is the rocket.
    /// </summary>
    public bool _rocket;                // UI 로켓 생성 버튼을 누르면 bool값이 true가 됨
    public bool _positionPlace;
    public bool _healing;
    public bool _infection;
    public bool _attack;

    /// <summary>
    /// Gates PlaceSpawn. Awake sets it true and PlaceSpawn clears it, and nothing in this class
    /// sets it true again.
    /// </summary>
    public bool _check;                 // 로켓이 설치되었다면 false
    /// <summary>
    /// SpawnCount only acts on a hit collider whose tag equals this string. Each placement branch
    /// resets it to empty.
    /// </summary>
    public string _pointTag;            // 레이 체크에 필요한 변수
    public int _rayDistance;
    /// <summary>
    /// Restricts the raycast to these layers, so colliders on other layers neither block nor
    /// receive the tap.
    /// </summary>
    public LayerMask touchInputMask;

    /// <summary>
    /// Assigned in Awake, so other classes such as TutorialEvent can read geoSphere only after this
    /// component has awoken.
    /// </summary>
    public static SpawnPosition Instance;
    public GameObject _hand;

    void Awake()
    {
        // The tag is set here in code, so a value assigned in the inspector is replaced at
        // startup.
        _pointTag = "RocketPlace";
        _check = true;
        _rocket = true;
        Instance = this;
    }

	// Update is called once per frame
	void Update () 
    {
        // 바닥을 누르면 로켓 스폰 또는 아이템 설치가 된다.
        if ((Input.touches.Length == 1) || (Input.GetMouseButton(0)) || (Input.GetMouseButtonUp(0)))
        {
            // SpawnCount reads the first touch, so a mouse click with no touch present places nothing.
            SpawnCount();
        }                
	}      
    
    private void SpawnCount()
    {
        // Guards Input.touches[0] below. Mouse-only frames end here.
        if (Input.touches.Length == 0)
        {
            return;
        }
        // The cast reaches the planet's centre, which lies beyond any ground point in view, from
        // wherever the camera has been turned.
        RaycastHit hit = new RaycastHit();
        // Only the first touch is used, even when several fingers are down.
        Ray ray = Camera.main.ScreenPointToRay(Input.touches[0].position);        
        // For example, a camera 12 units from the planet centre gives a 12-unit ray.
        float distance = Vector3.Distance(Camera.main.transform.position, geoSphere.position);

        // 바닥에 레이를 쏜다.
        Debug.DrawRay(ray.origin, ray.direction * distance);
        // The out hit is only meaningful when this returns true; every later step reads it inside
        // this branch.
        if (Physics.Raycast(ray.origin, ray.direction, out hit, distance, touchInputMask))
        {
            if (hit.collider.tag == _pointTag)
            {
                // target position을 월드 좌표계로 얻는다.
                point = hit.point + Vector3.up.normalized * 0.2f;
                rayPoint = hit.collider.transform;

                // Nothing happens unless at least one mode flag is set, even when the tag matches.
                if ((_rocket) || (_positionPlace) || (_healing) || (_infection) || (_attack))
                {
                    // Together these two checks pass only the Began phase, so a finger that is
                    // held or dragged triggers at most one placement.
                    if (Input.GetTouch(0).phase != TouchPhase.Moved)
                    {
                        if (Input.GetTouch(0).phase == TouchPhase.Began)
                        {
                            PlaceSpawn();
                        }
                    }
                }
            }
        }
    }      

    void PlaceSpawn()
    {
        // Clearing _check first means that if several mode flags are set, they are all handled in
        // this one call, and later taps do nothing.
        if(_check)
        {
            _check = false;            
            _buttonSetting.IsOnDisable();

            // 로켓 설치
            if (_rocket)
            {
                // Removes the start menu object and clears the shared reference to it, so other
                // code sees null instead of a destroyed object.
                Destroy(UISetting.Instance._startMenuObject);
                UISetting.Instance._startMenuObject = null;
                _rocket = false;
                GameManager.Instance.RockectSpawn();
                // 좀비 활동시작               
                for (int i = 0; i < GameManager.Instance._zombieHQ.Count; i++)
                {
                    // Every zombie HQ that GameManager lists is started once the rocket lands.
                    GameManager.Instance._zombieHQ[i].SpawnStart();                             
                }
                // Turns off the landing spot's collision component once the rocket occupies it.
                RocketPlace.Instance._collision.enabled = false;
                GameObject _roket = Util.Instance.LoadPrefabInstance("Rocket/Rocket");
                _roket.name = "Rocket";                
                // PlayerManager keeps the rocket root so other systems can find it.
                PlayerManager.Instance._rocket = _roket.transform;                                    
                GameObject _landingFX = Util.Instance.LoadPrefabInstance("Effects/RocketPlaceLandingFX");

                _roket.transform.position = rayPoint.position;
                _roket.transform.rotation = rayPoint.rotation;                
                _roket.transform.parent = geoSphere;
                // The rocket's HP row comes from its verified level. _maxHP and _hp both take that
                // row's HP, so the rocket starts at full health.
                _roket.transform.FindChild("Rocket").GetComponent<HP>()._level = VerifyManager.Instance._rocketLevel;
                _roket.transform.FindChild("Rocket").GetComponent<HP>()._maxHP = TBL.DataTable.Rocket.map[VerifyManager.Instance._rocketLevel].HP;
                _roket.transform.FindChild("Rocket").GetComponent<HP>()._hp = TBL.DataTable.Rocket.map[VerifyManager.Instance._rocketLevel].HP;

                _landingFX.transform.parent = FxManager.Instance.transform;
                // The landing effect sits 0.2 above the rocket on world y and is not parented to
                // the planet.
                _landingFX.transform.position = new Vector3(_roket.transform.position.x, _roket.transform.position.y + 0.2f, _roket.transform.position.z);
                SoundManager.Instance.PlaySound("Game/SFX_Landing", 0f, new Vector3(0, 0, 0), false);
                Destroy(_landingFX, 5);
                _hand.SetActive(false);
                _pointTag = string.Empty; // 포인트 태그 초기화 시킴.

                // 튜토리얼 체크
                if (UISetting.Instance._stage == 0 && !TutorialManager.Instance._tutorCheck01)
                {
                    TutorialManager.Instance.Tutorial01();
                }
            }

            // 부대 배치
            if (_positionPlace)
            {
                _positionPlace = false;
                // Right button 0's _point cost is subtracted from the shared point total.
                UISetting.Instance.pointCount -= _buttonSetting._bottomRButton[0].GetComponent<ItemActionProgress>()._point;  // 포인트 차감
                // Destroys any earlier marker first, so only one position marker exists at a time.
                if (PlayerManager.Instance._position)
	            {
                    Destroy(PlayerManager.Instance._position);
                    PlayerManager.Instance._position = null;
	            }
                // Sets the button's remaining time to zero.
                _buttonSetting._bottomRButton[0].GetComponent<ItemActionProgress>()._remainTime = 0f;
                PlayerManager.Instance._position = Util.Instance.LoadPrefabInstance("Effects/3D_PickItem_03");
                PlayerManager.Instance._position.transform.parent = FxManager.Instance.transform;
                PlayerManager.Instance._position.transform.position = point;                
                StartCoroutine(RotationPivot(PlayerManager.Instance._position.transform));
                SoundManager.Instance.PlaySound("Game/SFX_PickItem_01", 0f, new Vector3(0, 0, 0), false);
                // Every unit in the common, rare and legend lists gets _positionCheck set to true.
                for (int i = 0; i < PlayerManager.Instance._commonUnit.Count; i++)
                {
                    PlayerManager.Instance._commonUnit[i].GetComponent<CharacterAI>()._positionCheck = true;
                }
                for (int i = 0; i < PlayerManager.Instance._rareUnit.Count; i++)
                {
                    PlayerManager.Instance._rareUnit[i].GetComponent<CharacterAI>()._positionCheck = true;
                }
                for (int i = 0; i < PlayerManager.Instance._legendUnit.Count; i++)
                {
                    PlayerManager.Instance._legendUnit[i].GetComponent<CharacterAI>()._positionCheck = true;
                }
                _pointTag = string.Empty; // 포인트 태그 초기화 시킴.
            }

            // 힐링 설치
            if (_healing)
            {
                _healing = false;
                // Healing uses right button 1. The heal amount comes from the rocket healing
                // level, and the duration from RocketItem row 3.
                UISetting.Instance.pointCount -= _buttonSetting._bottomRButton[1].GetComponent<ItemActionProgress>()._point;  // 포인트 차감

                _buttonSetting._bottomRButton[1].GetComponent<ItemActionProgress>()._remainTime = 0f;                
                GameObject _healingFX = Util.Instance.LoadPrefabInstance("Effects/3D_Recovery_01");
                _healingFX.transform.FindChild("3D_Recovery_01").GetComponent<Healing>()._plusHeal = TBL.DataTable.Rocket.map[VerifyManager.Instance._rocketHealingLevel].Healing;
                _healingFX.transform.FindChild("3D_Recovery_01").GetComponent<Healing>()._duration = TBL.DataTable.RocketItem.map[3].ItemDuration;
                _healingFX.transform.parent = FxManager.Instance.transform;
                _healingFX.transform.position = point;
                StartCoroutine(RotationPivot(_healingFX.transform));
                SoundManager.Instance.PlaySound("Game/SFX_Recovery_02", 0f, new Vector3(0, 0, 0), false);
                _pointTag = string.Empty; // 포인트 태그 초기화 시킴.
            }

            // 강화 설치
            if (_infection)
            {
                _infection = false;
                // Infection uses right button 2. The amount comes from the rocket addiction level,
                // and the duration from RocketItem row 4.
                UISetting.Instance.pointCount -= _buttonSetting._bottomRButton[2].GetComponent<ItemActionProgress>()._point;  // 포인트 차감

                _buttonSetting._bottomRButton[2].GetComponent<ItemActionProgress>()._remainTime = 0f;                
                GameObject _infectionFX = Util.Instance.LoadPrefabInstance("Effects/3D_Buff_01");
                _infectionFX.transform.FindChild("3D_Buff_01").GetComponent<Infection>()._plusInfection = TBL.DataTable.Rocket.map[VerifyManager.Instance._rocketAddictionLevel].Addiction;
                _infectionFX.transform.FindChild("3D_Buff_01").GetComponent<Infection>()._duration = TBL.DataTable.RocketItem.map[4].ItemDuration;
                _infectionFX.transform.parent = FxManager.Instance.transform;
                _infectionFX.transform.position = point;
                StartCoroutine(RotationPivot(_infectionFX.transform));
                SoundManager.Instance.PlaySound("Game/SFX_FireMagic_02", 0f, new Vector3(0, 0, 0), false);
                _pointTag = string.Empty; // 포인트 태그 초기화 시킴.
            }

            // 미사일 설치
            if (_attack)
            {
                _attack = false;
                // The missile uses right button 3. Damage comes from the rocket attack level, and
                // the duration from RocketItem row 2.
                UISetting.Instance.pointCount -= _buttonSetting._bottomRButton[3].GetComponent<ItemActionProgress>()._point;  // 포인트 차감

                _buttonSetting._bottomRButton[3].GetComponent<ItemActionProgress>()._remainTime = 0f;
                GameObject _missile = Util.Instance.LoadPrefabInstance("Effects/MissileBomb");
                _missile.GetComponent<BombEffect>()._damage = TBL.DataTable.Rocket.map[VerifyManager.Instance._rocketAttackLevel].Attack;
                _missile.GetComponent<BombEffect>()._duration = TBL.DataTable.RocketItem.map[2].ItemDuration;
                _missile.transform.parent = FxManager.Instance.transform;
                _missile.transform.position = point;
                StartCoroutine(RotationPivot(_missile.transform));
                SoundManager.Instance.PlaySound("Game/SFX_Explode_01", 0f, new Vector3(0, 0, 0), false);
                _pointTag = string.Empty; // 포인트 태그 초기화 시킴.
            }
        }
    }

    /// <summary>
    /// Creates a helper prefab at the target's position, waits at least one frame, then copies the
    /// helper's local rotation to the target and destroys the helper.
    /// </summary>
    IEnumerator RotationPivot(Transform _position)
    {
        GameObject geoSphereGravity = Util.Instance.LoadPrefabInstance("Effects/GeoSphereGravity");
        geoSphereGravity.transform.position = _position.position;
        // The rotation is read only after this wait, so the target receives whatever orientation
        // the helper has by then.
        yield return new WaitForSeconds(0.01f);
        _position.localRotation = geoSphereGravity.transform.localRotation;
        Destroy(geoSphereGravity);
    }
}
