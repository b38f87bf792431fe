/*
 * A trigger zone that records a mistake or removes concrete when something enters it, depending on
 * the phase. In every listed phase, a Parts object entering while PlayManager.parts_number is not
 * 0 goes through checkBody and then checkBodyMinus. In draw and build, Concrete is judged by its
 * root object's name and may be destroyed. The field body is set before each check, and the checks
 * read it rather than their argument.
 */
using UnityEngine;

public class kill_zone : MonoBehaviour
{
	private string check_stg;

    private GameObject body;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        switch (phaseManager.Phase)
        {
            case "wait":
                // checkBodyMinus runs second, so when both checks match on one entry,
                // "pre_mistake" is the value left behind.
                if((col.tag == "Parts") && PlayManager.parts_number != 0)
                {
                    body = col.gameObject;
                    checkBody(col.gameObject);
                    checkBodyMinus(col.gameObject);
                }
                break;
            case "draw":
                if (col.tag == "Concrete")
                {
                    // The name test uses the root object, but only the collider's own object is
                    // destroyed.
                    body = col.transform.root.gameObject;
                    checkBodyConcrete(col.gameObject);
                }
                else if((col.tag == "Parts") && PlayManager.parts_number != 0)
                {
                    body = col.gameObject;
                    checkBody(col.gameObject);
                    checkBodyMinus(col.gameObject);
                }
                break;
            case "build":
                if (col.tag == "Concrete")
                {
                    body = col.transform.root.gameObject;
                    checkBodyConcrete(col.gameObject);
                }
                else if((col.tag == "Parts") && PlayManager.parts_number != 0)
                {
                    body = col.gameObject;
                    checkBody(col.gameObject);
                    checkBodyMinus(col.gameObject);
                }
                break;
            case "end":
                if((col.tag == "Parts") && PlayManager.parts_number != 0)
                {
                    body = col.gameObject;
                    checkBody(col.gameObject);
                    checkBodyMinus(col.gameObject);
                }
                break;
            default:
                break;
        }
    }


    private void checkBodyConcrete(GameObject go)
    {
        //コンクリートを破壊する
        if (PlayManager.GetObjectNumberThere(body.name))
        {
            SetDestroy(go.gameObject);
        }
    }

    private void checkBody(GameObject go)
    {
        // An existing "pre_mistake" is never overwritten with "mistake".
        if (PlayManager.GetObjectNumberThere(body.name) && PlayManager.mistake_name != "pre_mistake")
        {
            PlayManager.mistake_name = "mistake";
        }
    }

    private void checkBodyMinus(GameObject go)
    {
        // Parts whose constraints equal FreezeAll never set pre_mistake, and neither does a body
        // without a Rigidbody2D: GetComponent then returns null and the constraints read throws.
        if (PlayManager.GetObjectPreNumberThere(body.name) && body.GetComponent<Rigidbody2D>().constraints != RigidbodyConstraints2D.FreezeAll)
        {
            PlayManager.mistake_name = "pre_mistake";   
        }
    }

    private void SetDestroy(GameObject go)
    {
        Destroy(go.gameObject);
    }
}
