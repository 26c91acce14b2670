/*
 * Wires the OK and cancel buttons so each runs its callback when one is set and otherwise just
 * deactivates the dialog. Callbacks are read at click time, so they can be assigned after Start.
 */
using UnityEngine;

public class CommonDialog : MonoBehaviour 
{
	public TouchableObject okButton;
	
	public TouchableObject cancelButton;
	
	private Mask mask;
	
	public System.Action eventOnOk = null;
	
	public System.Action eventOnCancel = null;
	
	private void Start()
	{
		okButton.SetClickEvent(()=>{
			if(eventOnOk != null)
			{
				eventOnOk();
			}
			else
			{
				gameObject.SetActive(false);
			}
		});
		
		cancelButton.SetClickEvent(()=>{
			if(eventOnCancel != null)
			{
				eventOnCancel();
			}
			else
			{
				gameObject.SetActive(false);
			}
		});
	}
}
