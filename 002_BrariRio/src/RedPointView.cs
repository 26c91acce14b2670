/*
 * Adds a badge marker to its GameObject: a red point child is created from a prefab on Awake or on
 * the first Show and starts hidden. Show then places it at a given local position and reveals it.
 */
using UnityEngine;

public class RedPointView : BaseMonoBehaviour {
	private GameObject _redPoint;
	public  bool       isUp = true;

	void Awake(){
		if(_redPoint == null){
			initial();
		}
	}
	private void initial(){
		_redPoint = (GameObject) GameObject.Instantiate(PrefabAssetManager.Load("Local/CommonUI/RedPoint",typeof(GameObject),false)) as GameObject;
		_redPoint.transform.parent = transform;
		_redPoint.SetActive(false);
	}
	public void Hide(){
		if(_redPoint != null){
			_redPoint.SetActive(false);
		}
	}
	/// <summary>
	/// Hide does nothing before the marker exists, while Show creates the marker on demand.
	/// </summary>
	public void Show(float posX , float posY){
		if(_redPoint == null){
			initial();
		}
		_redPoint.transform.localPosition = new Vector3(posX,posY,-10f);
		_redPoint.SetActive(true);
	}
}
