/*
 * Drives one slot on the skill-setting page: it shows a skill or item icon fetched through
 * Global.netload, a loading indicator while the icon loads, and a light for whether the main
 * character's matching skill is switched on. InitData stores the slot data, clears the icon and
 * starts LoadIcon. The loader's callback, LoadIconDone, decodes the bytes, and SetTexture builds a
 * material from the page's shader and mask and hides the indicator. IsHasSkill therefore reports
 * true only after an icon has finished loading.
 */
using UnityEngine;
using InterMsg;

public class SkillSettingButton : MonoBehaviour
{
    public UISprite spriteCD;
    public GameObject beSeletLight;
    public AFFrameAnimation cdOverLight;
    public GameObject objUsingLight;
    public UITexture texture;
    public SkillSettingPage page;
    public GameObject objLoading;

    bool mCDBegin;
    float mCurCDTime;
    float mCDTime;
    SkillSettingIconData data;


    void Awake()
    {
        objLoading.SetActive(false);
        beSeletLight.SetActive(false);
    }

    public void CheckActive()
    {
        // Holds a lock on the skills collection for the whole scan. The light goes on only for a
        // skill whose type ID matches the slot and whose mParam1 is nonzero, and goes off when no
        // skill matches.
        lock (Global.mInterClient.mMainCharacter.mSkills)
        {
            foreach (object o in Global.mInterClient.mMainCharacter.mSkills.Values)
            {
                InterMsg.InterSkill skill = (InterMsg.InterSkill)o;
                if (skill.mTypeID == data.id)
                {
                    if (skill.mParam1 == 0)
                    {
                        SetUsingLightActive(false);
                    }
                    else
                    {
                        SetUsingLightActive(true);
                    }
                    return;
                }
            }
            SetUsingLightActive(false);
        }
    }

    public void SetUsingLightActive(bool active)
    {
        // Slots with no using-light object are skipped.
        if (objUsingLight == null)
        {
            return;
        }
        objUsingLight.SetActive(active);
    }

    public void InitData(SkillSettingIconData data)
    {
        this.data = data;
        SetCDFillAMount(0);
        texture.material = null;
        // ID 0 is an empty slot: nothing is loaded and the material stays null, so IsHasSkill
        // returns false.
        if (data.id == 0)
        {
            objLoading.SetActive(false);
            return;
        }
        objLoading.SetActive(true);
        LoadIcon(texture, data);
    }

    public void BeginCD(float CDTime)
    {
    }

    public void SetCDFillAMount(float value)
    {

    }

    public bool IsHasSkill()
    {
        return texture.material != null;
    }

    private void LoadIcon(UITexture skillTexture,SkillSettingIconData data)
    {
        LoadParam param = new LoadParam();
        param.texture = skillTexture;
        param.maskTexture = page.maskTex;
        // Type 32807 loads a skill image named by the slot ID, and 32805 loads an item image named
        // by iconid through ToolsID2String.tran. Any other type starts no load and leaves the
        // indicator showing.
        if(data.type == 32807)
        {
            string path = "data/s/skill" + data.id + ".jpg";
            Global.netload.LoadData(path, LoadIconDone, param, false);
        }
        else if(data.type == 32805)
        {
            string path = "data/i/" + ToolsID2String.tran(data.iconid) + ".png";
            Global.netload.LoadData(path, LoadIconDone, param, false);
        }
    }
    private void LoadIconDone(object retValue, object param)
    {
        byte[] bytes = (byte[])retValue;
        LoadParam mparam = (LoadParam)param;
        // Null bytes or a failed decode return early, so the indicator stays on and no material is
        // set.
        if (bytes == null)
        {
            return;
        }
        Texture tex = Global.byte2texture(bytes);
        if (tex == null)
        {
            return;
        }
        SetTexture(mparam.texture, tex, mparam.maskTexture);
    }

    private void SetTexture(UITexture uiTexture,Texture icon,Texture maskTexture)
    {
        // Each icon gets its own material, with the page mask bound to the shader's _Mask
        // property.
        Material material = new Material(page.skillIconShader);
        material.mainTexture = icon;
        material.SetTexture("_Mask", maskTexture);
        uiTexture.material = material;
        objLoading.SetActive(false);
    }

    /// <summary>
    /// Carries the target texture and mask through the loader's object parameter to LoadIconDone.
    /// </summary>
    struct LoadParam
    {
        public UITexture texture;
        public Texture maskTexture;
    }
}
