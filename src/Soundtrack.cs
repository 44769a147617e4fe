/*
 * Keeps the music playing across scenes: a newly loaded copy destroys the other one it finds, then
 * persists itself.
 */
using UnityEngine;

public class Soundtrack : MonoBehaviour
{
    void Awake()
    {
        Soundtrack st = FindObjectOfType<Soundtrack>();
        if (st != null && st != this)
        {
            Destroy(st.gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
}
