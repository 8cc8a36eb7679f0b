/*
 * Slides the object between its starting position and an end point. Trigger contacts tagged end
 * and start flip the direction.
 */
using UnityEngine;
public class Tongue : MonoBehaviour
{
    private bool Dir=true;
    public Vector3 start;
    public Vector3 end;
    public float speed;
    void Start()
    {
        start=this.transform.position;
    }
    void FixedUpdate()
    {
        if (Dir)
        {
            // Each step covers a fraction of the remaining distance, so movement slows near the
            // target.
            this.transform.position=Vector2.Lerp(this.transform.position, end, speed*Time.deltaTime);
        }
        if (!Dir)
        {
            this.transform.position=Vector2.Lerp(this.transform.position, start, speed*Time.deltaTime);
        }
        
    }

    private void OnTriggerEnter2D(Collider2D collider) 
    {
        if(collider.gameObject.CompareTag("end")) 
        {
            Dir = false;
        }
        if(collider.gameObject.CompareTag("start")) 
        {
            Dir = true;
        }
    }


}
