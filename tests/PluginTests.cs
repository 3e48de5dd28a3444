/*
 * These tests check the plug-in wrappers outside a full game scene. The cloud test reads back
 * values and bytes through iCloudGameData, which sits on the in-memory cloud store. iCloudData's
 * typed readers treat the stored text "null" as a missing value. The Arabic test puts a sample
 * string through three fixing components, each with its own flags, and compares their output.
 */
using UnityEngine;
using Xunit;

public class PluginTests : GameTest
{
	[Fact]
	public void J18_CloudDataIsStoredAndReadBack()
	{
		iCloudGameData cloud = new GameObject("iCloudGameData").AddComponent<iCloudGameData>();
		Engine.Run();
		cloud.Init();
		cloud.SetGameData("rider", "blue");
		// The store keeps bytes as a comma-separated list of decimal values, so 0 and 255 check
		// the range limits.
		cloud.SetGameDataByte("save", new byte[] { 72, 0, 255 });
		byte[] saved = null;
		cloud.GetGameDataByte("save", bytes => saved = bytes);
		byte[] absent = { 1 };
		// "none" was never set, so the store returns the text "null"; the callback then gets null,
		// which replaces the non-null starting value.
		cloud.GetGameDataByte("none", bytes => absent = bytes);

		Assert.Equal("blue", cloud.GetGameData("rider"));
		Assert.Equal(new byte[] { 72, 0, 255 }, saved);
		Assert.Null(absent);
		Assert.Equal("null", cloud.GetGameData("never"));
		Assert.Contains("iCloud============Initialization Success!", Log.ToString());
		Assert.Contains("riderblue", Log.ToString());
		Assert.Contains("never===data is empty", Log.ToString());
	}

	[Fact]
	public void CloudDataReadsTypedValuesAndNullAsAbsent()
	{
		Assert.Equal(2.5f, new iCloudData("speed", "2.5").floatValue);
		Assert.Equal(new byte[] { 1, 2, 255 }, new iCloudData("bytes", "1,2,255").bytesValue);
		var absent = new iCloudData("gone", "null");
		Assert.True(absent.IsEmpty);
		Assert.Null(absent.stringValue);
		Assert.Equal(0f, absent.floatValue);
		Assert.Null(absent.bytesValue);
		// 256 does not fit in a byte, so reading it as bytes throws instead of wrapping around.
		Assert.Throws<System.OverflowException>(() => new iCloudData("bytes", "1,256").bytesValue);
	}

	[Fact]
	public void J19_ArabicTextIsFixedWithTheComponentsFlags()
	{
		// "salam 12" with a fatha: reversed but for the number, the fatha kept or dropped, the digits
		// Hindu or not.
		const string text = "\u0633\u064E\u0644\u0627\u0645 12";
		GameObject mesh = new GameObject("3D text");
		mesh.AddComponent<TextMesh>();
		Fix3dTextCS fix3d = mesh.AddComponent<Fix3dTextCS>();
		fix3d.text = text;
		// With tashkeel off, the 3D text drops the fatha that the GUI text keeps; both show
		// Arabic-Indic digits, while the example shows "12" unchanged.
		fix3d.tashkeel = false;
		GameObject gui = new GameObject("GUI text");
		gui.AddComponent<GUIText>();
		gui.AddComponent<FixGUITextCS>().text = text;
		GameObject sample = new GameObject("Example");
		sample.AddComponent<GUIText>();
		sample.AddComponent<SetArabicTextExample>().text = text;
		Engine.Run();
		Engine.Step();

		Assert.Equal("\u0661\u0662 \u0645\u0627\u0644\u0633", mesh.GetComponent<TextMesh>().text);
		Assert.Equal("\u0661\u0662 \u0645\u0627\u0644\u064E\u0633", gui.GetComponent<GUIText>().text);
		Assert.EndsWith("Will appear correctly as:\n12 \u0645\u0627\u0644\u0633", sample.GetComponent<GUIText>().text);
	}
}
