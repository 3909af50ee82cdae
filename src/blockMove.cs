/*
 * Moves a rigidbody back and forth horizontally at 30 units per second, reversing direction every
 * 2 seconds of game time.
 */
using UnityEngine;

public class blockMove : MonoBehaviour
{
    public Rigidbody2D blockMoveController;
    float MoveSpeed = 30;
    /// <summary>
    /// Starting at -100 makes the first `Update` switch at once; zero x velocity counts as
    /// rightward, so the first move is left.
    /// </summary>
    float lastStopTime = -100;
    float moveTime = 2;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time - lastStopTime >= moveTime)
        {
            lastStopTime = Time.time;
            if (blockMoveController.velocity.x >= 0)
            {
                blockMoveController.velocity = new Vector2(-MoveSpeed, 0);
            }
            else
            {
                blockMoveController.velocity = new Vector2(MoveSpeed, 0);
            }
        }
    }
}
