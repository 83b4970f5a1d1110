/*
 * Bundles a task count, an untyped task list and an untyped MessageCenter reference.
 */
using UnityEngine;
using System.Collections;

public class CCTaskList
{
	public int			ListCount;
	public ArrayList	ListGetTaskListModel;
	public object		MessageCenter;
}
