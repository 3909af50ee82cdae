/*
 * Static fields keep the player's progress across scene loads, because statics outlive the scene
 * objects. `Ending` and `Init` read the ending counters and flags. `initSkill` clears the five
 * preference flags. `Start` and `Update` do nothing.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{
    public static int finishEnd1Count = 0;
    public static int finishEnd2Count = 0;
    public static int finishEnd3Count = 0;
    public static int finishEnd4Count = 0;
    /// <summary>
    /// Selects which numbered ending `Ending.Start` shows.
    /// </summary>
    public static int currentEnd = 1;
    public static bool isGetFinalItem = false;
    public static bool isLikeReading = false;
    public static bool isLikeSporting = false;
    public static bool isLikeSinging = false;
    public static bool isLikeDrawing = false;
    public static bool isLikeMath = false;

    public static bool isFinishNormal = false;

    // Start is called before the first frame update
    void Start()
    {

    }

    public static void initSkill()
    {
        isLikeReading = false;
        isLikeSporting = false;
        isLikeSinging = false;
        isLikeDrawing = false;
        isLikeMath = false;
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
