// Stands in for the maker's audio manager and the device's speaker: logs each clip that would play.
using UnityEngine;

public class OGAudioMgr : Singleton<OGAudioMgr>
{
    private bool m_enabled = true;
    private AudioClip m_bgm;
    private bool m_bgmLoop;

    /// <summary>
    /// Args are "volume", value pairs.
    /// </summary>
    public void PlaySfx(AudioClip clip, params object[] args)
    {
        if (m_enabled)
        {
            OG.Log("[OGAudioMgr] Sfx " + (clip == null ? "none" : clip.name) + (args.Length > 0 ? " " + string.Join(" ", args) : string.Empty));
        }
    }

    /// <summary>
    /// The music is kept while audio is off and plays again when it is turned on.
    /// </summary>
    public void PlayBgm(AudioClip clip, bool loop)
    {
        m_bgm = clip;
        m_bgmLoop = loop;
        if (m_enabled)
        {
            OG.Log("[OGAudioMgr] Music " + (clip == null ? "none" : clip.name) + (loop ? " (loop)" : string.Empty));
        }
    }

    public void EnabledAll(bool enabled)
    {
        m_enabled = enabled;
        OG.Log("[OGAudioMgr] Audio " + (enabled ? "on" : "off"));
        if (enabled && m_bgm != null)
        {
            PlayBgm(m_bgm, m_bgmLoop);
        }
    }
}
