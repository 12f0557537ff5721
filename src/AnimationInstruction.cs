using System;

/// <summary>
/// Plays the level's OAnimations with id m_name after m_time seconds; "RESET" starts the list again.
/// </summary>
[Serializable]
public class AnimationInstruction
{
    public string m_name;
    public float m_time;
}
