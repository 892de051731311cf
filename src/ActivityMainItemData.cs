/*
 * Holds one activity table row, filled field by field from a string dictionary, with getId
 * returning its id as the row key.
 */
using System;
using System.Collections.Generic;

public class ActivityMainItemData : BaseData
{
	public int id;
	public string name;
	public string image;
	public int order;
	public string datasource;
	public string[] items;
	
	public ActivityMainItemData ()
	{
		
	}
	
	public override void initData (Dictionary<string, string> item)
	{
		base.initData (item);
		this.id = ReadInt ("id");
		this.name = ReadString ("name");
		this.image = ReadString ("image");
		this.order = ReadInt ("order");
		this.datasource = ReadString ("datasource");
		// Splits on '_', so "a_b_c" yields three entries.
		this.items = ReadString ("items").Split ('_');
	}

    public override int getId()
    {
        return id;
    }
}
