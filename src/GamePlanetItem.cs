/*
 * Starts a planet stage from its list entry. StartGame plays a click sound and stops with a
 * PlanetManager prompt when energy is below the stage's NeedEnergy or when ConfirmBatch finds no
 * placed character. Otherwise it moves the energy timestamp forward, schedules a local
 * notification for that time, saves the timestamp to PlayerPrefs and loads the stage scene.
 */
using UnityEngine;

public class GamePlanetItem : MonoBehaviour
{
    public int _id;
    public UILabel _planetLabel;
    public UILabel _pointLabel;
    public UIButton _gameButton;
    public UILabel _gameLabel;
    public UITexture _itemTexture;
    public PlanetManager _planetStage;
    public GameObject[] _planetStar = new GameObject[3];

    public void StartGame()
    {
        SoundManager.Instance.PlaySound("UI/FX0149",0);
        
        // Energy is checked first, so a stage that lacks energy never reaches the placement check
        // or changes the timestamp.
        if (VerifyManager.Instance._energy < TBL.DataTable.Planet.map[_id].NeedEnergy)
        {
            if (VerifyManager.Instance._debug)
            {
                Debug.Log("에너지가 부족합니다." + VerifyManager.Instance._energy + " " + TBL.DataTable.Planet.map[_id].NeedEnergy);
            }
            _planetStage.NeedNergy();
            return;
        }
        if (ConfirmBatch() == false)
        {
            if (VerifyManager.Instance._debug)
            {
                Debug.Log("배치 된 캐릭터가 없습니다.");
            }  
            _planetStage.NoCharacterBatch();
            return;
        }

        // 노치파이 설정
        string Local_EnergyChanege = Language.Instance.StringLocal(85);

        if (VerifyManager.Instance._debug)
        {
            Debug.Log(Util.Instance.GetTimestamp() + " : " + (VerifyManager.Instance._energyTimeStamp - Util.Instance.GetTimestamp()) + " : " + (Util.Instance.GetTimestamp(System.DateTime.Now.AddMinutes(TBL.DataTable.Planet.map[_id].NeedEnergy)) - Util.Instance.GetTimestamp()));
        }

        // At exactly 200 energy the timestamp restarts at now plus NeedEnergy minutes. Otherwise
        // NeedEnergy * 60 seconds are added to the stored timestamp, so a NeedEnergy of 5 adds 300
        // seconds. The notification delay is that timestamp minus the current timestamp.
        if(VerifyManager.Instance._energy == 200)
        {
            VerifyManager.Instance._energyTimeStamp = Util.Instance.GetTimestamp(System.DateTime.Now.AddMinutes(TBL.DataTable.Planet.map[_id].NeedEnergy));
            int relativeTimeInSecondsFromNow = VerifyManager.Instance._energyTimeStamp - Util.Instance.GetTimestamp();
            if (VerifyManager.Instance._debug)
            {
                Debug.Log("Time :" + relativeTimeInSecondsFromNow);
            }
            Notification.Instance.ScheduleNotification(0, relativeTimeInSecondsFromNow, Local_EnergyChanege);
        }
        else
        {
            VerifyManager.Instance._energyTimeStamp = VerifyManager.Instance._energyTimeStamp + (TBL.DataTable.Planet.map[_id].NeedEnergy*60);
            int relativeTimeInSecondsFromNow = VerifyManager.Instance._energyTimeStamp - Util.Instance.GetTimestamp();

            if (VerifyManager.Instance._debug)
            {
                Debug.Log("OverTime :" + relativeTimeInSecondsFromNow);
            }
            Notification.Instance.ScheduleNotification(0, relativeTimeInSecondsFromNow, Local_EnergyChanege);
        }

        // 노치파이 끝

        PlayerPrefs.SetInt("EnergyTimeStamp", VerifyManager.Instance._energyTimeStamp);

        // The scene name pads the id to two digits, so _id 3 loads Game03.
        ItsHarshdeep.LoadingScene.Controller.SceneController.LoadLevel(string.Format("Game{0:00}", _id));

    }

    bool ConfirmBatch()
    {
        bool confirm = false;
     
        
        // Checks _takeCharacter slots 0 to 4, where a null or empty name counts as an empty slot.
        // The method returns true as soon as any one of the five has a name.
        if (string.IsNullOrEmpty(VerifyManager.Instance._takeCharacter[0].name) &&
           string.IsNullOrEmpty(VerifyManager.Instance._takeCharacter[1].name) &&
           string.IsNullOrEmpty(VerifyManager.Instance._takeCharacter[2].name) &&
           string.IsNullOrEmpty(VerifyManager.Instance._takeCharacter[3].name) &&
           string.IsNullOrEmpty(VerifyManager.Instance._takeCharacter[4].name))
            confirm = false;
        else confirm = true;
        

        return confirm;
        
    }
}
