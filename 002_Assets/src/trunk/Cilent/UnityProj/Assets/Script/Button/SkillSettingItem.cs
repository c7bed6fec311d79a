/*
 * Runs one entry in the skill-setting panel. Init stores the SkillDetail and the panel, shows the
 * skill name and starts a network load of the skill image. LoadIconDone builds a masked material
 * for the icon and hides the Loading object. A click is forwarded to panel.ClickSkill. CloneIcon
 * and DragIcon make a 70%-alpha copy of the icon under panel.pageParent and move it to the last
 * touch point, and OnDestroy releases the mask texture through Global.RemoveTexResoure.
 */
using UnityEngine;

public class SkillSettingItem : MonoBehaviour {
    public UITexture skillIcon;
    public UILabel labelName;
    public GameObject Loading;
    public GameObject selectedLight;
    public Shader skillIconShader;
    public Texture2D maskTex;

    bool isDesIcon;
    bool prepareDownMode;
    float prepareDownTime;
    bool DownMode;
    Transform cloneIconTran;

    SkillDetail detail;
    SkillSettingPanel panel;

    public void Init(SkillDetail detail,SkillSettingPanel panel)
    {
        this.detail = detail;
        this.panel = panel;
        if (labelName != null)
        {
            labelName.text = detail.mSkillName;
        }
        LoadSKillIcon(detail.mSkillID);
    }
    public SkillDetail GetDetail()
    {
        return detail;
    }
    public void SetSelectedLightActive(bool active)
    {
        if (selectedLight != null)
        {
            selectedLight.SetActive(active);
        }
    }
    void OnClick()
    {
        panel.ClickSkill(this);
    }

    public void ClearData()
    {
        // Blanks the icon and the selection light but leaves Loading as it is.
        skillIcon.material = null;
        SetSelectedLightActive(false);
    }

    public void LoadSKillIcon(int skillID)
    {
        Loading.SetActive(true);
        string path = "data/s/skill" + skillID + ".jpg";
        // No param is passed, because the callback uses this item's own fields.
        Global.netload.LoadData(path, LoadIconDone,null,true);
    }
    private void LoadIconDone(object retValue, object param)
    {
        byte[] bytes = (byte[])retValue;
        // On null bytes or a failed decode the icon stays blank and Loading stays visible.
        if (bytes == null)
        {
            return;
        }

        Texture2D tex = Global.byte2texture(bytes);
        if (tex == null)
        {
            return;
        }
        // A new material per load, with maskTex bound to the shader's _Mask property.
        Material material = new Material(skillIconShader);
        material.mainTexture = tex;
        material.SetTexture("_Mask", maskTex);
        skillIcon.material = material;
        Loading.SetActive(false);
    }

    void CloneIcon()
    {
        UITexture clone = GameObject.Instantiate(skillIcon) as UITexture;
        clone.alpha = 0.7f;
        cloneIconTran = clone.transform;
        // Parenting under pageParent lets the copy move freely outside the item; scale and world
        // position are copied so it starts on top of the original.
        cloneIconTran.parent = panel.pageParent;
        cloneIconTran.localScale = skillIcon.transform.localScale;
        cloneIconTran.position = skillIcon.transform.position;
        DownMode = true;
    }

    void DragIcon()
    {
        if (cloneIconTran == null)
        {
            return;
        }
        // The UI camera's ray origin at the last touch position is used as the world point; z is
        // forced to 0.
        Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.lastTouchPosition);
        Vector3 pos = ray.origin;
        pos.z = 0;
        cloneIconTran.position = pos;
    }                                          

    void OnDestroy()
    {
        Global.RemoveTexResoure(maskTex, true);
    }
}
