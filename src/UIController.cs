/*
 * Generic base that holds a view of type T and passes Unity's Awake and Start on to the
 * overridable OnCreate and OnStart, so subclasses do setup first and start-up work second.
 */
using UnityEngine;

public abstract class UIController<T> : MonoBehaviour
{
    public T View;
    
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

}
