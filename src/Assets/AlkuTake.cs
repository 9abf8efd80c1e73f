/*
 * A timeline take that restores its saved orientation on setup, then scales Jumala from the scale
 * captured at setup toward targetScale through Curves.Cubic.
 */
using UnityEngine;

public class AlkuTake : SceneTake
{
    [UnityEngine.SerializeField]
    private Transform Jumala;

    Vector3 initialScale;
    [UnityEngine.SerializeField]
    private Vector3 targetScale = new Vector3(58, 58, 58);

    public override void Setup()
    {
        LoadTransform(InitialOrientation);
        // Captured after LoadTransform, so the start scale is the restored one rather than
        // whatever an earlier run left.
        initialScale = Jumala.transform.localScale;
    }

    public override void Run(float t) {
        base.Run(t);
        Jumala.localScale = Curves.Cubic(initialScale, targetScale, t, 50);
    }
}
