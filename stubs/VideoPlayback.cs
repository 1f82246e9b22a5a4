// Stand-in for the scripts of Vuforia's video-playback sample: nothing is played.
using UnityEngine;

public class VideoPlaybackBehaviour : MonoBehaviour
{
    public string m_path;
    public bool m_autoPlay;
    public Texture m_playTexture, m_busyTexture, m_errorTexture;
}

public class TrackableEventHandler : MonoBehaviour { }
