/*
 * Serializable pair linking a particle transform to its UI button.
 */
using System;
using UnityEngine;

[Serializable]
public class FXQ_ParticleType
{
    public FXQ_ParticleType()
    {
    }

    public Transform m_Particles;
    public UnityEngine.UI.Button m_Buttons;
}
