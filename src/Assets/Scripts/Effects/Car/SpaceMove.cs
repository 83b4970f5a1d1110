/*
 * Animates a set of objects as a staggered loop. OnEnable precomputes per-second changes of
 * position, scale and color and shows the first object. SetActive starts one more object every
 * spaceTime seconds, and Update moves each started object from the start values toward the end
 * values over moveCycleTime. After the move, an object is hidden for endStayTime, then reset to
 * the start with a random tilt of up to 10 degrees and, when isNeedUvMove is set, a random texture
 * offset. Then the cycle repeats.
 */
using UnityEngine;

public class SpaceMove : MonoBehaviour {
	public float spaceTime = 0.5f;
	public float endStayTime = 0.5f;
	public float moveCycleTime = 2f;
	public GameObject[] allObejct;

	public Vector3 startPos;
	public Vector3 endPos;
	public Vector3 startSize;
	public Vector3 endSize;

	public Color startColor;
	public Color endColor;

	public bool isNeedUvMove=false;

	private Vector3 _changePosPerSecond;
	private Vector3 _changeSizePerSecond;
	private Color _changeColorPerSecond;

	private bool[] _arrWindStatus;
	private float[] _arrWindMoveTime;

	private Transform[] _arrWindTrans;
	private Renderer[] _arrWindRender;

	private int _totallWindNumber;
	private int _curSetActiveIndex;

	private bool _isAllSetActive;
	private float _curSetActiveTime;

	private float _flameTime;
	private float _floatTemp;
	Vector3 _vctTemp;
	
	void OnEnable (){
		// Linear rates: startPos (0,0,0), endPos (0,4,0) and moveCycleTime 2 give 2 units per
		// second, so an object sits at (0,2,0) after 1 s.
		_changePosPerSecond=(endPos-startPos) / moveCycleTime;
		_changeSizePerSecond=(endSize-startSize) / moveCycleTime;
		_changeColorPerSecond=(endColor-startColor) / moveCycleTime;

		_totallWindNumber=allObejct.Length;
		_arrWindStatus=new bool[_totallWindNumber];
		_arrWindMoveTime=new float[_totallWindNumber];

		_arrWindTrans=new Transform[_totallWindNumber];
		_arrWindRender=new Renderer[_totallWindNumber];
		for(int i=0;i<_totallWindNumber;i++){
			_arrWindStatus[i]=false;
			_arrWindMoveTime[i]=0f;

			_arrWindTrans[i]=allObejct[i].transform;
			_arrWindRender[i]=allObejct[i].renderer;
		}

		// allObejct needs at least one element; the first object starts at once.
		allObejct[0].SetActive(true);
		_arrWindStatus[0]=true;

		_curSetActiveIndex=0;
		_isAllSetActive=false;
	}

	void Update () {
		_flameTime=Time.deltaTime;
		SetActive();
		// Only indexes up to the last started object are moved, and each started object has its
		// status set, so each of them passes the check below.
		for(int i=0;i<=_curSetActiveIndex;i++){
			if(_isAllSetActive || _arrWindStatus[i]==true){
				_floatTemp=_arrWindMoveTime[i]+_flameTime;
				if(_floatTemp<moveCycleTime){
					_arrWindTrans[i].localPosition=startPos+_changePosPerSecond*_floatTemp;
					_arrWindTrans[i].localScale=startSize+_changeSizePerSecond*_floatTemp;
					_arrWindRender[i].material.color=startColor+_changeColorPerSecond*_floatTemp;
				}else if(_floatTemp>=moveCycleTime+endStayTime){
					_floatTemp=_floatTemp % ( moveCycleTime + endStayTime);

					_arrWindTrans[i].localPosition=startPos;
					_arrWindTrans[i].localScale=startSize;
					_arrWindTrans[i].localRotation=Quaternion.Euler(new Vector3( 0f , 0f , Random.Range(-10f,10f) ));

					_arrWindRender[i].material.color=startColor;
					if(isNeedUvMove==true){
						_arrWindRender[i].material.SetTextureOffset("_MainTex",Vector2.right*Random.Range(0f,0.5f) );
					}
					if(allObejct[i].activeSelf==false){
						allObejct[i].SetActive(true);
					}
				}else if(allObejct[i].activeSelf==true){
					allObejct[i].SetActive(false);
				}
				_arrWindMoveTime[i]=_floatTemp;
			}
		}
	}

	void SetActive(){
		if(_isAllSetActive==true){
			return ;
		}
		_curSetActiveTime+=Time.deltaTime;
		if(_curSetActiveTime>=spaceTime){
			_curSetActiveTime-=spaceTime;

			// With 3 objects and spaceTime 0.5, indexes 1 and 2 start at 0.5 s and 1.0 s, and the
			// stagger ends at 1.5 s.
			if(_curSetActiveIndex>=_totallWindNumber-1){
				_isAllSetActive=true;
				return ;
			}
			_curSetActiveIndex++;
			allObejct[_curSetActiveIndex].SetActive(true);

			if(isNeedUvMove==true){
				_arrWindRender[_curSetActiveIndex].material.SetTextureOffset("_MainTex",Vector2.right*Random.Range(0f,0.5f) );
			}
			_arrWindStatus[_curSetActiveIndex]=true;
		}
	}
}
