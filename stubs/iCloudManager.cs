// Stand-in for the iOS cloud key-value store plug-in: a small working replacement that keeps the
// values in memory. See README.md.
using System;
using System.Collections.Generic;

public class ISN_Result
{
	public bool IsSucceeded;

	public ISN_Result(bool succeeded) { IsSucceeded = succeeded; }
}

public class iCloudManager
{
	public static iCloudManager instance = new iCloudManager();

	public event Action<ISN_Result> OnCloundInitAction;
	public event Action OnCloundDataChangedAction;
	public event Action<iCloudData> OnCloudDataReceivedAction;

	readonly Dictionary<string, string> values = new Dictionary<string, string>();

	public void init()
	{
		OnCloundInitAction?.Invoke(new ISN_Result(true));
	}

	// The text "null" stands for a key never set.
	public string requestDataForKey(string key)
	{
		string value = values.TryGetValue(key, out string v) ? v : "null";
		OnCloudDataReceivedAction?.Invoke(new iCloudData(key, value));
		return value;
	}

	public void setString(string key, string value)
	{
		values[key] = value;
		OnCloundDataChangedAction?.Invoke();
	}

	// The bytes are kept as the comma list of their decimal values that iCloudData reads.
	public void setData(string key, byte[] data)
	{
		setString(key, string.Join(",", data));
	}
}
