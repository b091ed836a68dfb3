// Stand-in for Unity's VideoPlayer: no video is decoded. Prepare() completes on the next Update,
// and a clip "ends" after `length` seconds of play (0: on the next Update after Play).
namespace UnityEngine.Video
{
	public class VideoPlayer : Behaviour
	{
		public string url;
		public bool isPrepared;
		public bool isPlaying;
		public double length;
		public double time;
		public Texture texture;
		bool preparing;

		public void Prepare()
		{
			preparing = true;
		}

		public void Play()
		{
			isPlaying = true;
			time = 0;
		}

		public void Stop()
		{
			isPlaying = false;
			isPrepared = false;
			time = 0;
		}

		void Update()
		{
			if (preparing)
			{
				preparing = false;
				isPrepared = true;
				texture = new Texture2D(2, 2);
			}
			if (isPlaying)
			{
				time += Time.unscaledDeltaTime;
				if (time >= length)
					isPlaying = false;
			}
		}

		// as in Unity, a disabled player stops
		void OnDisable()
		{
			Stop();
		}
	}
}
