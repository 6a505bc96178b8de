// The program's part of the engine for this game: it builds the scene the scripts look up by name
// (objects, tags, layers, components and the inspector fields the scene file would fill), as a
// stand-in for the engine's scene file. Meshes, art and sound are blank placeholders.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class Scene
{
    static readonly string[] Canvases =
    {
        "CanvasIntro:TMPIntroWords", "CanvasRegister:TMPRegisterWords,TMPInputEmail=,TMPInputPwd=",
        "CanvasWelcome:TMPWelcomeWords", "CanvasDocs:TMPDocWords", "CanvasChooseGame:TMPChooseWords,TMPChooseMsg",
        "CanvasPause:TMPPauseWords", "CanvasStats:TMPStatsWords,TMPstatistics",
        "CanvasFeedback:TMPFeedbackWords,TMPInputFeedback=",
        "CanvasTeam:TMPTeamWords,TMPInputTeamName=,TMPInputPlayerName0=,TMPInputPlayerName1=,TMPInputPlayerName2=,TMPInputPlayerName3=,TMPInputPlayerName4=",
        "CanvasNotify:TMPNotifyWords", "CanvasDebug:",
    };

    static readonly string[] AudioClips =
    {
        "whistleShort", "whistleLong", "woosh1", "woosh2", "touchdown", "bounce", "msuSeriesBeg",
        "catchBall", "whistleOOB", "deflection", "crowdNoise",
    };

    /// <summary>
    /// Starts a fresh scene: the engine's and the game's static state are reset, as a scene load
    /// does, and every object the scripts expect is made. Awake and Start run with the first frame.
    /// </summary>
    public static void Build(string dataPath)
    {
        Engine.Reset();
        Engine.ResetStatics(typeof(GameAI).Assembly);
        Application.persistentDataPath = dataPath;

        GameObject field = new GameObject("Field") { tag = "Field", layer = 4 };
        field.AddComponent<MeshCollider>();
        Material d0 = new Material();
        d0.color = new Color(1f, 0f, 0f);
        field.AddComponent<GameAI>().D0 = d0;
        field.AddComponent<FileStuff>();
        field.AddComponent<Defense>();
        field.AddComponent<Playbook>();
        field.AddComponent<Team>();

        GameObject common = new GameObject("CommonMgr");
        common.AddComponent<CanvasMgr>();
        common.AddComponent<CameraMgr>();
        common.AddComponent<DebugOne>();
        common.AddComponent<WebStuff>();

        GameObject ball = new GameObject("Football");
        ball.transform.position = new Vector3(50f, 1f, 25f);
        ball.AddComponent<Rigidbody>().mass = 0.34f;
        ball.AddComponent<SphereCollider>().radius = 0.2f;
        ball.AddComponent<FootballCS>();
        new GameObject("FootballTarget");
        new GameObject("FootballCatchXZ");

        GameObject audio = new GameObject("AudioManager");
        AudioMgr audioMgr = audio.AddComponent<AudioMgr>();
        audio.AddComponent<AudioSource>();
        foreach (string clip in AudioClips)
        {
            typeof(AudioMgr).GetField(clip).SetValue(audioMgr, new AudioClip(clip));
        }

        new GameObject("CamPlayer").AddComponent<Camera>();
        new GameObject("CamText").AddComponent<Camera>();
        GameObject rd0 = new GameObject("RD0");
        rd0.transform.position = new Vector3(50f, -3f, 60f);
        rd0.AddComponent<MeshRenderer>().material.color = new Color(1f, 0f, 0f);

        for (int i = 0; i < 10; i++)
        {
            BuildPlayer(i);
        }

        foreach (string canvas in Canvases)
        {
            string[] parts = canvas.Split(':');
            GameObject go = new GameObject(parts[0]);
            go.AddComponent<Canvas>().enabled = false;
            foreach (string child in parts[1].Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                if (child.EndsWith("="))
                {
                    Child(go, child.TrimEnd('=')).AddComponent<TMP_InputField>();
                }
                else
                {
                    Child(go, child).AddComponent<TextMeshProUGUI>();
                }
            }
        }

        GameObject scoreboard = new GameObject("CanvasScoreboard");
        scoreboard.AddComponent<Canvas>().enabled = false;
        scoreboard.AddComponent<GameStats>();
        FillTexts(scoreboard, scoreboard.AddComponent<HumanStats>());

        GameObject play = new GameObject("CanvasPlay");
        play.AddComponent<Canvas>().enabled = false;
        FillTexts(play, Child(play, "CanvasPlay-Data").AddComponent<CanvasPlayData>());
    }

    /// <summary>
    /// Players 0-4 (Friend) stand on one side of midfield and 5-9 (Foe) on the other, feet at
    /// y = 0, each with a body collider and a child U holding the arms.
    /// </summary>
    static void BuildPlayer(int i)
    {
        string tag = i < 5 ? "Friend" : "Foe";
        GameObject go = new GameObject(i.ToString()) { tag = tag };
        go.transform.position = new Vector3(i < 5 ? 60f : 40f, 0f, 10f + 7.5f * (i % 5));
        go.transform.rotation = Quaternion.Euler(0f, i < 5 ? 270f : 90f, 0f);
        Rigidbody rb = go.AddComponent<Rigidbody>();
        rb.mass = 80f;
        rb.useGravity = false;
        CapsuleCollider body = go.AddComponent<CapsuleCollider>();
        body.radius = 0.5f;
        body.height = 2f;
        body.center = new Vector3(0f, 1f, 0f);
        go.AddComponent<MeshRenderer>();
        go.AddComponent<PlayerAI>();
        go.AddComponent<PlayerTU>();

        GameObject u = Child(go, "U");
        u.tag = tag;
        u.transform.localPosition = new Vector3(0f, 1.4f, 0f);
        u.AddComponent<SphereCollider>().radius = 0.3f;
        u.AddComponent<PlayerUU>();
        foreach (string side in new[] { "L", "R" })
        {
            GameObject upper = Child(u, side + "U");
            upper.transform.localPosition = new Vector3(side == "L" ? -0.35f : 0.35f, 0f, 0f);
            GameObject lower = Child(upper, side + "L");
            lower.transform.localPosition = new Vector3(0f, -0.3f, 0f);
            Child(lower, side + "F").transform.localPosition = new Vector3(0f, -0.3f, 0f);
            Child(lower, side + "T").transform.localPosition = new Vector3(0f, -0.3f, 0.05f);
        }
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.tag = parent.tag;
        return go;
    }

    /// <summary>
    /// Gives each public Text field of a panel script its own child text, as the inspector does.
    /// </summary>
    static void FillTexts(GameObject canvas, MonoBehaviour panel)
    {
        foreach (FieldInfo f in panel.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.FieldType == typeof(Text))
            {
                f.SetValue(panel, Child(canvas, f.Name).AddComponent<Text>());
            }
        }
    }
}
