/*
 * Fits a NativeTextSprite into the width of this object's Rectangle, shrinking the text when it
 * would overflow and placing it according to its alignment. Layout runs again each time the text's
 * change delegate fires; the handler is subscribed in Awake and removed in OnDestroy.
 */
using UnityEngine;
[RequireComponent(typeof(Rectangle))]
public class TextContainer : MonoBehaviour {

	public TextMeshWrapper.HorizontalAlign align = TextMeshWrapper.HorizontalAlign.center;
	public NativeTextSprite text;
	public float           offset;
	public string          textString;
	private float		   _scale;

	private Rectangle _rect;
	public Rectangle  rectangle{
		get{
			if(_rect == null){
				_rect = GetComponent<Rectangle>();
			}
			return _rect;
		}
	}
	void Awake(){
		text.delegateOnChangeText += RefreshTextTransform;

	}
	void Start(){
		text.text = textString;
	}
	public void RefreshTextTransform(){
		text.textMesh.horizontalAlign = align;
		InitialTextScale();
		if(text.textMesh.horizontalAlign == TextMeshWrapper.HorizontalAlign.left){
			// Left and right alignment keep the text offset units from the rectangle's edge; y is
			// half the scaled line height.
			text.transform.localPosition = new Vector3(-rectangle.Size.x/2f + offset , (text.textMesh.lineHeight*_scale)/2f , -1f);
		}
		else if(text.textMesh.horizontalAlign == TextMeshWrapper.HorizontalAlign.center){
			text.transform.localPosition = new Vector3(0 , (text.textMesh.lineHeight*_scale)/2f , -1f);
		}
		else if(text.textMesh.horizontalAlign == TextMeshWrapper.HorizontalAlign.right){
			text.transform.localPosition = new Vector3( rectangle.Size.x/2f - offset, (text.textMesh.lineHeight*_scale)/2f , -1f);
		}
	}
	private void InitialTextScale(){
		float realWidth = text.CalculateWidth(0,100,0);
		float expectWidth = rectangle.Size.x - offset *2f;
		// For example, a width of 300 with offset 10 leaves 280. Text measuring 350 gets a scale
		// of 0.8, while text measuring 200 would get 1.4 and is held at 1, so text is never
		// enlarged.
		_scale = expectWidth/realWidth;
		if(_scale>1f){
			_scale = 1f;
		}
		text.transform.localScale = new Vector3(_scale,_scale,1f);
	}
	void OnDestroy(){
		text.delegateOnChangeText -= RefreshTextTransform;
	}
}
