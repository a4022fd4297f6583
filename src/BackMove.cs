/*
 * Scrolls this object left each frame while bMove is set and the game is not paused, then wraps it
 * back toward terPositionX once it passes minPositionX.
 */
using UnityEngine;

public class BackMove : MonoBehaviour
{
    public float speed;
    float moveSpeed;
    public float minPositionX;
    public float terPositionX;
    public bool bMove = false;
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (RunGameDatas.B_GAMESTOP)
        {
            return;
        }
        if (bMove)
        {
            moveSpeed = speed * Time.smoothDeltaTime * RunGameDatas.BACKGROUDMOVE_ADD_SPEED;
            transform.Translate(Vector3.left * moveSpeed);
            if (transform.position.x <= minPositionX)
            {
                // The overshoot carries over. For example, at x = -10.3 with minPositionX -10 and
                // terPositionX 20, the object lands at 19.7.
                transform.position = new Vector3(terPositionX - Mathf.Abs(transform.position.x - minPositionX), transform.position.y, transform.position.z);
            }
        }
	}
}
