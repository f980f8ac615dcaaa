/*
 * Polls the global game state each frame. On WIN or LOSE it records the result object, limits UI
 * events to the Win or Lose layer, restores normal time scale and resets shared battle flags.
 * Then, 0.8 seconds later, it pauses music, plays the result sound, shows the panel and sets the
 * state to RESULT.
 */
using UnityEngine;

public class GameOver : MonoBehaviour
{

    public GameObject Win;
    public GameObject Lose;
    public GameObject winOb;
    public GameObject loseOb;
    public UICamera camera_;

    public static GameObject resultState;
    
    void Start()
    {
        
    }

    void Update()
    {
        if (TotalManager.GAMESTATE == GameState.WIN)
        {
            resultState = winOb;
            // The mask holds one bit per layer, so only objects on that single layer receive UI
            // events.
            camera_.eventReceiverMask.value = 1 << LayerMask.NameToLayer("Win");
            Time.timeScale = 1f;
            // Setting NONE at once makes the branch run for a single frame, so WinResultIn is
            // scheduled only once.
            TotalManager.GAMESTATE = GameState.NONE;
            TowerControl.bBarrelRot = false;
            FireBoom.fireCount = 0;
            BaseEnemy.isFroze = false;
            Invoke("WinResultIn", 0.8f);
        }
        
        if (TotalManager.GAMESTATE == GameState.LOSE)
        {
            resultState = loseOb;
            camera_.eventReceiverMask.value = 1 << LayerMask.NameToLayer("Lose");
            Time.timeScale = 1f;
            TotalManager.GAMESTATE = GameState.NONE;
            TowerControl.bBarrelRot = false;
            FireBoom.fireCount = 0;
            BaseEnemy.isFroze = false;
            Invoke("LoseResultIn", 0.8f);
        }

    }

    void WinResultIn() //这个函数意思大概为通过一个出现win,lose的UI来转移游戏状态（以游戏时的状态触发） 
    {
        if (AudioManager.Instance)
        {
            AudioManager.Instance.Pause();
        }
        NGUITools.PlaySound(Resources.Load("Audio/Sound/win") as AudioClip);

        Win.SetActive(true);
        // RESULT is set only after the delay, so the state stays NONE for those 0.8 seconds.
        TotalManager.GAMESTATE = GameState.RESULT;
    }

    void LoseResultIn() //这个函数意思大概为通过一个出现win,lose的UI来转移游戏状态（以游戏时的状态触发） 
    {
        if (AudioManager.Instance)
        {
            AudioManager.Instance.Pause();
        }
        NGUITools.PlaySound(Resources.Load("Audio/Sound/lose") as AudioClip);

        Lose.SetActive(true);
        TotalManager.GAMESTATE = GameState.RESULT;
    }

}
