/*
 * Holds facebook and email buttons; HadBindFacebook hides this object and LogoutFacebook shows it
 * again.
 */
using UnityEngine;

public class Warning : MonoBehaviour
{
    public BaseButton facebook;
    public BaseButton email;

    void Awake()
	{
	}
	
	void OnDestroy()
	{
	}

    void HadBindFacebook()
    {
        gameObject.SetActive(false);
    }

    void LogoutFacebook()
    {
        gameObject.SetActive(true);
    }

    public void ShowRegister()
    {

    }
}
