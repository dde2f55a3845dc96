/*
 * Shows one menu page at a time by cloning a prefab chosen by PageType under this object, and
 * keeps one cloned gameplay page in a separate field. Other scripts reach it through the static
 * op, which is set in Start. OpenPage destroys the current clone through ClosePage, clones the
 * chosen prefab, runs its _PageInitz setup and shows the Mark overlay if that page asks for it.
 * Closing menu pages leaves the gameplay clone in place.
 */
using UnityEngine;

public class OpenPage_ : MonoBehaviour
{
    /// <summary>
    /// Assigned only in Start, so it is null for any caller that runs before this component has
    /// started.
    /// </summary>
    public static OpenPage_ op;

    public bool _readTextData;

    /// <summary>
    /// After OpenPage this holds the live clone rather than the prefab, and ClosePage destroys
    /// whatever it holds.
    /// </summary>
    public GameObject page;

    public GameObject GamePlay;
    public GameObject StartPage;
    public GameObject DeadPage;
    public GameObject PausePage;

    public GameObject RebornPage;

    public GameObject ReviewPage;

    public GameObject TechPage;

    public GameObject ShopPage;
    public GameObject MenuPage;
    public GameObject Credit;

    public GameObject Mark;
    public GameObject MarkNotClickAll;
    GameObject playpage;

    void Start()
    {
        op = this;
    }
    public void OpenPlayPage()
    {
        // Destroying any earlier clone first keeps at most one gameplay page under this object.
        Destroy(playpage);
        playpage = Instantiate(GamePlay, transform.position, Quaternion.identity) as GameObject;
        playpage.transform.parent = gameObject.transform;
        playpage.transform.localPosition = Vector3.zero;
        playpage.transform.localScale = Vector3.one;
        playpage.GetComponent<_PageInitz>()._InitzPage();
    }
    public void ClosePlayPage()
    {
        Destroy(playpage);
    }
    public void OpenPage(PageType pt)
    {
        Debug.Log("PageType:" + pt.ToString());
        // Finish state: if the page on screen has _SpecialAds, it is switched in place; otherwise
        // a RebornPage is opened first and the new clone is switched, so the RebornPage prefab
        // must carry _SpecialAds.
        if (pt == PageType.RebornPage_Finish)
        {
            bool _getit = false;
            if (page != null && page.GetComponent<_SpecialAds>() != null)
            {
                page.GetComponent<_SpecialAds>()._changefinishpage();
                _getit = true;
            }
            if (_getit == false)
            {
                OpenPage(PageType.RebornPage);
                page.GetComponent<_SpecialAds>()._changefinishpage();
            }
        }
        else
        {
            ClosePage();

            if (pt == PageType.StartPage)
            {
                page = StartPage;
            }
            if (pt == PageType.DeadPage)
            {
                page = DeadPage;
            }
            if (pt == PageType.PausePage)
            {
                page = PausePage;
            }
            if (pt == PageType.RebornPage)
            {
                page = RebornPage;
            }
            if (pt == PageType.ReviewPage)
            {
                page = ReviewPage;
            }
            if (pt == PageType.TechPage)
            {
                page = TechPage;
            }
            if (pt == PageType.ShopPage)
            {
                page = ShopPage;
            }
            if (pt == PageType.MenuPage)
            {
                page = MenuPage;
            }
            if (pt == PageType.Credit)
            {
                page = Credit;
            }

            // The chosen prefab reference is overwritten by its clone here, so a later ClosePage
            // destroys the clone rather than the prefab.
            page = Instantiate(page, transform.position, Quaternion.identity) as GameObject;
            page.transform.parent = gameObject.transform;
            page.transform.localPosition = Vector3.zero;
            page.transform.localScale = Vector3.one;
            page.GetComponent<_PageInitz>()._InitzPage();
            // The overlay follows the OpenMark setting of the page just opened.
            Mark.SetActive(page.GetComponent<_PageInitz>().OpenMark);
        }

    }

    public void ClosePage()
    {
        if (page != null)
        {
            Destroy(page);
        }
        Mark.SetActive(false);
    }
    /// <summary>
    /// Toggles the full-screen input blocker; btm_click.OpenAsdRandom_ turns it on before showing
    /// an ad.
    /// </summary>
    public void NotClickAll(bool set)
    {
        MarkNotClickAll.SetActive(set);
    }
}
