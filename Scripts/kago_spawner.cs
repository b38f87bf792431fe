/*
 * Creates and swaps companion objects for the piece it is attached to. With an empty spawn_neko_in
 * array, it creates one spawn_kago_neko object during the wait phase, joins it to this body and
 * tints itself kami_color. With a non-empty array, it creates one spawn_neko_in object beside
 * itself once per build phase and targets it at this object. When that object enters this trigger,
 * both are replaced by the matching spawn_kago_neko prefab fixed to the parent, and a point is
 * scored. Hitting Concrete or Ground spawns the broken prefabs and destroys this object.
 */
using UnityEngine;

public class kago_spawner : MonoBehaviour
{
	public GameObject[] spawn_neko_in;
	public GameObject[] spawn_kago_neko;

	/// <summary>
	/// kami_once is never cleared, so the wait-phase spawn happens at most once for each object.
	/// </summary>
	private bool kami_once;//処理を強制的に一回に制限
	private bool kago_once;
	public Color kami_color;
	private int ram_num;
	private GameObject parent;
	public GameObject spawn_;
	public GameObject breaked_spawn;
	public GameObject breaked_spawn2;
	private GameObject breaked_spawn_;
	private float neko_x = 5f;
	private float neko_y = -10f;
    void Start()
    {
    	parent = gameObject.transform.parent.gameObject;
    }

    void FixedUpdate()
    {
    	switch (phaseManager.Phase)
    	{
    		case "wait":
    			//次の籠猫の配置or仮状態の駒（特に扉のある駒）を配置
    			if (spawn_ == null && GetKamiNeko() && PlayManager.mistake_name == null && !kami_once)
    			{
    				ram_num = Random.Range(0, spawn_kago_neko.Length);
					SetKamiSpawn(ram_num);
    			}

    			break;
    		case "start":
    			break;
    		case "draw":
    			// Clearing kago_once in draw allows one new spawn in the next build phase. spawn_
    			// == null additionally waits until the previous one is gone.
    			kago_once = false;
    			break;
    		case "build":
    			//突然パクついた猫をしばらくして配置しなおす（ランダムな左右へ）
    			if (spawn_ == null && !GetKamiNeko()　&& !kago_once)
    			{
    				// The same index selects from spawn_neko_in here and from spawn_kago_neko on
    				// arrival. spawn_neko_in therefore needs at least as many entries, and ram_num
    				// must not change in between.
    				ram_num = Random.Range(0, spawn_kago_neko.Length);
    				SetNekoSpawn(ram_num);
    				kago_once = true;
    			}
    			break;
    		default:
                break;
    	}

    }

    //籠猫が落としてくる猫を左右ランダムに設定
    private void SetNekoSpawn(int num)
    {
    	// Integer Random.Range excludes the maximum, so this returns 0 or 1. A 1 places the object
    	// neko_x to the right; a 0 places it to the left and flips it. Both positions are neko_y
    	// below.
    	int spawn_place = Random.Range(0, 2);
    	if (spawn_place == 1)
    	{
    		//右側へ
			spawn_ = Instantiate(spawn_neko_in[num], 
    				new Vector3(gameObject.transform.position.x + neko_x,gameObject.transform.position.y + neko_y,gameObject.transform.position.z),
    				Quaternion.identity);
    		spawn_.GetComponent<neko_in>().target = this.gameObject;
    	}
    	else
    	{
    		//左側へ
    		spawn_ = Instantiate(spawn_neko_in[num], 
    				new Vector3(gameObject.transform.position.x - neko_x,gameObject.transform.position.y + neko_y,gameObject.transform.position.z),
    				Quaternion.identity);
    		spawn_.GetComponent<SpriteRenderer>().flipX = true;
    		spawn_.GetComponent<neko_in>().target = this.gameObject;    		
    	}
    }

    //駒のあとのオバケ状態の駒を常時追従
    private void SetKamiSpawn(int num)
    {
		spawn_ = Instantiate(spawn_kago_neko[num], 
    				gameObject.transform.position,
    				Quaternion.identity);
    	// The joint makes the spawned object follow this piece's Rigidbody2D.
    	spawn_.GetComponent<FixedJoint2D>().connectedBody = gameObject.GetComponent<Rigidbody2D>();
    	spawn_.name = PlayManager.GetNameNumber(spawn_);
    	kami_once = true;
    	gameObject.GetComponent<SpriteRenderer>().color = kami_color;
    	spawn_.GetComponent<kami_neko>().SetParentObject(gameObject);
    }


    private bool GetKamiNeko()
    {
    	if (spawn_neko_in.Length == 0)
    	{
    		return true;
    	}
    	return false;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
    	  
    	// Only the object this spawner created counts, and only in the variant that has
    	// spawn_neko_in prefabs.
    	if (col.gameObject == spawn_ && !GetKamiNeko())
    	{
    		//通過した猫を駒へ変換
    		Destroy(spawn_);
    		GameObject spawn_for_kago_neko = Instantiate(spawn_kago_neko[ram_num], 
    																		gameObject.transform.position, Quaternion.identity);
			// The replacement is parented and jointed to the parent's body, so it stays attached
			// after this object is destroyed.
			spawn_for_kago_neko.transform.SetParent(parent.transform);
    		spawn_for_kago_neko.GetComponent<FixedJoint2D>().connectedBody = parent.GetComponent<Rigidbody2D>();
    		StageManager.SetNekoPoint();
    		Destroy(gameObject);
    	}
    	if (col.tag == "Concrete" || col.tag == "Ground")
    	{
    		//ここで駒へ変換したやつを破壊、でも猫はそのままを寂しく配置
    		if (breaked_spawn_ == null)
    		{
    			breaked_spawn_ = Instantiate(breaked_spawn, gameObject.transform.position, Quaternion.identity);
    			if (breaked_spawn2 != null)
    			{
	    			Instantiate(breaked_spawn2, gameObject.transform.position, Quaternion.identity);
    			}
    		}

    		// A jointed companion is told to close rather than being left in place.
    		if (kami_once && spawn_ != null)
    		{
    			spawn_.GetComponent<kami_neko>().CloseStartManeki();
    		}

    		Destroy(gameObject);
    	}

    }
}
