// Replaces the maker's engine layer (not its code): the scenes under the scene manager, one shown at a
// time.
using System.Linq;
using UnityEngine;

public class OGSceneMgr : MonoBehaviour
{
    private OGBaseScene[] m_scenes;
    private OGBaseScene m_shownScene;

    /// <summary>
    /// Initialises the scenes under this object, inactive ones too, and hides them all.
    /// </summary>
    public void Init()
    {
        m_scenes = GetComponentsInChildren<OGBaseScene>(true);
        foreach (OGBaseScene scene in m_scenes)
        {
            scene.Init();
            scene.gameObject.SetActive(false);
        }
    }

    public T GetScene<T>() where T : OGBaseScene
    {
        return m_scenes.OfType<T>().FirstOrDefault();
    }

    public void GoToScene<T>() where T : OGBaseScene
    {
        if (m_shownScene != null)
        {
            m_shownScene.gameObject.SetActive(false);
        }
        m_shownScene = GetScene<T>();
        m_shownScene.gameObject.SetActive(true);
    }
}

/// <summary>
/// OnViewEnable and OnViewDisable follow the scene's object as it is shown and hidden.
/// </summary>
public abstract class OGBaseScene : MonoBehaviour
{
    public GameObject m_canvas;

    public virtual void Init()
    {
    }

    protected abstract void OnViewEnable();

    protected virtual void OnViewDisable()
    {
    }

    #region MonoBehaviour implementation

    private void OnEnable()
    {
        OnViewEnable();
    }

    private void OnDisable()
    {
        OnViewDisable();
    }

    #endregion // MonoBehaviour implementation
}
