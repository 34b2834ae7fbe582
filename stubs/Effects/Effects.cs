// Stand-in for the asset-store effect scripts (EffectSettings, CollisionInfo, AnimateEffectScript, OwnerScript): no rendering, only what the game's scripts rely on.
using System;
using UnityEngine;

public class CollisionInfo : EventArgs
{
    public RaycastHit Hit;
}

/// <summary>
/// A projectile effect: flies towards Target (straight on without one) and, the first time its path
/// enters a collider it did not start in, raises CollisionEnter and removes itself.
/// </summary>
public class EffectSettings : MonoBehaviour
{
    public GameObject Target;
    public float MoveSpeed = 20f;
    public float MoveDistance = 40f;
    public float RemoveAfterHit = 0.1f;

    public event EventHandler<CollisionInfo> CollisionEnter;

    private Vector3 direction;
    private float travelled;
    private bool hit;

    void Start()
    {
        direction = transform.forward;
    }

    void Update()
    {
        if (hit)
            return;
        Vector3 from = transform.position;
        if (Target != null && (Target.transform.position - from).magnitude > 0.01f)
            direction = (Target.transform.position - from).normalized;
        Vector3 to = from + direction * MoveSpeed * Time.deltaTime;
        RaycastHit info;
        if (Physics.Linecast(from, to, out info))
        {
            // It stays at the point of impact a moment, where what it hit can feel it, then goes.
            hit = true;
            transform.position = info.point;
            EventHandler<CollisionInfo> handler = CollisionEnter;
            if (handler != null)
                handler(this, new CollisionInfo { Hit = info });
            Destroy(gameObject, RemoveAfterHit);
            return;
        }
        transform.position = to;
        travelled += (to - from).magnitude;
        if (travelled > MoveDistance)
            Destroy(gameObject);
    }
}

/// <summary>Plays _uvTieX x _uvTieY frames at _fps, then removes itself if DestroyOnComplete.</summary>
public class AnimateEffectScript : MonoBehaviour
{
    public Color StartColor;
    public Color EndColor;
    public Texture AnimatedTexture;
    public int _fps = 30;
    public int _uvTieX = 4;
    public int _uvTieY = 4;
    public bool DestroyOnComplete = true;

    private float elapsed;

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed * _fps >= _uvTieX * _uvTieY && DestroyOnComplete)
            Destroy(gameObject);
    }
}

public class OwnerScript : MonoBehaviour
{
    public GameObject Owner;
}
