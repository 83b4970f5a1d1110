/*
 * Two plain containers: a titled, untyped list of goods, and one goods entry whose fields are all
 * strings.
 */
using UnityEngine;
using System.Collections;

public class CCGoodList
{
	public string			title;
	public ArrayList		goodList;
}

public class CCGoodListItem
{
	public string			title;
	public string			pk;
	public string			name;
	public string			type;
	public string			num;
}
