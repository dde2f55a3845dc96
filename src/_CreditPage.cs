using UnityEngine;

public class _CreditPage : MonoBehaviour {
	public UILabel _uitext;
	
	// Use this for initialization
	void Start () {
		init ();
	}
	
	public void init() {
		TextAsset txt = (TextAsset)Resources.Load ("credit");
		_uitext.text = txt.text;
	}
	
	public Vector3 dir;
	
	// Update is called once per frame
	void Update () {
		_uitext.gameObject.transform.Translate(dir * Time.deltaTime);
	}
	
	public void Close() {
		OpenPage_.op.OpenPage (PageType.StartPage);
	}
	
}
