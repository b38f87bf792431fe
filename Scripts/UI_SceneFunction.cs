using UnityEngine;

/// <summary>
/// Holds button hooks for scene changes; both entry points currently do nothing when invoked.
/// </summary>
public class UI_SceneFunction : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void toRetry()
    {
    }

    public void toScene(string str)
    {
    }
}
