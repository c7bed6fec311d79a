/*
 * Runs a character panel that either creates a new character or picks an existing one to enter the
 * game with. Awake subscribes to the server's create and delete replies and builds six hidden
 * preview models. AFUIInit then picks the mode, and Init sets up the slot buttons, the preview and
 * the name. The Enter button plays an effect and, after 1.5 seconds, either sends a create request
 * guarded by an 8-second timeout or closes the panel and passes the chosen name on. CharPanelType,
 * SelectInbdex, mJob, mSex and mCharacterName are shared by every handler, so each redraw reads
 * whatever the last handler left there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZalvaNo;
using InterMsg;
 
public class CharacterPanel : AFUI
{
    /// <summary>
    /// Slot buttons. In create mode only slots 0–2 are used, slot i standing for job 100+i, and
    /// slot 3 is hidden. In select mode each slot's Index points into
    /// Global.mInterClient.mCharList.
    /// </summary>
    public CharacterPanel_SelectStruct[] Btns_Select;
    public UISprite WorkDesSprite;
    /// <summary>
    /// Preview instances indexed by InitCharIco as sex offset (0 for sex 200, 3 otherwise) plus job
    /// offset (0, 1, 2 for jobs 100, 101, 102).
    /// </summary>
    public GameObject[] Charactors;
    /// <summary>
    /// Resource paths loaded in Awake, one per preview slot in Charactors.
    /// </summary>
    public string[] CharactorEffectPath;
    /// <summary>
    /// Btn_Sexs[0] is the button whose sprite Btn_Sex_NanClick highlights (sex 200); Btn_Sexs[1] is
    /// highlighted by Btn_Sex_NvClick (sex 201).
    /// </summary>
    public UIButton[] Btn_Sexs;
    [HideInInspector]
    public int CharPanelType;

    public UIInput NameInput;
    public GameObject NameInputPartent;

    public Transform PlayerIcoPartent;
    /// <summary>
    /// The preview now on screen; InitCharIco hides it before showing the next one.
    /// </summary>
    Transform CurCharactor;

    public UILabel EnterORCreateLabel;
    public ParticleRenderQ renderq;
    public UITexture bg;

	public UIButton btn_bullentin;

    /// <summary>
    /// Effect objects switched on by the Enter button and switched off again when creation fails.
    /// </summary>
    public GameObject[] huoyanbaofa;

    public CharacterPanel()
    {
        // Six slots cover every job/sex pair InitCharIco can produce (3 jobs × 2 sexes).
        Charactors = new GameObject[6];
        CharactorEffectPath = new string[6];
        
    }

    /// <summary>
    /// The param must be a boxed int, or the cast throws InvalidCastException. 0 selects create
    /// mode and any other value selects select mode. The selection is reset to slot 0 before Init
    /// runs.
    /// </summary>
    public override void AFUIInit(object param)
    {
        SelectInbdex = 0;
      
        int temp = (int)param;
        switch (temp)
        {
            case 0:
                CharPanelType = 0;
                break;
            default:
                CharPanelType = 1;
                break;
        }

        Init();
    }

    /// <summary>
    /// Listeners added here are removed in OnDestroy. Previews draw at the panel's starting render
    /// queue + bg depth + 5, and a "liuguan" child draws 10 higher. For example, a starting queue
    /// of 3000 and depth 2 gives 3007 and 3017.
    /// </summary>
    void Awake()
    {
        MsgDispatch.AddListener(MsgID.CW_CREATE_ROLE_CHARACTER_S, Process_CREATE_CHARACTER);
        MsgDispatch.AddListener(MsgID.CW_DEL_ROLE_S, Process_DELETE_CHARACTER);

		btn_bullentin.onClick.Add(new EventDelegate(OnBullentinClick));

		int curq = GetComponent<UIPanel>().startingRenderQueue + bg.depth + 5;
        for (int i = 0; i < CharactorEffectPath.Length; ++i)
        {
            Charactors[i] = Instantiate(Resources.Load(CharactorEffectPath[i])) as GameObject;
            Charactors[i].transform.SetParent(PlayerIcoPartent);
            Charactors[i].transform.localScale = Vector3.one;
            Charactors[i].SetActive(false);
            Charactors[i].GetComponent<ParticleRenderQ>().SetRenderQ(curq, false);
            Transform t = Charactors[i].transform.Find("liuguan");
            if (t != null)
            {
                ParticleRenderQ prq = t.GetComponent<ParticleRenderQ>();
                if (prq != null)
                {
                    prq.SetRenderQ(curq + 10, false);
                }
            }
        }

        Transform left = this.transform.Find("TopUIPanel/Left");
        Transform right = this.transform.Find("TopUIPanel/Right");
        // On that device the children of the left group move 90 units right and the children of
        // the right group move 90 units left.
        if (Global.IsIPhoneX())
        {
            foreach (Transform child in left)
            {
                child.localPosition += new Vector3(90, 0);
            }
            foreach (Transform child in right)
            {
                child.localPosition += new Vector3(-90, 0);
            }
        }
    }
    void Start()
    {
        Global.AdjustBGSize(bg, 720);
    }
    void OnDestroy()
    {
        MsgDispatch.RemoveListener(MsgID.CW_CREATE_ROLE_CHARACTER_S, Process_CREATE_CHARACTER);
        MsgDispatch.RemoveListener(MsgID.CW_DEL_ROLE_S, Process_DELETE_CHARACTER);
        // Tells the login panel that this panel is gone, once the listeners are removed.
        MsgDispatch.SendMsg(MsgID.UI_LOGIN_PANEL_DESTROY, null);
    }

    /// <summary>
    /// The delete reply's param is an int result code, and only 100 counts as success. The pending
    /// timeout and loading animation are stopped first so the timeout message cannot fire after a
    /// reply has arrived.
    /// </summary>
    void Process_DELETE_CHARACTER(object param)
    {
        CancelInvoke("connectTimeout");
        hideloadingPanel();

        int ret = (int)param;
        switch (ret)
        {
            case 100:
                SuccessDelete();
                break;
            default:
                FailedDelete();
                break;
        }
    }
    /// <summary>
    /// The create reply is a dictionary with a "result" code and, on success, a "resname" name. A
    /// missing key throws KeyNotFoundException.
    /// </summary>
    void Process_CREATE_CHARACTER(object param)
    {
        CancelInvoke("connectTimeout");
        hideloadingPanel();

        Dictionary<string, object> data = (Dictionary<string, object>)param;

        int ret = (int)(data["result"]);
        switch (ret)
        {
            case 100:
                SuccessCreate((string)data["resname"]);
                break;
            default:
                FailCreate((int)data["result"]);
                break;
        }
    }
    /// <summary>
    /// Puts the background effect at starting queue + bg depth + 1. That is 4 below the previews
    /// set in Awake, so they draw over it (e.g. 3003 vs 3007).
    /// </summary>
    public void StartExecute()
    {
        UIPanel panel = GetComponent<UIPanel>();
        int curq = panel.startingRenderQueue + bg.depth + 1;
        renderq.SetRenderQ(curq, false);
    }
    [HideInInspector]
    public int SelectInbdex = 0;
    
    int mAreaNum = 0;
    [HideInInspector]
    public int mJob = 100;
    int mSex = 200;

    const float RoundTime = 0.5f;

    void Init()
    {
        // If the area string does not parse, TryParse leaves mAreaNum at 0.
        int.TryParse(DisplayMap.mGameArea, out mAreaNum);
        if (CharPanelType == 0)
        {
            EnterORCreateLabel.text = "创 建";
            InitCreateChar();
        }
        else
        {
            EnterORCreateLabel.text = "进入游戏";
            InitChar();
        }

        StartExecute();
    }
    void InitChar()
    {
        // With no characters it switches to create mode and calls Init again. That recursion stops
        // after one level because the create branch never returns here.
        if (Global.mInterClient.mCharList.Count <= 0)
        {
            CharPanelType = 0;
            Init();
            return;
        }
        NameInputPartent.SetActive(false);
        for (int i = 0; i < Btn_Sexs.Length; ++i)
        {
            Btn_Sexs[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < Btns_Select.Length; ++i)
        {
            Btns_Select[i].ISCreate = false;
            Btns_Select[i].Index = i;
            Btns_Select[i].Init(this);
            // Every slot is reset to state 0, then the selected slot alone gets state 2 (create
            // mode uses state 1 instead).
            Btns_Select[i].BtnState(0);
        }

        Btns_Select[SelectInbdex].BtnState(2);

        // The preview and stored name come from the selected list entry; mCharacterName is what
        // EnterGame1 passes on.
        mCharacterName = Global.mInterClient.mCharList[SelectInbdex].mName;
        InitCharIco(Global.mInterClient.mCharList[SelectInbdex].mJob, Global.mInterClient.mCharList[SelectInbdex].mGender);
    }
    void InitCreateChar()
    {
        NameInputPartent.SetActive(true);
        // Random.Range with ints excludes the upper bound, so res is 0–9999 and each sex has a
        // 5000-in-10000 chance.
        int res = UnityEngine.Random.Range(0, 10000);

        mSex = (res < 5000 ? 200 : 201);

        res = UnityEngine.Random.Range(0, 10000);
        // Three bands (0–3332, 3333–6665, 6666–9999) pick a job at near-equal odds, setting the
        // slot index in step so slot i matches job 100+i.
        if (res < 3333)
        {
            mJob = 100;
            SelectInbdex = 0;
        }
        else if (res < 6666)
        {
            mJob = 101;
            SelectInbdex = 1;
        }
        else
        {
            mJob = 102;
            SelectInbdex = 2;
        }

        // mSex is already chosen at this point, so the random name is drawn from the matching
        // forename list.
        SetRandomName();

        for (int i = 0; i < Btn_Sexs.Length; ++i)
        {
            Btn_Sexs[i].gameObject.SetActive(true);
        }

        // Calling the click handler sets the same mSex again and updates the sex button sprites
        // and preview. It also plays the click sound.
        if (mSex == 200)
        {
            Btn_Sex_NanClick();
        }
        else
        {
            Btn_Sex_NvClick();
        }
        InitCharIco(mJob, mSex);



        // Only slots 0–2 become job buttons; Btns_Select needs at least four entries because slot
        // 3 is hidden below.
        for (int i = 0; i < 3; ++i)
        {
            Btns_Select[i].ISCreate = true;
            Btns_Select[i].Index = i;
            Btns_Select[i].Init(this);
            Btns_Select[i].BtnState(0);
        }

        Btns_Select[SelectInbdex].BtnState(1);
        Btns_Select[3].ActiveStateUpdate(false);
    }
    /// <summary>
    /// Example: job 101 with sex 201 gives index 3+1 = 4, the "char_inf_fs" sprite and position
    /// (15,5,0). A job code outside 100–102 keeps offset 0 and leaves the sprite unchanged.
    /// </summary>
    void InitCharIco(int job, int sex)
    {
        int index = sex == 200 ? 0 : 3;

        switch (job)
        {
            case 100:
                WorkDesSprite.spriteName = "char_inf_zs";
                break;
            case 101:
                index = index + 1;
                WorkDesSprite.spriteName = "char_inf_fs";
                break;
            case 102:
                index = index + 2;
                WorkDesSprite.spriteName = "char_inf_ds";
                break;
        }
        if (CurCharactor != null)
        {
            CurCharactor.gameObject.SetActive(false);
        }

        CurCharactor = Charactors[index].transform;
        // Each of the six previews gets its own local offset inside PlayerIcoPartent.
        switch (index)
        {
            case 0:
                CurCharactor.localPosition = new Vector3(45, 17, 0);
                break;
            case 1:
                CurCharactor.localPosition = new Vector3(-21, 4, 0);
                break;
            case 2:
                CurCharactor.localPosition = new Vector3(0, -1, 0);
                break;
            case 3:
                CurCharactor.localPosition = new Vector3(53, -15, 0);
                break;
            case 4:
                CurCharactor.localPosition = new Vector3(15, 5, 0);
                break;
            case 5:
                CurCharactor.localPosition = new Vector3(-54, -9, 0);
                break;
        }
        Charactors[index].SetActive(true);
    }

    #region --------------------Name------------------

    /// <summary>
    /// Surnames, one or two characters long. Entries repeated in the list come up proportionally
    /// more often in SetRandomName.
    /// </summary>
    List<string> mSurnameList = new List<string>
    {
        "赵", "钱", "孙", "李", "周", "吴", "郑", "王", "冯", "陈",
        "褚", "卫", "蒋", "沈", "韩", "杨", "朱", "秦", "尤", "许",
        "何", "吕", "施", "张", "孔", "曹", "严", "华", "金", "魏",
        "陶", "姜", "戚", "谢", "邹", "喻", "柏", "水", "窦", "章",
        "云", "苏", "潘", "葛", "奚", "范", "彭", "郎", "鲁", "韦",
        "苗", "凤", "花", "方", "宁", "仇", "栾", "甘", "厉", "戎",
        "万俟", "司马", "上官", "欧阳", "夏侯", "诸葛", "闻人", "东方", "赫连", "皇甫",
        "尉迟", "公羊", "澹台", "公冶", "宗政", "濮阳", "淳于", "单于", "太叔", "申屠",
        "公孙", "仲孙", "轩辕", "令狐", "钟离", "宇文", "长孙", "慕容", "呼延", "归海",
        "端木", "左丘", "宗政", "司城", "司空", "司寇", "司鸿", "司马", "司徒", "司士",
        "落难", "寂寞", "流浪", "奔跑", "帅帅", "傲娇", "骄傲", "卖萌", "风流", "隐者",
        "神将", "天尊", "罗刹", "默默", "风云", "拽拽", "叨叨", "淡淡", "无聊", "酷酷",
        "可爱", "女王", "萝莉", "正太", "大叔", "御姐", "呱呱", "乖乖", "怪怪", "归来",
        "飘逸", "胭脂", "小小", "大大", "笑笑", "萧萧", "凹凸", "轩轩", "萱萱", "喵喵",
        "汪汪", "旺旺", "姗姗", "山山", "淡定", "风风", "疯疯", "圆圆", "方方", "冷冷",
        "等等", "晴天", "嬉游", "默默", "晨晨", "凌霄", "凌霄", "凌霄", "子夜", "琉璃",
        "云裳", "皇", "第一", "第二", "第三", "归海", "星瞳", "老板", "绿茶", "苹果",
        "雪梨", "疯疯", "夜雨", "低调", "安静", "倾世", "倾城", "昆仑", "蓬莱", "玄都",
        "萌", "奇奇", "芊芊", "浅浅", "淡定", "君子", "北方", "小北", "神殇", "天师",
        "流落", "修罗", "柠檬", "猪头", "虔诚", "低语", "夏至", "轻狂", "勇敢", "年少",
        "蔡", "郁", "洪", "乌", "计", "温", "麦麦", "东东", "阳阳", "霸道",
        "亮亮", "明明", "温暖", "冷眼", "欢乐", "轩辕", "离别", "猪猪", "猴头", "呆子",
        "上仙", "大神", "菜鸟", "水货", "搞笑", "悲伤", "高手", "少年", "侠者", "富贵",
        "帅气", "沧桑", "忧伤", "文", "狂傲", "疯狂", "美女", "买醉", "坏坏", "微笑",
        "熙", "红尘", "霍", "宁静", "吵闹", "荭人", "裴", "栾", "穆", "尚",
        "耿", "彭", "燕", "瞿", "荣", "谭", "申", "北方", "山人", "常",
        "余", "纪", "唠叨", "轻萧", "尹", "贝", "乔", "西门", "文", "蒋",
        "武", "席", "盛", "祝", "景", "洪", "邢", "关", "甄", "辛",
        "章", "温", "祁", "齐", "岳", "欧", "卫", "东", "信", "冷",
        "车", "杭", "郦", "师", "帅", "荆", "乐正", "拓拔", "谷粱", "赫连"
    };
    /// <summary>
    /// Forenames drawn when mSex is 200.
    /// </summary>
    List<string> mForenameList_Man = new List<string>
    {
        "从寒", "慕青", "从安", "冰枫", "元风", "忆山", "以寒", "寒凡", "冷安", "采文",
        "乐之", "笑白", "之山", "如天", "沛文", "访风", "天亦", "乐松", "涵山", "恨寒",
        "问枫", "以柳", "辰逸", "浩宇", "瑾瑜", "皓轩", "擎苍", "擎宇", "致远", "烨磊",
        "晟睿", "文博", "天佑", "英杰", "致远", "俊驰", "雨泽", "烨磊", "伟奇", "文昊",
        "修洁", "黎昕", "旭尧", "圣杰", "俊楠", "鸿涛", "伟祺", "荣轩", "越泽", "浩宇",
        "瑾瑜", "皓轩", "志泽", "子轩", "睿渊", "弘文", "哲瀚", "雨泽", "楷瑞", "建辉",
        "晋鹏", "天磊", "绍辉", "浩南", "泽洋", "鑫磊", "鹏煊", "博文", "昊强", "越泽",
        "旭尧", "伟宸", "志泽", "博超", "君浩", "子骞", "鹏涛", "炎彬", "鹤轩", "伟泽",
        "越彬", "风华", "靖琪", "明辉", "伟诚", "明轩", "绍辉", "健柏", "英杰", "修杰",
        "弘文", "峻熙", "嘉懿", "煜城", "君轩", "烨伟", "苑博", "鹏涛", "炎彬", "鹤轩",
        "伟泽", "君昊", "熠彤", "鸿煊", "博涛", "苑杰", "黎昕", "烨霖", "烨华", "煜祺",
        "智宸", "正豪", "昊然", "明杰", "立诚", "立轩", "立辉", "峻熙", "嘉懿", "懿轩",
        "明杰", "荭人", "苑博", "鹏涛", "炎彬", "鹤轩", "伟泽", "君昊", "熠彤", "鸿煊",
        "博涛", "苑杰", "黎昕", "烨霖", "哲瀚", "雨泽", "楷瑞", "建辉", "雨泽", "烨磊",
        "国豪", "黎昕", "旭尧", "圣杰", "鑫鹏", "俊楠", "鸿涛", "伟祺", "荣轩", "浩宇",
        "晋鹏", "瑾瑜", "昊天", "思聪", "展鹏", "笑愚", "志强", "炫明", "雪松", "思源",
        "智渊", "思淼", "晓啸", "天宇", "浩然", "文轩", "鹭洋", "振家", "乐驹", "晓博",
        "文博", "昊焱", "立果", "金鑫", "锦程", "嘉熙", "鹏飞", "子默", "思远", "浩轩",
        "语堂", "聪健", "可乐", "雪碧", "迟景", "北至", "冷仓", "云烁", "青瞳", "妖夜",
        "依海", "不群", "彦锐", "枫落", "毅哲", "毅哲", "笑雨", "康昊", "思卿", "黎夜",
        "以陌", "子乔", "小贤", "神奇", "夜然", "清扬", "林畅", "白夜", "莫易", "凌澈",
        "凌洛", "清扬", "清一", "亦凌", "霄寒", "漠谦", "唐果", "临渊", "千赫", "律泽",
        "羽凉", "子诺", "少瞳", "雨恒", "凯伦", "子瑜", "寒杰", "莫宏", "远洛", "小洛",
        "小凡", "阳阳", "洋洋", "畅", "洛", "澈", "翎", "杰", "智", "寒",
        "综畅", "少商", "清", "嘉", "骄", "漠", "谦", "非墨", "天畅", "睿",
        "卿", "炎", "楚", "吟", "天寒", "洛翊", "黎夜", "彦锐", "朔", "羽凉",
        "白辰", "景天", "逸", "宇", "影", "伦", "泽", "瞳", "落", "瑞",
        "霖", "逸熙", "沐", "寒染", "墨皓", "皓", "晴", "宏", "冷军", "云烁",
        "艺轩", "轩", "倚哲", "少齐", "夜", "铭", "渊", "野", "安邦", "安翔",
        "彬郁", "简", "才哲", "承泽", "德海", "才艺", "博艺", "博远", "博远", "波鸿",
        "博明", "成济", "德曜", "德佑", "德庸", "高翰", "高轩", "光熙", "浩歌", "弘盛",
        "宏浚", "鸿博", "鸿哲", "华藏", "华皓", "华翰", "宏恺", "涵涵", "涵煦", "光启",
        "冠玉", "风华", "飞文", "嘉佑", "景同", "俊茂", "俊语", "俊喆", "景明", "建明",
        "嘉致", "康德", "凯乐", "立轩", "明喆", "浦泽", "鹏天", "鹏海"
    };
    /// <summary>
    /// Forenames drawn for any other mSex value.
    /// </summary>
    List<string> mForenameList_Woman = new List<string>
    {
        "雅静", "梦洁", "梦璐", "惠茜", "漫妮", "语嫣", "桑榆", "倩雪", "香怡", "灵芸",
        "玉珍", "茹雪", "美琳", "欢馨", "优璇", "雨嘉", "娅楠", "明美", "可馨", "惠茜",
        "漫妮", "香茹", "月婵", "嫦曦", "静香", "梦洁", "凌薇", "美莲", "雅静", "雪依",
        "依娜", "雅芙", "雨婷", "怡香", "珺瑶", "婉婷", "雅琳", "静琪", "彦妮", "馨蕊",
        "静宸", "雪慧", "淑颖", "乐姗", "玥怡", "芸熙", "钰彤", "璟雯", "天瑜", "婧琪",
        "梦瑶", "诗琪", "美萱", "雪雁", "笑怡", "优璇", "雨嘉", "芸萱", "馨彤", "语嫣",
        "凌菲", "羽馨", "靖瑶", "瑾萱", "漫妮", "灵芸", "欣妍", "韵寒", "莉姿", "梦琪",
        "问兰", "尔岚", "初夏", "沛菡", "傲珊", "曼文", "乐菱", "惜文", "香寒", "新柔",
        "语蓉", "夜蓉", "涵柏", "醉蓝", "春儿", "语琴", "从彤", "傲晴", "语兰", "又菱",
        "碧彤", "元霜", "怜梦", "紫寒", "妙彤", "曼易", "紫翠", "雨寒", "易烟", "如萱",
        "若南", "寻真", "晓亦", "慕灵", "寻雁", "雪柳", "孤岚", "笑霜", "海云", "凝天",
        "沛珊", "寒云", "冰旋", "宛儿", "绿真", "盼儿", "晓霜", "碧凡", "夏菡", "曼香",
        "若烟", "半梦", "雅绿", "冰蓝", "灵槐", "平安", "书翠", "翠风", "香巧", "代云",
        "梦曼", "幼翠", "友巧", "听寒", "梦柏", "醉易", "访旋", "亦玉", "凌萱", "怀亦",
        "笑蓝", "春翠", "靖柏", "夜蕾", "冰夏", "梦松", "书雪", "乐枫", "念薇", "寻春",
        "忆香", "静曼", "凡旋", "以亦", "念露", "芷蕾", "千兰", "雁玉", "冷卉", "紫山",
        "千琴", "恨天", "傲芙", "盼山", "怀蝶", "冰兰", "翠萱", "问旋", "从南", "白易",
        "问筠", "如霜", "半芹", "丹珍", "冰彤", "亦寒", "寒雁", "怜云", "寻文", "乐丹",
        "翠柔", "谷山", "之瑶", "冰露", "尔珍", "谷雪", "乐萱", "涵菡", "海莲", "傲蕾",
        "青槐", "冬儿", "易梦", "惜雪", "宛海", "之柔", "夏青", "亦瑶", "妙菡", "春竹",
        "痴梦", "紫蓝", "访蕊", "芷蕊", "凡蕾", "凡柔", "安蕾", "天荷", "含玉", "书兰",
        "雅琴", "书瑶", "春雁", "夏槐", "念芹", "怀萍", "代曼", "幻珊", "谷丝", "秋翠",
        "白晴", "海露", "代荷", "含玉", "书蕾", "听白", "访琴", "灵雁", "秋春", "雪青",
        "乐瑶", "含烟", "涵双", "平蝶", "雅蕊", "傲之", "灵薇", "绿春", "含蕾", "从梦",
        "从蓉", "初丹", "听兰", "听蓉", "语芙", "夏彤", "凌瑶", "忆翠", "幻灵", "怜菡",
        "紫南", "依珊", "妙竹", "访烟", "怜蕾", "映寒", "友绿", "冰萍", "惜霜", "凌香",
        "芷蕾", "雁卉", "迎梦", "元柏", "代萱", "紫真", "千青", "凌寒", "紫安", "寒安",
        "怀蕊", "秋荷", "涵雁", "以山", "凡梅", "盼曼", "翠彤", "谷冬", "新巧", "冷安",
        "千萍", "冰烟", "雅阳", "友绿", "南松", "诗云", "飞风", "寄灵", "书芹", "幼蓉",
        "以蓝", "笑寒", "忆寒", "秋烟", "芷巧", "水香", "映之", "醉波", "幻莲", "夜山",
        "芷卉", "向彤", "小玉", "幼南", "凡梦", "尔曼", "念波", "迎松", "青寒", "笑天",
        "涵蕾", "碧菡", "映秋", "盼烟", "寒香", "小凡", "代亦", "梦露", "映波", "友蕊",
        "寄凡", "怜蕾", "雁枫", "水绿", "曼荷", "笑珊", "寒珊", "谷南", "慕儿", "夏岚",
        "友儿", "小萱", "紫青", "妙菱", "冬寒", "曼柔", "语蝶", "青筠", "夜安", "觅海",
        "问安", "晓槐", "雅山", "访云", "翠容", "晓绿", "以菱", "冬云", "含玉", "访枫",
        "含卉", "夜白", "灵竹", "醉薇", "元珊", "幻波", "盼夏", "元瑶", "迎曼", "水云",
        "访琴", "妙海", "紫霜", "平夏", "凌旋", "孤丝", "怜寒", "向萍", "凡松", "青丝",
        "翠安", "凌雪", "绮菱", "代云", "寻南", "春文", "香薇", "冬灵", "凌珍", "紫槐",
        "雪旋", "盼海", "映梦", "安雁", "映容", "凝阳", "盼香", "雪萍", "半雪", "谷雪",
        "白薇", "梦菡", "如波", "又晴", "香菱", "冰淇", "琉璃", "玉晓", "艺雅", "云曦",
        "洛清", "菱悦", "颜玉", "凌雪", "秦紫", "蓝晴", "雨茉", "浅夜", "紫沫", "诺希",
        "青澄", "朔月", "影沙", "冬亦", "落夏", "苏雅"
    };
    /// <summary>
    /// The name used by the create request, matched against mCharList on delete, and passed on when
    /// entering with an existing character.
    /// </summary>
    string mCharacterName = string.Empty;

    /// <summary>
    /// Both indices come from Random.Range(0, Count), so they always fall inside their lists. The
    /// result is surname + forename, and it is also written into the input field so the player can
    /// edit it.
    /// </summary>
    void SetRandomName()
    {
        int first = UnityEngine.Random.Range(0, mSurnameList.Count);
        int last = 0;

        if (mSex == 200)
        {
            last = UnityEngine.Random.Range(0, mForenameList_Man.Count);
            mCharacterName = mSurnameList[first] + mForenameList_Man[last];
        }
        else
        {
            last = UnityEngine.Random.Range(0, mForenameList_Woman.Count);
            mCharacterName = mSurnameList[first] + mForenameList_Woman[last];
        }

        NameInput.value = mCharacterName;
    }
    #endregion

    #region --------------------WaitState------------------
    /// <summary>
    /// The coroutine is started by its string name, which is what lets hideloadingPanel stop it
    /// with StopCoroutine(string).
    /// </summary>
    void showloadingPanel()
    {
        StartCoroutine("loadingAnimartion");
    }
    void hideloadingPanel()
    {
        StopCoroutine("loadingAnimartion");
    }
    /// <summary>
    /// Yields once per frame until it is stopped by name.
    /// </summary>
    IEnumerator loadingAnimartion()
    {
        while (true)
        {
            yield return null;
        }
    }
    /// <summary>
    /// Removes the first entry whose name equals mCharacterName. The break is required, because
    /// changing the list and then continuing the foreach would throw InvalidOperationException.
    /// </summary>
    public void SuccessDelete()
    {
        foreach (var v in Global.mInterClient.mCharList)
        {
            if (v.mName == mCharacterName)
            {
                Global.mInterClient.mCharList.Remove(v);
                break;
            }
        }

        Global.Alert("角色已删除");
        // If characters remain, it redraws in the current mode with slot 0. If the list is empty,
        // it switches to create mode.
        if (Global.mInterClient.mCharList.Count > 0)
        {
            SelectInbdex = 0;
            Init();
        }
        else
        {
            SelectInbdex = 0;
            CharPanelType = 0;
            Init();
        }

    }

    public void FailedDelete()
    {
        
        Global.Alert("角色删除失败");
    }

    /// <summary>
    /// Closes the panel and passes the server's name to the login panel. GameObject.Find returns
    /// null if no object is named "AF_Recieve", and the chained GetComponent call would then throw.
    /// </summary>
    public void SuccessCreate(string charName)
    {
		DisplayMap.mIsFirstInGame = true;
        UIManager.GetInstance().Close("characterpanel");
        MsgDispatch.SendMsg(MsgID.UI_LOGIN_PANEL_EXECUTE, charName);

		GameObject.Find("AF_Recieve").GetComponent<Recieve>().OnRoleCreate(charName);
    }

    /// <summary>
    /// Codes 101 and 104 share one alert, and 102 and 103 each have their own. Any other code is
    /// only logged. The effects are switched off either way so the player can try again.
    /// </summary>
    public void FailCreate(int error_type)
    {

        switch (error_type)
        {
            case 103:
                Global.Alert("名字已存在，请重新输入！");
                break;
            case 102:
                Global.Alert("创建失败，角色已满！");
                break;
            case 101:
            case 104:
                Global.Alert("名字不能包含非法字符，请重新输入！");
                break;
            default:
                Debug.Log("FailCreate:" + error_type);
                break;
        }

        for (int i = 0; i < huoyanbaofa.Length; i++)
        {
            huoyanbaofa[i].SetActive(false);
        }
    }

    #endregion

    #region --------------------Interface--------------------
    
    /// <summary>
    /// Scheduled 8 seconds out by EnterGame and cancelled by both reply handlers, so it fires only
    /// when no reply comes in time.
    /// </summary>
    void connectTimeout()
    {
        MsgDispatch.SendMsg(MsgID.NETWORK_CONNECT_TIMEOUT, null);
    }

    /// <summary>
    /// Names longer than 7 UTF-16 characters are cut to the first 7, with an alert. A 9-character
    /// entry keeps characters 1–7, and both the field and mCharacterName are updated.
    /// </summary>
    public void Input_Submit()
    {
        mCharacterName = NameInput.value;

        if (NameInput.value.Length > 7)
        {
            Global.Alert("角色名限7字以内!");
            this.mCharacterName = NameInput.value.Substring(0, 7);
            NameInput.value = mCharacterName;
        }


    }

    /// <summary>
    /// Redraws from the current SelectInbdex, mJob and mSex. The create branch leaves mJob as it is
    /// and only moves the highlight to state 1 on the selected slot.
    /// </summary>
    public void PanelUpdate()
    {
        if (CharPanelType == 0)
        {
            InitCharIco(mJob, mSex);

            for (int i = 0; i < 3; ++i)
            {
                Btns_Select[i].BtnState(0);
            }

            Btns_Select[SelectInbdex].BtnState(1);
        }
        else
        {
            for (int i = 0; i < Btns_Select.Length; ++i)
            {
                Btns_Select[i].ISCreate = false;
                Btns_Select[i].Index = i;
                Btns_Select[i].Init(this);
                Btns_Select[i].BtnState(0);
            }

            Btns_Select[SelectInbdex].BtnState(2);

            // Select mode reloads the name and preview from mCharList[SelectInbdex], which throws
            // if the index is past the list's end.
            mCharacterName = Global.mInterClient.mCharList[SelectInbdex].mName;
            InitCharIco(Global.mInterClient.mCharList[SelectInbdex].mJob, Global.mInterClient.mCharList[SelectInbdex].mGender);
        }
    }
    #endregion

    #region --------------------按钮事件------------------

    /// <summary>
    /// In create mode with existing characters, Back returns to select mode at slot 0; otherwise it
    /// reactivates the login panel. WINDOW_TAN_REPUSH is sent in every case.
    /// </summary>
    public void Btn_BackClick()
    {
        Global.OpenCloseSound();
        switch (CharPanelType)
        {
            case 0:
                if (Global.mInterClient.mCharList.Count > 0)
                {
                    CharPanelType = 1;
                    SelectInbdex = 0;
                    Init();
                }
                else
                {
                    MsgDispatch.SendMsg(MsgID.UI_LOGIN_PANEL_ACTIVE, null);
                }
                break;
            default:
                MsgDispatch.SendMsg(MsgID.UI_LOGIN_PANEL_ACTIVE, null);
                break;
        }
        MsgDispatch.SendMsg(MsgID.WINDOW_TAN_REPUSH, null);
    }


    public void Btn_RandomNameClick()
    {
        Global.OpenCloseSound();
        SetRandomName();
    }
    

    /// <summary>
    /// Blocks repeat Enter clicks during the 1.5-second delay; EnterGame and EnterGame1 set it back
    /// to true when they run.
    /// </summary>
    bool canEnterClick = true;
    public void Btn_EnterORCreateClick()
    {
        // The click sound plays even when the click is then ignored by the guard.
        Global.OpenCloseSound();

        if (!canEnterClick) return;

        canEnterClick = false;

        MsgDispatch.SendMsg(MsgID.UI_CHARACTER_INTER_CLICK,null);
        switch (CharPanelType)
        {
            case 0:
                for (int i = 0; i < huoyanbaofa.Length; i++)
                {
                    huoyanbaofa[i].SetActive(true);
                }

                SoundMgr.Instance.PlaySound(SoundLayer.UIFx, "HuoYan");

                // Cancelling first leaves at most one pending EnterGame call.
                CancelInvoke("EnterGame");
                Invoke("EnterGame", 1.5f);
                break;
            default:
                for (int i = 0; i < huoyanbaofa.Length; i++)
                {
                    huoyanbaofa[i].SetActive(true);
                }

                SoundMgr.Instance.PlaySound(SoundLayer.UIFx, "HuoYan");

                CancelInvoke("EnterGame1");
                Invoke("EnterGame1", 1.5f);
                break;
        }
    }

    /// <summary>
    /// Starts the loading animation and the 8-second timeout, then sends the create request with
    /// the current name, job, sex, parsed area number and an empty final argument.
    /// </summary>
    void EnterGame()
    {
        canEnterClick = true;

        showloadingPanel();

        CancelInvoke("connectTimeout");
        Invoke("connectTimeout", 8f);
        Global.mInterClient.CreateCharacter(mCharacterName, mJob, mSex, mAreaNum, string.Empty);
    }

    /// <summary>
    /// Enters with an existing character: closes the panel and hands mCharacterName to the login
    /// panel without any server request here.
    /// </summary>
    void EnterGame1()
    {
        canEnterClick = true;
        UIManager.GetInstance().Close("characterpanel");
        MsgDispatch.SendMsg(MsgID.UI_LOGIN_PANEL_EXECUTE, mCharacterName);
    }

    /// <summary>
    /// Sets sex 200, highlights the first sex button and redraws the preview; the current name is
    /// kept.
    /// </summary>
    public void Btn_Sex_NanClick()
    {
        Global.OpenCloseSound();
        mSex = 200;

        Btn_Sexs[0].normalSprite = "icon_man_select";
        Btn_Sexs[1].normalSprite = "icon_woman";

        InitCharIco(mJob, mSex);
    }
    /// <summary>
    /// Sets sex 201, highlights the second sex button and redraws the preview; the current name is
    /// kept.
    /// </summary>
    public void Btn_Sex_NvClick()
    {
        Global.OpenCloseSound();
        mSex = 201;

        Btn_Sexs[0].normalSprite = "icon_man";
        Btn_Sexs[1].normalSprite = "icon_woman_select";

        InitCharIco(mJob, mSex);
    }
    /// <summary>
    /// Plays the click sound, then redraws through PanelUpdate from whatever selection state is
    /// current.
    /// </summary>
    public void Btn_NormalClick()
    {
        Global.OpenCloseSound();
        PanelUpdate();
    }
    #endregion

    /// <summary>
    /// Wired to btn_bullentin in Awake; it only sends the message that opens the bulletin window.
    /// </summary>
    private void OnBullentinClick()
	{
		MsgDispatch.SendMsg(MsgID.UI_NEW_BULLENTIN_OPEN, null);
	}
}
