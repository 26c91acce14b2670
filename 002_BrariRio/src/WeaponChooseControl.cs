/*
 * Switches between a main and a sub weapon button found by child name. It keeps exactly one of
 * them selected and reports each choice through delegateWeaponChoose, passing true for main.
 */
using UnityEngine;
using System;

public class WeaponChooseControl : MonoBehaviour 
{

	#region Public Properties

	public Action<bool> delegateWeaponChoose;

	#endregion  //Public Properties

	#region Private Properties

	private WeaponChooseButton _mainWeaponButton;

	private WeaponChooseButton _subWeaponButton;

	#endregion  //Private Properties
	
	#region Private Properties
	
	private WeaponChooseButton mainWeaponButton
	{
		get
		{
			if ( _mainWeaponButton == null )
			{
				_mainWeaponButton = transform.Find("MainWeaponButton").GetComponent<WeaponChooseButton>();
			}
			return _mainWeaponButton;
		}
	}
	
	public WeaponChooseButton subWeaponButton
	{
		get
		{
			if ( _subWeaponButton == null )
			{
				_subWeaponButton = transform.Find("SubWeaponButton").GetComponent<WeaponChooseButton>();
			}
			return _subWeaponButton;
		}
	}
	
	#endregion  //Private Properties


	#region Unity Lifecycle

	void Awake()
	{
		// The main button is initialised with both flags true and the sub button with both false.
		mainWeaponButton.Init(true, true);
		subWeaponButton.Init(false, false);
		mainWeaponButton.delegateClick = () =>
		{
			SetShowState(true);
		};
		subWeaponButton.delegateClick = () =>
		{
			SetShowState(false);
		};
	}

	#endregion  //Unity Lifecycle
	#region Public Methods

	public void SetShowState(bool isMain)
	{
		// Clicking the already selected side still re-selects it and notifies listeners again.
		mainWeaponButton.SetSelect(isMain);
		subWeaponButton.SetSelect(!isMain);
		if (delegateWeaponChoose != null)
		{
			delegateWeaponChoose(isMain);
		}
	}

	#endregion  //Public Methods
}
