// The program that does the engine's part for this game: it builds the scene, runs the frame loop,
// takes typed commands from standard input and prints what the screen would show.
//   press NAME     a screen button (CanvasMgr.ButtonPushed)
//   type INPUT TEXT  fill an input field       key K       press a key for one frame
//   hold K N       hold a key for N frames       mouse X Z   point at field point X,Z
//   click left|right  click for one frame        wait N      run N frames of 0.02 s
//   screen N       show screen N (CanvasMgr.CanvasChangeTo), as a scene button set to N does
//   show           the enabled canvases and a status line      quit
using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FiveASide");
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--data")
            {
                data = args[i + 1];
            }
        }
        Directory.CreateDirectory(data);
        Scene.Build(data);
        Engine.Step();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                if (!Run(line))
                {
                    break;
                }
            }
            catch (Exception e)
            {
                // As the engine does with a script's exception: it is printed and play goes on.
                Console.WriteLine("exception in \"" + line.Trim() + "\": " + e.GetType().Name + ": " + e.Message);
            }
        }
        return 0;
    }

    /// <summary>
    /// Carries out one command line; false once the player should stop.
    /// </summary>
    public static bool Run(string line)
    {
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return true;
        }
        switch (words[0])
        {
            case "press":
                GameObject.Find("CommonMgr").GetComponent<CanvasMgr>().ButtonPushed(words[1]);
                Engine.Step();
                break;
            case "screen":
                GameObject.Find("CommonMgr").GetComponent<CanvasMgr>().CanvasChangeTo(int.Parse(words[1]));
                Engine.Step();
                break;
            case "type":
                GameObject.Find(words[1]).GetComponent<TMP_InputField>().text = words.Length > 2 ? words[2] : "";
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(words[1], true));
                Engine.Step();
                break;
            case "hold":
                int frames = int.Parse(words[2]);
                Input.PressKey(Enum.Parse<KeyCode>(words[1], true), frames);
                Engine.Step(frames);
                break;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2].Split(' ')[0]), 0f);
                break;
            case "click":
                Input.ClickMouse(words[1] == "right" ? 1 : 0);
                Engine.Step();
                break;
            case "wait":
                Engine.Step(words.Length > 1 ? int.Parse(words[1]) : 1);
                break;
            case "show":
                Console.Write(Show());
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        return !Application.quitRequested;
    }

    /// <summary>
    /// The enabled canvases with their texts, then the state of play.
    /// </summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject go in Engine.objects)
        {
            Canvas canvas = go.GetComponent<Canvas>();
            if (canvas == null || !canvas.enabled)
            {
                continue;
            }
            sb.AppendLine("[" + go.name + "]");
            foreach (GameObject child in Engine.objects)
            {
                if (child.transform.parent == null || child.transform.root != go.transform)
                {
                    continue;
                }
                string text = child.GetComponent<Text>()?.text ?? child.GetComponent<TextMeshProUGUI>()?.text
                    ?? child.GetComponent<TMP_InputField>()?.text;
                if (!string.IsNullOrEmpty(text))
                {
                    sb.AppendLine("  " + child.name + ": " + text.Replace("<br>", "\n    ").Replace("\n", "\n    ").TrimEnd());
                }
            }
        }
        string mode = GameAI.PLAYGAME ? "game" : GameAI.PRACTICEGAME ? "scrimmage" : GameAI.PRACTICEOFFENSE ? "practice-offense"
            : GameAI.PRACTICEDEFENSE ? "practice-defense" : "menu";
        string state = GameAI.GAMEOVER ? "GAMEOVER" : GameAI.PAUSE ? "PAUSE" : GameAI.INPLAY ? "INPLAY" : GameAI.READY ? "READY"
            : GameAI.PREPLAY ? "PREPLAY" : GameAI.PLAYFREEZE ? "PLAYFREEZE" : "-";
        Vector3 ball = GameObject.Find("Football").transform.position;
        sb.AppendLine(string.Format("status: mode {0} {1} | score Friend {2} Foe {3} | clock {4}:{5:00} | down {6} | line {7:F1} | offense {8} | ball holder {9} | ball {10:F1},{11:F1},{12:F1}",
            mode, state, GameAI.scoreFriend, GameAI.scoreFoe, GameAI.clockMin, GameAI.clockSec, GameAI.down,
            GameAI.lineOfScrimmage, GameAI.onOffense ?? "-", GameAI.hasBall ?? "none", ball.x, ball.y, ball.z));
        sb.Append("players:");
        for (int i = 0; i < 10; i++)
        {
            Vector3 p = GameObject.Find(i.ToString()).transform.position;
            sb.Append(string.Format(" {0}@{1:F0},{2:F0}", i, p.x, p.z));
        }
        sb.AppendLine();
        return sb.ToString();
    }
}
