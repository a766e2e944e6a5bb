using UnityEngine;

public class Destroyer : MonoBehaviour
{
    public float life;

    // Update is called once per frame
    void Update()
    {
        // Counts down every frame; life at zero or below on the first frame destroys it at once.
        life -= Time.deltaTime;
        if(life <= 0)
        {
            Destroy(gameObject);
        }
    }
}
