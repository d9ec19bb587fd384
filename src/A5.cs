using UnityEngine;

public class A5 : MonoBehaviour
{
    ParticleSystem par;
    ParticleSystem.Particle[] arrPar;
    int arrCount;
    // Start is called before the first frame update
    void Start()
    {
        par = GetComponent<ParticleSystem>();
        // Sized to maxParticles so one GetParticles call can copy every live particle.
        arrPar = new ParticleSystem.Particle[par.main.maxParticles];
    }

    // Update is called once per frame
    void Update()
    {
        // GetParticles returns how many entries it filled; the array length stays maxParticles.
        arrCount = par.GetParticles(arrPar);
        print(arrPar.Length + "  "+ arrPar[0].velocity.x + "   " + arrPar[0].velocity.y + "   " + arrPar[0].velocity.z);
    }
}
