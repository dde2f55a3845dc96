/*
 * Plays a one-off bonus-token reward. After the given delay, a coin flies to the HUD token bar and
 * one token is credited through UIGAME.ChangeTokan. The dead-page buttons are then shown and the
 * page destroys itself.
 */
using UnityEngine;
using System.Collections;

public class _bonuspage : MonoBehaviour {

    public Animation dead_Animpage;
    public Transform CoinToken;
    public Transform bg;

    public void StartInit(float time)
    {
        StartCoroutine(MissionFinishShow(time));
    }
	
    /// <summary>
    /// this is _bonus token
    /// </summary>
    IEnumerator MissionFinishShow(float timeStart)
    {
        yield return new WaitForSeconds(timeStart);
        Sound_.sound.Play(Sound_.sound._list._sound_Sfx_PickItem);
        dead_Animpage.gameObject.SetActive(true);
        bg.gameObject.SetActive(true);

        dead_Animpage.Play("mission_token");
        yield return new WaitForSeconds(0.5f);
        CoinToken.gameObject.GetComponent<TweenRotation>().enabled = true;
        // The coin is hidden 0.5 s later, before this 0.7 s move finishes.
        iTween.MoveTo(CoinToken.gameObject, manager.mg.UI.TokenBar.position, 0.7f);
        yield return new WaitForSeconds(0.5f);
        CoinToken.gameObject.SetActive(false);
        Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Token);

        // The token is credited only here, so destroying the page before this point grants
        // nothing.
        manager.mg.UI.ChangeTokan(1);
        yield return new WaitForSeconds(0.3f);

        dead_Animpage.gameObject.SetActive(false);
        manager.mg.UI.showbtmDead(true);
        Destroy(this.gameObject);
    }
}
