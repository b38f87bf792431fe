/*
 * Shows exactly one of its three children at a time and scores through StageManager whenever its
 * open or close sound is played. CloseStartManeki runs when the object touches Ground or when
 * kago_spawner hits the floor. It switches to neko_close, freezes the body, sets the Animator's
 * close flag and recolours the parent. That flag makes repeated close calls do nothing.
 */
using UnityEngine;

public class kami_neko : MonoBehaviour
{

	private GameObject open_obj;
	private GameObject close_obj;
	private GameObject manekineko_;
	private GameObject parent;
	public Color parent_color;

	private Animator animater;
	public AudioClip openSE;
    public AudioClip closeSE; 
    private AudioSource audioSource; 

    // Start is called before the first frame update
    void Start()
    {
    	animater = GetComponent<Animator>();
    	// Children are found by name, so a prefab lacking neko_open, neko_close or manekineko_
    	// throws here when .gameObject is read from a null Transform.
    	open_obj = transform.Find("neko_open").gameObject;
    	close_obj = transform.Find("neko_close").gameObject;
    	manekineko_ = transform.Find("manekineko_").gameObject;

        audioSource = gameObject.GetComponent<AudioSource>();
    	SetObjectActive(open_obj);
    }

    public void SetParentObject(GameObject obj)
    {
    	parent = obj;
    }

    private void SetObjectActive(GameObject obj)
    {
    	// 自分以外を非アクティブ
        foreach (Transform t in transform) {
            if(obj == t.gameObject)
            {
                t.gameObject.SetActive(true);                
            }else
            {
                t.gameObject.SetActive(false);
            }
        }
    }

    public void OpenSE()
    {
    	StageManager.SetKamiPoint();
        audioSource.PlayOneShot(openSE);
    }

    public void CloseSE()
    {
        StageManager.SetKamiMistakePoint();
        audioSource.PlayOneShot(closeSE);
    }


    /// <summary>
    /// After opening, the joint is released and the collider turned on, so the object can fall
    /// freely with only rotation frozen.
    /// </summary>
    public void OpenEndManeki()
    {
    	SetObjectActive(manekineko_);
    	gameObject.transform.rotation = new Quaternion(0,0,0,0);
		gameObject.GetComponent<CapsuleCollider2D>().enabled = true;//当たり判定機能をオン
		gameObject.GetComponent<FixedJoint2D>().enabled = false;
		gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;//接続状態を全方位解除
		gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;//回転のみ制限
    }

    public void CloseStartManeki()
    {
    	// The close flag is read back from the Animator and guards the whole block.
    	if (!animater.GetBool("close"))
    	{
    		// The raised pitch affects every later sound from this source, including the close
    		// sound.
    		audioSource.pitch = 1.35f;
            SetObjectActive(close_obj);
    		gameObject.GetComponent<CapsuleCollider2D>().enabled = false;//当たり判定機能をオフ
    		gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition | RigidbodyConstraints2D.FreezeRotation;//位置回転制限
    		animater.SetBool("close", true);
    		// parent is set only through SetParentObject, so this is skipped when it was never
    		// assigned.
    		if (parent != null)
    		{
    			parent.GetComponent<SpriteRenderer>().color = parent_color;
    		}
    	}
    	
    }

    public void CloseEndManeki()
    {
    	Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
    	if (col.tag == "Ground")
    	{
    		CloseStartManeki();
    	}
    }
    
}
