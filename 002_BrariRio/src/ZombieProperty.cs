/*
 * Holds a zombie's runtime stats as PropertyValue objects, plus a list of bonus gifts that each
 * pair a GiftType with a proportion. Reset and SetValueByMultiple forward to index, life, damage,
 * speed and fps together and leave armorType and gifts alone.
 */
using System.Collections.Generic;





public class BonusGift
{
    GiftType _type;

    public GiftType type
    {
        get
        {
            return _type;
        }
        set
        {
            _type = value;
        }
    }

    float _proportion;
    public float proportion
    {
        get
        {
            return _proportion;
        }
        set
        {
            _proportion = value;
        }
    }



}

public class ZombieProperty
{
    public List<BonusGift> gifts = new List<BonusGift>();
	
	public ZombieRegion region;

	public ZombieType type;
	
	public PropertyValue index;

	public PropertyValue life;
	
	public PropertyValue damage;
	
	public PropertyValue speed;
	
	public PropertyValue fps;

    public PropertyValue armorType;//护甲类型；

	public ZombieProperty()
	{ }


	/// <summary>
	/// Builds new PropertyValue objects from the source's five stat values and copies region and
	/// type. armorType stays unset, and gifts starts as a new empty list.
	/// </summary>
	public ZombieProperty(ZombieProperty property)
	{
        region = property.region;
        type = property.type;
		index = new PropertyValue(property.index.value);
		
		life = new PropertyValue(property.life.value);
		
		damage =  new PropertyValue(property.damage.value);
		
		speed = new PropertyValue(property.speed.value);

        fps = new PropertyValue(property.fps.value);
	}

	/// <summary>
	/// All five stats must be set first; after the parameterless constructor they are null and this
	/// throws.
	/// </summary>
	public void Reset()
	{
		index.Reset();
		
		life.Reset();
		
		damage.Reset();
		
		speed.Reset();

        fps.Reset();
	}

	public void SetValueByMultiple(float multiple)
	{
		index.SetValueByMultiple(multiple);

		life.SetValueByMultiple(multiple);

		damage.SetValueByMultiple(multiple);

		speed.SetValueByMultiple(multiple);
        fps.SetValueByMultiple(multiple);
	}


}
