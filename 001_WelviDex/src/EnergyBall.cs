/*
 * Flies along its forward axis each frame. Touching a collider tagged ballDestroyer stops it, and
 * it destroys itself once more than 3 seconds of global delta time have built up.
 */
using UnityEngine;

public class EnergyBall : MonoBehaviour
{
    public float speed = 1f;

    private float timer;
    private bool destruct;

    private void Update()
    {
        this.transform.position += this.transform.forward * this.speed * TimeManager.GlobalDeltaTime;

        if (this.destruct)
        {
            this.timer += TimeManager.GlobalDeltaTime;
            if (this.timer > 3f)
            {
                Destroy(this.gameObject);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "ballDestroyer")
        {
            this.speed = 0f;
            this.destruct = true;
        }
    }
}
