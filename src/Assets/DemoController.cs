using UnityEngine;

public class DemoController : MonoBehaviour {

		[SerializeField]
		private AudioSource Song;

    // Start is called before the first frame update
    private void Start()
    {
				// Plays once on Start; this class never stops or rewinds the song.
				Song.Play();
    }
}
