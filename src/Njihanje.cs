/*
 * Swings this object's local rotation back and forth between two Euler angles along a sine wave.
 */
using UnityEngine;

public class Njihanje : MonoBehaviour
{
    [SerializeField]
    protected Vector3 m_from = new Vector3(0f, 0f, -15.0f);
    [SerializeField]
    protected Vector3 m_to = new Vector3(0f, 0f, 15.0f);
    [SerializeField]
    protected float m_frequency = 1f;

    protected virtual void Update()
    {
        Quaternion from = Quaternion.Euler(m_from);
        Quaternion to = Quaternion.Euler(m_to);

        // alpha runs from 0 to 1; with m_frequency 1, t=0.5 gives sin(π/2)=1, alpha 1, so the
        // rotation is m_to.
        float alpha = (1.0f + Mathf.Sin(Mathf.PI * Time.realtimeSinceStartup * m_frequency)) * 0.5f;

        transform.localRotation = Quaternion.Lerp(from, to, alpha);
    }
}
