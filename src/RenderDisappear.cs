/*
 * Each frame mirrors rely's enabled flag onto current, showing or hiding both together.
 */
using UnityEngine;

public class RenderDisappear : MonoBehaviour
{
    public Renderer rely;

    public Renderer current;

    void Start()
    {
        
    }

    void Update()
    {
        current.enabled = rely.enabled;
    }


}
