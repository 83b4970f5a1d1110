// The rules the server jobs rest on: MyModel's JSON filling and MyControllerAction's transport-failure path
// (its fail path with the server's message: LaunchTests.LoginRefusesAnEmptyFieldAndAWrongPassword).
using Xunit;

public class NetworkTests
{
	[Fact]
	public void ModelsFillNestedModelsAndArraysAndKeepFieldsWhoseKeyIsMissing()
	{
		var r = new AppServiceGetUserResListRespone();
		// level and maxSpeed are JSON numbers, id is a string, and propList is an empty array.
		r.fillWithJsonString("{\"stat\":\"1\",\"msg\":\"\",\"data\":{\"carList\":[{\"id\":\"5\",\"pk\":\"car_02\",\"level\":3,\"property\":{\"maxSpeed\":150}}],\"propList\":[]}}");
		Assert.True(r.isSuccess());
		CarModel car = (CarModel)r.carList[0];
		Assert.Equal("car_02", car.pk);
		Assert.Equal(3, car.level);
		Assert.Equal(150, car.property.maxSpeed);
		Assert.Empty(r.propList);
		// The JSON has no copilotList key, so the field keeps its null.
		Assert.Null(r.copilotList);

		CarModel back = MyModel.modelWithJsonString<CarModel>(car.toJsonString());
		Assert.Equal(150, back.property.maxSpeed);
		// An empty string gives null, not an empty model.
		Assert.Null(MyModel.modelWithJsonString<CarModel>(""));
	}

	[Fact]
	public void AnUnreachableServerShowsTheErrorAndRetryGoesOn()
	{
		Device.Install();
		// The wait runs inside ServerDown, so the error shows while the server is unreachable. The
		// server is back before Retry.
		Device.ServerDown(() => Device.Until(() => Device.Shown("LaunchUI/UICheckingGrid/mAlert/mContent"), "the error alert"));
		Assert.NotEmpty(Device.Text("LaunchUI/UICheckingGrid/mAlert/mContent"));
		Assert.False(Device.Shown("LaunchUI/LoginPanel"));
		Touch.Click("LaunchUI/UICheckingGrid/mAlert", "leftBtnOnClick");
		Device.Until(() => Device.Shown("LaunchUI/LoginPanel"), "the login panel after Retry");
	}
}
