/*
 * One friend row. Init shows the score with thousands separators and the name, applies the
 * background texture, and starts a coroutine that downloads the profile image from the given URL.
 */
using UnityEngine;
using System.Collections;

public class objBar_ : MonoBehaviour {
	
	public UILabel _uiName;
	public UILabel _uiPoint;
	public UITexture _uiImage;
	public UITexture _bgbar;
	
	// Use this for initialization
	public void Init(string _id, string _name, int _point, string _url, Texture image)
	{
		_uiPoint.text = _point.ToString("#,##0");
		_uiName.text = _name;
		
		StartCoroutine(loadimage(_url));
		
		_bgbar.mainTexture = image;
	}
	
	private IEnumerator loadimage(string url)
	{

		WWW www = new WWW(url);

        yield return www;

		// On a download error the image keeps its current texture.
		if (www.error == null)
		{
			_uiImage.mainTexture = www.texture;
		}

	}
}
