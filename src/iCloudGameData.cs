/*
 * Wraps iCloud key-value storage. iCloudData holds one key and its raw string and treats the
 * literal text "null" as empty, giving null strings, 0 floats or null byte arrays. iCloudGameData
 * is a singleton that passes reads and writes through to iCloudManager. Init must be called to
 * subscribe its logging callbacks and start the manager, and OnDestroy unsubscribes them.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class iCloudData
{
    private string _key;
    private string _val;
    private bool _IsEmpty;
    
    public iCloudData(string k, string v)
    {
        _key = k; _val = v;
        
        // _IsEmpty defaults to false, so any value other than the exact text "null" counts as
        // present, empty strings included.
        if(_val.Equals("null"))
        {
            _IsEmpty = true;
        }
    }

    public string key
    {
        get { return _key; }
    }

    public string stringValue
    {
        get
        {
            if (_IsEmpty)
            {
                return null;
            }
            
            return _val;
        }
    }

    public float floatValue
    {
        get
        {
            if (_IsEmpty)
            {
                return 0f;
            }

            // Parsed with the invariant culture, the same on every device; non-numeric text
            // throws FormatException.
            return System.Convert.ToSingle(_val, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public byte[] bytesValue
    {
        get
        {
            if (_IsEmpty)
            {
                return null;
            }
            
            // Expects comma-separated decimal bytes: "10,20,255" gives {10, 20, 255}. A value
            // above 255 or non-numeric text makes Convert.ToByte throw.
            var strs = _val.Split(",".ToCharArray());
            List<byte> bytes = new List<byte>();
            foreach (var b in strs)
            {
                bytes.Add(System.Convert.ToByte(b));
            }

            return bytes.ToArray();
        }
    }

    public bool IsEmpty
    {
        get { return _IsEmpty; }
    }
}

public class iCloudGameData : MonoBehaviour {
    
    public static iCloudGameData Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Subscribes before calling init so that the result of initialization is caught by
    /// OnCloundInitAction.
    /// </summary>
    public void Init()
    {
        iCloudManager.instance.OnCloundInitAction += OnCloundInitAction;
        iCloudManager.instance.OnCloundDataChangedAction += OnCloundDataChangedAction;
        iCloudManager.instance.OnCloudDataReceivedAction += OnCloudDataReceivedAction;
        iCloudManager.instance.init();
    }
    
    #region data api

    /// <summary>
    /// Returns the raw stored text without the iCloudData empty check, so a missing value may come
    /// back as the text "null".
    /// </summary>
    public string GetGameData(string key)
    {
        string val = string.Empty;

        val = iCloudManager.instance.requestDataForKey(key);
        
        return val;
    }
    
    public void SetGameData(string key,string value)
    {
        iCloudManager.instance.setString(key, value); 
    }
    
    public void GetGameDataByte(string key, System.Action<byte[] > callback)
    {
        string val = string.Empty;
        val = iCloudManager.instance.requestDataForKey(key);
        // The callback runs before this method returns, with the bytes of the stored comma list,
        // or null for the empty marker.
        callback(new iCloudData(key, val).bytesValue);
    }
    
    /// <summary>
    /// The read side decodes comma-separated decimal text, so this pairing depends on how setData
    /// stores the array.
    /// </summary>
    public void SetGameDataByte(string key, byte[] value)
    {
        iCloudManager.instance.setData(key,value);
    }

	#endregion

    #region CallBackMethod

    private void OnCloundInitAction(ISN_Result result)
    {
        if (result.IsSucceeded)
        {
            Debug.Log("iCloud============Initialization Success!");
        }
        else
        {
            Debug.Log("iCloud============Initialization Failed!");
        }
    }
    private void OnCloudDataReceivedAction(iCloudData data)
    {
        if (data.IsEmpty)
        {
            Debug.Log(data.key + "===data is empty");
        }
        else
        {
            Debug.Log(data.key + data.stringValue);
        } 
    } 
    private void OnCloundDataChangedAction()
	{
         Debug.Log("iCloud === Cloud Data Was Changed On Other Device");  
	}
    
    #endregion

    private void OnDestroy()
    {
        // Guards against the manager being destroyed first during scene teardown.
        if (iCloudManager.instance != null)
        {
            iCloudManager.instance.OnCloundInitAction -= OnCloundInitAction;
            iCloudManager.instance.OnCloundDataChangedAction -= OnCloundDataChangedAction;
            iCloudManager.instance.OnCloudDataReceivedAction -= OnCloudDataReceivedAction;
        }
    }
}
