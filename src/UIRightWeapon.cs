using UnityEngine;

/// <summary>
/// Mirror of UILeftWeapon: cycles the weapon to the right and refreshes the indicator light.
/// </summary>
public class UIRightWeapon : MonoBehaviour {
    TotalManager manage;
    public DengChange light;
    // Use this for initialization
    void Start() {
        // Needs an object tagged "Manager" with a TotalManager, as in UILeftWeapon.
        manage = GameObject.FindWithTag("Manager").GetComponent<TotalManager>();
      
    }
	
    // Update is called once per frame
    void Update() {
	
    }
    void OnClick()
    {
        if (manage != null)
        {
            manage.RightChangeWeapon();
            light.ChangeDeng();
        }
    }
}
