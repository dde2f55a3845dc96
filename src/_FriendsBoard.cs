using UnityEngine;

public class _FriendsBoard : MonoBehaviour {
	
	public GameObject prefabs_objbar;
	private bool bgColor = false;
	public UIGrid grid;
	public Texture[] _bg;
	public GameObject TextPlz; 
	
	public void init() {
		
		if (FB_instan._fbDatalist.Count > 0) {
			Destroy(TextPlz);
		} 
		
		if (grid.transform.childCount == 0) {
			for (int i = 0; i < FB_instan._fbDatalist.Count; i++) {
				int bg = 0;
				if (bgColor == true) {
					bg = 0;
				} else {
					bg = 1;
				}
				bgColor = !bgColor;
					
				GameObject cc = Instantiate(prefabs_objbar , Vector3.zero , Quaternion.identity) as GameObject;
				cc.transform.parent = grid.transform;
				cc.transform.localScale = Vector3.one;
				cc.transform.localPosition = Vector3.zero;
				
				cc.GetComponent<objBar_>().Init(FB_instan._fbDatalist[i].id , FB_instan._fbDatalist[i].name, FB_instan._fbDatalist[i].score,  FB_instan._fbDatalist[i].image_profile, _bg[bg]);
					
			}
			grid.repositionNow = true;
		} 
		
	}
	
}
