/*
 * Rotates this object about z each frame at baseSpeed × speed degrees per second.
 */
using UnityEngine;

public class ToothedProxy : MonoBehaviour
{
	public float speed;
	public void Update ()
    {
        transform.Rotate(Vector3.forward, Singleton<GlobalValueMgr>.Instance.baseSpeed * speed * Time.deltaTime);
    }
}
