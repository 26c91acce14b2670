/*
 * Shows the normal child and hides push at start, swaps the two while a touch is held, and
 * forwards down, up and click from the TouchableObject to three optional Action fields, each
 * checked for null before the call.
 */
using UnityEngine;
using System;

[RequireComponent(typeof( TouchableObject))]
public class BasebuttonGobject: MonoBehaviour
{

    TouchableObject _touchObject;
    public GameObject normal;
    public GameObject push;


    public Action delegateDownEvent;
    public Action delegateUpEvent;
    public Action delegateClickEvent;

    void Awake()
    {
        _touchObject = GetComponent<TouchableObject>();

        normal.SetActive(true);
        push.SetActive(false);

        _touchObject.SetDownEvent(
           () =>
           {
                normal.SetActive(false);
                push.SetActive(true);
                if(delegateDownEvent!=null)
                delegateDownEvent();
            }
           );
        _touchObject.SetUpEvent(
            () =>
            {
                normal.SetActive(true);
                push.SetActive(false);
                if (delegateUpEvent != null)
                    delegateUpEvent();
            }
            );
        _touchObject.SetClickEvent(
           () =>
           {
               if (delegateClickEvent != null)
                   delegateClickEvent();
           }
           );
    }
}
