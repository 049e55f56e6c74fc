/*
 * Holds three inspector-set GameObject arrays and a TimeStamp field; StartPuzzle contains no
 * statements.
 */
using UnityEngine;

public class PuzzleController : MonoBehaviour
{
    public GameObject[] GOInPresent;
    public GameObject[] GOInAlternativeTimeStamp;
    public GameObject[] GODefault;

    TimeStamp AlternativeTimeStamp;

    void StartPuzzle()
    {
    }
}
