/*
 * Shrinks a UI hierarchy in place, starting from this transform when Start runs, which
 * ExecuteInEditMode also allows in the editor. Every visited node has its local x multiplied by
 * 1/4 and its y by 0.8/2.7 (about 0.296), and any BoxCollider gets the same factors. Children
 * carrying a UISprite, UILabel or UITexture are also scaled in size and centred, and sprites on
 * two known atlases are moved to their replacement atlases. The factors multiply the current
 * values rather than set them, so each pass compounds on the last.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// 屏幕自动缩放   以iphnoe5s 为标准
/// </summary>
[ExecuteInEditMode]
public class UIChange : MonoBehaviour {
    public UIAtlas anniu_btn;
    public UIAtlas Icon;
    public UIAtlas mm_btn;
    public UIAtlas mm_icon;

    Vector3 T_Scale = new Vector3(1f / 4F, 0.8F / 2.7F, 1);
    private void Start() {


        ChangeUI(this.transform);
    }
    void Update() {

    }

    //更改UI父节点显示，以及图片坐标
    private bool ChangeUI(Transform trans) {
        Debug.Log(trans.childCount);
        Debug.Log("T_Scale" + T_Scale.x + "   " + T_Scale.y);
        // Example: a node at (400, 270) moves to (100, 80); the z value is left unchanged.
        Vector3 localPos = trans.localPosition;
        localPos.x *= 1.0F / 4.0F;
        localPos.y *= 0.8F / 2.7F;
        trans.localPosition = localPos;
        if (trans.GetComponent<BoxCollider>() != null) ChangeBoxCollider(trans.GetComponent<BoxCollider>());

        // Returns true when the node had children and false for a leaf; the recursive calls ignore
        // the result.
        if ((trans.childCount >= 1)) {
            for (int i = 0; i < trans.childCount; i++) {
                Debug.Log("i" + i + trans.GetChild(i).name);
                // Widget children are scaled and then skipped with continue, so a widget's own
                // children are never visited; only non-widget children recurse.
                if (trans.GetChild(i).GetComponent<UISprite>() != null) {
                    ChangeSprite(trans.GetChild(i));
                    continue;
                } else
                  if (trans.GetChild(i).GetComponent<UILabel>() != null) {
                    ChangeSprite(trans.GetChild(i));
                    continue;
                } else if (trans.GetChild(i).GetComponent<UITexture>() != null) {
                    ChangeSprite(trans.GetChild(i));
                    continue;
                }
                ChangeUI(trans.GetChild(i));



            }
            return true;
        }
        return false;

    }
    void ChangeAtlas(UISprite spri, UIAtlas ui_atlas) {
        // Only these two atlases are mapped; a sprite on any other atlas keeps it.
        if (ui_atlas == anniu_btn) {
            spri.atlas = mm_btn;
        }
        if (ui_atlas == Icon) {
            spri.atlas = mm_icon;
        }
    }

    void ChangeBoxCollider(BoxCollider coll) {
        Vector3 center = coll.center;
        // Centre and size get the same factors as the widget, e.g. a 200 by 135 box becomes 50 by
        // 40, so the click area follows the moved and shrunk widget.
        center.x *= (1.0F / 4.0F);
        center.y *= (0.8F / 2.7F);
        coll.center = center;
        Vector3 size = coll.size;
        size.x *= (1.0F / 4.0F);
        size.y *= (0.8F / 2.7F);
        coll.size = size;
    }

    void ChangeSprite(Transform tran) {
        Debug.Log("T_Scale.x" + T_Scale.x);
        Debug.Log("T_Scale.y" + T_Scale.y);
        tran.GetComponent<UIWidget>().pivot = UIWidget.Pivot.Center;
        Vector3 scale = tran.localScale;
        scale.x *= (1.0F / 4.0F);
        scale.y *= (0.8F / 2.7F);
        // Widgets get both scale and position multiplied, while plain nodes in ChangeUI are only
        // moved.
        Vector3 pos = tran.localPosition;
        pos.x *= (1.0F / 4.0F);
        pos.y *= (0.8F / 2.7F);
        tran.localScale = scale;
        tran.localPosition = pos;
        if (tran.GetComponent<BoxCollider>() != null) ChangeBoxCollider(tran.GetComponent<BoxCollider>());
        // Only UISprite widgets can get an atlas swap; labels and textures are only scaled and
        // moved.
        if (tran.GetComponent<UISprite>() != null) ChangeAtlas(tran.GetComponent<UISprite>(), tran.GetComponent<UISprite>().atlas);
    }

    void ChangeButton(Transform tran) {
        for (int i = 0; i < tran.childCount; i++) {
            tran.GetChild(i).GetComponent<UIWidget>().pivot = UIWidget.Pivot.TopLeft;
            Vector3 scale = tran.GetChild(i).localScale;
            scale.x *= (1.0F / 4.0F);
            scale.y *= (0.8F / 2.7F);
            tran.GetChild(i).localScale = scale;
        }
    }




}
