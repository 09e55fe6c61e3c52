using UnityEngine;

public class fixrotation : MonoBehaviour
{
    public Transform Target;
    public bool bot;

    public float speed = 15;
    // Use this for initialization
    void Start()
    {
    }
    public void OnEnable()
    {
        transform.rotation = Random.rotation;
    }
    // Update is called once per frame
    void Update()
    {
    }
}
