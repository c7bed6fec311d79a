/*
 * Chooses a texture compression format from the GPU's extension string. The string comes from one
 * native library call and is cached in PlayerPrefs. It is then matched against keyword lists in a
 * fixed priority order: PVRTC, ATC, DXT, ASTC, ETC2. RGB16 is the fallback when nothing matches or
 * the string is empty.
 */
using System;
using UnityEngine;

public class GUIInfo
{
	public enum Support
	{
		RGB16 =0,
		ETC2 =1,
		DXT =2,
		ASTC =3,
		ATC =4,
		PVRTC =5,

	}

	private string[] DXT5_STRING = new string[]{
		"s3tc",
	};

	private string[] PVRTC4_STRING = new string []{
		"pvrtc",
	};

	private string[] ATC8_STRING = new string[]{
		"ATC",
		"atitc",
	};

	private string[] ETC28_string = new string[]{
		"ETC2",
	};
	
	private string[] ASTC8X8_STRING = new string[]{
		"astc",
	};

    public string GetGPUInfo(){
        string gpuinfo;

        // Only the first call on a device queries the library; every later call returns the stored
        // string.
        if(!PlayerPrefs.HasKey("GPUInfo")){
            gpuinfo = SDKApi.U3D_GetFromLibrary<string>("A_GetExtensions");
            PlayerPrefs.SetString("GPUInfo", gpuinfo);
        }else{
            gpuinfo = PlayerPrefs.GetString("GPUInfo");
        }
        return gpuinfo;
    }

	public bool IsSupport (string extension, string[] candidate)
	{
		// Both sides are lowercased and compared by substring, so case differences don't matter;
		// an empty candidate array returns false.
		extension = extension.ToLower ();
		for (int i =0; i < candidate.Length; i++)
		{
			if(extension.Contains (candidate[i].ToLower ()))
				return true;
		}
		return false;
	}

	public Support getSupportType()
	{
		string extensions = GetGPUInfo();

		if(string.IsNullOrEmpty (extensions))
			return Support.RGB16;

		// The check order settles overlaps: a string listing both pvrtc and astc yields PVRTC.
		if(IsSupport (extensions,PVRTC4_STRING))
			return Support.PVRTC;

		if(IsSupport (extensions,ATC8_STRING))
			return Support.ATC;

		if(IsSupport (extensions,DXT5_STRING))
			return Support.DXT;

		if(IsSupport (extensions,ASTC8X8_STRING))
			return Support.ASTC;

		if(IsSupport (extensions,ETC28_string))
			return Support.ETC2;

		return Support.RGB16;
	}
}
