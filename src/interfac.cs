/*
 * Keeps the option buttons in step with the currently controlled object. Update watches
 * easy.me.iam and, when it changes, Change_target rebinds each button to the matching entry of
 * that object's work component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class interfac : MonoBehaviour
{
    [Serializable]
    public class Option
    {
        public Button bb;
        public Image img;
        public Text txt_money;
    }
    [SerializeField]
    public List<Option> op;
    public work wow;
    public GameObject old_target;
    void Start()
    {
    }

    public void Change_target()
    {
        Debug.Log("change_interface");

        for (int x = 0; x < op.Count; x++)
        {
            wow = old_target.GetComponentInChildren<work>();
            // Clearing first stops listeners from earlier targets from stacking up; buttons past
            // wow.op.Count are left with no listener and their old sprite.
            op[x].bb.onClick.RemoveAllListeners();
            if (wow.op.Count > x)
            {
                // A per-iteration copy, so each delegate captures its own index instead of the
                // shared loop variable.
                int a = x;
                Debug.Log(a + " do " + wow.op[a].invo);
                op[a].img.sprite = wow.op[a].img;
                op[a].bb.onClick.AddListener(delegate { Debug.Log(a); });
                op[a].bb.onClick.AddListener(delegate { wow.setdo(a); });
                op[a].bb.onClick.AddListener(delegate { wow.Invoke(wow.op[a].invo, 0f); });
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (easy.me.iam != null)
        {
            if (easy.me.iam != old_target)
            {
                old_target = easy.me.iam;
                Change_target();
            }
        }
        else
        {
            // Reset so that the same object becoming iam again still triggers a rebind.
            old_target = null;
        }
    }
}
