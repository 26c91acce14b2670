/*
 * Holds a static table of display text for device types, keyed by device name; Init must run
 * before deviceDescribe is read, which returns null until then.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeviceDescribe {
	private static Dictionary<string,string> _deviceDescribe;
	
	
	public static void Init(){	
		// The early return keeps repeat calls from rebuilding the table, where Add would throw on
		// the duplicate keys.
		if(_deviceDescribe!=null)
			return;
		_deviceDescribe=new Dictionary<string, string>();
		_deviceDescribe.Add("Rampart_I","Blocks the zombies' movement and protects your position.");
		_deviceDescribe.Add("Warhead I","Humanity's most destructive weapon. After it detonates, all zombies on the battlefield will be wiped out.");
		_deviceDescribe.Add("Decoy I","Attracts zombies from the surrounding area and protects other devices.");
		_deviceDescribe.Add("CommCentre I","Deploy it on the battlfield and you could get many surprises!");
		
	}
	
	
	public static Dictionary<string,string> deviceDescribe{
		
		get { return _deviceDescribe;}
	}
	
	

}
