/*
 * Handles UI button presses. Most handlers play the click clip through Sound_.sound, open or close
 * a page through OpenPage_.op, log when isDebug is set, and then run an inspector delegate for
 * follow-up. Those static references are set in other components' Start, so the buttons work only
 * after those components have started. The special-offer path completes at once on desktop or when
 * ads are removed; otherwise it mutes music, blocks input and shows an ad from a randomly chosen
 * network.
 */
using UnityEngine;

public class btm_click : MonoBehaviour
{
	
	public static btm_click bc;
	public AudioClip ClickBtm;
	public bool isDebug;
	
	/// <summary>
	/// When true, accepting the special offer opens an ad immediately; when false, that step is
	/// left to onAcc_Special.
	/// </summary>
	public bool isAccToloadAsdNow;
	
	
	/// <summary>
	/// Build indices passed to Application.LoadLevel.
	/// </summary>
	public int HomeScene;
	public int ReplayScene;
	
	
	
	
	public EventDelegate onPlay;
	public EventDelegate onPause;
	public EventDelegate onResume;
	public EventDelegate onHome;
	public EventDelegate onReplay;
	public EventDelegate onFB;
	public EventDelegate onTW;
	public EventDelegate onMore;
	public EventDelegate onAcc_Special;
	public EventDelegate onDes_Special;
	public EventDelegate onGetFinishConfirm_Special;
	public EventDelegate onAcc_Review;
	public EventDelegate onDes_Review;
	public EventDelegate onOpenTutorial;
	public EventDelegate onCloseTutorial;
	public EventDelegate onSFXset;
	public EventDelegate onBGMset;
	public EventDelegate onShop;
	public EventDelegate onMenu;
	public EventDelegate onBonus;
	
	
	
	
	
	void Start()
	{
		bc = this;
	}
	
	public void Btm_onPlay()
	{
		Sound_.sound.Play(ClickBtm);
		OpenPage_.op.ClosePage();
		if (isDebug == true){Debug.Log("Btm_onPlay");}
		onPlay.Execute();
	}
	
	public void Btm_onPause()
	{
		Sound_.sound.Play(ClickBtm);
		OpenPage_.op.OpenPage(PageType.PausePage);
		if (isDebug == true){Debug.Log("Btm_onPause");}
		onPause.Execute();
	}
	
	public void Btm_onResume()
	{
		Sound_.sound.Play(ClickBtm);
		OpenPage_.op.ClosePage();
		if (isDebug == true){Debug.Log("Btm_onResume");}
		onResume.Execute();
	}
	
	public void Btm_onHome()
	{
		Sound_.sound.Play(ClickBtm);
		GameState_.gamestart = false;
		// timeScale is global and outlives scene loads, so it is reset to 1 before loading.
		Time.timeScale = 1;
		Application.LoadLevel(HomeScene);
		if (isDebug == true){Debug.Log("Btm_onHome");}
		onHome.Execute();
	}
	
	public void Btm_onReplay()
	{
		
		Time.timeScale = 1;
		Application.LoadLevel(ReplayScene);
		if (isDebug == true){Debug.Log("Btm_onReplay");}
		onReplay.Execute();
	}
	
	public void Btm_onFB()
	{
		if (isDebug == true){Debug.Log("Btm_onFB");}
		_AsdFuntion._Fb();
		onFB.Execute();
	}
	
	public void Btm_onTW()
	{
		if (isDebug == true){Debug.Log("Btm_onTW");}
		_AsdFuntion._Tw();
		onTW.Execute();
	}
	public void Btm_onMore()
	{
		Sound_.sound.Play(ClickBtm);
		if (isDebug == true){Debug.Log("Btm_onMore");}
		Advertising.ShowMoreApp();
		onMore.Execute();
	}
	
	
	public void Btm_onAcc_Special()
	{
		Sound_.sound.Play(ClickBtm);
		// Desktop builds skip ads: the reward flag is set, the completion delegate runs straight
		// away, and onAcc_Special is not executed.
		if (_AsdFuntion.ads.onDesktop == true)
		{
			GameState_.isADS_SP = true;
			_AsdFuntion.ads.DiractdidComplete();
		}
		else
		{
			
			if (isAccToloadAsdNow == true )
			{
				OpenAsdRandom_(true);
			}
			
			if (isDebug == true){Debug.Log("Btm_onAcc_Special");}
			onAcc_Special.Execute();
		}
		
	}
	
