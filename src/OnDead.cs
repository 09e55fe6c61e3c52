using UnityEngine;



public class OnDead : MonoBehaviour
{
    public void Set_dead()
    {
        Rigidbody rr = gameObject.AddComponent<Rigidbody>();
        BoxCollider bc = gameObject.AddComponent<BoxCollider>();
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
