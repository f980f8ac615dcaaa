/*
 * Keeps the in-game gold and diamond labels and the three skill buttons in step with saved game
 * data. Awake shows or hides the skills from stored flags, and Start finds the two currency labels
 * by tag. The static SetGold then copies the stored totals into those labels, so it can only run
 * after Start has filled the fields.
 */
using UnityEngine;

public class DataIngame : MonoBehaviour
{
    public static GameObject GoldIngame;
    public static GameObject DiaIngame;
    static UILabel lable;
    // Use this for initialization
    void Start()
    {
        GoldIngame = GameObject.FindWithTag("GoldInGame");
        DiaIngame = GameObject.FindWithTag("DiaInGame");
    }
    public GameObject[] ThreeSkill;
    void Awake()
    {
        CheckSkillBool();
    }

    //Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 设置金钱
    /// </summary>
    public static void SetGold()
    {
        GoldIngame.GetComponent<UILabel>().text = GameData.GetInt("gold").ToString();
        DiaIngame.GetComponent<UILabel>().text = GameData.GetInt("diamond").ToString();        
    }

    private void CheckSkillBool()
    {
        // ThreeSkill needs at least three entries in the order FireBall, Frost, Boom; any nonzero
        // stored value shows the matching skill.
        if (GameData.GetInt("FireBall")==0)
        {
            ThreeSkill[0].SetActive(false);
        }
        else
        {
            ThreeSkill[0].SetActive(true);
        }
        if (GameData.GetInt("Frost") == 0)
        {
            ThreeSkill[1].SetActive(false);
        }
        else
        {
            ThreeSkill[1].SetActive(true);
        }
        if (GameData.GetInt("Boom") == 0)
        {
            ThreeSkill[2].SetActive(false);
        }
        else
        {
            ThreeSkill[2].SetActive(true);
        }
    }
}
