using UnityEngine;

/// <summary>
/// Holds only a removal hook.
/// </summary>
public class kami_smoke : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Destroys this object.
    /// </summary>
    public void SetDestroy()
    {
        Destroy(gameObject);
    }
}
