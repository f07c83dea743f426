/*
 * Runs per-frame and physics-step callbacks and coroutines from one persistent hidden GameObject,
 * created on first use. Callers register handlers through static methods, and Update and
 * FixedUpdate invoke the combined delegates. Outside play mode Instance is null, so every helper
 * does nothing and StartOneCoroutine returns null.
 */
using System;
using System.Collections;
using UnityEngine;

public class EgoFrameManager: MonoBehaviour
{
    private event Action updateHandle;
    private event Action fixedUpdateHandle;

    private static EgoFrameManager m_instance;

    public static EgoFrameManager Instance
    {
        get
        {
            if (!Application.isPlaying)
            {
                return null;
            }

            if(m_instance == null)
            {
                // Lazily created on first access. Awake then stores the new component and marks it
                // to survive scene loads.
                m_instance = new GameObject("_EgoFrameManager_").AddComponent<EgoFrameManager>();
            }
            return m_instance;
        }
    }

    private void Awake()
    {
        // Any later instance's Awake overwrites the stored reference.
        m_instance = this;
        GameObject.DontDestroyOnLoad(gameObject);
    }

    private void Update()
    {
        // Handlers run in the order they were added. Adding the same handler twice makes it run
        // twice per frame.
        if (updateHandle != null)
        {
            updateHandle();
        }
    }

    private void FixedUpdate()
    {
        if(fixedUpdateHandle != null)
        {
            fixedUpdateHandle();
        }
    }

    public static void AddFrameUpdate(Action handle)
    {
        if(Instance == null)
        {
            return;
        }
        Instance.updateHandle += handle;
    }

    public static void RemoveFrameUpdate(Action handle)
    {
        if (Instance == null)
        {
            return;
        }
        Instance.updateHandle -= handle;
    }

    public static void AddFixedUpdate(Action handle)
    {
        if (Instance == null)
        {
            return;
        }
        Instance.fixedUpdateHandle += handle;
    }
    public static void RemoveFixedUpdate(Action handle)
    {
        // Checks the field rather than Instance, so unsubscribing never creates the manager.
        if (m_instance == null)
        {
            return;
        }
        Instance.fixedUpdateHandle -= handle;
    }

    public static Coroutine StartOneCoroutine(IEnumerator routine)
    {
        if (Instance == null)
        {
            return null;
        }
        // The coroutine runs on this persistent object, so a scene load does not stop it.
        return Instance.StartCoroutine(routine);
    }

    public static void StopOneCoroutine(IEnumerator routine)
    {
        if (Instance == null)
        {
            return;
        }
        // Only stops the routine if this is the same enumerator object that was started.
        Instance.StopCoroutine(routine);
    }

    public static void StopOneCoroutine(Coroutine routine)
    {
        if (Instance == null)
        {
            return;
        }
        Instance.StopCoroutine(routine);
    }
}
