/*
 * Pairs a count with an untyped ArrayList of announcement entries.
 */
using System.Collections;

public class CCAnnouncementItem
{
	public int		ListCount;
	public ArrayList		ListGetAnnouncementListModel;
}
