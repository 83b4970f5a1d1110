/*
 * Builds a tire-track mesh from a ring buffer of maxMarks sections. While MakeSkidMark's coroutine
 * runs, it adds a section at the tracked transform on the first frame and then every seventh
 * frame. Each section is linked to the one before it by an absolute index. LateUpdate rebuilds the
 * mesh with one quad for each section whose predecessor is still in the buffer. StopMakeSkidMark
 * ends the coroutine and removes this component.
 */
using UnityEngine;
using System.Collections;

public class SkidMark : MonoBehaviour {
	
	public int maxMarks = 1024; //定义最大数量
	public float markWidth = 0.275f;
	public float groundOffset = 0.02f;
	public float minDistance = 0.1f;
	private int m_nNumMarks; //目前标记数量
	private Color m_color;
	private Transform m_Pos;
	
	/// <summary>
	/// This holds the index of the last section added and is fed back as lastIndex; -1 starts a new
	/// trail.
	/// </summary>
	private int m_nIndexShift = -1;
	private int m_nTimes = 6;
	private float m_fAphaValue = 0.5f;

	///定义路痕标记节
	private class markSection {
		public float intensity; //亮度[0.0，1.0]
		/// <summary>
		/// This is the absolute count of the previous section, or -1 for the first section of a
		/// trail. It is read modulo maxMarks.
		/// </summary>
		public int lastIndex; //上一节
		public Vector3 pos = Vector3.zero;
		public Vector3 normal = Vector3.zero;
		public Vector4 tangent = Vector4.zero;
		/// <summary>
		/// These are the edge points, each half of markWidth from the center.
		/// </summary>
		public Vector3 posl = Vector3.zero;
		public Vector3 posr = Vector3.zero;
	}
	
	//路径标记节点
	private markSection[] skidmarks;
	private bool updated = false;
	
	void Awake () {
	
		//设置大小
		skidmarks = new markSection[maxMarks];
		for (int i=0;i<maxMarks;i++) {
			skidmarks[i] = new markSection();
		}
		
		// 如果有物体没有赋予MESH，就赋予它一个新的MESH
		if (GetComponent<MeshFilter>().mesh == null) {
			GetComponent<MeshFilter>().mesh = new Mesh();
		}
	}

	//在指定的点增加路径痕迹
	private int AddSkidMark (Vector3 pos,Vector3 normal,float intensity,int lastIndex) {
		// Intensity above 1 is clamped to 1. A negative intensity adds nothing and returns -1,
		// which breaks the trail.
		if (intensity>1.0f) intensity = 1.0f;
		if (intensity<0.0f) return -1;//亮度不足就退出
		// The slot is the running count modulo capacity: with 1024 slots, mark 1030 overwrites
		// slot 6.
		markSection curSection = skidmarks[m_nNumMarks%maxMarks];//目前节
		curSection.pos = pos + normal*groundOffset;
		curSection.normal = normal;
		curSection.intensity = intensity;
		curSection.lastIndex = lastIndex;
		if (lastIndex!=-1) {//不是第一个节，寻找上一个节
			markSection lastSec = skidmarks[lastIndex%maxMarks];
	
			// A point closer than about 0.03 units to the previous one is dropped, and the
			// previous index is returned. The count does not advance, so the next call reuses this
			// slot.
			if ((curSection.pos - lastSec.pos).sqrMagnitude < 0.001f) {
				return lastIndex;
			}
			
			// The side direction is perpendicular to both the travel step and the surface normal.
			Vector3 offset = Vector3.Cross((curSection.pos - lastSec.pos), normal).normalized;
			
			curSection.posl = curSection.pos + offset * markWidth * 0.5f;
			curSection.posr = curSection.pos - offset * markWidth * 0.5f;
			curSection.tangent = new Vector4(offset.x,offset.y,offset.z,1.0f);
			// The first section had no direction of its own, so it takes this section's tangent
			// and edges.
			if (lastSec.lastIndex == -1) {//这是第二个节,上层也必须调整
				lastSec.tangent = curSection.tangent;
				lastSec.posl = curSection.pos + offset * markWidth*0.5f;
				lastSec.posr = curSection.pos - offset * markWidth*0.5f;	
			}
		}
		m_nNumMarks++;
		updated = true;
		// This returns the absolute index of the new section, which is the next lastIndex.
		return m_nNumMarks-1;
	}
	
