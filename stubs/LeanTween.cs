// Stand-in for the LeanTween asset (LeanTween, LTDescr, LeanAudio): a tween moves or turns its
// object over the given time in the frame loop, then calls its completion. There is no sound
// device: LeanAudio.play records and prints the clip.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal GameObject target;
    internal char axis;
    internal Vector3 from, to;
    internal Quaternion fromRotation;
    internal float time, passed;
    internal Action onComplete;

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) { return Add(gameObject, 'p', to, time); }
    public static LTDescr moveLocalX(GameObject gameObject, float to, float time) { return Add(gameObject, 'x', new Vector3(to, 0, 0), time); }
    public static LTDescr moveLocalY(GameObject gameObject, float to, float time) { return Add(gameObject, 'y', new Vector3(0, to, 0), time); }
    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time) { return Add(gameObject, 'r', to, time); }

    static LTDescr Add(GameObject target, char axis, Vector3 to, float time)
    {
        Transform t = target.transform;
        var tween = new LTDescr { target = target, axis = axis, to = to, time = time, from = axis == 'p' ? t.position : t.localPosition, fromRotation = t.rotation };
        tweens.Add(tween);
        return tween;
    }

    /// <summary>Advances every tween by dt seconds; one that ends calls its completion.</summary>
    internal static void Tick(float dt)
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (!tween.target)
            {
                tweens.Remove(tween);
                continue;
            }
            tween.passed += dt;
            float f = tween.time <= 0 ? 1 : Math.Min(1, tween.passed / tween.time);
            Transform t = tween.target.transform;
            Vector3 local = t.localPosition;
            switch (tween.axis)
            {
                case 'p': t.position = Vector3.Lerp(tween.from, tween.to, f); break;
                case 'x': local.x = tween.from.x + (tween.to.x - tween.from.x) * f; t.localPosition = local; break;
                case 'y': local.y = tween.from.y + (tween.to.y - tween.from.y) * f; t.localPosition = local; break;
                default: t.rotation = Quaternion.Lerp(tween.fromRotation, Quaternion.Euler(tween.to), f); break;
            }
            if (f < 1) continue;
            tweens.Remove(tween);
            if (tween.onComplete != null) Host.Call(tween.onComplete);
        }
    }

    internal static void Clear() { tweens.Clear(); }
}

public static class LeanAudio
{
    /// <summary>Every clip played, in order.</summary>
    public static readonly List<AudioClip> played = new List<AudioClip>();

    public static void play(AudioClip audio, Vector3 pos, float volume) { play(audio, pos, volume, 0); }

    /// <summary>
    /// Position, volume and spatial blend are ignored in this stub, whereas LeanAudio plays the
    /// clip from an audio source placed at pos with that volume and blend.
    /// </summary>
    public static void play(AudioClip audio, Vector3 pos, float volume, float spatialBlend)
    {
        played.Add(audio);
        AudioSource.Played(audio);
    }
}
