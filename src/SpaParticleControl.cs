/*
 * Places three particle effects at screen points. Each screen point is turned into a world
 * position at a fixed distance from the camera on this same object. On Start the component
 * registers itself in SpaData, so other code can reach it through SpaData.Particle.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class SpaParticleControl:MonoBehaviour
{
    [SerializeField]
    private ParticleSystem m_pimple;
    [SerializeField]
    private ParticleSystem m_Steam;
    [SerializeField]
    private ParticleSystem m_Perfume;
    private Camera m_Camera;

    void Start()
    {
        SpaData.Instance.m_Particle = this;
        m_Camera = GetComponent<Camera>();
    }

    public void ShowPimple(Vector3 screenPos)
    {
        Vector3 pos = screenPos;
        // In ScreenToWorldPoint, z is the distance in front of the camera. Pimple bursts sit at
        // 3.2 units, and steam and perfume sit at 1.0.
        pos.z = 3.2f;
        m_pimple.transform.position = m_Camera.ScreenToWorldPoint(pos);
        m_pimple.Play();
    }

    private bool InShowSteam;
    public void ShowSteam(Vector3 screenPos)
    {
        Vector3 pos = screenPos;
        pos.z = 1.0f;
        m_Steam.transform.position = m_Camera.ScreenToWorldPoint(pos);
        // The position follows each call, but the InShowSteam flag means Play runs only once until
        // HideSteam clears it.
        if (!InShowSteam)
        {
            InShowSteam = true;
            m_Steam.Play();
        }
    }

    public void HideSteam()
    {
        m_Steam.Stop();
        InShowSteam = false;
    }

    public void ShowPerfume(Vector3 screenPos)
    {
        Vector3 pos = screenPos;
        pos.z = 1.0f;
        m_Perfume.transform.position = m_Camera.ScreenToWorldPoint(pos);
        // Here isPlaying is used instead of a flag, so repeated calls only move the emitter while
        // it is playing.
        if (!m_Perfume.isPlaying)
        {
            m_Perfume.Play();
        }
    }


    public void HidePerfume()
    {
        m_Perfume.Stop();
    }
}
