/*
 * Flashes valkeCamera's background between color1 and color2. The blend value rises from 0 to 0.2
 * and restarts every 0.2 s, and the Setup override skips restoring any saved orientation.
 */
using UnityEngine;

public class ValkeTake : SceneTake
{
    [SerializeField]
    private Camera valkeCamera;

    [SerializeField]
    private Color color1;

    [SerializeField]
    private Color color2;

    public override void Setup() {
    }

    public override void Run(float t) {
        base.Run(t);

        valkeCamera.backgroundColor = Curves.Lerp(color1, color2, Mathf.Repeat(t, 0.2f) / 1.0f);
    }
}
