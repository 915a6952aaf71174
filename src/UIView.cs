/*
 * Base view that passes Unity's Awake, Start and OnDestroy on to overridable OnCreate, OnStart and
 * OnReleaseResources. OnEnable, OnDisable and OnUpdateView are empty virtual hooks. Subclasses
 * override these hooks rather than the private Unity messages.
 */
using UnityEngine;

public abstract class UIView : MonoBehaviour
{
    private void Awake()
    {
        OnCreate();
    }

    private void Start()
    {
        OnStart();
    }

    protected virtual void OnCreate()
    {
    }

    protected virtual void OnStart()
    {
    }

    public virtual void OnUpdateView(object model)
    {
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    private void OnDestroy()
    {
        OnReleaseResources();
    }

    protected virtual void OnReleaseResources()
    {
    }
}
