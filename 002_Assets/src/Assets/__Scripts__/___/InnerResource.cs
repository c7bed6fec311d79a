/*
 * Holds the appearance ids of a character and loads their pictures. Cloth and weapon textures are
 * fetched asynchronously through Global.netload into UITexture components, and the wing is drawn
 * through the DrawMount object. Paths come from CharacterShow.ConstructInnerPath, with a default
 * cloth picked by gender when the cloth id is 0.
 */
using UnityEngine;

public class InnerResource
{
    public int clothID;
    public int hatID;
    public int weaponID;
    public int jobID;
    public int genderID;
    public int wingID;
    /// <summary>
    /// Not set by either constructor; LoadInner needs it assigned before it draws the wing.
    /// </summary>
    public DrawMount draw;

    public InnerResource(int cloth, int hat, int weapon, int job, int gender)
    {
        clothID = cloth;
        hatID = hat;
        weaponID = weapon;
        jobID = job;
        genderID = gender;
    }
    public InnerResource() { }
	
    public void LoadInner(GameObject cloth, GameObject weapon, GameObject hat, GameObject wing)
    {
        SetCloth(cloth);
        SetWeapon(weapon);

        // Default wing offset; wing 310002 sits lower, at -150.
        Vector3 temp = new Vector3(0, -110 ,0);
        if (wingID == 310002) temp = new Vector3(0, -150, 0);
        draw.StartDraw("in/" + wingID, wing.GetComponent<tk2dSprite>(), wingID, temp, null);
    }


    public void SetCloth(GameObject cloth)
    {
        string path = ConstructClothPath(clothID, genderID);

        // The target object travels as the callback parameter, so LoadDone can put the texture on
        // it when the bytes arrive.
        Global.netload.LoadData(path, LoadDone, cloth, false);

        
    }

    void LoadDone(System.Object retValue, System.Object param)
    {
        byte[] bytes = (byte[])retValue;
        GameObject obj = (GameObject)param;
        // Nothing happens if the download returned no bytes; otherwise MakePixelPerfect sizes the
        // texture to its pixel size.
        if (bytes != null && obj != null)
        {
            Texture2D texture = Global.byte2texture(bytes);
            if(obj==null){
				return;
			}
            
            UITexture UItexture = obj.GetComponent<UITexture>();
            UItexture.mainTexture = texture;
            UItexture.MakePixelPerfect();
        }
    }
	
	public string ConstructClothPath(){
		return ConstructClothPath(clothID, genderID);
	}
	
    public string ConstructClothPath(int innerid, int gender)
    {
        // A cloth id of 0 falls back to the default picture for the gender.
        if (innerid == 0)
        {
            return defaultInnerPath(gender);
        }
        return CharacterShow.ConstructInnerPath(innerid);
    }

    static public string defaultInnerPath(int gender)
    {
        
        string cloth = "commonTex/nan.png";
        // Only gender 200 gets nan.png; any other value, including 0, gets nv.png.
        if (gender != 200)
        {
            cloth = "commonTex/nv.png";
        }
        return cloth;
    }
	
	public string ConstructWeaponPath(){
		return ConstructWeaponPath(weaponID);
	}


    public string ConstructWeaponPath(int weaponID)
    {
        return CharacterShow.ConstructInnerPath(weaponID);
    }



    public void SetWeapon(GameObject weapon)
    {

        string path = ConstructWeaponPath(weaponID);
        

        Global.netload.LoadData(path, LoadDone1, weapon, false);
    }


    void LoadDone1(System.Object retValue, System.Object param)
    {
        byte[] bytes = (byte[])retValue;
        GameObject obj = (GameObject)param;
        if (bytes != null)
        {
            if(obj==null){
				return;
			}
            Texture2D texture = Global.byte2texture(bytes);
            UITexture UItexture = obj.GetComponent<UITexture>();
            UItexture.mainTexture = texture;
            UItexture.MakePixelPerfect();
        }
    }

    public void AdjustWeaponSize(GameObject weapon)
    {
		AdjustWeaponSize(weapon, jobID, genderID);
    }
	
	public static void AdjustWeaponSize(GameObject weapon, int job, int gender)
    {
        // The offset is added to every per-job position; for example, gender 201 with job 100
        // gives (-74.8, -211.8, -4). Jobs other than 100, 101 and 102 leave the weapon where it
        // is.
        Vector3 offset = new Vector3(204.2f, -155.8f, 0);
		
        // Gender 201 uses the first table; every other gender value uses the second.
        if (gender == 201)
            switch (job)
            {
                case 100: //战士
                    weapon.transform.localPosition = new Vector3(-279, -56, -4) + offset;
                    break;
                case 101: //法师
                    weapon.transform.localPosition = new Vector3(-250,-56, -4) + offset;
                    break;
                case 102: //道士
                    weapon.transform.localPosition = new Vector3(-288, -64, -4) + offset;
                    break;
            }
        else
            switch (job)
            {
                case 100: //战士
                    weapon.transform.localPosition = new Vector3(-322, -97, -4) + offset;
                    break;
                case 101: //法师
                    weapon.transform.localPosition = new Vector3(-264, -59, -4) + offset;
                    break;
                case 102: //道士
                    weapon.transform.localPosition = new Vector3(-306, -91, -4) + offset;
                    break;
            }
    }
}
