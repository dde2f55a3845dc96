/*
 * Fills a mission board: a description and a progress line for each active mission, plus an image
 * and bonus text for finished ones. An optional checkbox toggles the mission_checkbox PlayerPrefs
 * flag. With isshowFinish set, ShowFinish runs the HUD's finish check only while
 * MissionAutoshowFinish is false.
 */
using UnityEngine;

public class board_loadmission : MonoBehaviour {

    public bool isshowFinish;
    public bool isHaveBtnCheckbox;

    public Transform _uiCheckBox;

    public Transform _uiCheckTrue;

    public EventDelegate onNextEvent_notshow;

    public UILabel[] _uitextData;
    public UILabel[] _uilabelValue;
    public UITexture[] _uitextImage;

    // Use this for initialization
    void Start()
    {
        
        if(!isHaveBtnCheckbox){
            if(_uiCheckBox != null){
                _uiCheckBox.gameObject.SetActive(false);
            }
        }else{
            check_checkbox();
        }
        // The three UI arrays need at least as many entries as MissionActiveList.
        for (int A = 0; A < mission_.MissionActiveList.Count; A++)
        {
            this._uitextData[A].text = mission_.MissionActiveList[A]._description;
            if (mission_.MissionActiveList[A]._ShowValueMeOnly)
            {
                this._uilabelValue[A].text = "Mission Collect :  " + mission_.MissionActiveList[A]._value.ToString();
            }
            else
            {
                // Example: a kept count of 3 with _value 10 shows "Mission Collect :  3/10".
                this._uilabelValue[A].text = "Mission Collect :  " + mission_.KeepCounts[(int)mission_.MissionActiveList[A].mk].ToString()
                                       + "/" + mission_.MissionActiveList[A]._value.ToString();
            }
            if (mission_.MissionActiveList[A]._finish)
            {
                // Slots show 10%, 20% and 30%, matching the 0.1, 0.2 and 0.3 multipliers applied
                // in UIGAME.Update.
                this._uilabelValue[A].text = "Mission Finish Get " + ((A + 1) * 10).ToString() + "% Bonus Point";
                this._uitextImage[A].gameObject.SetActive(true);
            }
        }

        if (isshowFinish)
        {
            ShowFinish();
        }
	}

    public void click_checkbox()
    {
        int value = PlayerPrefs.GetInt("mission_checkbox");

        if (value == 0)
        {
            PlayerPrefs.SetInt("mission_checkbox", 1);
        }
        else
        {
            PlayerPrefs.SetInt("mission_checkbox", 0);
        }
        check_checkbox();
    }

    int check_checkbox(){
        int value = PlayerPrefs.GetInt("mission_checkbox");

        // The tick shows when the flag is 0, so a missing key shows as ticked.
        if (value == 0)
        {
            _uiCheckTrue.gameObject.SetActive(true);
        }
        else
        {
            _uiCheckTrue.gameObject.SetActive(false);
        }
        return value;
    }

    public void ShowFinish()
    {
        // Setting the flag afterwards keeps later boards from repeating the check.
        if (!mission_.MissionAutoshowFinish)
        {
            manager.mg.UI.mission_checkFinishAll();
            mission_.MissionAutoshowFinish = true;
        }
    }
}
