using System.Collections.Generic;

/// <summary>
/// The route table. Each row of a route is an x offset, a z offset and the tenths of a second it
/// lasts. PlayerAI.RunRoute heads for the current position less the offsets times the player's
/// direction, so a negative x offset runs up field for either team. The last row outlasts a play.
/// </summary>
public static class Routes
{
    public static Dictionary<string, string> routeDescription = new Dictionary<string, string>()
    {
        { "FLY", "Fly" },
        { "SLT", "Slant" },
        { "OUT", "Out" },
        { "CRL", "Curl" },
        { "PST", "Post" },
        { "DRG", "Drag" },
        { "FLT", "Flat" },
        { "QDB", "QB drop back" },
        { "QAD", "QB avoid" },
    };

    public static Dictionary<string, int[,]> routeList = new Dictionary<string, int[,]>()
    {
        { "FLY", new int[,] { { -45, 0, 999 } } },
        { "SLT", new int[,] { { -5, 0, 8 }, { -35, 12, 999 } } },
        { "OUT", new int[,] { { -10, 0, 14 }, { -2, -20, 999 } } },
        { "CRL", new int[,] { { -14, 0, 20 }, { 4, 0, 999 } } },
        { "PST", new int[,] { { -10, 0, 14 }, { -30, 10, 999 } } },
        { "DRG", new int[,] { { -3, 0, 5 }, { -2, 25, 999 } } },
        { "FLT", new int[,] { { -2, 0, 4 }, { -1, -15, 999 } } },
        { "QDB", new int[,] { { 4, 0, 999 } } },
        { "QAD", new int[,] { { 0, 0, 999 } } },
    };
}
