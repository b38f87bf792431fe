using UnityEngine;

/// <summary>
/// UI log image that plays its close animation and then removes itself.
/// </summary>
public class log_image_destroy : MonoBehaviour
{
	
	private Animator animater;

    // Start is called before the first frame update
    void Start()
    {
        animater = GetComponent<Animator>();
    }

    public void CloseStart()
    {
    	animater.SetBool("Close", true);
    }
    /// <summary>
    /// Destroys this object.
    /// </summary>
    public void CloseDestory()
    {
    	Destroy(gameObject);
    }


}
