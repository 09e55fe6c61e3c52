/*
 * Each frame, writes one of two messages to the assigned UI Text, depending on whether the device
 * reports a graphics shader level of at least 30.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckShader : MonoBehaviour
{
    public Text txt;
    void Start()
    {

    }

    void Update()
    {
        // graphicsShaderLevel uses Unity's scale, where 30 means Shader Model 3.0.
        if (SystemInfo.graphicsShaderLevel >= 30)
        {
            txt.text= "Woohoo, decent shaders supported!";
        }
        else
        {
            txt.text ="!!! no shader!";
        }
    }
}
