/*
 * A static registry of BasePool objects, one per prefab, through which the game spawns and removes
 * objects by prefab reference. Spawn finds the first pool whose _instancePrefab is the given
 * object and delegates to it; if none matches, NewToPool builds a one-instance pool, registers it
 * and spawns from it. Destroy hands pooled instances to their pool's Despawn and destroys unpooled
 * ones directly, and the delayed version runs as a coroutine on a ManagerPool component created on
 * demand. Each Init and AddPool overload runs BasePool.Init on the pools it registers, or for
 * Init(), on those already registered.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerPool : MonoBehaviour {

	//内存池的整个类，为内存池的管理类
	private static List<BasePool> objectPool = new List<BasePool>();
	/// <summary>
	/// Hosts the delay coroutines, since static code has no component on which to start one.
	/// </summary>
	static ManagerPool myMono;

  void Start() //游戏开始默认执行类
  {

  }
	void OnDestroy() {
		// The list is static, so tearing down any ManagerPool component, including the one made
		// for delays, clears the pools for every caller.
		Clear ();
	}
  /// <summary>
  /// 初始化内存池
  /// </summary>
  public static void Init()//
  {
    if(objectPool != null)
    {
      for (int i = 0; i < objectPool.Count; i++)
      {
        // Re-running Init on a registered pool gives it a new list of _instanceCount fresh
        // instances and leaves the old ones as they are.
        objectPool[i].Init();
      }
    }
    else
    {
      objectPool = new List<BasePool>();
    }
  }

  /// <summary>
  /// 初始化内存池
  /// </summary>
  public static void Init(List<BasePool> _objectPool)//
  {
    if (objectPool != null)
    {
      for (int i = 0; i < _objectPool.Count; i++)
      {
		  _objectPool[i].Init();
        // Pools are appended even if one for the same prefab already exists; lookups only ever use
        // the first match.
        objectPool.Add(_objectPool[i]);
      }
    }
    else
    {
      objectPool = new List<BasePool>();

      for (int i = 0; i < _objectPool.Count; i++)
      {
		_objectPool[i].Init();
        objectPool.Add(_objectPool[i]);

      }
    }
  }
  /// <summary>
  /// 添加场景中需要的物体到内存池
  /// </summary>
  public static void AddPool(BasePool _addPool)//把选定的贴图加入内存池
  {
    _addPool.Init();
    if (objectPool != null)
    {
      objectPool.Add(_addPool);
    }
    else
    {
      objectPool = new List<BasePool>();
      objectPool.Add(_addPool);
    }
  }
  /// <summary>
  /// 添加场景中需要的物体到内存池
  /// </summary>
  public static void AddPool(List<BasePool> _addPool)//把选定的贴图加入内存池
  {
    if (objectPool != null)
    {
      for (int i = 0; i < _addPool.Count; i++)
      {
        _addPool[i].Init();
        objectPool.Add(_addPool[i]);
      }
    }
    else
    {
      objectPool = new List<BasePool>();
      for (int i = 0; i < _addPool.Count; i++)
      {
        _addPool[i].Init();
        objectPool.Add(_addPool[i]);
      }
    }
  }
  public static void AddPool(GameObject _object)//把选定的贴图加入内存池
  {
    BasePool pool = new BasePool();
    pool._instancePrefab = _object;
    // Starts with one prepared instance; later Spawn calls grow the pool as needed.
    pool._instanceCount = 1;
    pool.Init();

    if (objectPool != null)
    {
      objectPool.Add(pool);
    }
    else
    {
      objectPool = new List<BasePool>();
      objectPool.Add(pool);
    }
  }

  /// <summary>
  /// 添加场景中需要的物体到内存池
  /// </summary>
  /// <param name="_object">游戏物体.</param>
  /// <param name="_count">物体个数.</param>
  public static void AddPool(GameObject _object,int _count)//把选定的贴图加入内存池
  {
    BasePool pool = new BasePool();
    pool._instancePrefab = _object;
    pool._instanceCount = _count;
    pool.Init();

    if (objectPool != null)
    {
      objectPool.Add(pool);
    }
    else
    {
      objectPool = new List<BasePool>();
      objectPool.Add(pool);
    }
  }

  /// <summary>
  /// 从内存池中激活一个游戏物体
  /// </summary>
  /// <param name="_object">游戏物体.</param>
  /// <param name="_position">游戏物体的位置.</param>
  /// <param name="_rotation">游戏物体的旋转方向</param>
  public static GameObject Spawn(GameObject _object, Vector3 _position, Quaternion _rotation)//从内存池中拿一个伤害数字
	{
		for(int i = 0 ; i < objectPool.Count ; i++)
		{
			// Matches by reference to the prefab, not by name.
			if(_object == objectPool[i]._instancePrefab){
				return objectPool[i].Spawn(_position,_rotation);
			}
		}

		//把不存在的伤害数字加入内存池，并返回一个激活的伤害数字
		return NewToPool(_object,_position,_rotation);
	}
	/// <summary>
	/// 从内存池中激活一个游戏物体
	/// </summary>
	/// <param name="_object">游戏物体.</param>
	public static GameObject Spawn(GameObject _object)//从内存池中拿一个
	{
		for(int i = 0 ; i < objectPool.Count ; i++)
		{
			if(_object == objectPool[i]._instancePrefab){
				return objectPool[i].Spawn();
			}
		}
		//把不存在的伤害数字加入内存池，并返回一个激活的伤害数字
		return NewToPool(_object);
	}
	
	/// <summary>
	/// 摧毁池中指定游戏物体.
	/// </summary>
	/// <param name="_object">摧毁的游戏物体.</param>
	public static bool Destroy(GameObject _object)
	{
		if(_object != null) {
			for(int i = 0 ; i < objectPool.Count ; i++)
			{
				// Exist finds the owning pool, then that pool's Despawn destroys the object and
				// removes it from the list.
				if(objectPool[i].Exist(_object)){
					return objectPool[i].Despawn(_object);
				}
			}
			// Objects that no pool holds are destroyed directly; false is returned both for these
			// and for null.
			Object.Destroy(_object);
		}
		return false;
	}

	public static void Destroy(GameObject _object , float delay){
		// The delay runs on an object of its own, made when first needed (again after a scene change).
		if(myMono == null)
			myMono = new GameObject("ManagerPool").AddComponent<ManagerPool>();
		myMono.StartCoroutine(DestroyDelay(_object,delay));
	}
	
	//清空所有池中的数据
	public static void Clear()
	{
		for(int i = 0 ; i < objectPool.Count ; i++)
		{
			objectPool[i].Clear();	
		}
		objectPool.Clear();
		// Forces a garbage collection after every pool has been emptied.
		System.GC.Collect();
	}

	public static void Clear(GameObject _object) {
		for(int i = 0 ; i < objectPool.Count ; i++)
		{
			if(_object == objectPool[i]._instancePrefab) {
				objectPool[i].Clear();	
				// Stepping i back means the element shifted into index i is checked next, so every
				// pool for that prefab is removed.
				objectPool.RemoveAt(i) ;
				i--;
			}
		}
	}

	static IEnumerator DestroyDelay(GameObject _object, float delay){
		yield return new WaitForSeconds(delay);
		if(_object != null) {
			// Calls this class's one-argument Destroy, so pooled objects still go through their
			// pool's Despawn.
			Destroy (_object);
		}
	}
  /// <summary>
  /// 把场景中未在内存池中的物体加入内存池
  /// </summary>
  /// <param name="_object">未在内存池中的物体</param>
  /// <param name="_position">未在内存池中的物体的位置</param>
  private static GameObject NewToPool(GameObject _object, Vector3 _position, Quaternion _rotation)
	{
		BasePool pool = new BasePool();
		pool._instancePrefab = _object;
		pool._instanceCount = 1;
		pool.Init();
		
		if(objectPool != null)
		{
			objectPool.Add(pool);
		}
		else
		{
			objectPool = new List<BasePool>();
			objectPool.Add(pool);
		}
		// Init prepared one inactive instance, so this Spawn activates that instance rather than
		// creating another.
		return pool.Spawn(_position, _rotation);
	}
  /// <summary>
  /// 把场景中未在内存池中的物体加入内存池
  /// </summary>
  /// <param name="_object">未在内存池中的物体</param>
  private static GameObject NewToPool(GameObject _object)
	{
		BasePool pool = new BasePool();
		pool._instancePrefab = _object;
		pool._instanceCount = 1;
		pool.Init();
		
		if(objectPool != null)
		{
			objectPool.Add(pool);
		}
		else
		{
			objectPool = new List<BasePool>();
			objectPool.Add(pool);
		}
		return pool.Spawn();
	}
}
