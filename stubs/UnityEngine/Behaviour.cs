// Stand-in for part of the Unity engine: MonoBehaviour, coroutines and what they can wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class YieldInstruction { }

public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

// A running routine: a stack of enumerators (a yielded IEnumerator runs nested) and what it waits on.
public sealed class Coroutine : YieldInstruction
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    internal readonly List<Coroutine> waiters = new List<Coroutine>();
    internal object wait;
    internal int readyFrame;
    internal double until;
    internal bool done;
    internal Coroutine() { }
}

public class MonoBehaviour : Behaviour
{
    [NonSerialized] internal bool awoken, started, startQueued;

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        if (routine == null) throw new NullReferenceException("routine is null");
        if (!gameObject.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
            return null;
        }
        Coroutine co = new Coroutine { owner = this, routine = routine };
        co.stack.Push(routine);
        Engine.coroutines.Add(co);
        Engine.Step(co);
        return co;
    }
    public void StopCoroutine(IEnumerator routine)
    {
        foreach (Coroutine co in Engine.coroutines.ToArray()) if (co.owner == this && co.routine == routine) Engine.Finish(co);
    }
    public void StopCoroutine(Coroutine routine)
    {
        if (routine != null && routine.owner == this) Engine.Finish(routine);
    }
    // Stops this behaviour's routines made by the iterator method of that name.
    public void StopCoroutine(string methodName)
    {
        foreach (Coroutine co in Engine.coroutines.ToArray())
            if (co.owner == this && co.routine.GetType().Name.StartsWith("<" + methodName + ">")) Engine.Finish(co);
    }
}
