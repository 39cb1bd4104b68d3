/*
 * On enable, turns off emission for every child particle system, then one frame later turns it
 * back on and restarts each system.
 */
using System.Collections;
using UnityEngine;

public class CFX_ShurikenThreadFix : MonoBehaviour {

    private ParticleSystem[] systems;

    void OnEnable()
    {
        systems = GetComponentsInChildren<ParticleSystem>();
        foreach (var s in systems) {
            s.enableEmission = false;
        }

        StartCoroutine("WaitFrame");
    }

    IEnumerator WaitFrame()
    {
        yield return null;
        foreach (var s in systems) {
            s.enableEmission = true;
            s.Play();
        }
    }
}
