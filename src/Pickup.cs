using UnityEngine;

public class Pickup : MonoBehaviour
{
    [HideInInspector]
    protected PlayerInfo pi;

    // Start is called before the first frame update
    public virtual void Start()
    {
        // Finds the first PlayerInfo in the scene once, at Start.
        pi = FindObjectOfType<PlayerInfo>();
    }

    // Update is called once per frame
    public virtual void Update()
    {
    }
}
