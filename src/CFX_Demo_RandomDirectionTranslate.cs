/*
 * Moves the object every frame along a direction fixed at Start, scaled by speed, and can also
 * translate it by gravity.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
    public Vector3 baseDir = Vector3.zero;
    public Vector3 axis = Vector3.forward;
    public float speed = 30;
    public bool gravity = false;

    Vector3 dir;

	// Use this for initialization
    void Start()
    {
        // A random unit vector is masked per component by axis and then offset by baseDir; with
        // the defaults only z survives, so its length is at most 1.
        dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f)).normalized;
        dir.Scale(axis);
        dir += baseDir;
    }

    void Update()
    {
        transform.Translate(dir * speed * Time.deltaTime);
        if (gravity)
            transform.Translate(Physics.gravity * Time.deltaTime);
    }
}
