/*
 * Each frame, sums the accelerometer samples reported since the last frame, each weighted by its
 * deltaTime, in two ways: by iterating Input.accelerationEvents and by indexing
 * GetAccelerationEvent. Both totals are shown in t1 and t2.
 */
using UnityEngine;
using UnityEngine.UI;
public class Special_Input : MonoBehaviour
{
    public Text t1;
    public Text t2;
    public float action;
    public bool ready;
    public Vector3 V1;
    public Vector3 V2;
    void Start()
    {

    }

    void Update()
    {
       
        V1 = Vector3.zero;
        foreach (AccelerationEvent item in Input.accelerationEvents)
        {
            // Acceleration times sample duration gives that sample's velocity change.
            V1 = V1 + item.acceleration * item.deltaTime;
        }


        V2 = Vector3.zero;
        for (int i = 0; i < Input.accelerationEventCount; i++)
        {
            AccelerationEvent evt = Input.GetAccelerationEvent(i);
            V2 = V2 + evt.acceleration * evt.deltaTime;
        }



        t1.text = V1.ToString();
        t2.text = V2.ToString();
  

    }
}
