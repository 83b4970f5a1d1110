/*
 * Plays a flipbook animation by swapping the mesh's UVs through a grid of uvLine by uvRow cells.
 * Awake precomputes one UV set per cell by shifting the mesh's original UVs by whole units. Open
 * resets to the first cell and starts a coroutine that steps one cell every ChangeFrameTime
 * seconds and turns the object toward the main camera on each fixed update. A non-looping run ends
 * by deactivating the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UVChange : MonoBehaviour {

	public bool isLoop;
	public bool isStartAwake = false;

	public float ChangeFrameTime = 1f;
	public int uvLine = 1;
	public int uvRow = 1;
    
	public enum CameraFacingMode
    {
		BillBoard,
		Horizontal,
		Vertical,
		Never
    }
	public CameraFacingMode billboarding = CameraFacingMode.BillBoard;

	private Mesh m_mesh;
	private Vector2[] m_uv;
	private List<Vector2 []> m_arrUv = new List<Vector2[]>();

	private int m_nUVIndex = 0;
	private float m_curChangeFrameTime;
	private Camera mainCam;
	private Transform mTr;
    private Renderer rend;



	void Awake () {
		m_mesh = GetComponent<MeshFilter>().mesh;
		m_uv = m_mesh.uv;
		
		// Cells are stored line by line, so the index is line times uvRow plus row.
		for(int i=0;i<uvLine; i++){
			for(int j=0;j<uvRow;j++){
				// Each set holds four entries, so the mesh must have no more than four UVs.
				Vector2[] temp=new Vector2[4];
				UV(i, j,m_uv,ref temp);
				m_arrUv.Add(temp);
			}
		}

        rend = gameObject.renderer;
        mTr = transform;
		mainCam = GameObject.FindGameObjectWithTag("MainCamera").camera;

	}

	void Start()
	{
	    if(isStartAwake == true )
	        Open();
	}

    private void UV(int line, int row, Vector2[] startUv,ref Vector2 [] vect)
    {
			for (int i = 0; i < startUv.Length; i++) {
				vect[i].x = startUv[i].x + row;
				vect[i].y = startUv[i].y + uvLine - 1 - line;
			}
    }

	bool IsChangeUVOver(){
		m_curChangeFrameTime-=Time.deltaTime;
		if(m_curChangeFrameTime<=0){
			// Without looping the run stops before wrapping. In a 2 by 2 grid, the expiry after
			// index 3 returns true.
			if(isLoop==false && (m_nUVIndex + 1) >= uvLine*uvRow){
				return true;
			}
			m_nUVIndex=(m_nUVIndex+1)% (uvLine*uvRow);
			m_mesh.uv = m_arrUv[m_nUVIndex];
			m_mesh.RecalculateNormals();
			m_curChangeFrameTime=ChangeFrameTime;
		}
		return false;
	}

	IEnumerator StartChangeUV () {

		 while (true) {
			if(IsChangeUVOver()==true){
				break;
			}
			Camera_BillboardingMode();
			yield return new WaitForFixedUpdate();
		 }
		// Deactivating ends the effect, and Open is what shows it again.
		gameObject.SetActive(false);
	}
	
	public void Open(){
		StopCoroutine("StartChangeUV");
		gameObject.SetActive(false);
		m_curChangeFrameTime=ChangeFrameTime;
		m_nUVIndex=0;
		m_mesh.uv =m_arrUv[m_nUVIndex];
		// The object is active before StartCoroutine, which needs an active object.
		gameObject.SetActive(true);

		StartCoroutine("StartChangeUV");
	}

    private  void Camera_BillboardingMode()
    {
		// This is the offset from this object to the camera, used to strip axes before looking.
		Vector3 ploarAxis = mainCam.transform.position - mTr.position;
        switch (billboarding)
        {
            case (CameraFacingMode.BillBoard):
				mTr.LookAt(mainCam.transform.position);
                break;
            case (CameraFacingMode.Horizontal):
				// Horizontal keeps only the y offset, so the target is the camera's x and z at
				// this object's height.
				ploarAxis.x = ploarAxis.z = 0;
				mTr.LookAt(mainCam.transform.position - ploarAxis);
                break;
            case (CameraFacingMode.Vertical): 
				// Vertical keeps only the x offset, so the target is the camera's y and z at this
				// object's x. Never matches no case and leaves rotation alone.
				ploarAxis.y =  ploarAxis.z = 0;
				mTr.LookAt(mainCam.transform.position - ploarAxis);
                break;
        }
    }
}