	//放几条痕迹
	IEnumerator FunSkidMark(){
		int curTime = 0;
		while (true) {
			// This is a countdown from 6: a mark is added on the first frame and then every
			// seventh frame.
			curTime--;
			if(curTime < 0){
				m_nIndexShift = AddSkidMark(m_Pos.position,transform.up,1.0f,m_nIndexShift); 
				curTime = m_nTimes;
			}
			yield return new WaitForEndOfFrame();
		}
	}
	
	//安放车辙
	public void MakeSkidMark(Transform pos,float aphaValue){
		m_fAphaValue = aphaValue;
		m_Pos = pos;
		m_color = new Color(1, 1, 1, m_fAphaValue);
		renderer.material.color = m_color;
		// It is started by name so StopMakeSkidMark can stop it.
		StartCoroutine("FunSkidMark");
	}
	
	public void StopMakeSkidMark(){
		StopCoroutine("FunSkidMark");
		// This removes only this component, not the object or its mesh filter.
		Destroy(gameObject.GetComponent<SkidMark>());
	}
	
	void LateUpdate () {
		// The mesh is rebuilt only in frames where a section was added.
		if (!updated) return;
		updated = false;
		Mesh mesh = (GetComponent(typeof(MeshFilter)) as MeshFilter).mesh;
		mesh.Clear();
		
		int q = 0;
		// A first pass counts the quads so the arrays can be sized exactly.
		for (int i=0;i<m_nNumMarks && i<maxMarks;i++) {
			// The predecessor must not have been overwritten. With 1024 slots and 1100 marks, its
			// index must exceed 76.
			if (skidmarks[i].lastIndex!=-1 && skidmarks[i].lastIndex > m_nNumMarks-maxMarks) {

				q++;
			}
		}
		
		Vector3[] vertices 	= new Vector3[q*4]; // 顶点
		Vector3[] normals 	= new Vector3[q*4]; // 顶点法线
		Vector4[] tangents 	= new Vector4[q*4]; // 切线
		Color[] colors 		= new Color[q*4];// 顶点着色
		Vector2[] uvs 		= new Vector2[q*4];// uv坐标,最多4个
		int[] triangles 	= new int[q*6];// 三角型

		q=0;
		for (int i=0;i<m_nNumMarks && i<maxMarks;i++) {
			if (skidmarks[i].lastIndex!=-1 && skidmarks[i].lastIndex > m_nNumMarks-maxMarks) {//在范围，且上层的点也在范围
				markSection curSec = skidmarks[i];
				markSection lastSec = skidmarks[curSec.lastIndex%maxMarks];
				
				// Each quad uses two vertices from the predecessor and two from the current
				// section.
				vertices[q*4]	= lastSec.posl;
				vertices[q*4+1]	= lastSec.posr;
				vertices[q*4+2]	= curSec.posl;
				vertices[q*4+3]	= curSec.posr;
				
				normals[q*4]	= lastSec.normal;
				normals[q*4+1]	= lastSec.normal;
				normals[q*4+2]	= curSec.normal;
				normals[q*4+3]	= curSec.normal;
				
				tangents[q*4]	= lastSec.tangent;
				tangents[q*4+1]	= lastSec.tangent;
				tangents[q*4+2]	= curSec.tangent;
				tangents[q*4+3]	= curSec.tangent;
				
				// Intensity goes into vertex alpha. MakeSkidMark's material color supplies the
				// overall alpha.
				colors[q*4] 	= new Color(0, 0, 0, lastSec.intensity);
				colors[q*4+1] 	= new Color(0, 0, 0, lastSec.intensity);
				colors[q*4+2] 	= new Color(0, 0, 0, curSec.intensity);
				colors[q*4+3] 	= new Color(0, 0, 0, curSec.intensity);
				
				uvs[q*4]		= new Vector2(0,0);
				uvs[q*4+1]		= new Vector2(1,0);
				uvs[q*4+2]		= new Vector2(0,1);
				uvs[q*4+3]		= new Vector2(1,1);
				
				// Each quad becomes triangles (0,2,1) and (2,3,1). This vertex order decides which
				// face is the front.
				triangles[q*6+0]= q*4+0;
				triangles[q*6+2]= q*4+1;
				triangles[q*6+1]= q*4+2;
				triangles[q*6+3]= q*4+2;
				triangles[q*6+5]= q*4+1;
				triangles[q*6+4]= q*4+3;
					
				q++;
			}
		}

		// Vertices are assigned before triangles, so every triangle index is already in range when
		// it is set.
		mesh.vertices = vertices;
		mesh.normals = normals;
		mesh.tangents = tangents;
		mesh.triangles = triangles;
		mesh.colors = colors;
		mesh.uv = uvs;
 	} 
}
