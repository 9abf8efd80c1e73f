/*
 * After tgtcamera renders, draws a full-screen quad with pass 0 of the postprocess material.
 * Orthographic 0–1 coordinates make each texture corner map onto the matching screen corner.
 */
using UnityEngine;
public class RenderTexture : MonoBehaviour
{
	[SerializeField]
	private Material postprocess;
	[SerializeField]
	private Camera tgtcamera;

	public void OnPostRender()
	{
		if (Camera.current == tgtcamera)
		{
			postprocess.SetPass(0);
			GL.PushMatrix();
			GL.LoadOrtho();
			GL.Begin(GL.QUADS);
			GL.TexCoord2(0.0f, 1.0f);
			GL.Vertex3(0.0f, 1.0f, 0.0f);
			GL.TexCoord2(1.0f, 1.0f);
			GL.Vertex3(1f, 1.0f, 0.0f);
			GL.TexCoord2(1f, 0.0f);
			GL.Vertex3(1.0f, 0.0f, 0.0f);
			GL.TexCoord2(0f, 0.0f);
			GL.Vertex3(0f, 0f, 0f);
			GL.End();
			GL.PopMatrix();
		}
	}
}
