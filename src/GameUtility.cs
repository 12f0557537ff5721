using UnityEngine;

public class GameUtility
{
    /// <summary>
    /// The builders also run in the editor, where only DestroyImmediate is allowed.
    /// </summary>
    public static void Destroy(Object obj)
    {
        if (Application.isPlaying)
        {
            Object.Destroy(obj);
        }
        else
        {
            Object.DestroyImmediate(obj);
        }
    }
}
