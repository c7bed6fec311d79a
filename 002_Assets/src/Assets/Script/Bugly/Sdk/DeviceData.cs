/*
 * Holds device identification values as strings, each with a private field and a property. Every
 * field starts as an empty string, except the platform, which the constructor sets to "Android".
 * Each setter ignores null and empty input, so once a value is set it can be replaced with another
 * non-empty string but never cleared. The getters return the stored text unchanged, and the class
 * does no validation or formatting.
 */
using UnityEngine;

/// <summary>
/// 设备信息类
/// </summary>
public sealed class DeviceData
{
    /// <summary>
    /// 构造函数
    /// 默认定位到Android
    /// </summary>
    public DeviceData()
    {
        // Gives os a default, so a caller who never sets the platform still reads "Android" rather
        // than an empty string.
        this._os = "Android";
    }
	
	/// <summary>
	///	uid
	/// </summary>
	private string _uid = string.Empty;

    /// <summary>
    /// 设备平台
    /// </summary>
	private string _os = string.Empty;

    /// <summary>
    /// Unity提供的设备唯一
    /// </summary>
    private string _u3d_id = string.Empty;

    /// <summary>
    /// Mac地址
    /// </summary>
    private string _mac = string.Empty;

    /// <summary>
    /// 设备唯一标识符
    /// </summary>
    private string _device_id = string.Empty;

    /// <summary>
    /// 设备序列号
    /// </summary>
    private string _serial = string.Empty;

    /// <summary>
    /// ANDROID_ID
    /// </summary>
    private string _android_id = string.Empty;

    /// <summary>
    /// IMSI
    /// </summary>
    private string _imsi = string.Empty;

    /// <summary>
    /// AID
    /// </summary>
    private string _aid = string.Empty;

    /// <summary>
    /// 获取或设置uid
    /// </summary>
	public string uid
	{
		// An empty or null uid leaves the previous value in place.
		set
		{
			if(!string.IsNullOrEmpty(value))
			{
				_uid = value;
			}
		}
		
		get
		{
			return _uid;
		}
	}
	
	/// <summary>
    /// 获取或设置设备平台
    /// </summary>
	public string os
	{
		set
		{
			// Assigning null or "" cannot reset os; it stays "Android" until a non-empty value
			// arrives.
			if(!string.IsNullOrEmpty(value))
			{
				_os = value;
			}
		}

        get
        {
            return _os;
        }
	}

    /// <summary>
    /// 获取或设置Unity提供的设备唯一
    /// </summary>
    public string u3d_id
    {
        set
        {
            // The same empty-input guard applies here and to every setter below, so none of these
            // values can be blanked through its property.
            if (!string.IsNullOrEmpty(value))
            {
                _u3d_id = value;
            }
        }

        get
        {
            return _u3d_id;
        }
    }

    /// <summary>
    /// 获取或设置Mac地址
    /// </summary>
    public string mac
    {
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                _mac = value;
            }
        }

        get
        {
            return _mac;
        }
    }

    /// <summary>
    /// 获取或设置设备唯一标识符
    /// </summary>
    public string device_id
    {
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                _device_id = value;
            }
        }

        get
        {
            return _device_id;
        }
    }

    /// <summary>
    /// 获取或设置设备序列号
    /// </summary>
    public string serial
    {
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                _serial = value;
            }
        }

        get
        {
            return _serial;
        }
    }

    /// <summary>
    /// 获取或设置ANDROID_ID
    /// </summary>
    public string android_id
    {
        // An unavailable ANDROID_ID passed as an empty string keeps whatever was stored before.
        set
        {
            if(!string.IsNullOrEmpty(value))
            {
                _android_id = value;
            }
        }

        get
        {
            return _android_id;
        }
    }

    /// <summary>
    /// 获取或设置IMSI
    /// </summary>
    public string imsi
    {
        set
        {
            if(!string.IsNullOrEmpty(value))
            {
                _imsi = value;
            }
        }

        get
        {
            return _imsi;
        }
    }

    /// <summary>
    /// 获取或设置AID
    /// </summary>
    public string aid
    {
        set
        {
            if(!string.IsNullOrEmpty(value))
            {
                _aid = value;
            }
        }

        get
        {
            return _aid;
        }
    }
}
