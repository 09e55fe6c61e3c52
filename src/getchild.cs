using UnityEngine;

[ExecuteInEditMode]
public class getchild : MonoBehaviour
{
    public bool read;
    // Start is called before the first frame update
    void Start()
    {
         RaycastHit hit; Vector3 pos=transform.position; pos.y--;
         Vector3 up=new Vector3(0,1,0);
           if (Physics.Raycast(pos,up, out hit)) {transform.parent=hit.transform;}
           DestroyImmediate(this);
    }

    // Update is called once per frame
    void Update()
    {
    } 
}
