using UnityEngine;

/// <summary>
/// Button that cycles the tower weapon to the left and refreshes the indicator light.
/// </summary>
public class UILeftWeapon : MonoBehaviour {
    TotalManager manage;
    public DengChange light;
    // Use this for initialization
    void Start() {
        // Requires an object tagged "Manager" that carries a TotalManager. Without it,
        // GetComponent is called on null here.
        manage = GameObject.FindWithTag("Manager").GetComponent<TotalManager>();

    }
	
    // Update is called once per frame
    void Update() {
	
    }
    void OnClick()
    {
        // Clicks are ignored until the manager has been found.
        if (manage != null) {
            manage.LeftChangeWeapon();
            light.ChangeDeng();
            
        }
    }
}
