/*
 * Common base for request payloads; it adds nothing to MyModel.
 */
using LitJson;

public class AppServiceRequest : MyModel{
	public AppServiceRequest()
	{
	}

}
