/*
 * Shows this widget and its rely object only while TowerControl.isFrozen is set, and during that
 * time flickers the sprite between two names every half second. Each click shortens
 * TowerControl.frozenTime by 0.25.
 */
using UnityEngine;

public class FrozenTower : MonoBehaviour {

    private UIWidget widget;

    private UISprite sprite;
    private string[] spriteName = {"Btn_ksfyan","Btn_ksfyan1"};

    public GameObject rely;

    // Use this for initialization
    void Start () {
        widget = GetComponent<UIWidget>();

        sprite = GetComponent<UISprite>();
    }
    
    // Update is called once per frame
    void Update () {
        if (widget != null) {
            widget.enabled = TowerControl.isFrozen;

            if (rely != null)
                rely.SetActive(TowerControl.isFrozen);
        }

        if (sprite != null)
        {
            // Checking IsInvoking keeps one repeating flicker running rather than starting another
            // every frame.
            if (TowerControl.isFrozen && !IsInvoking("ChangeSprite"))
            {
                InvokeRepeating("ChangeSprite", 0.0f, 0.5f);
            }
            else if (!TowerControl.isFrozen)
            {
                CancelInvoke("ChangeSprite");
            }
        }
    }

    private void ChangeSprite()
    {
        // Any current name other than the first switches to the first.
        sprite.spriteName = sprite.spriteName.Equals(spriteName[0]) ? spriteName[1] : spriteName[0];

        Debug.Log(sprite.spriteName);
    }

    void OnClick() {
        TowerControl.frozenTime -= 0.25f;
    }
}
