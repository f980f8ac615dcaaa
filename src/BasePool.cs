/*
 * Keeps a list of instances of one prefab and hands them out in list order. objectNum counts how
 * many entries from the front have been handed out, so Spawn activates the entry at that index, or
 * instantiates and appends a new one once all are out. Init must run before any other call because
 * it creates the list. Despawn destroys the object and drops it from the list rather than
 * deactivating it, and Clear destroys every instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class BasePool {
	public GameObject _instancePrefab;//池内物体的实列
	public int _instanceCount;//池内物体的数量
	
	/// <summary>
	/// Instances in creation order; indices below objectNum are the ones Spawn has handed out.
	/// </summary>
	private List<GameObject> pool;
	/// <summary>
	/// Count of entries handed out, and the index of the next one Spawn activates. For example,
	/// with three built by Init and two Spawn calls, this is 2 and the next Spawn activates
	/// pool[2].
	/// </summary>
	private int objectNum;
	
	/// <summary>
	/// 初始化物体池，建立[_instanceCount]个[_instancePrefab]的实例
	/// </summary>
	public void Init()
	{
		pool = new List<GameObject>() ;
		objectNum = 0;
		pool.Clear();
		for(int i=0; i<_instanceCount;i++)
		{
			GameObject temp = Object.Instantiate(_instancePrefab) as GameObject;
			// Appends the loop index to the clone's name, so the third instance of a prefab named
			// "Arrow" becomes "Arrow(Clone)2".
			temp.name = temp.name + i;
			// Built inactive so Spawn can switch them on when they are needed.
			temp.active = false ;
			pool.Add(temp);
		}
	}
	
	/// <summary>
	/// 在池中激活一个可以使用的物体
	/// </summary>
	/// <returns>返回激活的物体</returns>
	public GameObject Spawn()
	{
		// Reuses the next prepared instance while any remain; otherwise the list grows by one.
		if(objectNum < pool.Count){
			pool[objectNum].SetActive(true) ;
			objectNum ++;
		}
		else {
			GameObject obj = Object.Instantiate(_instancePrefab) as GameObject;
			obj.name = obj.name;
			pool.Add(obj);
			objectNum++;
		}
		// Returns the last counted entry, which is the one just activated or appended.
		if(objectNum <= 0)return null;
		return pool[objectNum - 1];
	}
	
	/// <summary>
	/// 在池中激活一个可以使用的物体,并放置在一定位置，旋转一定角度
	/// </summary>
	/// <param name="_position">_position.</param>
	/// <param name="_rotation">_rotation.</param>
	public GameObject Spawn(Vector3 _position, Quaternion _rotation)
	{
		if(objectNum < pool.Count){
			pool[objectNum].transform.position = _position;
			pool[objectNum].transform.rotation = _rotation;
			pool[objectNum].SetActive(true) ;
			objectNum ++;
		}
		else {
			GameObject obj = Object.Instantiate(_instancePrefab) as GameObject;
			obj.name = obj.name+objectNum;
			pool.Add(obj) ;
			pool[objectNum].transform.position = _position;
			pool[objectNum].transform.rotation = _rotation;
			objectNum++;
		}
		if(objectNum <= 0)return null;
		return pool[objectNum - 1];
	}
	
	/// <summary>
	/// 在池中摧毁一个物体
	/// </summary>
	/// <param name="_destroyObject">_destroy object.</param>
	public bool Despawn(GameObject _destroyObject)
	{
		for(int i = 0 ; i < pool.Count ; i++){
			if(pool[i] == _destroyObject){
				pool[i].SetActive(false) ;
				Object.Destroy(pool[i]);
				// Removing the entry shifts later entries down one index, and the count is lowered
				// by one to match.
				pool.Remove(pool[i]) ;
				objectNum --;
				return true ;
			}
		}
		return false;
	}
	
	//判断一个物体是否在池中
	public bool Exist(GameObject _object)
	{
		for(int i = 0 ; i < pool.Count ; i++)
		{
			if(pool[i] == _object){
				return true ;
			}
		}
		return false;
	}
	
	//释放池
	public void Clear()
	{
		// Destroys every instance, active or not, then empties the list so the next Spawn has to
		// instantiate.
		for(int i = 0 ; i < pool.Count ; i++)
		{
			Object.Destroy(pool[i]);
		}
		pool.Clear();	
		objectNum = 0;
	}
	
	
}
