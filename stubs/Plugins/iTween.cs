// Stand-in for the iTween plugin: ShakePosition shakes an object's position for a while and then
// puts it back; DrawPath (an editor gizmo) draws nothing.
using UnityEngine;

public class iTween : MonoBehaviour
{
    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        if (target == null) return;
        iTweenShake[] running = target.GetComponents<iTweenShake>();
        iTweenShake shake = running.Length > 0 ? running[0] : target.AddComponent<iTweenShake>();
        shake.Begin(amount, time);
    }

    public static void DrawPath(Transform[] path, Color color) { }
}

// Offsets the local position randomly each frame, fading out over the time, then takes the offset
// away again. The offset is applied on top of the position, so other scripts may move the object
// meanwhile; a new shake while one runs just restarts the time.
public class iTweenShake : MonoBehaviour
{
    static readonly System.Random random = new System.Random(1);

    Vector3 _offset;
    Vector3 _amount;
    float _time;
    float _left;
    bool _running;

    public void Begin(Vector3 amount, float time)
    {
        _running = true;
        _amount = amount;
        _time = Mathf.Max(time, 0.0001f);
        _left = time;
        enabled = true;
    }

    void Update()
    {
        if (!_running) return;
        _left -= Time.deltaTime;
        if (_left <= 0f) { Stop(); return; }
        float fade = _left / _time;
        Vector3 offset = new Vector3(Rand() * _amount.x, Rand() * _amount.y, Rand() * _amount.z) * fade;
        transform.localPosition += offset - _offset;
        _offset = offset;
    }

    void OnDisable() { Stop(); }

    void Stop()
    {
        if (!_running) return;
        _running = false;
        transform.localPosition -= _offset;
        _offset = Vector3.zero;
    }

    static float Rand() { return (float)(random.NextDouble() * 2.0 - 1.0); }
}
