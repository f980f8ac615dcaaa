using UnityEngine;

/// <summary>
/// Base for special enemies; a subclass sets color before calling Colored.
/// </summary>
public abstract class Special : MonoBehaviour {
    //敌人的颜色值
    protected Renderer render;
    //挂载的敌人
    protected BaseEnemy enemy;
    //出现特效的颜色值
    protected Color color;
    // Use this for initialization
	void Start () {
        
	}

    void Update() { }
	
    //改变颜色
    public void Colored()
    {
        enemy = GetComponent<BaseEnemy>();
        //获取敌人的渲染器和base里面的颜色值
        render = enemy.render;
        // Stored on the enemy too so the tint is known beyond the material.
        enemy.color = color;
        //改变渲染器里面的材质的颜色
        render.material.color = color;
    }
}
