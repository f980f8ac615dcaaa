/*
 * Shows a health bar above an enemy for two seconds after each BeginTween call. showBlood[0] is
 * scaled along y by the health fraction of the full-health scale saved in Start, and is placed
 * between top and showBlood[1] in that same fraction. Update hides both bars once FadeTime passes
 * and turns them toward the camera, keeping only their x rotation and a fixed z of 90.
 */
using UnityEngine;

public class ShowEnemyBlood : MonoBehaviour
{
    public GameObject[] showBlood;
    public GameObject top;

    Vector3 scale;//记录加载的第一个平板的长度大小的变量

    BaseEnemy enemy;

    float FadeTime = 0;//记录那种存在几秒
    // Use this for initialization
    void Start()
    {
        //这两个平板一开始是不显示的
        showBlood[0].SetActive(false);
        showBlood[1].SetActive(false);
        FadeTime = Time.time;
        enemy = GetComponent<BaseEnemy>();
        // Full-health size of the fill bar; the base for all later scaling.
        scale = new Vector3(showBlood[0].transform.localScale.x, showBlood[0].transform.localScale.y, showBlood[0].transform.localScale.z);
        showBlood[0].transform.eulerAngles = new Vector3(0, 0, 90);
        showBlood[1].transform.eulerAngles = new Vector3(0, 0, 90);
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time >= FadeTime)
        {
            showBlood[0].SetActive(false);
            showBlood[1].SetActive(false);
        }
        showBlood[0].transform.LookAt(Camera.main.transform.position);
        showBlood[1].transform.LookAt(Camera.main.transform.position);
        showBlood[0].transform.eulerAngles = new Vector3(showBlood[0].transform.eulerAngles.x, 0, 90);
        showBlood[1].transform.eulerAngles = new Vector3(showBlood[1].transform.eulerAngles.x, 0, 90);
        // Places the fill between top and showBlood[1] by its scale ratio: ratio 1 puts it at
        // showBlood[1], ratio 0.5 halfway to top.
        showBlood[0].transform.position = top.transform.position - (top.transform.position - showBlood[1].transform.position) * (showBlood[0].transform.localScale.y / scale.y);
    }

    public bool BeginTween(int time)
    {
        showBlood[0].SetActive(true);
        showBlood[1].SetActive(true);
        bool is_dead = UpdateBlood();
        // Each hit pushes the hide time two seconds past now.
        FadeTime = Time.time + 2;
        return is_dead;
    }

    bool UpdateBlood()
    {
        if (enemy != null)
        {
            Vector3 currentScale = scale;
            // E.g. health 30 of healthMax 120 leaves 0.25 of the full y size.
            currentScale.y *= (float)enemy.attributes.health / enemy.healthMax;
            showBlood[0].transform.localScale = currentScale;
        }
        if (enemy.attributes.health > 0)
        {
            return false;
        }
        else
        {
            // At zero or less health the fill is collapsed, and true tells the caller the enemy is
            // dead.
            showBlood[0].transform.localScale = new Vector3(0, 0, 0);
            return true;
        }
    }
}
