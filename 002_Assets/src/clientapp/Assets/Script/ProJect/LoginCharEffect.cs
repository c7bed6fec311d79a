/*
 * Shows the login effects for one job and sex, keyed as "job_sex": jobs are 100, 101 and 102 and
 * sexes are 200 and 201. InitEffect registers the assigned effect objects, hides them, stores the
 * job and sex, sets render queues and then turns on the matching effects. Render queues come from
 * the main panel's startingRenderQueue plus widget depths, so the particles and meshes sort near
 * the UI widgets they belong to. AdjustEffect reads mChar.mType: the character choice mode turns
 * on one ZhuanEffect per job, and the creation mode attaches one JobEffect under the job title
 * effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoginCharEffect : MonoBehaviour 
{
    public NewCharacter mChar;

    /// <summary>
    /// 主面板
    /// </summary>
    public UIPanel mMainPanel;
    public UITexture mMainChar;
    public ParticleRenderQ JobTitleRQ;
    public ParticleRenderQ FireEffect;
    public ParticleRenderQ ZhuanPR;

    /// <summary>
    /// 男战士特效
    /// </summary>
    public GameObject Effect100_200;
    /// <summary>
    /// 男法师特效
    /// </summary>
    public GameObject Effect101_200;
    /// <summary>
    /// 男道士特效
    /// </summary>
    public GameObject Effect102_200;
    /// <summary>
    /// 女战士特效
    /// </summary>
    public GameObject Effect100_201;
    /// <summary>
    /// 女法师特效
    /// </summary>
    public GameObject Effect101_201;
    /// <summary>
    /// 女道士特效
    /// </summary>
    public GameObject Effect102_201;

    /// <summary>
    /// Set by InitEffect before SetRender and AdjustEffect, which both build the "job_sex" key from
    /// mJob and mSex.
    /// </summary>
    private int mJob;
    private int mSex;

    /// <summary>
    /// Taken from the effect objects in Init; SetRender uses only the one whose key is in mRender,
    /// so it is never read there when the component is missing.
    /// </summary>
    private ParticleRenderQ RQ100_200;
    private ParticleRenderQ RQ101_200;
    private ParticleRenderQ RQ102_200;
    private ParticleRenderQ RQ100_201;
    private ParticleRenderQ RQ101_201;
    private ParticleRenderQ RQ102_201;

    /// <summary>
    /// 男战士MR
    /// </summary>
    public List<MeshRenderer> MR100_200 = new List<MeshRenderer>();
    /// <summary>
    /// 男法师MR
    /// </summary>
    public List<MeshRenderer> MR101_200 = new List<MeshRenderer>();
    /// <summary>
    /// 男道士MR
    /// </summary>
    public List<MeshRenderer> MR102_200 = new List<MeshRenderer>();
    /// <summary>
    /// 女战士MR
    /// </summary>
    public List<MeshRenderer> MR100_201 = new List<MeshRenderer>();
    /// <summary>
    /// 女法师MR
    /// </summary>
    public List<MeshRenderer> MR101_201 = new List<MeshRenderer>();
    /// <summary>
    /// 女道士MR
    /// </summary>
    public List<MeshRenderer> MR102_201 = new List<MeshRenderer>();

    /// <summary>
    /// Indexed by job: 0 for 100, 1 for 101, 2 for 102. AdjustEffect needs at least three entries.
    /// </summary>
    public List<GameObject> JobEffect = new List<GameObject>();

    /// <summary>
    /// Same job indexing as JobEffect, used in the character choice mode.
    /// </summary>
    public List<GameObject> ZhuanEffect = new List<GameObject>();

    /// <summary>
    /// Holds only keys whose effect has a ParticleRenderQ; the value is true once their queue has
    /// been applied.
    /// </summary>
    private Dictionary<string, bool> mRender = new Dictionary<string, bool>();
    /// <summary>
    /// Holds each assigned effect object by its "job_sex" key; unassigned fields get no entry.
    /// </summary>
    private Dictionary<string, GameObject> mEffects = new Dictionary<string, GameObject>();
    /// <summary>
    /// Runs at the start of every InitEffect. Clearing first keeps Add from hitting keys left by
    /// the last call, and it also resets every mRender flag to false.
    /// </summary>
    private void Init()
    {
        mRender.Clear();
        mEffects.Clear();
        if (Effect100_200 != null)
        {
            mEffects.Add("100_200", Effect100_200);
            RQ100_200 = Effect100_200.GetComponent<ParticleRenderQ>();
            if (RQ100_200 != null)
            {
                mRender.Add("100_200", false);
            }
        }
        if (Effect100_201 != null)
        {
            mEffects.Add("100_201", Effect100_201);
            RQ100_201 = Effect100_201.GetComponent<ParticleRenderQ>();
            if (RQ100_201 != null)
            {
                mRender.Add("100_201", false);
            }
        }
        if (Effect101_200 != null)
        {
            mEffects.Add("101_200", Effect101_200);
            RQ101_200 = Effect101_200.GetComponent<ParticleRenderQ>();
            if (RQ101_200 != null)
            {
                mRender.Add("101_200", false);
            }
        }
        if (Effect101_201 != null)
        {
            mEffects.Add("101_201", Effect101_201);
            RQ101_201 = Effect101_201.GetComponent<ParticleRenderQ>();
            if (RQ101_201 != null)
            {
                mRender.Add("101_201", false);
            }
        }
        if (Effect102_200 != null)
        {
            mEffects.Add("102_200", Effect102_200);
            RQ102_200 = Effect102_200.GetComponent<ParticleRenderQ>();
            if (RQ102_200 != null)
            {
                mRender.Add("102_200", false);
            }
        }
        if (Effect102_201 != null)
        {
            mEffects.Add("102_201", Effect102_201);
            RQ102_201 = Effect102_201.GetComponent<ParticleRenderQ>();
            if (RQ102_201 != null)
            {
                mRender.Add("102_201", false);
            }
        }
    }

    /// <summary>
    /// Init has to run before CloseAllEffect, which hides what is registered in mEffects. The job
    /// and sex have to be stored before SetRender and AdjustEffect.
    /// </summary>
    public void InitEffect(int job,int sex)
    {
        Init();
        CloseAllEffect();

        mJob = job;
        mSex = sex;

        SetRender();

        AdjustEffect();
    }

    private void SetRender()
    {
        // Skips keys with no registered ParticleRenderQ and keys already applied. A job or sex
        // outside the switch still gets its flag set to true below.
        if (mRender.ContainsKey(mJob+"_"+mSex) && !mRender[mJob+"_"+mSex])
        {
            // Four above the main character's depth from the panel's base; for example a base of
            // 3000 and depth 10 give 3014 for the particles and meshes.
            int count = mMainPanel.startingRenderQueue + mMainChar.depth + 4;
            switch (mJob)
            {
                case 100:
                    switch (mSex)
                    {
                        case 200:
                            RQ100_200.SetRenderQ(count);
                            foreach (var item in MR100_200)
                            {
                                // Changing sharedMaterial changes the queue of every renderer that
                                // shares the material; entries that already match are not written.
                                if (item != null && item.sharedMaterial.renderQueue != count)
                                {
                                    item.sharedMaterial.renderQueue = count;
                                }
                            }
                            break;
                        case 201:
                            RQ100_201.SetRenderQ(count);
                            foreach (var item in MR100_201)
                            {
                                if (item != null && item.sharedMaterial.renderQueue != count)
                                {
                                    item.sharedMaterial.renderQueue = count;
                                }
                            }
                            break;
                    }
                    break;
                case 101:
                    switch (mSex)
                    {
                        case 200:
                            RQ101_200.SetRenderQ(count);
                            foreach (var item in MR101_200)
                            {
                                if (item != null && item.sharedMaterial.renderQueue != count)
                                {
                                    item.sharedMaterial.renderQueue = count;
                                }
                            }
                            break;
                        case 201:
                            RQ101_201.SetRenderQ(count);
                            foreach (var item in MR101_201)
                            {
                                if (item != null && item.sharedMaterial.renderQueue != count)
                                {
                                    item.sharedMaterial.renderQueue = count;
                                }
                            }
                            break;
                    }
                    break;
                case 102:
                    switch (mSex)
                    {
                        case 200:
                            RQ102_200.SetRenderQ(count);
                            foreach (var item in MR102_200)
                            {
                                if (item != null && item.sharedMaterial.renderQueue != count)
                                {
                                    item.sharedMaterial.renderQueue = count;
                                }
                            }
                            break;
                        case 201:
                            RQ102_201.SetRenderQ(count);
                            foreach (var item in MR102_201)
                            {
                                if (item != null && item.sharedMaterial.renderQueue != count)
                                {
                                    item.sharedMaterial.renderQueue = count;
                                }
                            }
                            break;
                    }
                    break;
            }

            mRender[mJob + "_" + mSex] = true;
        }

        // Each later value is computed only when its references exist. The fire effect goes one
        // below the main character's sum, so it is queued before it, and the title and job button
        // effects go one above their widgets.
        int count2 = 3048;

        if (mMainPanel != null)
        {
            if (mMainChar != null)
            {
                count2 = mMainPanel.startingRenderQueue + mMainChar.depth - 1;
                FireEffect.SetRenderQ(count2);
            }
            if (mChar != null)
            {
                if (mChar.mChars != null && mChar.mChars.Count > 0)
                {
                    // Only the first character's title and the first job button are used for
                    // depth.
                    count2 = mMainPanel.startingRenderQueue + mChar.mChars[0].CharTitle.depth + 1;
                    JobTitleRQ.SetRenderQ(count2);
                }

                if (mChar.ShowJobButton != null && mChar.ShowJobButton.Count > 0)
                {
                    count2 = mMainPanel.startingRenderQueue + mChar.ShowJobButton[0].depth + 1;
                    ZhuanPR.SetRenderQ(count2);
                }
            }
        }
    }

    /// <summary>
    /// Turns on only the registered effect whose key equals the current "job_sex" and turns off
    /// every other one.
    /// </summary>
    private void AdjustEffect()
    {
        foreach (var item in mEffects.Keys)
        {
            if (mEffects[item] != null)
            {
                if (item == mJob+"_"+mSex)
                {
                    mEffects[item].SetActive(true);
                }
                else
                {
                    mEffects[item].SetActive(false);
                }
            }
        }

        // Main is the character choice mode that NewCharacter.InitType sets for the Select panel.
        if (mChar.mType == NewCharacter.CharType.Main)
        {
            switch (mJob)
            {
                case 100:
                    ZhuanEffect[0].SetActive(true);
                    ZhuanEffect[1].SetActive(false);
                    ZhuanEffect[2].SetActive(false);
                    break;
                case 101:
                    ZhuanEffect[0].SetActive(false);
                    ZhuanEffect[1].SetActive(true);
                    ZhuanEffect[2].SetActive(false);
                    break;
                case 102:
                    ZhuanEffect[0].SetActive(false);
                    ZhuanEffect[1].SetActive(false);
                    ZhuanEffect[2].SetActive(true);
                    break;
            }
        }
        else
        {
            // In creation mode the chosen JobEffect is moved under the job title effect with a
            // fixed offset per job. Jobs outside 100 to 102 leave all three as CloseAllEffect left
            // them, hidden.
            switch (mJob)
            {
                case 100:
                    JobEffect[0].transform.parent = JobTitleRQ.transform;
                    JobEffect[0].transform.localPosition = new Vector3(1, 177, 0);

                    JobEffect[0].SetActive(true);
                    JobEffect[1].SetActive(false);
                    JobEffect[2].SetActive(false);
                    break;
                case 101:
                    JobEffect[0].SetActive(false);

                    JobEffect[1].transform.parent = JobTitleRQ.transform;
                    JobEffect[1].transform.localPosition = new Vector3(0, 62, 0);

                    JobEffect[1].SetActive(true);
                    JobEffect[2].SetActive(false);
                    break;
                case 102:
                    JobEffect[0].SetActive(false);
                    JobEffect[1].SetActive(false);
                    JobEffect[2].transform.parent = JobTitleRQ.transform;
                    JobEffect[2].transform.localPosition = new Vector3(0, -41, 0);

                    JobEffect[2].SetActive(true);
                    break;

            }
        }
    }

    /// <summary>
    /// Leaves ZhuanEffect alone; AdjustEffect sets those entries only in the character choice mode.
    /// </summary>
    private void CloseAllEffect()
    {
        foreach (var item in mEffects.Values)
        {
            if (item != null)
            {
                item.SetActive(false);
            }
        }

        foreach (var item in JobEffect)
        {
            if (item != null)
            {
                item.SetActive(false);
            }
        }
    }
}
