// Stand-in for Unity's audio: a source "plays" its clip for the clip's length (nothing is heard;
// each start is reported), and particle systems that hold no particles (they are art).
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal float seconds;
        public float length => seconds;
        public bool LoadAudioData() => true;
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake;
        float startedAt = -1;
        public bool isPlaying => startedAt >= 0 && clip != null && isActiveAndEnabled && (loop || Time.time - startedAt < clip.length);
        public void Play()
        {
            if (clip == null) return;
            startedAt = Time.time;
            Engine.Output("[audio] " + clip.name + (loop ? " (loop)" : ""));
        }
        public void Stop() => startedAt = -1;
        /// <summary>
        /// Pause is the same as Stop here, so no position is kept; Unity's Pause keeps it for
        /// UnPause, which this stub lacks.
        /// </summary>
        public void Pause() => startedAt = -1;
    }

    public enum ParticleSystemSimulationSpace { Local, World, Custom }

    public class ParticleSystem : Component
    {
        bool playing;
        [SerializeField] internal int maxParticlesValue = 1000;
        internal Transform customSpace;
        internal ParticleSystemSimulationSpace space;
        /// <summary>
        /// Play() and Stop() leave child systems alone, unlike Unity, where withChildren defaults
        /// to true.
        /// </summary>
        public void Play() => playing = true;
        public void Play(bool withChildren) { Play(); if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>()) p.playing = true; }
        public void Stop() => playing = false;
        public bool isPlaying => playing;
        public bool isStopped => !playing;
        public int GetParticles(Particle[] particles) => 0;
        public void SetParticles(Particle[] particles, int size) { }
        public EmissionModule emission => new EmissionModule(this);
        public MainModule main => new MainModule(this);

        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
        }
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }
        public struct Burst
        {
            public float time; public short count; public int cycleCount; public float repeatInterval;
            public Burst(float time, short count, int cycleCount, float repeatInterval) { this.time = time; this.count = count; this.cycleCount = cycleCount; this.repeatInterval = repeatInterval; }
            public Burst(float time, int count, int cycleCount, float repeatInterval) : this(time, (short)count, cycleCount, repeatInterval) { }
        }
        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            /// <summary>
            /// As an auto-property on the struct, a value set here lands on a copy returned by
            /// emission and is lost; Unity's module properties write through to the system.
            /// </summary>
            public MinMaxCurve rateOverDistance { get; set; }
            public void SetBurst(int index, Burst burst) { }
        }
        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public int maxParticles { get => ps.maxParticlesValue; set => ps.maxParticlesValue = value; }
            public ParticleSystemSimulationSpace simulationSpace { get => ps.space; set => ps.space = value; }
            public Transform customSimulationSpace { get => ps.customSpace; set => ps.customSpace = value; }
        }
    }
}
