/*
 * One row of the team list. Init fills the name, level and power labels from a parameter
 * dictionary. It shows the leader marker when the name equals the main character's group leader,
 * and picks the head, online state and VIP sprites. A click sends the name, the state and the
 * pointer's world position to the Team panel, which SetTeamPanel must supply beforehand.
 */
using System;
using InterMsg;
using UnityEngine;
using System.Collections.Generic;

public class TeamItem : MonoBehaviour
{
    public UISprite spriteLeader;
    public UISprite spriteHead;
    public UISprite spriteVip;

    public UILabel labelName;
    public UILabel labelLevel;
    public UILabel labelState;
    public UILabel labelPower;

    private float xPos;
    private float yPos;
    private Team teamPanel;

    /// <summary>
    /// Keys 100–102 are the job codes handled. Any other job makes SetHead throw
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<int, string> boyJobHead = new Dictionary<int, string>() {
        {100, "nanzhan"},
        {101, "nanfa"},
        {102, "nandao"},
    };

    private Dictionary<int, string> girlJobHead = new Dictionary<int, string>() {
        {100, "nvzhan"},
        {101, "nvfa"},
        {102, "nvdao"},
    };


    public void SetTeamPanel(Team teamPanel)
    {
        this.teamPanel = teamPanel;
    }

    public void Init (Dictionary<object, object> param) {
        string name = (string)param["name"];
        labelName.text = name;
        labelLevel.text = "Lv." + param["levels"].ToString();

        bool isLeader = name.Equals (Global.mInterClient.mMainCharacter.mGroupLeader);
        spriteLeader.gameObject.SetActive (isLeader);
        SetHeadAndState(param);
        SetVip(param);
        labelPower.text = param["comat_effectiveness"].ToString();
    }

    private void SetHeadAndState(Dictionary<object, object> param) {
        int gender = 0;
        int job = 0;
        // Job values above 99999 mark the member offline. Both codes are then reduced mod 1000, so
        // jobs 100101 gives 101 and genders 100200 gives 200, and the state label turns gray.
        if ((int)param["jobs"] > 99999) {
            gender = (int)param["genders"] % 1000;
            job = (int)param["jobs"] % 1000;
            labelState.text = "离线";
            labelState.color = new Color(181f/255,181f/255, 180f/255);
        } else {
            job = (int)param["jobs"];
            gender = (int)param["genders"];
            labelState.text = "在线";
        }

        SetHead(gender, job);
    }

    private void SetVip(Dictionary<object, object> param) {
       // Any positive vips value selects one sprite; zero or less selects the other.
       spriteVip.spriteName = (int)param["vips"] > 0 ? "vip" : "vip_an";
    }

    public void OnItemClick () {
        // The pointer's screen position is converted through the UI camera into world coordinates.
        Vector3 mouse = UICamera.mainCamera.ScreenToWorldPoint (Input.mousePosition);
        xPos = mouse.x;
        yPos = mouse.y;
        Getnameandpos gnap = new Getnameandpos ();
        gnap.name = this.labelName.text;
        gnap.xpos = xPos;
        gnap.ypos = yPos;
        gnap.state = this.labelState.text;
        // Throws NullReferenceException if SetTeamPanel was never called.
        teamPanel.Pitch_On(gnap);
    }

      /// <summary>
      /// Gender codes other than 200 and 201 leave the head sprite unchanged.
      /// </summary>
      private void SetHead(int gender, int job) {
        switch(gender)
        {
            case 200:
                spriteHead.spriteName = boyJobHead[job];
                break;
            case 201:
                spriteHead.spriteName = girlJobHead[job];
                break;

        }
    }
}
