using UnityEngine;

/// <summary>
/// Located on the CommonMgr Game Object.
/// Debug helpers worked from the keyboard.
/// </summary>
public class DebugOne : MonoBehaviour
{
    static float[] savedSpeedMaxF = new float[10];

    /// <summary>
    /// "stop" keeps the Foe players' top speeds and sets them to zero; "restore" gives them back.
    /// </summary>
    public void FoeSpeed(string action)
    {
        foreach (string p in GameAI.playersOnOffenseFoe)
        {
            PlayerTU PlayerXtu = GameAI.playerObjects[p].GetComponent<PlayerTU>();
            int n = int.Parse(p);
            if (action == "stop")
            {
                savedSpeedMaxF[n] = PlayerXtu.speedMaxF;
                PlayerXtu.speedMaxF = 0f;
            }
            if (action == "restore")
            {
                PlayerXtu.speedMaxF = savedSpeedMaxF[n];
            }
        }
    }
}
