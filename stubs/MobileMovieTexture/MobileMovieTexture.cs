// Stand-in for the Mobile Movie Texture plugin: a movie renderer that keeps what it plays, whether it plays or is paused, and its position in seconds.
using UnityEngine;

namespace MMT
{
	public class MobileMovieTexture : MonoBehaviour
	{
		public string m_path;
		public bool pause;
		public bool isPlaying;
		public double playPosition;
		public void Play() { isPlaying = true; pause = false; playPosition = 0; }
		public void Stop() { isPlaying = false; }
		public void SetToSecond(int second) { playPosition = second; }
		public void Update() { if (isPlaying && !pause) playPosition += Time.deltaTime; }
	}
}
