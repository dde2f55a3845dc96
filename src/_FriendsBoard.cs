/*
 * Fills a grid with one objBar_ row per entry in FB_instan._fbDatalist, alternating between the
 * two textures in _bg. The TextPlz object is removed once there is at least one entry.
 */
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
		
		// Rows are built only while the grid is empty, so repeated init calls don't duplicate
		// them; the first row gets _bg[1] because bgColor starts false.
		if (grid.transform.childCount == 0) {
			for (int i = 0; i < FB_instan._fbDatalist.Count; i++) {
				int bg = 0;
				if (bgColor == true) {
					bg = 0;
				} else {
					bg = 1;
				}
				bgColor = !bgColor;
					
				GameObject bar = Instantiate(prefabs_objbar , Vector3.zero , Quaternion.identity) as GameObject;
				bar.transform.parent = grid.transform;
				bar.transform.localScale = Vector3.one;
				bar.transform.localPosition = Vector3.zero;
				
				bar.GetComponent<objBar_>().Init(FB_instan._fbDatalist[i].id , FB_instan._fbDatalist[i].name, FB_instan._fbDatalist[i].score,  FB_instan._fbDatalist[i].image_profile, _bg[bg]);
					
			}
			grid.repositionNow = true;
		} 
		
	}
	
}
