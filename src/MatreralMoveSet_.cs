/*
 * While move is set, scrolls the material's main texture along x or y, as MoveMatType_ picks, by
 * speed per second, wrapping the offset back below 1.
 */
using UnityEngine;



public class MatreralMoveSet_ : MonoBehaviour {
	public MoveMatType MoveMatType_;
	public Material Materials_;
	public float speed=2.0f;
	public bool move;

	float offset;
	float x;
	float y;
	void Start () {
		if(MoveMatType_==MoveMatType.x ){x=1;}
		if(MoveMatType_==MoveMatType.y ){y=1;}
	}

	void Update () {
		if(move)
		{
			offset +=Time.deltaTime * speed; 
			if(offset >= 1.0f){
				offset -= 1.0f;
			}
			Materials_.SetTextureOffset("_MainTex", new Vector2(offset*x,offset*y));
		}
	}

}
