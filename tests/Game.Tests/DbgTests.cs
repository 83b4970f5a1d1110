using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class DbgTests
{
	readonly ITestOutputHelper output;
	public DbgTests(ITestOutputHelper o) { output = o; }
	[Fact]
	public void Dbg()
	{
		Device.StartAsNamedGuest();
		MonoBehaviour menu = (MyLaunch)Object.FindObjectOfType(typeof(MyLaunch));
		object reply = null;
		new AppActions.GetRallyFillOillByGem(menu) { request = new AppServiceGetRallyFillOillByGemRequest { groupId = "1", buyNum = "1", gem = "2" }, successCallBackFunc = a => reply = a.resultObj, failCallBackFunc = a => reply = a.resultObj }.run();
		Device.Until(() => reply != null, "x");
		var r = (AppServiceGetGameFillEnergyByGemRespone)reply;
		output.WriteLine(r.mcode + " " + AppService.md5("rally_oill_1001112") + " " + r.buyNum + " " + r.gem + " " + r._msg);
	}
}
