using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class Pays : MonoBehaviour
{
    public string[] city;
    public string country; 
    public Sprite flag;
    public List<Transform> obj_city;
    
    Lexic.NameGenerator namegen;
    // Start is called before the first frame update
    void Start()
    {
        foreach(Transform t in obj_city){}
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
