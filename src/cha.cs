/*
 * Moves a Rigidbody2D with WASD, with no animation and no UI checks: held keys set a velocity per
 * axis, and a key release stops the body.
 */
using UnityEngine;

public class cha : MonoBehaviour
{
    private Rigidbody2D rigid;
    public float MoveSpeed = 2f;
    private float VelocityX;
    private float VelocityY;


    void Start()
    {
        rigid = transform.GetComponent<Rigidbody2D>();
    }


    // Update is called once per frame
    void Update()
    {
        // Each axis keeps its stored value while the other key is handled, so holding D and W with
        // MoveSpeed 2 gives (2, 1.4), a diagonal.
        if (Input.GetKey(KeyCode.A) )
        {
            VelocityX = (MoveSpeed )*(-1);
            rigid.velocity = new Vector2(VelocityX, VelocityY);
        }
        else if (Input.GetKeyUp(KeyCode.A))
        {
            // A release zeros the body's velocity on both axes but clears only this axis's stored
            // value. A key still held sets its axis again later in the same frame: releasing A
            // with W held ends that frame at (0, 1.4).
            rigid.velocity = Vector2.zero;
            VelocityX = 0;
        }

        if (Input.GetKey(KeyCode.D) )
        {

            VelocityX = (MoveSpeed) *1;
            rigid.velocity = new Vector2(VelocityX, VelocityY);
        }
        else if (Input.GetKeyUp(KeyCode.D))
        {
            rigid.velocity = Vector2.zero;
            VelocityX = 0;
        }

        if (Input.GetKey(KeyCode.W) )
        {
            VelocityY = (MoveSpeed ) * 0.7f;
            rigid.velocity = new Vector2(VelocityX, VelocityY);
        }
        else if (Input.GetKeyUp(KeyCode.W))
        {
            VelocityY = 0;
            rigid.velocity = Vector2.zero;
        }

        if (Input.GetKey(KeyCode.S) )
        {
            VelocityY = (MoveSpeed) * 0.7f * (-1);
            rigid.velocity = new Vector2(VelocityX, VelocityY);
        }
        else if (Input.GetKeyUp(KeyCode.S))
        {
            VelocityY = 0;
            rigid.velocity = Vector2.zero;
        }





    }
}
