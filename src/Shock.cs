/*
 * Pools explosion effect objects. CreateShock reuses the first inactive effect in list, or
 * instantiates a new one from the effect prefab, then starts CloseEffect to hide it after the
 * given time. closeTime holds one deadline per effect object, so an older coroutine on a reused
 * effect does nothing. Once the pool holds more than five effects, an expiring or cleared effect
 * is destroyed and removed instead of hidden. Disappear clears active effects found at a given
 * position. instance is set to this in Start, so callers should use it only after Start has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Shock : MonoBehaviour {

    public GameObject effect;//特效

    private List<GameObject> list = new List<GameObject>();
    /// <summary>
    /// Latest hide deadline per effect, overwritten on each reuse; e.g. shown at t=0 for 3s, then
    /// reused at t=1 for 3s, the deadline becomes 4, so the first coroutine wakes at t=3, sees 3
    /// &lt; 4 and exits.
    /// </summary>
    private Dictionary<GameObject, float> closeTime = new Dictionary<GameObject, float>();

    public static Shock instance = new Shock();
	// Use this for initialization
    /// <summary>
    /// 初始化，实例化自己
    /// </summary>
	void Start () {
        instance = this;
	}
	
	/// <summary>
    /// 生成自爆的效果
	/// </summary>
	/// <param name="e_pos">地址</param>
    /// <param name="t_time">效果存在时间</param>
	public void CreateShock(Vector3 e_pos,float t_time)
    {
        for (int i = 0; i < list.Count; ++i )
        {
            if (!list[i].active)
            {
                //如果存在就刷新对应位置特效的存在时间
                list[i].transform.position = e_pos;
                list[i].SetActive(true);
                StartCoroutine(CloseEffect(list[i], t_time));
                return;
            }
        }
        GameObject newEffect = Instantiate(effect, e_pos, effect.transform.rotation) as GameObject;
        list.Add(newEffect);
        StartCoroutine(CloseEffect(newEffect, t_time));
        
    }
    /// <summary>
    /// 协成，关闭特效的显示
    /// </summary>
    private IEnumerator CloseEffect(GameObject ob, float time)
    {
        closeTime[ob] = Time.time + time;
        yield return new WaitForSeconds(time);
        // An effect reused since this wait began is left to its own, later close.
        if (Time.time < closeTime[ob])
            yield break;
        // Above five pooled objects the pool shrinks instead of keeping hidden copies.
        if (list.Count > 5)
        {
            Destroy(ob);
            list.Remove(ob);
        }
        if (ob != null)
        {
            ob.SetActive(false);
        }
    }

    public void Disappear(Vector3 e_pos)
    {
        for(int i = 0 ;i < list.Count; ++i)
        {
            if(list[i].active)
            {
                // An effect is matched by its position, to within 0.01 units.
                if((list[i].transform.position - e_pos).magnitude < 0.01f)
                {
                    if(list.Count > 5)
                    {
                        Destroy(list[i]);
                        list.Remove(list[i]);
                    }
                    else
                    {
                        list[i].SetActive(false);
                    }
                }
            }
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
