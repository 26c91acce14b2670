/*
 * Implements a pop-up account panel as a MonoBehaviour. Awake binds the two child buttons. Show
 * activates the object and moves it to the world origin at depth -150. Hide only deactivates it.
 * The scale and rotate helpers change the transform in small fixed steps.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Email binding panel; the close button hides it and submit only logs the entered account.
/// </summary>
public class EmailBind : MonoBehaviour {

    private BaseButton _close;
    private BaseButton _submit;
    public UITextInput accout;
    public UITextInput password;
    public UITextInput rePassword;

    public System.Action delegateEndOfBindEmail;

    void Awake()
    {
        // Awake needs direct children named Close and Submit, each carrying a BaseButton
        // component.
        _close = transform.Find("Close").GetComponent<BaseButton>();
        _close.touchableObject.SetClickEvent(() =>
            {
                Hide();
            });
        _submit = transform.Find("Submit").GetComponent<BaseButton>();
        _submit.touchableObject.SetClickEvent(() =>
            {
                BindEmail();
            });
    }

    private void BindEmail()
    {
        Debug.Log("account:  " + accout.text);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        transform.position = new Vector3(0, 0, -150);
    }

    void ScaleChange()
    {
        Debug.Log("scale change");
        // Each call grows x and y scale by 0.03, so a scale of 1 becomes 1.03, then 1.06.
        transform.localScale += new Vector3(0.03f, 0.03f, 0);
    }
    IEnumerator rotate()
    {
        int count = 0;
        // Rotates one degree per frame about the world -x axis, so 90 frames give a 90 degree
        // turn.
        while (count < 90)
        {
            transform.Rotate(new Vector3(-1, 0, 0), Space.World);
            count++;
            yield return true;
        }
        count = 0;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
