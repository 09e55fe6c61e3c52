/*
 * Defines a public Save method and the Start and Update hooks, none of which contain statements.
 */
using UnityEngine;


public class AutoSavePrefab : MonoBehaviour
{
   
    public void Save()
    {
        

    }
 
    void Start()
    {

    }

    void Update()
    {
     
    }
}
