/*
 * Records from the first microphone into a looping one-second clip at 44100 Hz and plays it muted.
 * While shouting is true, each frame averages the magnitude of the newest 256 output samples and
 * scales it by sensitivity. The result sets the height of LoudBar and raises the stored MaxShout
 * record.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MicrophoneInput : MonoBehaviour
{

    public float loudness;
    public float sensitivity = 100;

    private AudioSource audioS;

    public bool shouting = false;

    // Use this for initialization
    void Start()
    {
        audioS = GetComponent<AudioSource>();
        // The clip has looping recording, one second long, at 44100 Hz.
        audioS.clip = Microphone.Start(Microphone.devices[0], true, 1, 44100);
        audioS.loop = true;
        // Muted so the microphone sound is not played back.
        audioS.mute = true;
        // Waits until the microphone has written its first samples before playback starts.
        while (!(Microphone.GetPosition(null) > 0)) { }
        audioS.Play();


    }

    // Update is called once per frame
    void Update()
    {
        if (shouting)
        {
            loudness = GetAveragedVolume() * sensitivity;
            // Height is loudness times 4: a mean of 0.05 at sensitivity 100 gives loudness 5 and a
            // 20-unit bar.
            GameObject.Find("LoudBar").GetComponent<RectTransform>().sizeDelta = new Vector2(100, loudness * 4f);

            // MaxShout only ever increases and keeps the loudest value seen across sessions.
            if (PlayerPrefs.GetFloat("MaxShout", 0) < loudness)
            {
                PlayerPrefs.SetFloat("MaxShout", loudness);
            }
        }
    }

    float GetAveragedVolume()
    {
        // Takes the mean absolute amplitude over 256 samples from channel 0.
        float[] data = new float[256];
        float a = 0;
        audioS.GetOutputData(data, 0);
        foreach (float s in data)
        {
            a += Mathf.Abs(s);
        }
        return a / 256;
    }
}
