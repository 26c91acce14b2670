/*
 * Detail popup for a device. It is hidden at start, opens when the home UI's device-detail
 * delegate fires, shows the device's info and production time, and closes from the cancel button
 * or a tap on the mask.
 */
using UnityEngine;

public class DeviceDetailView : MonoBehaviour
{
		public DevicePropertyInfo info;
		public TouchableObject cancelButton;
		public NativeTextSprite time;
		public Mask mask;
		private DevicesType _type;

		private void Awake ()
		{

				cancelButton.SetClickEvent (() => {
						Hide ();
				});
                
				mask.touchableObject.SetClickEvent (() => {
						Hide ();
				});

				// The delegate reaches Show even while the object is inactive; Show then activates
				// it.
				HomeUIController.delegateShowDeviceDetail += Show;

				gameObject.SetActive (false);

				Initial (DevicesType.Rampart);
		}

		private void Initial (DevicesType type)
		{
				info.Init (type);
		}

		private void Show (DevicesType type)
		{
				gameObject.SetActive (true);
                
				mask.FadeInAnimation (0.5f, 0f, 0.7f);
                
				_type = type;
                
				info.RefreshInfo (_type);
                
				time.text = string.Empty + TimeController.GetTimeTextBySeconds (DeviceDataSettings.GetDeviceData (type).produceTime, false);
		}

		private void Hide ()
		{
				gameObject.SetActive (false);
		}

		private void OnDestroy ()
		{
				HomeUIController.delegateShowDeviceDetail -= Show;
		}
}
