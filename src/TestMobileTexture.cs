using UnityEngine;

/// <summary>
/// TestMobileTexture: spielt ein Video über die MobileMovieTexture desselben Objekts (iPhone-Fassung mit "_iPhone").
/// </summary>
public class TestMobileTexture : MonoBehaviour
{
	public virtual void Play(string video, bool isIPhone)
	{
		MMT.MobileMovieTexture movie = (MMT.MobileMovieTexture)GetComponent(typeof(MMT.MobileMovieTexture));
		// The iPhone video is the same path with '_iPhone' appended, e.g. 'intro' becomes
		// 'intro_iPhone'.
		movie.m_path = isIPhone ? video + "_iPhone" : video;
		movie.Play();
	}

	public virtual void Stop()
	{
		((MMT.MobileMovieTexture)GetComponent(typeof(MMT.MobileMovieTexture))).Stop();
	}
}
