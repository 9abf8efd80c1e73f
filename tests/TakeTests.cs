/*
 * Checks the two takes and the player that runs them. xUnit builds a fresh instance per test, so
 * each test starts with Jumala and a camera under Objects and Alku's state saved at scale 1. The
 * timeline runs Alku for 0–50 s and Valke, blending white to black, for 50–60 s.
 */
using UnityEngine;
using Xunit;
using static Build;

public class TakeTests {
	static readonly Color white = new Color(1, 1, 1, 1), black = new Color(0, 0, 0, 1), red = new Color(1, 0, 0, 1);
	readonly Scene scene = Add<Scene>("Scene");
	readonly Transform jumala;
	readonly Camera camera;
	readonly AlkuTake alku;
	readonly ValkeTake valke;
	readonly DemoPlayer player;
	readonly AudioSource song = Add<AudioSource>("Song");

	public TakeTests() {
		// These static flags are reset here because the editor test changes them.
		Application.isPlaying = true;
		Application.isEditor = false;
		scene.Objects = Child(scene.transform, "Objects");
		jumala = Child(scene.Objects, "Jumala");
		camera = Child(scene.Objects, "Camera").gameObject.AddComponent<Camera>();
		alku = Add<AlkuTake>("Alku", "ParentScene", scene, "Jumala", jumala);
		Set(alku, "InitialOrientation", alku.CreateSavedSceneFromCurrentState());
		valke = Add<ValkeTake>("Valke", "valkeCamera", camera, "color1", white, "color2", black);
		var timeline = new Timeline { Events = new[] {
			new TimelineEvent { StartTime = 0, EndTime = 50, Take = alku },
			new TimelineEvent { StartTime = 50, EndTime = 60, Take = valke },
		} };
		player = Add<DemoPlayer>("Player", "Timeline", timeline);
	}

	/// <summary>
	/// Expected Jumala scale t seconds into Alku is 1 + 57(t/50)³, so 25 s gives 8.125 and 50 s
	/// gives 58.
	/// </summary>
	static Vector3 Grown(float t) {
		return Uniform(1 + 57 * (t / 50) * (t / 50) * (t / 50));
	}

	[Fact]
	public void EachFrameRunsTheTakesDueAtTheSongsTime() {
		Set(player, "song", song);
		song.Play();
		song.time = 25;
		player.gameObject.SendMessage("Update");
		Near(Grown(25), jumala.localScale);

		// At 50.1 s Alku is over and Jumala keeps its 25 s scale, while Valke is 0.1 s in, which
		// gives red 0.9.
		song.time = 50.1f;
		player.gameObject.SendMessage("Update");
		Near(Grown(25), jumala.localScale);
		Assert.Equal(0.9f, camera.backgroundColor.r, 2);
	}

	[Fact]
	public void ATakeBegunAndEndedWithinOneFrameIsSetUpButNotRunAndAJumpBackReentersIt() {
		jumala.localScale = Uniform(5);
		// Jumping to 55 s passes over Alku whole: its setup restores scale 1, but no growth is
		// run. Going back to 10 s re-enters Alku and leaves Valke's background alone.
		player.Run(55);
		Near(Uniform(1), jumala.localScale);

		camera.backgroundColor = red;
		player.Run(10);
		Assert.Equal(red, camera.backgroundColor);
		Near(Grown(10), jumala.localScale);
	}

	[Fact]
	public void WithoutASongTheTimelineKeepsItsOwnTime() {
		player.CurrTime = 30;
		player.gameObject.SendMessage("Update");
		Near(Grown(30), jumala.localScale);
	}

	[Fact]
	public void InTheEditorScrubbingRunsTheTimelineAndSeeksTheSongWhilePlaying() {
		Application.isPlaying = false;
		Application.isEditor = true;
		Set(player, "t", 25f);
		player.gameObject.SendMessage("Start");
		Near(Grown(25), jumala.localScale);

		Application.isPlaying = true;
		Set(player, "song", song);
		// Setting CurrTime seeks the song but does not rerun the takes, so Jumala keeps its 25 s
		// scale.
		player.CurrTime = 12;
		Assert.Equal(12, song.time);
		Near(Grown(25), jumala.localScale);
	}

	[Fact]
	public void ASavedStateRestoresTransformsActivityAndFieldOfView() {
		var turned = Quaternion.AngleAxis(30, Vector3.up);
		jumala.localPosition = Uniform(2);
		jumala.localRotation = turned;
		var saved = alku.CreateSavedSceneFromCurrentState();

		jumala.localPosition = Uniform(0);
		jumala.localRotation = Quaternion.identity;
		jumala.localScale = Uniform(2);
		jumala.gameObject.SetActive(false);
		camera.fieldOfView = 90;
		alku.LoadTransform(saved);

		Assert.Equal((Uniform(2), turned, Uniform(1), true, 60f), (jumala.localPosition, jumala.localRotation, jumala.localScale, jumala.gameObject.activeSelf, camera.fieldOfView));
	}

	[Fact]
	public void SavedEntriesWhoseObjectOrCameraIsGoneArePassedOver() {
		var saved = alku.CreateSavedSceneFromCurrentState();
		// Index 0 of each list loses its target, yet Jumala is still restored to scale 1, so the
		// restore carries on past those entries.
		saved.Orientations[0].Object = null;
		saved.Cameras[0].camera = null;
		jumala.localScale = Uniform(3);
		alku.LoadTransform(saved);
		Near(Uniform(1), jumala.localScale);
	}

	[Fact]
	public void AlkuRestoresItsStateThenGrowsJumalaOverFiftySeconds() {
		jumala.localScale = Uniform(9);
		alku.Setup();
		Near(Uniform(1), jumala.localScale);
		alku.Run(25);
		Near(Grown(25), jumala.localScale);
		alku.Run(50);
		Near(Uniform(58), jumala.localScale);
		alku.Run(70);
		Near(Uniform(58), jumala.localScale);
	}

	[Fact]
	public void ValkeBlendsTheBackgroundTowardTheSecondColourAndBackEveryFifthOfASecond() {
		// Expected red is 1 minus the time within the current 0.2 s: 0.1 gives 0.9, and 0.35,
		// which is 0.15 in, gives 0.85.
		valke.Run(0.1f);
		Assert.Equal(0.9f, camera.backgroundColor.r, 3);
		valke.Run(0.35f);
		Assert.Equal(0.85f, camera.backgroundColor.r, 3);
	}
}
