/*
 * Drives the in-game HUD: the score label, three life icons, the token bar, the left/center/right
 * jump buttons, pop-up messages and the reborn countdown page. Gameplay code calls AddPoint,
 * CheckLive and CheckBtmClick. Each click goes through CLICK, which either moves the character
 * through manager.mg.Ctr or calls fail. Both paths clear isCanJump, so further clicks are ignored
 * until it is true again. Token changes go through ChangeTokan, which saves to PlayerPrefs before
 * refreshing the label. When the reborn page times out, Update adds the mission bonuses and
 * reports the final score to GameState_.
 */
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIGAME : MonoBehaviour {

    /// <summary>
    /// When ticked, Start wipes every PlayerPrefs key, including saved tokens and shop levels.
    /// </summary>
    public bool des_allPerfer;

    public bool setBuyremoveads;

    /// <summary>
    /// ใช้ เพื่อเปิด Page สำหรับ ให้ moneyตังค์ และ สิทธิ์์ในการ ืreborn ในเกม
    ///  </summary>
    public GameObject rebornPage;
    public UILabel rebornCost;
    /// <summary>
    /// Price of one reborn in tokens; reborn_confirm raises it by one after each paid reborn, so
    /// with the default the second reborn costs 2.
    /// </summary>
    public int CostTokenReborn = 1;

    public GameObject ConsloeInput;

    /// <summary>
    /// CheckLive clamps this to 0..3 and indexes Live with it, so Live must hold at least three
    /// icons.
    /// </summary>
    public int MyLive = 3;
	public Transform TokenBar;
	public UILabel Token_point;
	public UITexture TokenBar_Runtime;
	public UILabel Point;
	public UITexture[] Live;
	public Transform[] btn;
	public int MyPoint = 0;
	public bool isCanLeft;
	public bool isCanCenter;
	public bool isCanRight;

    //============= new 2014
    public Texture[] messageImage;
    public GameObject Prefabs_MissionTranFinish_;
    public Transform MissionTranFinish_;

    public GameObject prefabs_Bonustoken;
   
    /// <summary>
    /// True once the high-score message has been shown or is not needed, so AddPoint shows it at
    /// most once per run.
    /// </summary>
    private bool isToped = false;
    private int top;
    private GameObject finishbar;
    private float runtimeReborn;
    /// <summary>
    /// Seconds the reborn page stays open before Update ends the run.
    /// </summary>
    private float maxtimeReborn = 5;
    //============= new 2014 [end ]

    // Use this for initialization
    void Start () {
        if (des_allPerfer == true)
        {
            PlayerPrefs.DeleteAll();
        }
        if (setBuyremoveads == true)
        {
            PlayerPrefs.SetInt("removeads", 1);
        }
        this.top = GameState_.getToppoint();
        if(this.top == 0)//none score
        {
            // With no stored score there is nothing to beat, so the message is skipped for this
            // run.
            this.isToped = true;
        }
    }
    
	public void AddPoint(int point){
	    MyPoint += point;
		Point.text = MyPoint.ToString() + " p";

        // Example: with top 120, MyPoint going from 115 to 125 shows the message once; later gains
        // never show it again.
        if (!isToped && MyPoint > top && MyPoint > 0)
        {
            this.MessageGame("[000000] New High Score ! [-]",messagetype.highscore);
            isToped = true;
        }

        // Posts the running score on every point change, whenever FB_instan.FB exists.
        if (FB_instan.FB != null)
        {
            FB_instan.FB.FBP._FriendsPost(MyPoint);
        }
	}
	
	public void _TokenShow(bool isShow){
		TokenBar.gameObject.SetActive(isShow);
		// A zero change still saves and reloads, which refreshes the label from
		// _data_character.token.
		ChangeTokan(0);
	}
	
	public void ChangeTokan(int addToken){
	    // SaveData adds to the stored shop_token and calls LoadData, which updates
	    // _data_character.token before the next line reads it.
	    _data_editor.SaveData(SaveType.shop_token,addToken);
		Token_point.text =  _data_character.token.ToString() + " T";
		// Reset first so the shake amount is always 0.3 of unit scale, even if an earlier shake
		// left the bar scaled.
		TokenBar.transform.localScale = Vector3.one;
		iTween.ShakeScale( TokenBar.gameObject , TokenBar.transform.localScale * 0.3f , 0.6f);
	}

	public void CheckLive(int point){
        // Damage (a negative point) is cancelled while the super-jump flag or armor is on; armor
        // also reports the blocked hit to missions. Healing passes unchanged.
        if (point < 0)
        {
            if (Controller.Ctr.isSpuperGumpanyCount == true)
            {
                point = 0;
            }
            if (Controller.Ctr.isArmor == true)
            {
                point = 0;
                mission_.Event_Keeper(MISSION_Keeper.getHitbyDef);
            }
        }

        MyLive += point;

		// Example: MyLive 3 and point -1 give 2; icons 0 and 1 turn white, icon 2 black, and
		// Live[1] shakes.
		if(MyLive >= 3){
			MyLive = 3;
		}
		
		if(MyLive < 0){
			MyLive = 0;
		}
		
		// Blacken all three icons, then whiten the first MyLive of them.
		for(int k = 0 ; k < 3 ; k++){
			Live[k].color = Color.black;
		}
		for(int k = 0 ; k < MyLive ; k++){
			Live[k].color = Color.white;
		}
		// Runs on any call that leaves MyLive at 0, including a call that changes nothing.
		if(MyLive <= 0){
            Controller.Ctr.DeadNow();
		}

        if (MyLive > 0)
        {
            iTween.ShakeScale(Live[MyLive - 1].gameObject, Live[MyLive - 1].gameObject.transform.localScale * 0.8f, 0.6f);
        }
	}
	
	/// <summary>
	/// Sets which directions count as valid for the next click and sets isCanJumpOK.
	/// </summary>
	public void CheckBtmClick(bool btnLeft,bool btnCenter,bool btnRight){
        manager.mg.Ctr.isCanJumpOK = true;
		isCanLeft = btnLeft;
		isCanCenter = btnCenter;
		isCanRight = btnRight;
	}
	public void click_Left(){
        CLICK(DiractionMove.Left,isCanLeft);
	}
	public void click_Center(){
        CLICK(DiractionMove.Center, isCanCenter);
	}
	public void click_Right(){
        CLICK(DiractionMove.Right, isCanRight);
	}
	
	/// <summary>
	/// Input acts only while the controller allows both control and jumping.
	/// </summary>
	private void CLICK(DiractionMove DIR , bool isCan){
		if(manager.mg.Ctr.isCanControllerGame && manager.mg.Ctr.isCanJump){
			if(isCan){
				manager.mg.Ctr._CharacterMove(DIR);
				manager.mg.Ctr.isCanJump = false;
			}else{
				fail(DIR);
			}
		}
	}
	
	/// <summary>
	/// Clears isCanJumpOK before JumpFail runs.
	/// </summary>
	void fail(DiractionMove dir){
		if(manager.mg.Ctr.isCanJump){
			manager.mg.Ctr.isCanJump = false;
			manager.mg.Ctr.JumpFail(dir);
            manager.mg.Ctr.isCanJumpOK = false;
			Debug.Log("fail");
		}
	}
	
	/// <summary>
	/// Only one message bar exists at a time, and each is destroyed after 3 seconds. messageImage
	/// is indexed by the messagetype value, so its order must match the enum.
	/// </summary>
	public void MessageGame( string text ,  messagetype mt){
		if(finishbar != null)
        Destroy(finishbar);
		finishbar = Instantiate(Prefabs_MissionTranFinish_) as GameObject;
		finishbar.transform.parent = MissionTranFinish_.transform; 
		finishbar.transform.localPosition = Vector3.zero;
		finishbar.transform.localScale = Vector3.one;
		finishbar.transform.GetChild(0).gameObject.GetComponent<UILabel>().text = text;
        finishbar.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = messageImage[(int)mt];
        Destroy(finishbar,3f);
	}
	
	public void missionFinishBar(){
        Sound_.sound.Play(Sound_.sound._list._sound_Sfx_MissionFinish);
        // The description is wrapped in NGUI colour tags.
        MessageGame(  "[000000]" + mission_.Mission_finishNow._description + "[-]",messagetype.mission);
	}

    /// <summary>
    /// Hides the replay and home buttons first. If all three missions are finished, the bonus page
    /// shows them again when it ends; otherwise they are shown at once. MissionActiveList needs at
    /// least three entries.
    /// </summary>
    public void mission_checkFinishAll()
    {
        this.showbtmDead(false);
        
        Debug.Log("mission_checkFinishAll");
        bool isFinishAll = false;
        int count = 0;
        if(mission_.MissionActiveList[0]._finish){ count++; }
        if(mission_.MissionActiveList[1]._finish){ count++; }
        if(mission_.MissionActiveList[2]._finish){ count++; }


        if (count == 3)
        {
            isFinishAll = true;
        }

        if(isFinishAll){
            StartBonusToken(1.0f);
        }else{
            showbtmDead(true);
        }
    }

    /// <summary>
    /// time is the delay before the bonus animation starts; the page is parented under this HUD.
    /// </summary>
    public void StartBonusToken(float time)
    {
        GameObject _bonustoken = Instantiate(prefabs_Bonustoken) as GameObject;
        _bonustoken.transform.parent = gameObject.transform;
        _bonustoken.transform.localPosition = Vector3.zero;
        _bonustoken.transform.localScale = Vector3.one;

        _bonustoken.GetComponent<_bonuspage>().StartInit(time);
    }

    public void showbtmDead(bool isshow)
    {
        // Acts only when the current page has a _DeadPage.
        if (OpenPage_.op.page.GetComponent<_DeadPage>() != null)
        {
            OpenPage_.op.page.GetComponent<_DeadPage>()._uibtm_replay.gameObject.SetActive(isshow);
            OpenPage_.op.page.GetComponent<_DeadPage>()._uibtm_home.gameObject.SetActive(isshow);
        }
        if (isshow && OpenPage_.op.page.GetComponent<_DeadPage>() != null)
        {
            // ScaleFrom zero makes the buttons grow in.
            iTween.ScaleFrom(OpenPage_.op.page.GetComponent<_DeadPage>()._uibtm_replay.gameObject, Vector3.zero, 0.4f);
            iTween.ScaleFrom(OpenPage_.op.page.GetComponent<_DeadPage>()._uibtm_home.gameObject, Vector3.zero, 0.4f);
        }
        
    }

    public void reborn_showpage()
    {
        StartCoroutine(reborn_show());
    }

    public void reborn_closepage()
    {
        rebornPage.SetActive(false);
    }

    /// <summary>
    /// The one-second wait lets the death play out before the page appears; the countdown restarts
    /// from zero.
    /// </summary>
    IEnumerator reborn_show()
    {
        yield return new WaitForSeconds(1f);
        _TokenShow(true);
        rebornPage.SetActive(true);
        runtimeReborn = 0;
        rebornCost.text = CostTokenReborn.ToString();
    }

    public void reborn_confirm()
    {
        // With too few tokens nothing happens: the page stays open and the countdown keeps
        // running.
        if (_data_character.token >= CostTokenReborn)
        {
            Sound_.sound.Play(Sound_.sound._list._sound_Sfx_PickItem);
            ChangeTokan(-CostTokenReborn);
            manager.mg.reborn();
            reborn_closepage();
            CostTokenReborn++;
        }
    }
    public void reborn_close()
    {
        // Pushes the countdown past the limit, so the next Update takes the end-of-run branch.
        runtimeReborn = maxtimeReborn + 1f;
    }

    void Update()
    {
        if (rebornPage.activeSelf)
        {
            
            if (runtimeReborn < maxtimeReborn)
            {
                runtimeReborn += Time.deltaTime;
                TokenBar_Runtime.fillAmount = runtimeReborn / maxtimeReborn;
            }
            else
            {
                // The bonuses compound. Example: MyPoint 100 with all three missions finished
                // becomes 110, then 132 (22 added), then 171 (132 × 0.3 = 39.6, truncated to 39).
                mission_.mission.CheckEvent();
                if (mission_.MissionActiveList[0]._finish)
                {
                    MyPoint += (int)(MyPoint * 0.1f);
                }
                if (mission_.MissionActiveList[1]._finish)
                {
                    MyPoint += (int)(MyPoint * 0.2f);
                }
                if (mission_.MissionActiveList[2]._finish)
                {
                    MyPoint += (int)(MyPoint * 0.3f);
                }
                //send data score
                Sound_.sound.Play(Sound_.sound._list._sound_Sfx_GameOver);
                GameState_.DeadEvent(MyPoint);
                // Hiding the page stops Update from ending the run again.
                this.rebornPage.SetActive(false);
            }
        }
    }
    #region button default
    public void _onPause(){
        // WaitForSeconds uses scaled time, so coroutines also stall while paused.
        Time.timeScale = 0f;
    }

    public void _onResume(){
        Time.timeScale = 1f;
    }

    public void Play(){
        manager.mg.Play();
    }

    public void replay(){
        this._onResume();
    }
    #endregion

    #region to drt
    public void _onOpenReview(){
        reopen_dead(false);
    }

    public void _onCloseReview(){
        reopen_dead(false);
    }

    /// <summary>
    /// Reopens the dead page; with desbonus true it also calls DesBonus on it.
    /// </summary>
    void reopen_dead(bool desbonus){
        OpenPage_.op.OpenPage(PageType.DeadPage);
        if (desbonus)
        {
            OpenPage_.op.page.gameObject.GetComponent<_DeadPage>().DesBonus();
        }
    }

    public void _onOpenAds(){
        Debug.LogError("_onOpenAds!!");
        OpenPage_.op.OpenPage(PageType.RebornPage);
    }

    public void _onfinish(){
        Debug.LogError("_onfinish!!");
        OpenPage_.op.OpenPage(PageType.RebornPage_Finish);
    }

    public void _GetToken()
    {
        // Starts the bonus token after 0.1 s and reopens the dead page with its bonus removed.
        StartBonusToken(0.1f);
        reopen_dead(true);
    }

    public void _onCloseAds(){
        reopen_dead(true);
    }
    #endregion
}
