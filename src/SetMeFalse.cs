/*
 * Switches its GameObject off timer seconds after every enable.
 */
using UnityEngine;

public class SetMeFalse : MonoBehaviour {

    public float timer;

    void OnEnable()
    {
        Invoke("SetFalse", timer);
    }
    void Update() { }

    void SetFalse()
    {
        gameObject.SetActive(false);
    }
}