	public static void OpenAsdRandom_(bool _isAward)
	{
		GameState_.isADS_SP = _isAward;
		if (PlayerPrefs.GetInt("removeads") == 0)
		{
			OpenPage_.op.NotClickAll(true);
			Sound_.sound.muteBGsound();
			// Random.Range with integer bounds excludes the upper bound, so it returns 0 or 1 and
			// picks each network about half the time.
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				Advertising.ShowChartboost();
			}
			else
			{
				Advertising.ShowVungle();
			}
		}
		else
		{
			// With ads removed, the reward is granted directly, without muting music or blocking
			// input.
			_AsdFuntion.ads.DiractdidComplete();
		}
		
	}
	
	public void Btm_onDes_Special()
	{
		Sound_.sound.Play(ClickBtm);
		OpenPage_.op.ClosePage();
		if (isDebug == true){Debug.Log("Btm_onDes_Special");}
		onDes_Special.Execute();
	}
	
	public void Btm_onGetFinishConfirm_Special()
	{
		Sound_.sound.Play(ClickBtm);
		OpenPage_.op.ClosePage();
		if (isDebug == true){Debug.Log("Btm_onGetFinishConfirm_Special");}
		onGetFinishConfirm_Special.Execute();
	}
	
	
	public void Btm_onAcc_Review()
	{
		Sound_.sound.Play(ClickBtm);
		// A completed rating reaches _AsdFuntion.didRate, which stores review as 1.
		RateUs.Show();
		OpenPage_.op.ClosePage();
		if (isDebug == true){Debug.Log("Btm_onAcc_Review");}
		onAcc_Review.Execute();
	}
	
	public void Btm_onDes_Review()
	{
		Sound_.sound.Play(ClickBtm);
		OpenPage_.op.ClosePage();
		if (isDebug == true){Debug.Log("Btm_onDes_Review");}
		onDes_Review.Execute();
	}
	
	
	
	public void Btm_onOpenTutorial()
	{
		Sound_.sound.Play(ClickBtm);
		OpenPage_.op.OpenPage(PageType.TechPage);
		if (isDebug == true){Debug.Log("Btm_onOpenTutorial");}
		onOpenTutorial.Execute();
	}
	public void Btm_onCloseTutorial()
	{
		Sound_.sound.Play(ClickBtm);
		// Closing the tutorial always returns to StartPage, whatever page opened it.
		OpenPage_.op.OpenPage(PageType.StartPage);
		if (isDebug == true){Debug.Log("Btm_onCloseTutorial");}
		onCloseTutorial.Execute();
	}
	
	public void Btm_onSFXset()
	{
		if (isDebug == true){Debug.Log("Btm_onSFXset");}
		// Flips the saved switch, then refreshes the flags, music and button textures through
		// SetSound.
		Sound_.sound.sfx_set();
		onSFXset.Execute();
	}
	public void Btm_onBGMset()
	{
		if (isDebug == true){Debug.Log("Btm_onBGMset");}
		Sound_.sound.bgm_set();
		onBGMset.Execute();
	}
	
	public void Btm_onShop()
	{
		if (isDebug == true){Debug.Log("Btm_onShop");}
		OpenPage_.op.OpenPage(PageType.ShopPage);
		Sound_.sound.Play(ClickBtm);
		onShop.Execute();
	}
	
	/// <summary>
	/// The only handler here without a follow-up delegate.
	/// </summary>
	public void Btm_onCredit()
	{
		if (isDebug == true){Debug.Log("Btm_onCredit");}
		OpenPage_.op.OpenPage(PageType.Credit);
		Sound_.sound.Play(ClickBtm);
	}
	
	public void Btm_onMenu()
	{
		if (isDebug == true){Debug.Log("Btm_onMenu");}
		OpenPage_.op.OpenPage(PageType.MenuPage);
		Sound_.sound.Play(ClickBtm);
		onMenu.Execute();
	}
	
	public void Btm_onBonus()
	{
		if (isDebug == true){Debug.Log("Btm_onMenu");}
		Sound_.sound.Play(ClickBtm);
		onBonus.Execute();
	}

}
