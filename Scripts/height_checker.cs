/*
 * Moves a trigger body up and down to measure the tower and writes the result to
 * StageManager.now_height. When the build phase begins or a mistake is set, the body is placed
 * after_size above the crane and falls under gravity. Touching a part other than the craned one
 * reverses gravity so the body rises, and leaving that same part makes it fall again. The setting
 * flag blocks height updates from the placement until the first qualifying contact.
 */
using UnityEngine;

public class height_checker : MonoBehaviour
{
	
	private Rigidbody2D rigidbody2D_;
	private BoxCollider2D boxCollider2D_;
	private bool setting;
	private bool once;
	private bool up;
	private float time;
	private GameObject col_set;

	private float after_size = 3f;
	private float gravity = 1f;
	
    // Start is called before the first frame update
    void Start()
    {
    	rigidbody2D_ = this.gameObject.GetComponent<Rigidbody2D>();
        boxCollider2D_ = this.gameObject.GetComponent<BoxCollider2D>();
    }

    void FixedUpdate()
    {
    	bool moved = false;
    	// once limits the placement to the first frame that qualifies. Outside the build phase, it
    	// is cleared on any frame where no placement happened.
    	if (phaseManager.Phase == "build" || PlayManager.mistake_name != null)
    	{
    		if (!once)
    		{
    			this.transform.position = new Vector2(this.transform.position.x ,PlayManager.crane_object.transform.position.y + after_size);
    			SetDowner();
    			once = true;
    			setting = true;
    			moved = true;
    		}
    	}
    	if (!moved && phaseManager.Phase != "build")
    	{
    		once = false;
    	}

    	if (setting)
    	{

    	}
    	else
    	{
    		// The height is the bottom edge of the box plus 5. For example, y 12 with size.y 2
    		// gives 12 - 1 + 5 = 16. size is the collider's local size.
    		StageManager.now_height = this.transform.position.y - boxCollider2D_.size.y/2 + 5f;
    	}
    }

    void OnTriggerEnter2D(Collider2D col)
    {
    	// GetPartsCraned filters out the carried part, so only parts already placed push the
    	// checker up.
    	if (col.tag == "Parts" && GetPartsCraned(col))
    	{
    		col_set = col.gameObject;
    		SetUpper();
    		setting = false;
    	}
    }

    void OnTriggerExit2D(Collider2D col)
    {
    	// Only leaving the same part that started the rise sends the body back down.
    	if (col.tag == "Parts" && col_set == col.gameObject)
    	{
    		time = 0;
    		SetDowner();
    	}
    }

    private void SetUpper()
    {
    	// A negative gravity scale makes the body rise. Velocity and spin are cleared so the new
    	// direction starts from rest.
    	rigidbody2D_.gravityScale = -gravity;
    	rigidbody2D_.velocity = Vector2.zero;
    	rigidbody2D_.angularVelocity = 0;
    	rigidbody2D_.constraints = RigidbodyConstraints2D.FreezePositionX;
    	rigidbody2D_.constraints = RigidbodyConstraints2D.FreezeRotation;

    	// While on the last part, the rate is tripled in either direction.
    	if (PlayManager.GetBoolLastOne())
    	{
    		rigidbody2D_.gravityScale = -gravity*3f;
    	}
    }
    private void SetDowner()
    {
    	rigidbody2D_.gravityScale = + gravity;
    	rigidbody2D_.velocity = Vector2.zero;
    	rigidbody2D_.angularVelocity = 0;
    	rigidbody2D_.constraints = RigidbodyConstraints2D.FreezePositionX;
    	rigidbody2D_.constraints = RigidbodyConstraints2D.FreezeRotation;

		if (PlayManager.GetBoolLastOne())
		{
			rigidbody2D_.gravityScale = +gravity*3f;
		}

    }
    /// <summary>
    /// Returns true when nothing is craned. Otherwise it returns false for the craned part and,
    /// when GetBoolChild_DP holds, also for its two child objects.
    /// </summary>
    private bool GetPartsCraned(Collider2D col)
    {
    	if (PlayManager.craned_parts != null)
    	{
			if (PlayManager.GetBoolChild_DP(PlayManager.craned_parts))
			{
				if(col.gameObject != PlayManager.GetChildObject_D(PlayManager.craned_parts) 
					&& col.gameObject != PlayManager.GetChildObject_P(PlayManager.craned_parts)
					&& col.gameObject != PlayManager.craned_parts)
				{
					return true;
				}
			}
			else
			{
				if(col.gameObject != PlayManager.craned_parts)
				{
					return true;
				}
			}
			return false;
    	}
    	else
    	{
    		return true;
    	}

	
    }

}
