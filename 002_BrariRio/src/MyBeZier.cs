/*
 * Holds inspector references to a Bezier and a yellow line object.
 */
using UnityEngine;

public class MyBeZier : MonoBehaviour
{
    public Bezier myBezier;
    public GameObject yellowLine;
    private LineRenderer yellolineRenderer;
}
