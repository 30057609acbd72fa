/*
 * Keeps the particle effect stopped until the button is clicked, then plays it.
 */
using UnityEngine;

public class StartButtonEffect : MonoBehaviour 
{
    public ParticleSystem mParticle;

	void Start () 
	{
        if (this.mParticle)
            this.mParticle.Stop();
	}
	
	void Update () 
	{
	}

    public void OnClick()
    {
        if (this.mParticle)
            this.mParticle.Play();
    }
}
