// Tool, QA and diagnostic jobs, run in the QA scene as the Player opens it.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ToolTests
{
	/// <summary>
	/// Builds a fresh QA scene in a fixed order: the engine is reset first, the scenes are
	/// registered next, and only then is "QA" loaded by name.
	/// </summary>
	static void OpenQA()
	{
		Engine.Reset();
		Scenes.Register();
		Engine.LoadScene("QA");
	}

	// What the tools write to the console (Debug.Log) while `run` runs.
	static string Log(Action run)
	{
		// Console.Out is swapped for a StringWriter and put back in finally, so a throwing run
		// still leaves later tests writing to the real console.
		TextWriter was = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { run(); }
		finally { Console.SetOut(was); }
		return log.ToString();
	}

	[Fact]
	public void ItemBlockLayoutIsPrintedAsTheJsonTheLevelReaderTakes()
	{
		string log = Log(() => { OpenQA(); Engine.Frame(); });
		// SkipWhile drops every line before the first "===== buildFile" header, and ElementAt(1)
		// takes the line just after it as the JSON; if the header is missing or is the last line,
		// ElementAt throws.
		string json = log.Split('\n').SkipWhile(l => !l.StartsWith("===== buildFile")).ElementAt(1);
		LevelItemBlockModel block = MyModel.modelWithJsonString<LevelItemBlockGroupModel>(json).itemBlockModelByGroupAndBpk("group_1", "block_1");
		Assert.Equal(2, block.sizeOfItems());
		// Item 0 is read as the coin and item 1 as the car, so the test depends on the order of
		// the block's items.
		LevelItemModel coin = block.itemModelOfIndex(0), car = block.itemModelOfIndex(1);
		Assert.Equal(new[] { "coin", "2,2,7", "5", "1" }, new[] { coin.ipk, coin.pos, coin.len, coin.type });   // x/0.8, y/0.5, z/0.4
		Assert.Equal(new[] { "aicar_01", "-1,0,4", "1", "2" }, new[] { car.ipk, car.pos, car.len, car.type });  // cars: z/2
	}

	[Fact]
	public void EditorFieldsParseTheirTextBackAndKeepTheLimits()
	{
		// Every value goes in by ref, so each Draw call can write back what it parses; values
		// inside their limits must come back unchanged.
		int i = 7, big = 50; float f = 2.5f, slid = 3f; byte b = 9; bool on = true; string name = "kart", v = "1,2.5,-3";
		EditorGUIUse.DrawText("int", 50, ref i);
		EditorGUIUse.DrawText("float", 50, ref f, false);
		EditorGUIUse.DrawText("byte", 50, ref b);
		EditorGUIUse.DrawText("bool", 50, ref on);
		EditorGUIUse.DrawText("name", 50, ref name);
		// 50 is outside the limits 0 to 10 and is clamped to 10; the slider's 3 is likewise
		// clamped to the top of its range, 1.
		EditorGUIUse.DrawTextLimitValue("limit", 50, ref big, 0, 10);
		EditorGUIUse.DrawHorizontalSlider("slider", 50, ref slid, 0f, 1f);
		// The vector text comes back reformatted with two decimals per component, so "1,2.5,-3"
		// becomes "1.00,2.50,-3.00".
		EditorGUIUse.DrawVectorStringText("pos", 50, ref v);
		Assert.Equal((7, 2.5f, (byte)9, true, "kart"), (i, f, b, on, name));
		Assert.Equal((10, 1f), (big, slid));
		Assert.Equal("1.00,2.50,-3.00", v);
	}

	[Fact]
	public void ShotTestButtonLogsTheMissCountsOfTenThousandShots()
	{
		OpenQA();
		string log = Log(() => Touch.Click("ShotQATest", "OnGUI"));
		Match m = Regex.Match(log, @"\[Warning\] xiao li servise: (\d+) xiao huang servise: (\d+) xiao lin servise: (\d+)");
		// The whole log is passed as the failure message, so a missing Warning line shows what was
		// printed instead.
		Assert.True(m.Success, log);
		// Enumerable.Range(1, 3) yields the capture group numbers 1, 2 and 3; each group's digits
		// are parsed and the three counts summed.
		Assert.Equal(10000, Enumerable.Range(1, 3).Sum(k => int.Parse(m.Groups[k].Value)));   // each shot installs 2 of the 3
	}

	[Fact]
	public void CopilotTestHarnessLoadsMyCopilotsIntoItsPanel()
	{
		// Unlike the other tests, this one does not call OpenQA: it starts a guest session on
		// Device and then loads "QA" itself.
		Device.StartAsNamedGuest();
		Engine.LoadScene("QA");
		Touch.Click("TestManagement/TestButton");
		Device.Until(() => Device.Shown("CopilotPanel/MyCopilotItemListController/MainGrid/spwanItem_0"), "the copilot list");
		Assert.Equal("Lily", Device.Text("MainGrid/spwanItem_0/CopilotName"));
		// No second row is shown, so the panel lists exactly one copilot.
		Assert.False(Device.Shown("MainGrid/spwanItem_1"));
		Touch.Click("TestManagement/BackButton");
		Assert.False(Device.Shown("CopilotPanel"));
	}

	[Fact]
	public void FpsLabelShowsTheFrameRate()
	{
		OpenQA();
		MyFPS fps = Touch.Find("Fps").GetComponent<MyFPS>();
		float rate = 0;
		// getFps is read after each of the 40 frames, but only the reading after the last frame is
		// asserted.
		for (int k = 0; k < 40; k++) { Engine.Frame(); rate = fps.getFps(); }
		// "FPS\n" is stripped from the label before parsing, and the number must fall within one
		// frame of 30.
		Assert.InRange(float.Parse(Device.Text("Fps").Replace("FPS\n", "")), 29f, 31f);   // 30 frames a second
		Assert.InRange(rate, 29f, 31f);
	}
}
