using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps every instance it made in all and the inactive ones in the available stack. The active
/// count is all minus available.
/// </summary>
public class GameObjectPool
{
  private Transform container;
  private GameObject prefab;
  private Stack available;
  private ArrayList all;
  
  /**
   * Create a pool
   * 
   * @param prefab to use as prefab for spawned objects
   * @param theContainer that will serve as the parent of each spawned instance
   * @param initialCapacity for the pool of spawned objects
   */
  public GameObjectPool (GameObject prefab, Transform theContainer, int initialCapacity)
  {
    this.prefab = prefab;
    // Stack(int) throws on a negative capacity, so zero or less uses the default sizes.
    if (initialCapacity > 0) {
      available = new Stack(initialCapacity);
      all = new ArrayList(initialCapacity);
    }
    else {
      available = new Stack();
      all = new ArrayList();
    }
    container = theContainer;
  }
  
  /**
   * Spawn an instance. This will create a new pooled instance of the prefab
   * at a specific position and rotation, parented by the provided container.
   * 
   * @param position to place the object
   * @param rotation to rotate the object
   */
  public GameObject Spawn (Vector3 position, Quaternion rotation)
  {
    GameObject result;
    if (available.Count == 0) {
      result = Object.Instantiate(prefab, position, rotation) as GameObject;
      result.transform.parent = container;
      // The name is reset to the prefab's name, dropping the "(Clone)" suffix Unity adds.
      result.name = prefab.name;
      all.Add(result);
    }
    else {
      result = available.Pop() as GameObject;
      Transform t = result.transform;
      t.position = position;
      t.rotation = rotation;
      SetActive(result, true);
    }
    return result;
  }
  
  /**
   * Return an instance to the pool This should be used when you are finished
   * with an object, instead of using Unity's Destroy() or Destroy() method.
   * 
   * @param obj to unspawn
   */
  public bool Unspawn (GameObject obj)
  {
    // Unspawning the same object twice returns false instead of pushing it again, which would let
    // Spawn hand it out twice. Contains is a linear scan.
    if (!available.Contains(obj)) {
      available.Push(obj);
      SetActive(obj, false);
      obj.transform.parent = container;
      return true;
    }
    else {
      return false;
    }
  }
  
  /**
   * PrePopulate the pool with instances. This will automatically spawn
   * the prefabs immediately. Useful if you prefer to have all your objects
   * loaded up on start.
   * 
   * @param count to prepopulate
   */
  public void PrePopulate (int count)
  {
    PrePopulate(count, 0);
  }

  public void PrePopulate (int count, int maxCount)
  {
    // maxCount is tested once, against the size before adding. With 8 existing, maxCount 10 and
    // count 5, the pool ends at 13. Zero or less means no cap.
    if (maxCount > 0) {
      int number = all.Count;

      //防止超过最大集合数量
      if(number >= maxCount){
        return;
      }
    }

    for (int i = 0; i < count; i++) {
      GameObject result = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
      result.name = prefab.name;
      all.Add(result);
      // Unspawn deactivates the new instance and parents it under the container.
      Unspawn(result);
    }
  }
  
  /**
   * Return all spawned instances to this pool.  Useful when changing between levels to reset everything.
   */
  public void UnspawnAll ()
  {
    for (int i = 0; i < all.Count; i++) {
      GameObject obj = all[i] as GameObject;
      if (obj.activeInHierarchy) {
        Unspawn(obj);
      }
    }
  }

	// Reset the entire pool.
	public void Clear(){
		UnspawnAll();
		available.Clear();
		all.Clear();
	}

  /**
   * Get the number of active instances
   */
  public int GetActiveCount ()
  {
    return all.Count - available.Count;
  }
  
  /**
   * Get the number of inactive instances
   */
  public int GetAvailableCount ()
  {
    return available.Count;
  }
  
  /**
   * Get the prefab
   */
  public GameObject GetPrefab ()
  {
    return prefab;
  }
  
  private void SetActive (GameObject obj, bool val)
  {
    obj.SetActive(val);
  }
}
