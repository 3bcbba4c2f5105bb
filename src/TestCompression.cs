/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class TestCompression: MonoBehaviour
{
    
    void Start()
    {
    }

    
    void Update()
    {
    }
}
