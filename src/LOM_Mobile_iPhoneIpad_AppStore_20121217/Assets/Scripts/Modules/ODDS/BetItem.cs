/*
 * Unity component with no logic that attaches an integer BetId and a CompititionGroupModel to a
 * GameObject.
 */
using UnityEngine;
public class BetItem:MonoBehaviour
{
	public int BetId;

	public CompititionGroupModel Model;
}
