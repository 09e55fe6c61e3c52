using UnityEngine;
using UnityEngine.UI;

public class materialemision : MonoBehaviour
{
    public Material mat;
    // Use this for initialization
    void Start()
    {
        mat = gameObject.GetComponent<MeshRenderer>().material;
    }

    // Update is called once per frame
    void Update()
    {
        float internalLerp = Mathf.PingPong(Time.time, 1.0f);
        Color baseColor = Color.yellow;

        Color finalColor = baseColor * Mathf.LinearToGammaSpace(internalLerp);
        mat.SetColor("_EmissionColor", finalColor);
    }
}
