/*
 * Destroys the attached game object three seconds after this component starts.
 */
using System;
using UnityEngine;

[Serializable]
public class Die : MonoBehaviour
{
    public void Start()
    {
        UnityEngine.Object.Destroy(this.gameObject, 3f);
    }

    public void Update()
    {
    }
}
