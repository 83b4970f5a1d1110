/*
 * Receives physics collisions on this object and sorts them by the other object's tag into item
 * pickups, obstacles, AI cars and player cars. Each kind is forwarded to its public delegate, and
 * only when a listener is attached. Listeners get the other object and a component looked up on
 * it. The three hit kinds also get the first contact point and the side of impact. The side comes
 * from the first contact normal, flipped by this object's heading along world z. For front or back
 * hits, it is then re-decided by which side of the contact point this object lies on along z.
 */
using UnityEngine;
using System.Collections.Generic;

 public class CrashController:MonoBehaviour {
	//撞擊物品
	public delegate void CrashDelegateGetItems(GameObject target,MyItemProperty property);
	public delegate void CrashDelegateHitObstacle(GameObject target,MyTools.MyCollisionDirection direction,MyItemProperty property,Vector3 hitPoint);
	public delegate void CrashDelegateHitAICar(GameObject target,MyTools.MyCollisionDirection direction,MyIteamCarAI iteamCarAI,Vector3 hitPoint,float dot);
	public delegate void CrashDelegateHitCar(GameObject target,MyTools.MyCollisionDirection direction,MyPlayer player,Vector3 hitPoint);
	
	public CrashDelegateGetItems OnGetItemsEvent;
	public CrashDelegateHitObstacle OnHitObstacleEvent;
	public CrashDelegateHitAICar OnHitAICarEvent;
	public CrashDelegateHitCar OnHitPlayerCarEvent;
	
	private Transform m_tr;
	private string m_tag;
	private string m_name;
	private static Dictionary<string, int> dk;
	
	
	private void Start(){
		m_tr = transform;
		m_tag = gameObject.tag;
		m_name = gameObject.name;
	}
	
	/// <summary>
	/// The other object's tag must match one of these strings exactly; collisions with any other
	/// tag are ignored.
	/// </summary>
	public void OnCollisionEnter(Collision other){
		
		switch(other.gameObject.tag){
			case "MyItems":
				OnGetItems(other);
			break;
			case "Obstacle":
				OnHitObstacle(other);
			break;
			case "AICar":
				OnHitAICar(other);
			break;
			case "Player":
				OnHitPlayerCar(other);
			break;
		}

	}
	
	/// <summary>
	/// GetComponent returns null when the other object lacks the component, and that null is passed
	/// on to the listener unchanged.
	/// </summary>
	protected void OnGetItems(Collision other){
		if(OnGetItemsEvent != null){
			GameObject tarObj = other.gameObject;
			MyItemProperty property = tarObj.GetComponent<MyItemProperty>();
			OnGetItemsEvent(tarObj,property);
		}
	}
	
	protected void OnHitObstacle(Collision other){
		if(OnHitObstacleEvent != null){
			GameObject tarObj = other.gameObject;
			MyItemProperty property = tarObj.GetComponent<MyItemProperty>();
			OnHitObstacleEvent(tarObj,GetDirection(other),property,other.contacts[0].point);
		}
	}
	
	protected void OnHitAICar(Collision other){
		if(OnHitAICarEvent != null){
			GameObject tarObj = other.gameObject;
			MyIteamCarAI iteamAI = tarObj.GetComponent<MyIteamCarAI>();
			// The last argument compares the other car's heading with world +z: 1 when it faces
			// +z, -1 when it faces -z.
			OnHitAICarEvent(tarObj,GetDirection(other),iteamAI,other.contacts[0].point,GetDotFoward(tarObj.transform.forward));
		}
	}
	
	protected void OnHitPlayerCar(Collision other){
		if(OnHitPlayerCarEvent != null){
			GameObject tarObj = other.gameObject;
			MyPlayer myPlayer = tarObj.GetComponent<MyPlayer>();
			OnHitPlayerCarEvent(tarObj,GetDirection(other),myPlayer,other.contacts[0].point);
		}
	}
	
	/// <summary>
	/// For unit vectors this is the cosine of the angle to world +z; for example, (0,0,-1) gives -1
	/// and (1,0,0) gives 0.
	/// </summary>
	private float GetDotFoward(Vector3 forward){
		float dot = Vector3.Dot(forward,Vector3.forward);
		return dot;
	}
	
	/// <summary>
	/// dot is this object's own heading against world +z. Left and Right from GetHitDirection are
	/// kept as they are, and so are Behind and Error. Only a Forward result is re-decided from the
	/// positions.
	/// </summary>
	private MyTools.MyCollisionDirection GetDirection(Collision other){
		float dot = Vector3.Dot(m_tr.forward,Vector3.forward);
		int contactPoint = 0;
		MyTools.MyCollisionDirection korl = GetHitDirection(other.contacts[contactPoint].normal,dot);
		if(korl == MyTools.MyCollisionDirection.Forward){
			// Example: this object at z=10 facing +z (dot 1) with the contact at z=8 lies ahead of
			// the contact, so the result is Behind. If it faces -z (dot -1), the same positions
			// give Forward.
			if(m_tr.position.z > other.contacts[contactPoint].point.z){
				if(dot < 0){
					korl = MyTools.MyCollisionDirection.Forward;
				}else{
					korl = MyTools.MyCollisionDirection.Behind;
				}
					
			}else{
				if(dot < 0){
					korl = MyTools.MyCollisionDirection.Behind;
				}else{
					korl = MyTools.MyCollisionDirection.Forward;
				}
			}
		}
		
		return korl;
	}
	
	/// <summary>
	/// Multiplying the normal by dot turns it into this object's frame when it faces -z. Rounding
	/// to one decimal accepts only normals close to a world axis. Example: normal (0,0,-1) with dot
	/// 1 gives z=-1, which is Forward; with dot -1 it gives z=1, which is Behind. Diagonal normals,
	/// and headings across the track (dot near 0), give Error. x is tested before z.
	/// </summary>
	private MyTools.MyCollisionDirection GetHitDirection(Vector3 hitNormal,float dot){
		
		float x = (float)System.Math.Round(hitNormal.x * dot,1);
		float z = (float)System.Math.Round(hitNormal.z * dot,1);
		
		if(x == 1){
			return MyTools.MyCollisionDirection.Left;
		}
		
		if(x == -1){
			return MyTools.MyCollisionDirection.Right;
		}
		
		if(z == -1){
			return MyTools.MyCollisionDirection.Forward;
		}
		
		if(z == 1){
			return MyTools.MyCollisionDirection.Behind;
		}
		
		return MyTools.MyCollisionDirection.Error;
	}
	
}
