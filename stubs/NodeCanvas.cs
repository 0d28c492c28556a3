// Stand-in for NodeCanvas (NodeCanvas.Framework, ParadoxNotion.Design, ParadoxNotion.Services): the task
// base classes, and the graph's part, GraphOwner, which runs one task on its agent each frame. Not
// NodeCanvas's code.
using UnityEngine;

namespace NodeCanvas.Framework
{
public abstract class ActionTask
{
    public Component agent;
    public bool isRunning, success;
    bool initialized;

    protected virtual string OnInit() => null;
    protected virtual void OnExecute() { }
    protected virtual void OnUpdate() { }
    protected virtual void OnStop() { }
    protected virtual void OnPause() { }

    protected void EndAction(bool success)
    {
        this.success = success;
        isRunning = false;
        OnStop();
    }

    // One call a frame: OnInit the first time, OnExecute when it starts, then OnUpdate while it runs.
    public void Execute(Component agent)
    {
        if (!isRunning)
        {
            this.agent = agent;
            if (!initialized) OnInit();
            initialized = isRunning = true;
            OnExecute();
        }
        if (isRunning) OnUpdate();
    }

    public void Stop()
    {
        if (isRunning) EndAction(false);
    }
}

public abstract class ActionTask<T> : ActionTask where T : Component
{
    public new T agent => base.agent.GetComponent<T>();
}

public class BBParameter<T>
{
    public T value;
    public static implicit operator BBParameter<T>(T value) => new BBParameter<T> { value = value };
}

// The graph's part: runs its task on this object each frame until the task ends or is stopped.
public class GraphOwner : MonoBehaviour
{
    public ActionTask task;

    void Update()
    {
        task.Execute(transform);
        if (!task.isRunning) Destroy(this);
    }

    public void StopBehaviour()
    {
        task.Stop();
        Destroy(this);
    }
}
}

namespace ParadoxNotion.Design
{
public class CategoryAttribute : System.Attribute { public CategoryAttribute(string category) { } }
}

namespace ParadoxNotion.Services
{
public class MonoManager : MonoBehaviour
{
    static MonoManager instance;
    public event System.Action onFixedUpdate;

    public static MonoManager current => instance != null ? instance : instance = new GameObject("MonoManager").AddComponent<MonoManager>();

    void FixedUpdate() => onFixedUpdate?.Invoke();
}
}
