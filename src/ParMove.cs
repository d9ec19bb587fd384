/*
 * Pulls particles of the attached system toward a target RectTransform. Enabling starts a delay
 * coroutine that later sets ParCanMove; from then on Update moves each particle whose x velocity
 * is zero a fraction speed of the way to the target each frame, and deactivates the object once no
 * particles are left.
 */
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(ParticleSystem))]
public class ParMove : MonoBehaviour
{
    ParticleSystem par;
    ParticleSystem.Particle[] arrPar;
    int arrCount;
    public RectTransform target;
    public float speed = 0.1f;
    public float delayTime = 1f;
    private bool ParCanMove;

    private void Awake()
    {
        par = GetComponent<ParticleSystem>();
        // The buffer is sized once from maxParticles, so a later change to that limit is not
        // reflected.
        arrPar = new ParticleSystem.Particle[par.main.maxParticles];
    }
    private void OnEnable()
    {
        Play(target);
    }
    private void OnDisable()
    {
        ParCanMove = false;
    }
    void Update()
    {
        if (!ParCanMove) { return; }
        if (target && par)
        {
            arrCount = par.GetParticles(arrPar);
            // The object deactivates itself when no particles are alive, and OnDisable then clears
            // ParCanMove.
            if (arrCount <= 0)
            {
                gameObject.SetActive(false);
            }
            for (int i = 0; i < arrCount; i++)
            {
                if (arrPar[i].velocity.x == 0)
                {
                    // With speed 0.1 a particle covers 10% of its remaining distance each frame,
                    // so the pull depends on frame rate.
                    arrPar[i].position = Vector3.Lerp(arrPar[i].position, target.position, speed);
                }
            }
            par.SetParticles(arrPar, arrCount);
        }
    }
    public void Play()
    {
        if (par.isStopped)
        {
            par.Play(true);
        }
    }
    public void SetTarget(RectTransform transform)
    {
        target = transform;
        var main = par.main;
        // Particle positions are then simulated relative to the target's transform.
        main.simulationSpace = ParticleSystemSimulationSpace.Custom;
        main.customSimulationSpace = transform;
    }
    public void Play(RectTransform transform)
    {
        // The transform argument is not used; the target field stays as it is. A replay starts the
        // delay afresh.
        StopAllCoroutines();
        ParCanMove = false;
        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() => { ParCanMove = true; }, delayTime));
        Play();
    }
}
