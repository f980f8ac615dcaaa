/*
 * While the left button is held, the object follows the cursor's hit point on detecLayer; on the
 * release frame it spawns the Fire prefab there if the chosen skill is "FireSkill", clears the
 * skill name and destroys itself.
 */
using UnityEngine;

public class TargetMove : MonoBehaviour
{
    private Ray ray;
    private RaycastHit hit;

    public LayerMask detecLayer;    // 定义判定碰撞

    void Start()
    {

    }

    void Update()
    {
        if(Input.GetMouseButton(0))
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);   //判断鼠标当前坐标
            // Height is kept; a ray that misses within 1000 units leaves the object where it was.
            if(Physics.Raycast(ray, out hit, 1000.0f, detecLayer.value))
            {
                //让对象的位置
                transform.position = new Vector3(hit.point.x, transform.position.y, hit.point.z); 
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (TotalManager.skillName == "FireSkill")
            {
                Instantiate(Resources.Load("Prefabs_Avatar/Fire"), transform.position, Quaternion.identity);
            }

            TotalManager.skillName = string.Empty;
            Destroy(gameObject);
        }
    }

}
