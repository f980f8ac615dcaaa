/*
 * Walks like a base enemy, but within 5 units of the tower it plays a one-shot attack and throws a
 * grenade carrying BiochemistryBomb 0.5 seconds in, then walks on. Later attacks at the path's end
 * use the base loop.
 */
using UnityEngine;

public class BiochemistryEnemy : BaseEnemy
{
    public GameObject grenade;

    public Transform hand;

    bool isThrow;

    float time;
    void Start()
    {
        Init();
        animation["hurt"].speed = 0.25f;
    }

    public override void Attack()
    {
        time += Time.deltaTime;

        // isThrow is never cleared, so each enemy throws at most once.
        if (!isThrow && time >= 0.5f)
        {
            grenade = Instantiate(grenade, hand.position, hand.rotation) as GameObject;
            grenade.AddComponent<BiochemistryBomb>();
            hand.gameObject.SetActive(false);
            isThrow = true;
        }
        // When the one-shot clip finishes, the attack clip goes back to looping and the enemy
        // resumes walking.
        if (grenade != null && !animation.IsPlaying("attack"))
        {
            grenade = null;
            animation["attack"].wrapMode = WrapMode.Loop;
            animation.clip = animation["walk"].clip;
            animation.CrossFade("walk");
            state = State.walk;
        }
        else if (animation["attack"].wrapMode == WrapMode.Loop)
        {
            base.Attack();
        }
        else if (grenade == null && animation["attack"].wrapMode == WrapMode.Once)
        {
            grenade = null;
            animation["attack"].wrapMode = WrapMode.Loop;
            animation.clip = animation["walk"].clip;
            animation.CrossFade("walk");
            state = State.walk;
        }
    }
    public override void Move()
    {
        base.Move();

        // Once the throw finishes, grenade is null, so this switch to attack only happens before
        // the throw.
        if (Vector3.Distance(transform.position, TotalManager.instance.towerPosition.position) <= 5 && grenade != null)
        {
            state = State.attack;

            animation["attack"].wrapMode = WrapMode.Once;
            animation.clip = animation["attack"].clip;
            animation.CrossFade("attack");

            grenade.SetActive(true);
        }
    }
    public override void Die()
    {
        // This adds to daily task 3, alongside the doTask(0) that DieCommon already made.
        doTask(3);
        base.Die();
    }
}
