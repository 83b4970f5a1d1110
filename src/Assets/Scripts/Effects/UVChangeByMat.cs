/*
 * Steps the material's texture offset through a grid of cells every changUvTime seconds, wrapping
 * back to the first.
 */
using UnityEngine;

public class UVChangeByMat : MonoBehaviour {
	public float changUvTime=1f;
	public int uvLine = 1;
	public int uvRow = 1;
	private int _curIndex;
	private int _totalIndex;
	private Vector2[] _arrTilingSet; 

	void Start () {

		_totalIndex=uvLine*uvRow;
		_arrTilingSet=new Vector2[_totalIndex];
		float tilUnitX=1f/uvLine;
		float tilUnitY=1f/uvRow;
		int line;
		int row;
		for(int i=0;i<_totalIndex;i++){
			line=i / uvRow;
			row= i%uvRow;
			_arrTilingSet[i].x=row*tilUnitY;
			_arrTilingSet[i].y=line*tilUnitX;
		}
		_curIndex=0;
		InvokeRepeating("ChangeIndex", 0f, changUvTime);
	}


	void ChangeIndex () {
		// The first call at time zero already moves to index 1.
		_curIndex++;
		_curIndex %= _totalIndex;

		renderer.material.SetTextureOffset("_MainTex",_arrTilingSet[_curIndex]);
	
	}
}
