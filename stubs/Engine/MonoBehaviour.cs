// Stand-in for UnityEngine.MonoBehaviour, YieldInstruction, WaitForSeconds and Coroutine:
// coroutines (resumed after Update; WaitForSeconds on scaled time, `yield return null` = next frame,
// a yielded Coroutine or IEnumerator is waited for) and InvokeRepeating/CancelInvoke by method name.
// Both stop when the object is deactivated or the behaviour destroyed (not when merely disabled).
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class MonoBehaviour : Behaviour
{
    internal int epoch;   // bumped on deactivation/destruction: stale coroutines and invokes stop

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        Coroutine co = new Coroutine { owner = this, routine = routine, epoch = epoch };
        if (routine == null || destroyed) { co.done = true; return co; }
        if (!Engine.Building && !m_GO.asset && !m_GO.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
            co.done = true;
            return co;
        }
        Scheduler.coroutines.Add(co);
        Scheduler.Step(co);
        return co;
    }

    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
        if (destroyed) return;
        Scheduler.invokes.Add(new Scheduler.Invoke
        {
            owner = this, name = methodName, epoch = epoch, next = Time.s_Time + time, rate = repeatRate
        });
    }

    public void CancelInvoke(string methodName)
    {
        foreach (Scheduler.Invoke i in Scheduler.invokes)
            if (ReferenceEquals(i.owner, this) && i.name == methodName) i.cancelled = true;
    }
}

public class YieldInstruction { }

public sealed class WaitForSeconds : YieldInstruction
{
    internal float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public sealed class Coroutine : YieldInstruction
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal int epoch;
    internal bool done;
    internal int yieldFrame;      // frame of the last step: resumes on a later frame
    internal double resumeAt;     // scaled time for WaitForSeconds
    internal Coroutine waitFor;   // nested coroutine being waited for

    internal Coroutine() { }
}

// Runs the coroutines and invokes once per frame (Engine.Frame, after Update).
internal static class Scheduler
{
    internal sealed class Invoke
    {
        public MonoBehaviour owner;
        public string name;
        public int epoch;
        public double next;
        public float rate;
        public bool cancelled;
    }

    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    internal static readonly List<Invoke> invokes = new List<Invoke>();

    static bool Alive(MonoBehaviour m, int epoch) { return !m.destroyed && m.epoch == epoch; }

    internal static void Step(Coroutine co)
    {
        object current;
        try
        {
            if (!co.routine.MoveNext()) { co.done = true; return; }
            current = co.routine.Current;
        }
        catch (System.Exception e)
        {
            co.done = true;
            Engine.Report(e);
            return;
        }
        co.yieldFrame = Time.s_FrameCount;
        co.resumeAt = double.MinValue;
        co.waitFor = null;
        if (current is WaitForSeconds w) co.resumeAt = Time.s_Time + w.seconds;
        else if (current is Coroutine c) co.waitFor = c;
        else if (current is IEnumerator nested) co.waitFor = co.owner.StartCoroutine(nested);
    }

    internal static void RunInvokes()
    {
        int n = invokes.Count;
        for (int i = 0; i < n; i++)
        {
            Invoke inv = invokes[i];
            if (inv.cancelled) continue;
            if (!Alive(inv.owner, inv.epoch)) { inv.cancelled = true; continue; }
            if (Time.s_Time < inv.next) continue;
            if (inv.rate > 0f) inv.next += inv.rate; else inv.cancelled = true;
            MethodInfo m = Engine.FindMethod(inv.owner.GetType(), inv.name, false);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.name + " couldn't be called.");
                inv.cancelled = true;
                continue;
            }
            Engine.Call(inv.owner, m, null);
        }
        invokes.RemoveAll(x => x.cancelled);
    }

    internal static void RunCoroutines()
    {
        int n = coroutines.Count;
        for (int i = 0; i < n; i++)
        {
            Coroutine co = coroutines[i];
            if (co.done) continue;
            if (!Alive(co.owner, co.epoch)) { co.done = true; continue; }
            if (co.waitFor != null) { if (!co.waitFor.done && Alive(co.waitFor.owner, co.waitFor.epoch)) continue; }
            else if (Time.s_FrameCount <= co.yieldFrame || Time.s_Time < co.resumeAt) continue;
            Step(co);
        }
        coroutines.RemoveAll(x => x.done);
    }

    internal static void Clear() { coroutines.Clear(); invokes.Clear(); }
}
