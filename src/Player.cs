/*
 * Reports how a level ends for the draggable player body: a Finish trigger reports a pass, and an
 * Obstacle trigger or collision reports a death through DieAt, both to og.GameScene. IsAlive is
 * cleared on the first such event, so later contacts are ignored until GameScene calls Reset for
 * the next level.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class Player : MonoBehaviour
{
    public const string Tag = "Player";

    public Color m_fillColorAlive;
    public Color m_fillColorDead;
    public Color m_fillColorSuccess;
    public GameObject m_selectionCircle;
    public SpriteRenderer m_coreSprite;

    public Vector2 CollisionPoint { get; private set; }
    public bool IsFollowTouch { get; private set; }
    public bool IsAlive { get; private set; }
    public Collider2D MyCollider2D { get; private set; }
    public Rigidbody2D MyRigidbody2D { get; private set; }
    #region MonoBehaviour implementation

    private void Awake()
    {
        // The collider may sit on a child object, while the rigidbody is on this one, as
        // RequireComponent ensures.
        MyCollider2D = GetComponentInChildren<Collider2D>();
        MyRigidbody2D = GetComponent<Rigidbody2D>();
    }

    #endregion // MonoBehaviour implementation

    public void Reset(float coreScale = 1f)
    {
        IsAlive = true;
        IsFollowTouch = false;
        m_coreSprite.transform.localScale = Vector3.one * coreScale;
        m_coreSprite.color = m_fillColorAlive;
        // Both level endings make the body kinematic and a death grows the object by 15 percent,
        // so both are undone here.
        MyRigidbody2D.isKinematic = false;
        this.gameObject.transform.localScale = Vector3.one;
        m_selectionCircle.SetActive(true);
    }

    public void SetFollowTouchEnabled(bool enabled)
    {
        IsFollowTouch = enabled;
    }

    #region MonoBehaviour implementation

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Finish")
        {
            if (!IsAlive)
            {
                return;
            }
            IsAlive = false;
            m_selectionCircle.SetActive(false);
            m_coreSprite.color = m_fillColorSuccess;
            og.GameScene.OnPlayerSuccess();
        }
        else if (col.gameObject.tag == "Obstacle")
        {
            if (!IsAlive)
            {
                return;
            }
            DieAt(this.gameObject.transform.position);
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Obstacle")
        {
            if (!IsAlive)
            {
                return;
            }
            // An obstacle with its own rigidbody is frozen and the death is placed at the first
            // contact point; an obstacle without one places it at the player's centre.
            if (col.rigidbody != null)
            {
                col.rigidbody.isKinematic = true;
                DieAt(col.contacts[0].point);
            }
            else
            {
                DieAt(this.gameObject.transform.position);
            }
        }
    }

    void Update()
    {
        if (!IsAlive)
        {
            return;
        }
        if (IsFollowTouch)
        {
            // The selection ring turns clockwise at 60 degrees per second while the player is
            // being dragged.
            m_selectionCircle.transform.localEulerAngles += new Vector3(0f, 0f, -60f * Time.deltaTime);
        }
    }

    #endregion // MonoBehaviour implementation

    void DieAt(Vector2 collisionPoint)
    {
        if (!IsAlive)
        {
            return;
        }
        IsAlive = false;
        m_coreSprite.color = m_fillColorDead;
        // CollisionPoint must be set before OnPlayerDeath runs, because that method aims the
        // camera at it.
        CollisionPoint = collisionPoint;
        MyRigidbody2D.velocity = Vector3.zero;
        MyRigidbody2D.isKinematic = true;
        m_selectionCircle.SetActive(false);
        og.GameScene.OnPlayerDeath();
    }
}
