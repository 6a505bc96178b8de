/*
 * Plays one-shot sound effects picked by a string key through the AudioSource on the same
 * GameObject, which Start looks up.
 */
using UnityEngine;

public class AudioMgr : MonoBehaviour {
    public AudioClip whistleShort;
    public AudioClip whistleLong;
    public AudioClip woosh1;
    public AudioClip woosh2;
    public AudioClip touchdown;
    public AudioClip bounce;
    public AudioClip msuSeriesBeg;
    public AudioClip catchBall;
    public AudioClip whistleOOB;
    public AudioClip deflection;
    public AudioClip crowdNoise;
    public AudioSource AudioSource;
    private float crowdVolume;
    private void Start() {
        AudioSource = GetComponent<AudioSource>();
    }
    public void AudioPlay(string clip) {
        // Sounds are muted once the game is over, unless the post-game phase is active. Each key
        // is tested on its own, so a key that matches no test plays nothing.
        if(GameAI.GAMEOVER && !GameAI.POSTGAME) { return; }
        if(clip == "whistleShort") { AudioSource.PlayOneShot(whistleOOB); }
        if(clip == "whistleLong") { AudioSource.PlayOneShot(whistleLong); }
        if(clip == "catch") { AudioSource.PlayOneShot(catchBall); }
        if(clip == "pass") { AudioSource.PlayOneShot(woosh2); }
        if(clip == "touchdown") { AudioSource.PlayOneShot(touchdown); }
        if(clip == "bounce") { AudioSource.PlayOneShot(bounce); }
        if(clip == "msuSeriesBeg") { AudioSource.PlayOneShot(msuSeriesBeg); }
        if(clip == "deflection") { AudioSource.PlayOneShot(deflection); }
    }
    private void Update() {
    }
}
