/*
 * Configures the pop-up menu of actions for a selected guild member. UpdateButtonState shows or
 * hides each action button based on the viewer's own guild title and the target's post, resizes
 * the background to fit, and asks the grid to lay the buttons out again. Init must run first,
 * because it caches the background's base size and the grid cell height that every height
 * calculation uses.
 */
using UnityEngine;


public class MemberOperation : MonoBehaviour
{
    public UISprite BG;

    public UIGrid Gird;

    public GameObject PrivateChat;
    public GameObject SetTitle;
    public GameObject CheckEquip;
    public GameObject AddFriend;
    public GameObject InviteTeam;
    public GameObject UpPost;
    public GameObject DownPost;
    public GameObject ChangePos;
    public GameObject KickGuild;

    /// <summary>
    /// Base size taken from BG.width by Init; UpdateButtonState uses it as the height when no extra
    /// rows are added.
    /// </summary>
    float InitWidth;
    /// <summary>
    /// Grid cell height; each visible button beyond the first two adds this much to the background.
    /// </summary>
    float InvertalWidth;
    public void Init()
    {
        // Without this call both cached values stay 0, and every computed height is 0.
        InitWidth = BG.width;
        InvertalWidth = Gird.cellHeight;
    }

    /// <summary>
    /// pos is the target member's post value. In every branch except the default, the height is
    /// InitWidth plus InvertalWidth times the number of visible buttons minus two; for example,
    /// cell 40, base 200 and 7 buttons give 40 * 5 + 200 = 400. SetTitle is hidden in every branch.
    /// </summary>
    public void UpdateButtonState(int pos)
    {
        // The viewer's own title selects the branch, so the same target shows different actions to
        // different viewers.
        int MaxPos = Global.mInterClient.mMainCharacter.mGuildTitle;
        switch (MaxPos)
        {
            // Every action except SetTitle is shown here; UpPost appears only for targets other
            // than MajordomoPresident, and DownPost only for targets other than Guildsman.
            case 1000:
            {
                //公会长
                if(pos != (int)EPostType.MajordomoPresident)
                {
                    PrivateChat.gameObject.SetActive(true);
                    SetTitle.gameObject.SetActive(false);
                    CheckEquip.gameObject.SetActive(true);
                    AddFriend.gameObject.SetActive(true);
                    InviteTeam.gameObject.SetActive(true);
                    UpPost.gameObject.SetActive(true);
                    ChangePos.gameObject.SetActive(true);
                    KickGuild.gameObject.SetActive(true);
                    if(pos == (int)EPostType.Guildsman)
                    {
                        DownPost.gameObject.SetActive(false);
                        // Seven buttons are visible, so five rows are added to the base.
                        BG.height = (int)(InvertalWidth * 5 + InitWidth);
                    }
                    else
                    {
                        DownPost.gameObject.SetActive(true);
                        BG.height = (int)(InvertalWidth * 6 + InitWidth);
                    }

                }
                else
                {
                    PrivateChat.gameObject.SetActive(true);
                    SetTitle.gameObject.SetActive(false);
                    CheckEquip.gameObject.SetActive(true);
                    AddFriend.gameObject.SetActive(true);
                    InviteTeam.gameObject.SetActive(true);
                    UpPost.gameObject.SetActive(false);
                    ChangePos.gameObject.SetActive(true);
                    KickGuild.gameObject.SetActive(true);
                    if (pos == (int)EPostType.Guildsman)
                    {
                        DownPost.gameObject.SetActive(false);
                        BG.height = (int)(InvertalWidth * 4 + InitWidth);
                    }
                    else
                    {
                        DownPost.gameObject.SetActive(true);
                        BG.height = (int)(InvertalWidth * 5 + InitWidth);
                    }
                }
                
                break;
            }
            case (int)EPostType.MajordomoPresident:
                {
                    // A target whose post value is not below the viewer's gets only the four
                    // contact actions, hence the factor 2.
                    if (pos >= MaxPos)
                    {
                        PrivateChat.gameObject.SetActive(true);
                        SetTitle.gameObject.SetActive(false);
                        CheckEquip.gameObject.SetActive(true);
                        AddFriend.gameObject.SetActive(true);
                        InviteTeam.gameObject.SetActive(true);
                        UpPost.gameObject.SetActive(false);
                        DownPost.gameObject.SetActive(false);
                        ChangePos.gameObject.SetActive(false);
                        KickGuild.gameObject.SetActive(false);
                        BG.height = (int)(InvertalWidth * 2 + InitWidth);
                    }
                    else
                    {
                        PrivateChat.gameObject.SetActive(true);
                        SetTitle.gameObject.SetActive(false);
                        CheckEquip.gameObject.SetActive(true);
                        AddFriend.gameObject.SetActive(true);
                        InviteTeam.gameObject.SetActive(true);
                        // Starts at 3, covering the four contact actions plus KickGuild, and
                        // UpPost and DownPost each add one when shown. A Guildsman or Vice target
                        // ends at 4, and any other lower target at 5.
                        int heigt = 3;
                        if(pos == (int)EPostType.Vice)
                        {
                            UpPost.gameObject.SetActive(false);
                        }
                        else
                        {
                            heigt++;
                            UpPost.gameObject.SetActive(true);
                        }
                        
                        ChangePos.gameObject.SetActive(false);
                        KickGuild.gameObject.SetActive(true);

                        if (pos == (int)EPostType.Guildsman)
                        {
                            DownPost.gameObject.SetActive(false);
                            BG.height = (int)(InvertalWidth * heigt + InitWidth);
                        }
                        else
                        {
                            DownPost.gameObject.SetActive(true);
                            heigt++;
                            BG.height = (int)(InvertalWidth * heigt + InitWidth);
                        }
                    }
                    break;
                }
            // Vice and Guildsman viewers get only the four contact actions, whatever the target.
            case (int)EPostType.Vice:
                {
                    PrivateChat.gameObject.SetActive(true);
                    SetTitle.gameObject.SetActive(false);
                    CheckEquip.gameObject.SetActive(true);
                    AddFriend.gameObject.SetActive(true);
                    InviteTeam.gameObject.SetActive(true);
                    UpPost.gameObject.SetActive(false);
                    DownPost.gameObject.SetActive(false);
                    ChangePos.gameObject.SetActive(false);
                    KickGuild.gameObject.SetActive(false);
                    BG.height = (int)(InvertalWidth * 2 + InitWidth);
                    break;
                }
            case (int)EPostType.Guildsman:
                {
                    PrivateChat.gameObject.SetActive(true);
                    SetTitle.gameObject.SetActive(false);
                    CheckEquip.gameObject.SetActive(true);
                    AddFriend.gameObject.SetActive(true);
                    InviteTeam.gameObject.SetActive(true);
                    UpPost.gameObject.SetActive(false);
                    DownPost.gameObject.SetActive(false);
                    ChangePos.gameObject.SetActive(false);
                    KickGuild.gameObject.SetActive(false);
                    BG.height = (int)(InvertalWidth * 2 + InitWidth);
                    break;
                }
            // Any other title hides every button and leaves the background at its base size.
            default:
                {
                    PrivateChat.gameObject.SetActive(false);
                    SetTitle.gameObject.SetActive(false);
                    CheckEquip.gameObject.SetActive(false);
                    AddFriend.gameObject.SetActive(false);
                    InviteTeam.gameObject.SetActive(false);
                    UpPost.gameObject.SetActive(false);
                    DownPost.gameObject.SetActive(false);
                    ChangePos.gameObject.SetActive(false);
                    KickGuild.gameObject.SetActive(false);
                    BG.height = (int)(InvertalWidth * 0 + InitWidth);
                }
                break;
        }
        // Tells the grid to rearrange only the buttons that are still active.
        Gird.repositionNow = true;    
    }
}
