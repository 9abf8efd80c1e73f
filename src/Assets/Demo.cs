/*
 * Plays a fixed sequence timed by the song's playback position. First a spinning logo with two
 * alternating texts, then a fast symbol cycle, then spinning cycling symbols, then an empty
 * screen, and finally the application quits. Through every visible phase, DoBlink flips the camera
 * background and the material emission between red and black.
 */
using UnityEngine;

public class Demo : MonoBehaviour
{
    public Material mat;
    public GameObject jmlLogo;
    public GameObject symbolObj;
    public Camera camera;
    public AudioSource biisi;
    public GameObject txt1;
    public GameObject txt2;
    public GameObject[] symbols;

    // Update is called once per frame
    public void Update()
    {
        // Timing comes from the audio clock rather than frame time, so the visuals follow the song
        // even when frames are dropped.
        var t = biisi.time;
        float jmlSteps = 20.0f;
        float symbolsStep = jmlSteps + 5.333333f;
        float fillQuadStep = symbolsStep + 20.0f;
        // The phase boundaries fall at 20, 25.333, 45.333 and 53.333 seconds.
        float finalStep = fillQuadStep + 8.0f;
        if (t < jmlSteps)
        {
            jmlLogo.SetActive(true);
            symbolObj.SetActive(false);
            DoBlink(t, 1);
            // The period is 60/45, about 1.333 s. txt1 shows while the phase is below 60/90, about
            // 0.667 s, so each text gets half of every period.
            var showTxt1 = Mathf.Repeat(t, 60.0f / 45.0f) < 60.0 / (1.5f * 60.0f);
            if (showTxt1)
            {
                txt1.SetActive(true);
                txt2.SetActive(false);
            }
            else
            {
                txt1.SetActive(false);
                txt2.SetActive(true);
            }

            // The angle is t times 540 degrees, which is 1.5 turns per second.
            jmlLogo.transform.rotation = Quaternion.AngleAxis(t * 180.0f / (60.0f / 180.0f), Vector3.up);
            return;
        }

        if (t < symbolsStep)
        {
            jmlLogo.SetActive(false);
            symbolObj.SetActive(true);
            DoBlink(t, 0.3333f);

            // 2t/(1/3) is 6t, so the index advances every 1/6 s and wraps over 0 to 3. For
            // example, t = 21 gives 126 % 4 = 2. Entries past index 3 stay hidden.
            var symbolIndex = ((int) (2.0f * t / (60.0f / 180.0f))) % 4;
            for (int i = 0; i < symbols.Length; ++i)
            {
                symbols[i].SetActive(i == symbolIndex);
            }
        }
        else if (t < fillQuadStep)
        {
            jmlLogo.SetActive(false);
            symbolObj.SetActive(true);
            DoBlink(t, 2);
            symbolObj.transform.rotation = Quaternion.AngleAxis(1.0f * t * (180.0f * 1f) / (60f / 180), Vector3.up);
            // This index advances every 1/3 s, half as fast as in the previous phase.
            var symbolIndex = ((int) (t / (60.0f / 180.0f))) % 4;
            for (int i = 0; i < symbols.Length; ++i)
            {
                symbols[i].SetActive(i == symbolIndex);
                symbols[i].transform.localRotation = Quaternion.AngleAxis(t * 550, Vector3.forward);
            }
        }
        else if (t < finalStep)
        {
            jmlLogo.SetActive(false);
            symbolObj.SetActive(false);
        }
        else
            Application.Quit();
    }

    // t on sekunneissa
    // mul on alkeisiskuformaatin kertoja
    private void DoBlink(float t, float mul)
    {
        // With mul = 1, the period is 120/180, about 0.667 s, and the background is red for the
        // first 0.333 s. A larger mul shortens both, so mul = 2 gives a 0.333 s period.
        var redBackground = Mathf.Repeat(t, 120.0f / (180.0f * mul)) < 60.0 / (180.0f * mul);
        Color red = new Color(1.0f, 0.0f, 0.0f, 1.0f);
        Color black = new Color(0.0f, 0.0f, 0.0f, 1.0f);

        if (redBackground)
        {
            camera.backgroundColor = red;
            // The emission is always the opposite of the background colour.
            mat.SetColor("_EmissionColor", black);
        }
        else
        {
            camera.backgroundColor = black;
            mat.SetColor("_EmissionColor", red);
        }
    }
}
