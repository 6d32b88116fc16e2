/*
 * Shows this sprite only while the game is paused, checked every frame.
 */
using UnityEngine;


public class Game_PauseDraw : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        GetComponent<SpriteRenderer>().enabled = Game_FinishJudge.pausef;
    }
}
