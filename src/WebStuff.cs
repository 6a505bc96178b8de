using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Located on the CommonMgr Game Object.
/// Talks to the game's web service: registration, the licence check, game results and feedback.
/// The coroutines are static, so callers that hold no instance can start them.
/// </summary>
public class WebStuff : MonoBehaviour
{
    public static string postGameData;  // The results line of the last game, sent by PostGameStats.
    private static bool RESENDING;      // A failed results post is on the notify screen, waiting for Retry.
    private static CanvasMgr CanvasMgr;

    private void Awake()
    {
        CanvasMgr = GameObject.Find("CommonMgr").GetComponent<CanvasMgr>();
    }

    /// <summary>
    /// The web service's address, one line in Resources/TextFiles/WebAddress.
    /// </summary>
    private static string ServiceAddress()
    {
        return Resources.Load<TextAsset>("TextFiles/WebAddress").text.Trim();
    }

    /// <summary>
    /// The answer split on commas; a request that failed without an answer gives "failed" and the
    /// error.
    /// </summary>
    private static string[] Answer(UnityWebRequest www)
    {
        string text = www.downloadHandler.text;
        if (string.IsNullOrEmpty(text))
        {
            return new string[] { "failed", www.error };
        }
        return text.Trim().Split(',');
    }

    public static IEnumerator Register(string email, string password)
    {
        WWWForm form = new WWWForm();
        form.AddField("email", email);
        form.AddField("password", password);
        using (UnityWebRequest www = UnityWebRequest.Post(ServiceAddress() + "register", form))
        {
            yield return www.SendWebRequest();
            string[] answer = Answer(www);
            if (answer[0] == "registered")
            {
                Security.REGISTERED = true;
                Security.userName = email;
                Security.userPwd = password;
                Security.userToken = answer[1];
                FileStuff.WriteClusterA();
            }
            Debug.Log("Register " + email + ": " + string.Join(" ", answer));
        }
    }

    public static IEnumerator CheckUserAuthorization()
    {
        WWWForm form = new WWWForm();
        form.AddField("email", Security.userName);
        form.AddField("token", Security.userToken);
        using (UnityWebRequest www = UnityWebRequest.Post(ServiceAddress() + "authorize", form))
        {
            yield return www.SendWebRequest();
            // An authorizing answer is: authorized,license,levelCode,level,daysLeftCode,daysLeft
            string[] answer = Answer(www);
            if (answer[0] == "authorized")
            {
                Security.AUTHORIZED = true;
                Security.userLicense = answer[1];
                Security.levelCode = answer[2];
                Security.level = int.Parse(answer[3]);
                Security.daysLeftCode = answer[4];
                Security.daysLeft = int.Parse(answer[5]);
                FileStuff.WriteClusterA();
            }
            else
            {
                Security.AUTHORIZED = false;
                if (answer[0] == "expired")
                {
                    Security.EXPIRED = true;
                }
            }
            Debug.Log("Authorization: " + string.Join(" ", answer));
        }
    }

    /// <summary>
    /// Sends postGameData. When it fails, the notify screen offers Retry once the game over screen
    /// is done; when a resend gets through, the screen changes to afterNotify by itself.
    /// </summary>
    public static IEnumerator PostGameStats()
    {
        WWWForm form = new WWWForm();
        form.AddField("email", Security.userName);
        form.AddField("data", postGameData);
        using (UnityWebRequest www = UnityWebRequest.Post(ServiceAddress() + "results", form))
        {
            yield return www.SendWebRequest();
            string[] answer = Answer(www);
            Debug.Log("Game results: " + string.Join(" ", answer));
            if (answer[0] == "received")
            {
                GameAI.FEEDBACKSENT = true;
                if (RESENDING)
                {
                    RESENDING = false;
                    CanvasMgr.CanvasChangeTo(CanvasMgr.afterNotify);
                }
            }
            else
            {
                while (GameAI.GAMEOVER && !GameAI.IDLE)
                {
                    yield return null;
                }
                if (!RESENDING)
                {
                    CanvasMgr.afterNotify = 9;
                }
                RESENDING = true;
                CanvasMgr.TMPNotifyWords.text = "<br><br>The game results could not be sent. "
                    + "Press Retry to send them again, or OK to go on.";
                CanvasMgr.CanvasChangeTo(99);
            }
        }
    }

    public static IEnumerator SendFeedback(string feedback)
    {
        WWWForm form = new WWWForm();
        form.AddField("email", Security.userName);
        form.AddField("feedback", feedback);
        using (UnityWebRequest www = UnityWebRequest.Post(ServiceAddress() + "feedback", form))
        {
            yield return www.SendWebRequest();
            Debug.Log("Feedback: " + string.Join(" ", Answer(www)));
        }
    }
}
