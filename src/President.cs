using UnityEngine;

/// <summary>
/// State that every scene shares: the selected bird (1 to 6), the level (0 to 3) and the run's
/// time in seconds. In the game scene it counts the time, one level for each 20 s, at most 3.
/// </summary>
public class President : MonoBehaviour
{
    public static int player = 1;
    public static int nivel;
    public static float tempo;

    void Update()
    {
        tempo += Time.deltaTime;
        nivel = Mathf.Min((int)(tempo / 20), 3);
    }
}
