/*
 * Plain holder of a prop pk and its count, both strings. It does not derive from MyModel.
 */
using LitJson;

internal class PlayRallyResultUsedPropListItem{
	public string pk;
	public string num;
	public PlayRallyResultUsedPropListItem()
	{
	}
}
