/*
 * Fills one gift row from a GiftItem and keeps the item for the window's claim handler. It shows
 * the amount as "x N", the sender and the description, and sets the claim button's label from the
 * text settings.
 */
using UnityEngine;
using com.lantevan.shop;

public class GiftItemView:MonoBehaviour
{
	private const float IMAGESIZE=45f;
	private const int MAX_LENGTH=38;
	public Sprite image;
	public NativeTextSprite sender;
	public NativeTextSprite giftName;
	public NativeTextSprite description;
	public TouchableObject claimBt;
	[HideInInspector]
	public GiftItem giftItem;

	public void Initial(GiftItem item)
	{
		giftItem=item;

		// The amount label comes from item.Amount.
		giftName.text="x "+item.Amount;
		sender.text=item.SenderName+"SENDER";

		description.text=item.Description;
	}

	private void Awake()
	{
		// claimBt needs a child named Text that holds a NativeTextSprite; otherwise Find returns
		// null and this line throws.
		claimBt.transform.Find("Text").GetComponent<NativeTextSprite>().text=StaticData.textSettings.TEXT_CLAIM;
	}
}
