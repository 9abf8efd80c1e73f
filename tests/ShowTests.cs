/*
 * Checks the intro's timing through the song's time, that the controller starts the song, and that
 * the post-process pass draws a full-screen quad only after its own camera.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Build;

public class ShowTests {
	[Fact]
	public void TheIntroShowsLogoThenSymbolsThenNothingThenQuits() {
		var song = Add<AudioSource>("Song");
		var symbols = new[] { new GameObject("1"), new GameObject("2"), new GameObject("3"), new GameObject("4") };
		var demo = Add<Demo>("Demo", "biisi", song, "mat", new Material(), "camera", Add<Camera>("Camera"), "jmlLogo", new GameObject("jml"),
			"symbolObj", new GameObject("Symbols"), "txt1", new GameObject("txt1"), "txt2", new GameObject("txt2"), "symbols", symbols);
		// Set to true first so that the last steps can see the demo turn it off between 50 and 54
		// s.
		Application.isPlaying = true;
		(bool, bool, bool, bool) Frame(float t) {
			// Jumps the song straight to t and runs one Update; the tuple is the activity of the
			// logo, txt1, txt2 and the symbol group.
			song.time = t;
			demo.gameObject.SendMessage("Update");
			return (demo.jmlLogo.activeSelf, demo.txt1.activeSelf, demo.txt2.activeSelf, demo.symbolObj.activeSelf);
		}

		Assert.Equal((true, true, false, false), Frame(0.1f));
		Assert.Equal((new Color(1, 0, 0, 1), new Color(0, 0, 0, 1)), (demo.camera.backgroundColor, demo.mat.GetColor("_EmissionColor")));
		Assert.Equal((true, false, true, false), Frame(1));
		Assert.Equal((false, false, true, true), Frame(22));
		Assert.Single(symbols, symbol => symbol.activeSelf);
		Frame(30);
		Assert.NotEqual(Quaternion.identity, demo.symbolObj.transform.rotation);
		Assert.Equal((false, false, true, false), Frame(50));
		Assert.True(Application.isPlaying);
		Frame(54);
		Assert.False(Application.isPlaying);
	}

	[Fact]
	public void TheControllerStartsTheSong() {
		var song = Add<AudioSource>("Song");
		Add<DemoController>("Controller", "Song", song).gameObject.SendMessage("Start");
		Assert.True(song.isPlaying);
	}

	[Fact]
	public void ThePostProcessPassDrawsAFullScreenQuadAfterTheTargetCameraOnly() {
		var camera = Add<Camera>("Camera");
		var pass = camera.gameObject.AddComponent<RenderTexture>();
		Set(pass, "postprocess", new Material());
		Set(pass, "tgtcamera", camera);
		// Cleared so that the empty check sees only what this call draws.
		GL.lastPrimitive = [];
		Camera.current = Add<Camera>("Other");
		camera.gameObject.SendMessage("OnPostRender");
		Assert.Empty(GL.lastPrimitive);

		Camera.current = camera;
		camera.gameObject.SendMessage("OnPostRender");
		// The corners run (0,1), (1,1), (1,0), (0,0), and each has a texture coordinate equal to
		// its vertex.
		Assert.Equal(new[] { (0f, 1f), (1f, 1f), (1f, 0f), (0f, 0f) }, GL.lastPrimitive.Select(p => (p.vertex.x, p.vertex.y)));
		Assert.All(GL.lastPrimitive, p => Assert.Equal(p.vertex, p.texCoord));
	}
}
