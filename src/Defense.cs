using UnityEngine;

/// <summary>
/// Located on the Field Game Object.
/// Lines the defense up before the snap and hands out men to cover or zones to hold.
/// </summary>
public class Defense : MonoBehaviour
{
    static PlayerAI PlayerXai;
    static PlayerUU PlayerXuu;

    // Zone spots: depth off the line of scrimmage toward the defense's own goal, and z across the field.
    static float[] zoneDepth = new float[] { 6f, 6f, 14f, 9f };
    static float[] zoneZ = new float[] { 12f, 38f, 25f, 25f };

    /// <summary>
    /// Gives each defender a spot on its own side of the line, in front of its man, and its man:
    /// the first defender rushes the quarterback. On some plays the other four start in a zone
    /// that they hold for zoneTime seconds.
    /// </summary>
    public static void SetDefense()
    {
        string[] defenders = Defenders();
        string[] men = Men();
        // Four plays in ten start in a zone.
        bool zone = Random.Range(0, 10) < 4;
        float zoneTime = Random.Range(2f, 4f);
        for (int i = 0; i <= 4; i++)
        {
            PlayerXai = GameAI.playerObjects[defenders[i]].GetComponent<PlayerAI>();
            PlayerXai.NewPlayResets();
            PlayerXuu = GameAI.playerObjects[defenders[i]].GetComponentInChildren<PlayerUU>();
            PlayerXuu.lookToward = "Forward";
            PlayerXuu.SetArms("Idle");
            PlayerXai.coverPlayer = men[i];

            Vector3 spot;
            if (zone && i > 0 && defenders[i] != "0")
            {
                PlayerXai.ZONE = true;
                PlayerXai.zoneArea = i - 1;
                PlayerXai.zoneTime = zoneTime;
                spot = Zone(defenders[i], PlayerXai.zoneArea);
            }
            else
            {
                Vector3 manSpot = GameAI.playerObjects[men[i]].GetComponent<PlayerAI>().headToPosition;
                spot = new Vector3(OwnSideX(defenders[i], 5f), 0f, manSpot.z);
            }
            PlayerXai.defAlignmentX = spot.x;
            PlayerXai.defAlignmentZ = spot.z;
        }
    }

    /// <summary>
    /// The spot of zone zoneArea for the defender called name.
    /// </summary>
    public static Vector3 Zone(string name, int zoneArea)
    {
        return new Vector3(OwnSideX(name, zoneDepth[zoneArea]), 0f, zoneZ[zoneArea]);
    }

    /// <summary>
    /// Every defender covers the offensive player in the same slot, and zones end.
    /// </summary>
    public static void ManToMan()
    {
        string[] defenders = Defenders();
        string[] men = Men();
        for (int i = 0; i <= 4; i++)
        {
            PlayerXai = GameAI.playerObjects[defenders[i]].GetComponent<PlayerAI>();
            PlayerXai.ZONE = false;
            PlayerXai.coverPlayer = men[i];
        }
    }

    private static string[] Defenders()
    {
        if (GameAI.onDefense == "Foe")
        {
            return GameAI.playersOnOffenseFoe;
        }
        return GameAI.playersOnOffenseFriend;
    }

    private static string[] Men()
    {
        if (GameAI.onDefense == "Foe")
        {
            return GameAI.playersOnOffenseFriend;
        }
        return GameAI.playersOnOffenseFoe;
    }

    /// <summary>
    /// An x depth units off the line toward the defender's own goal: lower x for Foe, higher for
    /// Friend. Near the end of the field it is half way between the line and the end.
    /// </summary>
    private static float OwnSideX(string name, float depth)
    {
        float side = 1f;
        float end = 100f;
        if (GameAI.playerObjects[name].CompareTag("Foe"))
        {
            side = -1f;
            end = 0f;
        }
        float x = GameAI.lineOfScrimmage + side * depth;
        if (x < 1f || x > 99f)
        {
            x = (GameAI.lineOfScrimmage + end) * 0.5f;
        }
        return x;
    }
}
